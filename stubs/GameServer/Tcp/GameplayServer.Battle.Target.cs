// Stand-in for the game server's target choice in a battle: the enemy the hero's attacks go to.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleBattleTarget()
		{
			Handle(fcPacketType.Packet_ChangeTargetReq, ChangeTarget);
			Handle(fcPacketType.Packet_SetNextTargetReq, SetNextTarget);
		}

		// ChangeTargetReq (a tap on an enemy or on its head gauge) → ChangeTargetAck for the hero
		// (its target's outline and HP bar): an enemy still standing becomes the hero's target.
		private void ChangeTarget(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ChangeTargetReq req = new fcPacket_ChangeTargetReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.target_uid = reader.Get(req.target_uid);
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0 || !Standing(player, req.target_uid))
					return;
				player.BattleTarget = req.target_uid;
			}
			connection.Send(ChangeTargetAck(req.target_uid));
		}

		// SetNextTargetReq (the battle's reselect button) → ChangeTargetAck: the next enemy still
		// standing after the hero's target, by battle id (after the last, the first).
		private void SetNextTarget(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SetNextTargetReq req = new fcPacket_SetNextTargetReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.is_only_chanage_target = reader.Get(req.is_only_chanage_target);
			int next = 0;
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0)
					return;
				List<int> standing = new List<int>();
				foreach (int id in player.BattleCharacters.Keys)
					if (Standing(player, id))
						standing.Add(id);
				standing.Sort();
				if (standing.Count == 0)
					return;
				int current = HeroTarget(player, standing[0]);
				next = standing.Find(id => id > current);
				if (next == 0)
					next = standing[0];
				player.BattleTarget = next;
			}
			connection.Send(ChangeTargetAck(next));
		}

		// The enemy the hero hits: the one chosen while it still stands, else the one given (the
		// first still standing).
		private static int HeroTarget(Player player, int first)
		{
			return Standing(player, player.BattleTarget) ? player.BattleTarget : first;
		}

		// An enemy of the hero's battle that still stands.
		private static bool Standing(Player player, int id)
		{
			int hp;
			return id != 1 && player.BattleCharacters.ContainsKey(id) && player.BattleHp.TryGetValue(id, out hp) && hp > 0;
		}

		private static byte[] ChangeTargetAck(int target)
		{
			fcPacket_ChangeTargetAck ack = new fcPacket_ChangeTargetAck();
			ack.battle_uid = 1;
			ack.target_uid = target;
			return new AckWriter(ack, fcPacketType.Packet_ChangeTargetAck).Put(ack.tmp1).Put(ack.battle_uid).Put(ack.target_uid).Bytes();
		}
	}
}
