// Stand-in for the game server's answers to what the main menu asks when it opens, and the deathmatch record and reward.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleMain()
		{
			Handle(fcPacketType.Packet_DeathMatchInfoReq, DeathMatchInfo);
			Handle(fcPacketType.Packet_GetDeathMatchRewardReq, GetDeathMatchReward);
			Handle(fcPacketType.Packet_GetActiveEventsReq, GetActiveEvents);
		}

		// The placement matches a player plays before it is rated (OtherDataOne DeathMatchPlacementGameCount).
		private static int DeathMatchPlacementMatches()
		{
			return GameState.Instance.OtherDataInt("DeathMatchPlacementGameCount");
		}

		// The rated players of the world (their placement matches played, at least one match), by
		// rating, ties by number.
		private List<Player> DeathMatchRanks()
		{
			List<Player> rated = GameState.Instance.PlayersInWorld(_world_no).FindAll(p => p.DeathMatchMatches > 0 && p.DeathMatchMatches >= DeathMatchPlacementMatches());
			rated.Sort((x, y) => x.DeathMatchRating != y.DeathMatchRating ? y.DeathMatchRating.CompareTo(x.DeathMatchRating) : x.Uid.CompareTo(y.Uid));
			return rated;
		}

		// DeathMatchInfoReq → DeathMatchInfoAck with the player's deathmatch record: its rating and
		// rank among the rated players, the placement matches left, and its season reward (still to
		// play for, taken, or not yet taken).
		private void DeathMatchInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_DeathMatchInfoAck ack = new fcPacket_DeathMatchInfoAck();
			List<Player> ranks = DeathMatchRanks();
			lock (GameState.Instance.Sync)
			{
				ack.rating = player.DeathMatchRating;
				ack.remain_placement_match_count = System.Math.Max(0, DeathMatchPlacementMatches() - player.DeathMatchMatches);
				ack.rank = ranks.IndexOf(player) + 1;
				ack.total_join_count = ranks.Count;
				ack.win_count = player.DeathMatchWins;
				ack.total_match_count = player.DeathMatchMatches;
				ack.rewarded = (byte)(ack.rank == 0 ? fcPacket_DeathMatchInfoAck.reward_type.placement_match_not_enough
					: player.DeathMatchRewarded ? fcPacket_DeathMatchInfoAck.reward_type.rewarded_already
					: fcPacket_DeathMatchInfoAck.reward_type.not_rewarded);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_DeathMatchInfoAck)
				.Put(ack.tmp1).Put(ack.remain_seconds).Put(ack.rating).Put(ack.remain_placement_match_count)
				.Put(ack.rank).Put(ack.total_join_count).Put(ack.win_count).Put(ack.total_match_count)
				.Put(ack.rewarded).Bytes());
		}

		// GetDeathMatchRewardReq → the season reward of the player's rank, once: the first
		// DeathMatchRankingReward row (OtherDataList: Param1 the last rank it is for, Param2 the
		// deathmatch points, Param3/Param4 an item and its count, Param5 carat) whose Param1 is not
		// below the rank. The item: AddItemAck; carat: GetPlayerAdditoryInfoAck; then
		// GetDeathMatchRewardAck (success), or already_rewarded, or placement_match_not_enough for a
		// player not rated yet.
		private void GetDeathMatchReward(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Player> ranks = DeathMatchRanks();
			fcPacket_GetDeathMatchRewardAck ack = new fcPacket_GetDeathMatchRewardAck();
			ack.ranking = ranks.IndexOf(player) + 1;
			ack.total_join_count = ranks.Count;
			lock (GameState.Instance.Sync)
			{
				if (ack.ranking == 0)
					ack.result = (byte)fcPacket_GetDeathMatchRewardAck.result_type.placement_match_not_enough;
				else if (player.DeathMatchRewarded)
					ack.result = (byte)fcPacket_GetDeathMatchRewardAck.result_type.already_rewarded;
				else
				{
					foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
					{
						if (row["Type"].Trim() != "DeathMatchRankingReward" || int.Parse(row["Param1"]) < ack.ranking)
							continue;
						ack.death_match_point = int.Parse(row["Param2"]);
						ack.artifact_key = int.Parse(row["Param3"]);
						ack.artifact_count = int.Parse(row["Param4"]);
						ack.carat = int.Parse(row["Param5"]);
						break;
					}
					player.DeathMatchRewarded = true;
					player.CaratReward += ack.carat;
					if (ack.artifact_count > 0)
						connection.Send(ShopAddItemAck(ShopGiveItem(player, ack.artifact_key, (uint)ack.artifact_count), (byte)fcE_CHANGE_ITEM_REASON.ADD_DEATH_MATCH));
					connection.Send(AdditoryInfoAck(player));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetDeathMatchRewardAck).Put(ack.tmp1).Put(ack.result).Put(ack.ranking)
				.Put(ack.total_join_count).Put(ack.death_match_point).Put(ack.artifact_key).Put(ack.artifact_count).Put(ack.carat).Bytes());
		}

		// The end of a deathmatch (the player's hero or every opponent is down): the team scores
		// with the winning team (NotifyUpdateTeamScoreAck) and the player's record: a match played,
		// a win, and the rating (from the DeathMatchStartRating row of the hero's level before the
		// first match) up by DeathMatchRankWinPoint or down by DeathMatchRankLosePoint (OtherDataOne,
		// not below 0), with each side's HP left (NotifyFinishedDeathMatchAck). False when the
		// battle is no deathmatch.
		private static bool DeathMatchOver(Player player, List<byte[]> packets, bool won)
		{
			Dictionary<string, string> mission = GameState.SheetRow("Mission", player.BattleMission);
			if (mission == null || mission["MissionType"].Trim() != "DeathMatch")
				return false;
			StopBattleClock(player);
			fcPacket_NotifyUpdateTeamScoreAck score = new fcPacket_NotifyUpdateTeamScoreAck();
			score.team_score[won ? 0 : 1] = 1;
			score.win_team_id = won ? 1 : 2;
			score.is_process_score = true;
			packets.Add(new AckWriter(score, fcPacketType.Packet_NotifyUpdateTeamScoreAck).Put(score.tmp1)
				.Put(score.team_score[0]).Put(score.team_score[1]).Put(score.win_team_id).Put(score.is_process_score).Bytes());

			fcPacket_NotifyFinishedDeathMatchAck finished = new fcPacket_NotifyFinishedDeathMatchAck();
			if (player.DeathMatchMatches == 0)
			{
				Hero hero = player.Hero(player.HeroNo);
				foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
					if (row["Type"].Trim() == "DeathMatchStartRating" && int.Parse(row["Param1"]) <= hero.Level)
						player.DeathMatchRating = int.Parse(row["Param2"]);
			}
			finished.old_rating = player.DeathMatchRating;
			player.DeathMatchMatches++;
			if (won)
			{
				player.DeathMatchWins++;
				player.DeathMatchRating += GameState.Instance.OtherDataInt("DeathMatchRankWinPoint");
			}
			else
				player.DeathMatchRating = System.Math.Max(0, player.DeathMatchRating - GameState.Instance.OtherDataInt("DeathMatchRankLosePoint"));
			finished.new_rating = player.DeathMatchRating;
			int hp = 0, max = 0;
			foreach (KeyValuePair<int, StageCharacter> c in player.BattleCharacters)
				if (c.Key != 1)
				{
					hp += player.BattleHp[c.Key];
					max += c.Value.Hp;
				}
			finished.team_hp_rates[0] = player.BattleHp[1] * 100 / System.Math.Max(1, player.BattleCharacters[1].Hp);
			finished.team_hp_rates[1] = hp * 100 / System.Math.Max(1, max);
			packets.Add(new AckWriter(finished, fcPacketType.Packet_NotifyFinishedDeathMatchAck).Put(finished.tmp1).Put(finished.old_rating)
				.Put(finished.new_rating).Put(finished.team_hp_rates[0]).Put(finished.team_hp_rates[1]).Bytes());
			return true;
		}

		// GetActiveEventsReq → GetActiveEventsAck: the server runs no events (count 0, one chunk).
		private void GetActiveEvents(Connection connection, byte[] frame)
		{
			fcPacket_GetActiveEventsAck ack = new fcPacket_GetActiveEventsAck();
			ack.start = true;
			ack.end = true;
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetActiveEventsAck)
				.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.event_composition_count);
			foreach (EventComposition composition in ack.event_compositions)
				writer.Put(s => composition.Serialize(ref s));
			connection.Send(writer.Bytes());
		}
	}
}
