// Stand-in for the game server's monster AI in a stage battle: the enemies walk up to the hero.
using System.Globalization;

namespace GameServer
{
	public partial class GameplayServer
	{
		// CharacterAIInfoAck AttackMove with the hero as target and the path from where the enemy
		// stands to its attack distance (AttDistance) before the hero; the client's own AI walks it.
		// The enemy is kept at the path's end from then on.
		private static byte[] WalkToHero(Player player, int uid)
		{
			StageCharacter ch = player.BattleCharacters[uid];
			StageCharacter hero = player.BattleCharacters[1];
			float reach = float.Parse(GameState.SheetRow("Character", ch.Key)["AttDistance"], CultureInfo.InvariantCulture);
			float dx = ch.X - hero.X, dz = ch.Z - hero.Z;
			float length = (float)System.Math.Sqrt(dx * dx + dz * dz);
			if (length <= reach)
				return null;
			fcPacket_CharacterAIInfoAck ack = new fcPacket_CharacterAIInfoAck();
			CharacterAIInfoData info = new CharacterAIInfoData();
			info.state = (byte)fcE_AI_STATE.AttackMove;
			info.battle_uid = (short)uid;
			info.target_uid = 1;
			info.pos_x = ch.X;
			info.pos_z = ch.Z;
			info.target_pos_x = hero.X;
			info.target_pos_z = hero.Z;
			info.pos_count = 2;
			info.pos_x_list[0] = ch.X;
			info.pos_z_list[0] = ch.Z;
			ch.X = hero.X + dx / length * reach;
			ch.Z = hero.Z + dz / length * reach;
			info.pos_x_list[1] = ch.X;
			info.pos_z_list[1] = ch.Z;
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_CharacterAIInfoAck).Put(ack.tmp1);
			for (int i = 0; i < 5; i++)
			{
				CharacterAIInfoData a = i == 0 ? info : new CharacterAIInfoData();
				writer.Put(s => a.Serialize(ref s));
			}
			return writer.Put((byte)1).Bytes();
		}
	}
}
