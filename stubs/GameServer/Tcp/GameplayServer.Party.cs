// Stand-in for the game server's answers to the requests of the jobs: raid, deathmatch, ranking match, world boss, guild match.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		// World boss map keys start at 3000; a boss's slot in the acks is its key - 3000 + 1.
		private const int WorldBossFirstKey = 3000;

		private void HandleParty()
		{
			Handle(fcPacketType.Packet_GetRankingMatchInfoReq, GetRankingMatchInfo);
			Handle(fcPacketType.Packet_RefreshRankingMatchInfoReq, GetRankingMatchInfo);
			Handle(fcPacketType.Packet_GetRankingMatchHistoryReq, GetRankingMatchHistory);
			Handle(fcPacketType.Packet_GetWorldBossInfoReq, GetWorldBossInfo);
			Handle(fcPacketType.Packet_RequestWorldBossRewardReq, RequestWorldBossReward);
		}

		// GetRankingMatchInfoReq / RefreshRankingMatchInfoReq → GetRankingMatchInfoAck in pages of
		// four: the player's own entry and the opponents it may challenge, the four ranked just
		// above it (those below when there are fewer above). The players of the world are ranked in
		// the order they were made.
		private void GetRankingMatchInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Player> ranked = GameState.Instance.PlayersInWorld(_world_no);
			int mine = ranked.IndexOf(player);
			List<int> shown = new List<int>();
			for (int i = Math.Max(0, mine - 4); i < ranked.Count && shown.Count < 5; ++i)
				shown.Add(i);
			List<Player> players = shown.ConvertAll(i => ranked[i]);
			lock (GameState.Instance.Sync)
			{
				int page = 0;
				do
				{
					fcPacket_GetRankingMatchInfoAck ack = new fcPacket_GetRankingMatchInfoAck();
					ack.is_rewarded = player.RankingMatchRewarded;
					ack.start = page == 0;
					for (int i = 0; i < ack.candidates.Length && page + i < players.Count; ++i)
					{
						Player other = players[page + i];
						RankingMatchCandidateInfo info = ack.candidates[i];
						info.rank = shown[page + i] + 1;
						info.player_no = (ulong)other.Uid;
						info.name = Text.Chars(other.Name, info.name.Length);
						info.level = (short)other.Level;
						info.nation_code = (int)other.NationCode;
						info.frame = other.FrameNo;
						info.guild_no = other.GuildNo;
						Hero hero = other.Hero(other.HeroNo);
						if (hero != null)
						{
							info.hero_no = (ulong)hero.Uid;
							info.hero_key = (short)hero.Key;
							info.hero_level = (short)hero.Level;
						}
						ack.candidate_count = i + 1;
					}
					page += ack.candidates.Length;
					ack.end = page >= players.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetRankingMatchInfoAck)
						.Put(ack.tmp1).Put(ack.is_rewarded).Put(ack.next_reward_time_seconds).Put(ack.candidate_count);
					foreach (RankingMatchCandidateInfo info in ack.candidates)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Put(ack.start).Put(ack.end).Bytes());
				}
				while (page < players.Count);
			}
		}

		// GetRankingMatchHistoryReq → GetRankingMatchHistoryAck in pages of ten: the player's
		// ranking match records (the stand-in keeps them in Player.RankingMatchHistory).
		private void GetRankingMatchHistory(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				int page = 0;
				do
				{
					fcPacket_GetRankingMatchHistoryAck ack = new fcPacket_GetRankingMatchHistoryAck();
					ack.start = page == 0;
					for (int i = 0; i < ack.history.Length && page + i < player.RankingMatchHistory.Count; ++i)
					{
						ack.history[i] = player.RankingMatchHistory[page + i];
						ack.history_count = i + 1;
					}
					page += ack.history.Length;
					ack.end = page >= player.RankingMatchHistory.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetRankingMatchHistoryAck).Put(ack.tmp1).Put(ack.history_count);
					foreach (RankingMatchHistoryInfo info in ack.history)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Put(ack.start).Put(ack.end).Bytes());
				}
				while (page < player.RankingMatchHistory.Count);
			}
		}

		// GetWorldBossInfoReq → GetWorldBossInfoAck (each boss the players have points on: the
		// player's rank among them) and GetPlayerWorldBossInfoAck (the player's own points, steps
		// and reward flag).
		private void GetWorldBossInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Player> players = GameState.Instance.PlayersInWorld(_world_no);
			lock (GameState.Instance.Sync)
			{
				fcPacket_GetWorldBossInfoAck ack = new fcPacket_GetWorldBossInfoAck();
				for (int slot = 0; slot < ack.world_boss_info.Length; ++slot)
				{
					int key = WorldBossFirstKey + slot - 1;
					WorldBossInfo info = new WorldBossInfo();
					info.boss_no = (ushort)slot;
					if (slot > 0)
					{
						info.boss_map_key = (ushort)key;
						info.total_participant = (uint)Participants(players, p => Points(p, key)).Count;
						info.player_rank = (uint)RankOf(players, player, p => Points(p, key));
					}
					ack.world_boss_info[slot] = info;
				}
				ack.world_boss_count = (byte)ack.world_boss_info.Length;
				ack.all_participant = (uint)Participants(players, TotalPoints).Count;
				ack.all_rank = (uint)RankOf(players, player, TotalPoints);
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetWorldBossInfoAck).Put(ack.tmp1);
				foreach (WorldBossInfo info in ack.world_boss_info)
					writer.Put(s => info.Serialize(ref s));
				connection.Send(writer.Put(ack.world_boss_count).Put(ack.all_rank).Put(ack.all_participant)
					.Put(ack.before_all_rank).Put(ack.before_all_participant).Bytes());

				connection.Send(PlayerWorldBossInfoAck(player));
			}
		}

		private static byte[] PlayerWorldBossInfoAck(Player player)
		{
			fcPacket_GetPlayerWorldBossInfoAck ack = new fcPacket_GetPlayerWorldBossInfoAck();
			for (int slot = 1; slot < ack.info._info.Length; ++slot)
			{
				int key = WorldBossFirstKey + slot - 1;
				ushort step;
				player.WorldBossSteps.TryGetValue(key, out step);
				ack.info._info[slot].boss_map_key = (ushort)key;
				ack.info._info[slot].point = Points(player, key);
				ack.info._info[slot].max_step = step;
			}
			ack.info.is_rewarded = player.WorldBossRewarded;
			return new AckWriter(ack, fcPacketType.Packet_GetPlayerWorldBossInfoAck).Put(ack.tmp1)
				.Put(s => ack.info.Serialize(ref s)).Bytes();
		}

		// RequestWorldBossRewardReq → RequestWorldBossRewardAck: result 0 with the rank reward
		// (the player's total points as world boss points), or 1 once it was taken.
		private void RequestWorldBossReward(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RequestWorldBossRewardAck ack = new fcPacket_RequestWorldBossRewardAck();
			List<Player> players = GameState.Instance.PlayersInWorld(_world_no);
			lock (GameState.Instance.Sync)
			{
				if (player.WorldBossRewarded)
				{
					ack.result = 1;
				}
				else
				{
					player.WorldBossRewarded = true;
					ack.result = 0;
					ack.rank_point = (int)TotalPoints(player);
					ack.ret_point = RankOf(players, player, TotalPoints);
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RequestWorldBossRewardAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.rank_point).Put(ack.rank_carat).Put(ack.ret_point).Bytes());
		}

		private static uint Points(Player player, int key)
		{
			uint point;
			player.WorldBossPoints.TryGetValue(key, out point);
			return point;
		}

		private static uint TotalPoints(Player player)
		{
			uint total = 0;
			foreach (uint point in player.WorldBossPoints.Values)
				total += point;
			return total;
		}

		// The players with points, best first.
		private static List<Player> Participants(List<Player> players, Func<Player, uint> points)
		{
			List<Player> list = players.FindAll(p => points(p) > 0);
			list.Sort((a, b) => points(b).CompareTo(points(a)));
			return list;
		}

		// 1-based place among the participants, 0 for a player without points.
		private static int RankOf(List<Player> players, Player player, Func<Player, uint> points)
		{
			return Participants(players, points).IndexOf(player) + 1;
		}
	}
}
