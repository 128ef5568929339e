// Stand-in for the game server's walks in a stage battle: the hero moved by the player's hand (a tap on
// the ground, the virtual pad) and the monster AI, the enemies walking up to the hero.
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public partial class GameplayServer
	{
		// The hero's moves (from HandleBattle).
		private void HandleWalk()
		{
			Handle(fcPacketType.Packet_MovePositionReq, MovePosition);
			Handle(fcPacketType.Packet_MoveDirectionReq, MoveDirection);
		}

		// MovePositionReq (a tap on the ground with the virtual pad off, a tap on a teammate) → the hero
		// walks from where it has come to up to the point, or that way up to the sector's edge (Move on
		// its path), and the enemies walk up to it there.
		private void MovePosition(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_MovePositionReq req = new fcPacket_MovePositionReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.pos_x = reader.Get(req.pos_x);
			req.pos_z = reader.Get(req.pos_z);
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0 || player.BattleHp[1] == 0)
					return;
				HeroStop(player);
				StageCharacter hero = player.BattleCharacters[1];
				float dx = req.pos_x - hero.X, dz = req.pos_z - hero.Z;
				float length = (float)System.Math.Sqrt(dx * dx + dz * dz);
				float reach = length > 0f ? System.Math.Min(length, ToSectorEdge(player, hero.X, hero.Z, dx / length, dz / length)) / length : 0f;
				HeroWalk(player, packets, hero.X + dx * reach, hero.Z + dz * reach);
				EnemiesWalk(player, packets);
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// MoveDirectionReq (the virtual pad held one way: degrees clockwise from the map's z, the
		// camera's turn added by the client; -1 when it is let go) → the hero walks that way up to the
		// sector's edge; let go, it stops where it has come to (Wait there) and the enemies walk up to
		// it there.
		private void MoveDirection(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_MoveDirectionReq req = new fcPacket_MoveDirectionReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.direction = reader.Get(req.direction);
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0 || player.BattleHp[1] == 0)
					return;
				HeroStop(player);
				StageCharacter hero = player.BattleCharacters[1];
				double angle = req.direction * System.Math.PI / 180;
				float dx = (float)System.Math.Sin(angle), dz = (float)System.Math.Cos(angle);
				float reach = req.direction < 0 ? 0f : ToSectorEdge(player, hero.X, hero.Z, dx, dz);
				if (reach > 0f)
					HeroWalk(player, packets, hero.X + dx * reach, hero.Z + dz * reach);
				else
				{
					packets.Add(AIInfo(player, 1, fcE_AI_STATE.Wait, 0, 0, 0f));
					EnemiesWalk(player, packets);
				}
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// The hero's walk ends where it has come to at its move speed since it started: its kept X/Z
		// from then on (a walk of an earlier battle is over).
		private static void HeroStop(Player player)
		{
			StageCharacter hero = player.BattleCharacters[1];
			float dx = hero.X - player.WalkFromX, dz = hero.Z - player.WalkFromZ;
			float length = (float)System.Math.Sqrt(dx * dx + dz * dz);
			float walked = (float)(System.DateTime.UtcNow - player.WalkStart).TotalSeconds * hero.MoveSpeed;
			if (player.WalkStart < player.BattleStart || walked >= length)
				return;
			hero.X = player.WalkFromX + dx / length * walked;
			hero.Z = player.WalkFromZ + dz / length * walked;
		}

		// The hero walks from its kept X/Z to (x, z), kept as its X/Z: CharacterAIInfoAck Move on that path.
		private static void HeroWalk(Player player, List<byte[]> packets, float x, float z)
		{
			StageCharacter hero = player.BattleCharacters[1];
			player.WalkFromX = hero.X;
			player.WalkFromZ = hero.Z;
			player.WalkStart = System.DateTime.UtcNow;
			hero.X = x;
			hero.Z = z;
			packets.Add(PathAck(1, fcE_AI_STATE.Move, 0, player.WalkFromX, player.WalkFromZ, x, z, x, z));
		}

		// How far (x, z) is from the edge of the battle's sector (its map's Sector box) that way.
		private static float ToSectorEdge(Player player, float x, float z, float dx, float dz)
		{
			float[] area = GameState.SectorArea(player.BattleMission, player.BattleSector);
			if (area == null)
				return 0f;
			float reach = float.MaxValue;
			if (System.Math.Abs(dx) > 1e-4f)
				reach = System.Math.Min(reach, (area[0] + System.Math.Sign(dx) * area[2] - x) / dx);
			if (System.Math.Abs(dz) > 1e-4f)
				reach = System.Math.Min(reach, (area[1] + System.Math.Sign(dz) * area[3] - z) / dz);
			return System.Math.Max(0f, reach);
		}

		// The enemies still standing walk up to where the hero stands.
		private static void EnemiesWalk(Player player, List<byte[]> packets)
		{
			foreach (int id in new List<int>(player.BattleCharacters.Keys))
				if (id != 1 && player.BattleHp[id] > 0 && WalkToHero(player, id) is byte[] walk)
					packets.Add(walk);
		}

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
			float fromX = ch.X, fromZ = ch.Z;
			ch.X = hero.X + dx / length * reach;
			ch.Z = hero.Z + dz / length * reach;
			return PathAck(uid, fcE_AI_STATE.AttackMove, 1, fromX, fromZ, ch.X, ch.Z, hero.X, hero.Z);
		}

		// CharacterAIInfoAck: one character's state (with its target and where that is) on the path
		// of two points it walks.
		private static byte[] PathAck(int uid, fcE_AI_STATE state, int target, float fromX, float fromZ, float toX, float toZ, float targetX, float targetZ)
		{
			fcPacket_CharacterAIInfoAck ack = new fcPacket_CharacterAIInfoAck();
			CharacterAIInfoData info = new CharacterAIInfoData();
			info.state = (byte)state;
			info.battle_uid = (short)uid;
			info.target_uid = (short)target;
			info.pos_x = fromX;
			info.pos_z = fromZ;
			info.target_pos_x = targetX;
			info.target_pos_z = targetZ;
			info.pos_count = 2;
			info.pos_x_list[0] = fromX;
			info.pos_z_list[0] = fromZ;
			info.pos_x_list[1] = toX;
			info.pos_z_list[1] = toZ;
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
