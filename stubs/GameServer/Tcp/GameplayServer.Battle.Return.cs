// Stand-in for the game server's return in the battle zone and the guild match: the hero goes back to the map's start point.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		// BattleZoneReturnReq (BTN_Return) → the hero's Return state with the return's countdown in
		// ai_param1 (the data's BattleZoneReturnTime, in seconds): CharacterAIInfoAck; the battle's
		// clock counts it down (ReturnTick).
		private void BattleZoneReturn(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_BattleZoneReturnReq req = new fcPacket_BattleZoneReturnReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			byte[] ack;
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0 || player.BattleHp[1] == 0 || player.BattleReturnLeft > 0f)
					return;
				HeroStop(player);
				player.BattleReturnLeft = GameState.Instance.OtherDataInt("BattleZoneReturnTime", "Float1");
				ack = AIInfo(player, 1, fcE_AI_STATE.Return, 0, 0, player.BattleReturnLeft);
			}
			connection.Send(ack);
		}

		// A beat of the battle's clock (half a second) during a return: at the countdown's end the hero
		// stands at the map's start point (the first sector's spawn, where the battle placed it):
		// WarpPositionAck. A hero brought down returns no more.
		private static void ReturnTick(Player player, List<byte[]> packets)
		{
			if (player.BattleReturnLeft <= 0f)
				return;
			player.BattleReturnLeft = player.BattleHp[1] == 0 ? 0f : player.BattleReturnLeft - 0.5f;
			if (player.BattleReturnLeft > 0f || player.BattleHp[1] == 0)
				return;
			StageCharacter hero = player.BattleCharacters[1];
			float[] spawn = GameState.SectorSpawn(player.BattleMission, 1);
			hero.X = spawn[0];
			hero.Z = spawn[1];
			fcPacket_WarpPositionAck ack = new fcPacket_WarpPositionAck();
			ack.battle_uid = 1;
			ack.pos_x = hero.X;
			ack.pos_z = hero.Z;
			packets.Add(new AckWriter(ack, fcPacketType.Packet_WarpPositionAck)
				.Put(ack.tmp1).Put(ack.battle_uid).Put(ack.pos_x).Put(ack.pos_z).Bytes());
		}
	}
}
