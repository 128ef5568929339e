// Stand-in for the game server's answers to ranking match results, history and the defence deck, and the scores of the ranking boards.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleRanking()
		{
			Handle(fcPacketType.Packet_UpdateRankingMatchDeckInfoReq, UpdateRankingMatchDeckInfo);
			Handle(fcPacketType.Packet_RankingMatchRewardReq, RankingMatchReward);
		}

		// RankingMatchRewardReq → the reward of the player's rank, once: the first
		// RankingMatchRankingReward row (OtherDataList: Param1 the last rank it is for, Param2 the
		// ranking match shop's points (BattleZonePoint), Param3/Param4 an item and its count, Param5
		// carat) whose Param1 is not below the rank. Points and item: AddItemAck; carat:
		// GetPlayerAdditoryInfoAck; then PlayerRewardAck with the reward, the rank and the players ranked.
		private void RankingMatchReward(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Player> ranked = GameState.Instance.RankingMatchRanks(_world_no);
			fcPacket_PlayerRewardAck ack = new fcPacket_PlayerRewardAck();
			ack.ranking_type = (int)fcE_RANKING_TYPE.RankingMatchTotal;
			ack.ranking = ranked.IndexOf(player) + 1;
			ack.total_join_count = ranked.Count;
			ack.gamepoint_type = (int)fcE_ITEM_GAMEPOINT_TYPE.BattleZonePoint;
			foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
			{
				if (row["Type"].Trim() != "RankingMatchRankingReward" || int.Parse(row["Param1"]) < ack.ranking)
					continue;
				ack.point_count = int.Parse(row["Param2"]);
				ack.item_key = int.Parse(row["Param3"]);
				ack.item_count = int.Parse(row["Param4"]);
				ack.carat = int.Parse(row["Param5"]);
				break;
			}
			int pointKey = int.Parse(GameState.OtherDataListRow("GamePointType", "BattleZonePoint")["Param2"]);
			lock (GameState.Instance.Sync)
			{
				if (player.RankingMatchRewarded)
					return;
				player.RankingMatchRewarded = true;
				player.CaratReward += ack.carat;
				if (ack.point_count > 0)
					connection.Send(ShopAddItemAck(ShopGiveItem(player, pointKey, (uint)ack.point_count), (byte)fcE_CHANGE_ITEM_REASON.ADD_RANKING_MATCH));
				if (ack.item_count > 0)
					connection.Send(ShopAddItemAck(ShopGiveItem(player, ack.item_key, (uint)ack.item_count), (byte)fcE_CHANGE_ITEM_REASON.ADD_RANKING_MATCH));
				connection.Send(AdditoryInfoAck(player));
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_PlayerRewardAck).Put(ack.tmp1).Put(ack.ranking_type).Put(ack.ranking)
				.Put(ack.total_join_count).Put(ack.next_reward_time_seconds).Put(ack.gamepoint_type).Put(ack.point_count)
				.Put(ack.item_key).Put(ack.item_count).Put(ack.carat).Bytes());
		}

		// A ranking match is fought by the server for both heroes (the game gives the player no
		// attack button there): each hits the other on the battle's clock.
		private static bool RankingMatchBattle(Player player)
		{
			return player.RankingMatchRival != null && player.BattleMission == player.RankingMatchKey;
		}

		// The end of a ranking match (one hero is down): the team scores with the winning team
		// (NotifyUpdateTeamScoreAck), the ranks before and after (RankingMatchResultAck: a winner
		// ranked below the loser takes its place), a record for each of the two players, and the
		// player's currency and wait before the next match; the end of a deathmatch is
		// DeathMatchOver's. False when the battle is neither.
		private static bool RankingMatchOver(Player player, List<byte[]> packets, bool won)
		{
			if (DeathMatchOver(player, packets, won))
				return true;
			if (!RankingMatchBattle(player))
				return false;
			Player rival = player.RankingMatchRival;
			player.RankingMatchRival = null;
			StopBattleClock(player);
			List<Player> before = GameState.Instance.RankingMatchRanks(player.WorldNo);
			GameState.Instance.RankingMatchWon(player.WorldNo, won ? player : rival, won ? rival : player);
			List<Player> after = GameState.Instance.RankingMatchRanks(player.WorldNo);

			fcPacket_NotifyUpdateTeamScoreAck score = new fcPacket_NotifyUpdateTeamScoreAck();
			score.team_score[won ? 0 : 1] = 1;
			score.win_team_id = won ? 1 : 2;
			score.is_process_score = true;
			packets.Add(new AckWriter(score, fcPacketType.Packet_NotifyUpdateTeamScoreAck).Put(score.tmp1)
				.Put(score.team_score[0]).Put(score.team_score[1]).Put(score.win_team_id).Put(score.is_process_score).Bytes());

			fcPacket_RankingMatchResultAck result = new fcPacket_RankingMatchResultAck();
			result.win = won;
			result.before_player_rank = before.IndexOf(player) + 1;
			result.after_player_rank = after.IndexOf(player) + 1;
			result.before_opponent_rank = before.IndexOf(rival) + 1;
			result.after_opponent_rank = after.IndexOf(rival) + 1;
			packets.Add(new AckWriter(result, fcPacketType.Packet_RankingMatchResultAck).Put(result.tmp1).Put(result.win)
				.Put(result.before_player_rank).Put(result.after_player_rank).Put(result.before_opponent_rank).Put(result.after_opponent_rank).Bytes());

			RecordRankingMatch(player, rival, won, result.before_player_rank, result.after_player_rank);
			RecordRankingMatch(rival, player, !won, result.before_opponent_rank, result.after_opponent_rank);
			packets.Add(AdditoryInfoAck(player));
			packets.Add(ExpandableInfoAck(player));
			return true;
		}

		// A record of the owner's match against the opponent, the latest first.
		private static void RecordRankingMatch(Player owner, Player opponent, bool won, int beforeRank, int afterRank)
		{
			RankingMatchHistoryInfo info = new RankingMatchHistoryInfo();
			info._opponent_player_no = (ulong)opponent.Uid;
			info._result = won ? 1 : 0;
			info._before_rank = beforeRank;
			info._after_rank = afterRank;
			info._opponent_player_name = Text.Chars(opponent.Name, info._opponent_player_name.Length);
			info._opponent_player_level = (short)opponent.Level;
			info._opponent_nation_code = opponent.NationCode;
			info._opponent_guild_no = opponent.GuildNo;
			info._opponent_frame = opponent.FrameNo;
			Hero hero = opponent.Hero(opponent.HeroNo);
			info._opponent_hero_no = (ulong)hero.Uid;
			info._opponent_hero_key = (short)hero.Key;
			info._opponent_hero_level = (short)hero.Level;
			owner.RankingMatchHistory.Insert(0, info);
			owner.RankingMatchHistoryTimes.Insert(0, DateTime.UtcNow);
		}

		// The player's record at index, with the minutes since it was played.
		private static RankingMatchHistoryInfo RankingMatchHistoryEntry(Player player, int index)
		{
			RankingMatchHistoryInfo info = player.RankingMatchHistory[index];
			info._update_time_minutes = (int)(DateTime.UtcNow - player.RankingMatchHistoryTimes[index]).TotalMinutes;
			return info;
		}

		// UpdateRankingMatchDeckInfoReq (nine slots of skill key and slot number, the item deck) →
		// the skills are kept as the player's defence deck: UpdateRankingMatchDeckInfoAck, then
		// UpdateDeckInfoAck with the deck (type RankingMatchDefense).
		private void UpdateRankingMatchDeckInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UpdateRankingMatchDeckInfoReq req = new fcPacket_UpdateRankingMatchDeckInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			fcPacket_UpdateDeckInfoAck ack = new fcPacket_UpdateDeckInfoAck();
			ack.owner_player_no = (ulong)player.Uid;
			ack.deck_info.type = (ushort)fcE_DECK_TYPE.RankingMatchDefense;
			foreach (SkillStoneDeckInfo slot in req.deck_info)
			{
				slot.skill_key = reader.Get(slot.skill_key);
				slot.slot = reader.Get(slot.slot);
				if (slot.skill_key != 0)
					ack.deck_info.info[ack.deck_info.count++] = slot;
			}
			req.item_deck_type = reader.Get(req.item_deck_type);
			lock (GameState.Instance.Sync)
			{
				player.SkillDecks[ack.deck_info.type] = ack.deck_info;
			}
			fcPacket_UpdateRankingMatchDeckInfoAck saved = new fcPacket_UpdateRankingMatchDeckInfoAck();
			saved.ranking_match_deck_no = req.item_deck_type;
			connection.Send(new AckWriter(saved, fcPacketType.Packet_UpdateRankingMatchDeckInfoAck)
				.Put(saved.tmp1).Put(saved.result).Put(saved.ranking_match_deck_no).Bytes());
			connection.Send(new AckWriter(ack, fcPacketType.Packet_UpdateDeckInfoAck)
				.Put(ack.tmp1).Put(ack.owner_player_no).Put(s => ack.deck_info.Serialize(ref s)).Bytes());
		}

		// A player's score on a ranking board (fcE_RANKING_TYPE), from its record: world boss
		// points (all bosses, or the boss of the board: WorldBoss1 is map key 3000), the ranking
		// match order (the places below the player's; the board shows no score), the ranking match
		// points owned (BattleZonePoint), the guild's points, the battle power, the level, the
		// deathmatch rating once rated; 0 on the boards the stand-in keeps no record for (endless
		// dungeon, battle zone kills, stamina used, angel stones).
		private ulong RankScore(Player player, int type)
		{
			switch ((fcE_RANKING_TYPE)type)
			{
				case fcE_RANKING_TYPE.WorldBossTotal:
					return TotalPoints(player);
				case fcE_RANKING_TYPE.WorldBoss1:
				case fcE_RANKING_TYPE.WorldBoss2:
				case fcE_RANKING_TYPE.WorldBoss3:
				case fcE_RANKING_TYPE.WorldBoss4:
					return Points(player, WorldBossFirstKey + type - (int)fcE_RANKING_TYPE.WorldBoss1);
				case fcE_RANKING_TYPE.RankingMatchTotal:
					List<Player> ranked = GameState.Instance.RankingMatchRanks(_world_no);
					return (ulong)(ranked.Count - ranked.IndexOf(player));
				case fcE_RANKING_TYPE.RankingMatchPointTotal:
					int pointKey = int.Parse(GameState.OtherDataListRow("GamePointType", "BattleZonePoint")["Param2"]);
					ulong points = 0;
					foreach (Item item in player.Items)
						if (item.Key == pointKey)
							points += item.StackCount;
					return points;
				case fcE_RANKING_TYPE.GuildPointTotal:
					Guild guild = GuildOf(player);
					return guild != null ? (ulong)Math.Max(0, guild.Point) : 0;
				case fcE_RANKING_TYPE.BattlePointTotal:
					return (ulong)BattlePower(player);
				case fcE_RANKING_TYPE.PlayerLevelTotal:
					return player.Level;
				case fcE_RANKING_TYPE.DeathMatchTotal:
					return player.DeathMatchMatches > 0 && player.DeathMatchMatches >= DeathMatchPlacementMatches() ? (ulong)player.DeathMatchRating : 0;
			}
			return 0;
		}

		// The battle power of the player's hero as its client counts it (fcCharacter.GetBattlePoint):
		// the equip points (Item EquipPoint) of what the hero wears, equipment of an ability,
		// artifacts and avatars, with a reinforced piece's ItemReinforceBattlePoint (OtherDataList by
		// grade: Param2 equipment, Param3 artifact) or, for an avatar, a tenth of its points rounded
		// up per level; and the player's level times BattlePointValue (OtherDataOne). Skills count only
		// for the decks that row names: there is none, so none count.
		private static int BattlePower(Player player)
		{
			int power = player.Level * GameState.Instance.OtherDataInt("BattlePointValue");
			foreach (Item item in player.Items)
			{
				Dictionary<string, string> data = GameState.SheetRow("Item", item.Key);
				if (item.HeroNo != player.HeroNo || item.Position == 0 || data == null)
					continue;
				string type = data["ItemType"].Trim();
				int point = int.Parse(data["EquipPoint"]);
				if (point <= 0 || (type == "Equip" && int.Parse(data["AbilityValue"]) <= 0) || (type != "Equip" && type != "Artifact" && type != "Avatar"))
					continue;
				Dictionary<string, string> reinforce = GameState.OtherDataListRow("ItemReinforceBattlePoint", data["ItemGrade"].Trim());
				if (type == "Avatar")
					point += (point + 9) / 10 * item.Reinforce;
				else if (reinforce != null)
					point += int.Parse(reinforce[type == "Equip" ? "Param2" : "Param3"]) * item.Reinforce;
				power += point;
			}
			return power;
		}
	}
}
