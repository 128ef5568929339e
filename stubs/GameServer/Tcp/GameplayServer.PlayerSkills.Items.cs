// Stand-in for the game server's answers to the player skill requests (part of the items area).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandlePlayerSkills()
		{
			Handle(fcPacketType.Packet_SetPlayerSkillPointReq, SetPlayerSkillPoint);
			Handle(fcPacketType.Packet_ClearPlayerSkillPointReq, ClearPlayerSkillPoint);
		}

		// GetPlayerSkillPointAck: the player's skill points (one chunk of up to 20).
		private void SendPlayerSkills(Connection connection)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_GetPlayerSkillPointAck ack = new fcPacket_GetPlayerSkillPointAck();
			lock (GameState.Instance.Sync)
			{
				ack.player_no = (ulong)player.Uid;
				ack.start = true;
				ack.end = true;
				int i = 0;
				foreach (KeyValuePair<int, int> skill in player.PlayerSkills)
				{
					if (i == ack.player_skills.Length)
						break;
					ack.player_skills[i].skill_key = (short)skill.Key;
					ack.player_skills[i].point = (short)skill.Value;
					++i;
				}
				ack.player_skill_count = i;
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetPlayerSkillPointAck)
				.Put(ack.tmp1).Put(ack.player_no).Put(ack.start).Put(ack.end).Put(ack.player_skill_count);
			foreach (PlayerSkillInfo info in ack.player_skills)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.info_case).Bytes());
		}

		// SetPlayerSkillPointReq (a skill and the points added) → SetPlayerSkillPointAck with the
		// skill's new total; result 1 (nothing kept) past the skill's MaxPoint or past its title's share
		// of the player's level (the client's rule: a quarter each, the rest one each in title order).
		private void SetPlayerSkillPoint(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SetPlayerSkillPointReq req = new fcPacket_SetPlayerSkillPointReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.player_skill.skill_key = reader.Get(req.player_skill.skill_key);
			req.player_skill.point = reader.Get(req.player_skill.point);

			fcPacket_SetPlayerSkillPointAck ack = new fcPacket_SetPlayerSkillPointAck();
			lock (GameState.Instance.Sync)
			{
				Dictionary<string, string> row = GameState.SheetRow("PlayerSkill", req.player_skill.skill_key);
				int point;
				player.PlayerSkills.TryGetValue(req.player_skill.skill_key, out point);
				point += req.player_skill.point;
				if (row == null || req.player_skill.point <= 0 || point > int.Parse(row["MaxPoint"])
					|| TitlePoints(player, row["Title"].Trim()) + req.player_skill.point > TitleShare(player, row["Title"].Trim()))
				{
					ack.result = 1;
					point -= req.player_skill.point;
				}
				else
					player.PlayerSkills[req.player_skill.skill_key] = point;
				ack.player_skill.skill_key = req.player_skill.skill_key;
				ack.player_skill.point = (short)point;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetPlayerSkillPointAck)
				.Put(ack.tmp1).Put(ack.result).Put(s => ack.player_skill.Serialize(ref s)).Bytes());
		}

		// The points the player's skills of a title hold.
		private static int TitlePoints(Player player, string title)
		{
			int points = 0;
			foreach (KeyValuePair<int, int> skill in player.PlayerSkills)
			{
				Dictionary<string, string> row = GameState.SheetRow("PlayerSkill", skill.Key);
				if (row != null && row["Title"].Trim() == title)
					points += skill.Value;
			}
			return points;
		}

		// What the player's skills of a type give: their points times the row's Value.
		private static float PlayerSkillValue(Player player, string type)
		{
			float value = 0f;
			foreach (KeyValuePair<int, int> skill in player.PlayerSkills)
			{
				Dictionary<string, string> row = GameState.SheetRow("PlayerSkill", skill.Key);
				if (row != null && row["Type"].Trim() == type)
					value += skill.Value * float.Parse(row["Value"], System.Globalization.CultureInfo.InvariantCulture);
			}
			return value;
		}

		// A title's share of the player's level.
		private static int TitleShare(Player player, string title)
		{
			int index = (int)Enum.Parse(typeof(fcE_PLAYERSKILL_TITLE), title);
			return player.Level / 4 + (index < player.Level % 4 ? 1 : 0);
		}

		// ClearPlayerSkillPointReq → the points are cleared for the reset's gold (SkillInitializationCash):
		// ClearPlayerSkillPointAck and the player's new gold (GetPlayerAdditoryInfoAck); result 1 (nothing
		// cleared) without the gold.
		private void ClearPlayerSkillPoint(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ClearPlayerSkillPointAck ack = new fcPacket_ClearPlayerSkillPointAck();
			lock (GameState.Instance.Sync)
			{
				if (ShopPay(player, "Gold", GameState.Instance.OtherDataInt("SkillInitializationCash")))
					player.PlayerSkills.Clear();
				else
					ack.result = 1;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ClearPlayerSkillPointAck).Put(ack.tmp1).Put(ack.result).Bytes());
				connection.Send(AdditoryInfoAck(player));
			}
		}
	}
}
