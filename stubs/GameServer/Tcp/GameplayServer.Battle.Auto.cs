// Stand-in for the game server's answers to the battle's auto skill and auto resurrection.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		// AutoSkillReq (the battle's auto skill and auto resurrection toggles, and each battle's
		// load) → the player's choice is kept and AutoSkillAck carries it back; auto skill turns the
		// hero's auto attack on too, as the client's toggle does.
		private void AutoSkill(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AutoSkillReq req = new fcPacket_AutoSkillReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.is_auto_skill = reader.Get(req.is_auto_skill);
			req.is_auto_resurrection = reader.Get(req.is_auto_resurrection);
			fcPacket_AutoSkillAck ack = new fcPacket_AutoSkillAck();
			lock (GameState.Instance.Sync)
			{
				player.BattleAutoSkill = ack.is_auto_skill = req.is_auto_skill;
				player.BattleAutoResurrection = ack.is_auto_resurrection = req.is_auto_resurrection;
				if (req.is_auto_skill)
					player.BattleAutoTarget = true;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_AutoSkillAck)
				.Put(ack.tmp1).Put(ack.is_auto_skill).Put(ack.is_auto_resurrection).Bytes());
		}

		// The skill the hero uses by itself on the battle's clock: with auto skill on, the first of
		// its mission's deck (the Mission sheet's DeckType) that it has the mana for and whose
		// cooldown is over; 0 (a normal attack) otherwise.
		private static int AutoSkillKey(Player player)
		{
			SkillDeckListInfo deck;
			Dictionary<string, string> mission = GameState.SheetRow("Mission", player.BattleMission);
			if (!player.BattleAutoSkill || mission == null
				|| !player.SkillDecks.TryGetValue((ushort)fcDataType.GetDeckType(mission["DeckType"]), out deck))
				return 0;
			for (int i = 0; i < deck.count; i++)
			{
				Dictionary<string, string> skill = GameState.SheetRow("Skill", deck.info[i].skill_key);
				if (skill != null && SkillReady(player, deck.info[i].skill_key, skill))
					return deck.info[i].skill_key;
			}
			return 0;
		}

		// A skill may be used: the hero has its UseMana and its Cooltime since its last use is over.
		private static bool SkillReady(Player player, int skillKey, Dictionary<string, string> skill)
		{
			System.DateTime used;
			return player.BattleMana >= int.Parse(skill["UseMana"]) && !(player.BattleSkillUsed.TryGetValue(skillKey, out used)
				&& (System.DateTime.UtcNow - used).TotalSeconds < float.Parse(skill["Cooltime"], System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
