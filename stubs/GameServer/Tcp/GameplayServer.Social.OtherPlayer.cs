// Stand-in for the game server's answers about another player: the profile window's player, guild,
// leader hero, its equipment and player skills, and the hero's skills and the player's records.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleOtherPlayer()
		{
			Handle(fcPacketType.Packet_SelectPlayerInfoReq, SelectPlayerInfo);
			Handle(fcPacketType.Packet_GetHeroSkillListReq, GetHeroSkillList);
			Handle(fcPacketType.Packet_GetPlayerRankingReq, GetPlayerRanking);
			Handle(fcPacketType.Packet_GetPlayerRankingMatchReq, GetPlayerRankingMatch);
			Handle(fcPacketType.Packet_GetPlayerEndlessScoreReq, GetPlayerEndlessScore);
		}

		// SelectPlayerInfoReq (info case, player, hero) → GetPlayerInfoAck, GetPlayerGuildInfoAck,
		// GetHeroInfoAck (the hero asked for, else the leader), GetHeroEquipItemListAck pages of 20
		// (the hero's equipped items) and GetPlayerSkillPointAck pages of 20 carrying the info case
		// (nothing for a player who is not there).
		private void SelectPlayerInfo(Connection connection, byte[] frame)
		{
			if (Social(connection) == null)
				return;
			fcPacket_SelectPlayerinfoReq req = new fcPacket_SelectPlayerinfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.info_case = reader.Get(req.info_case);
			req.caller_player_no = reader.Get(req.caller_player_no);
			req.receiver_player_no = reader.Get(req.receiver_player_no);
			req.receiver_hero_no = reader.Get(req.receiver_hero_no);
			req.deck_info_type = reader.Get(req.deck_info_type);

			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByNo((long)req.receiver_player_no);
				if (other == null)
					return;
				Hero hero = other.Hero(req.receiver_hero_no > 0 ? (long)req.receiver_hero_no : other.LeaderHeroNo);

				fcPacket_GetPlayerInfoAck info = new fcPacket_GetPlayerInfoAck();
				info.receiver_player_no = req.receiver_player_no;
				info.player_name = Text.Chars(other.Name, info.player_name.Length);
				info.player_level = (short)other.Level;
				info.nation_code = other.NationCode;
				info.frame_no = (long)other.FrameNo;
				connection.Send(new AckWriter(info, fcPacketType.Packet_GetPlayerInfoAck).Put(info.tmp1).Put(info.receiver_player_no)
					.Put(info.player_name).Put(info.player_level).Put(info.nation_code).Put(info.frame_no).Put(info.vip_point).Bytes());

				Guild guild = other.GuildNo > 0 ? GameState.Instance.Guild(other.GuildNo) : null;
				fcPacket_GetPlayerGuildInfoAck guildInfo = new fcPacket_GetPlayerGuildInfoAck();
				guildInfo.receiver_player_no = req.receiver_player_no;
				if (guild != null)
				{
					guildInfo.guild_no = guild.No;
					guildInfo.guild_name = Text.Chars(guild.Name, guildInfo.guild_name.Length);
					Array.Copy(guild.Symbol, guildInfo.guild_symbol, guildInfo.guild_symbol.Length);
				}
				connection.Send(new AckWriter(guildInfo, fcPacketType.Packet_GetPlayerGuildInfoAck).Put(guildInfo.tmp1).Put(guildInfo.receiver_player_no)
					.Put(guildInfo.guild_no).Put(guildInfo.guild_name).Put(guildInfo.guild_symbol).Bytes());

				fcPacket_GetHeroInfoAck heroInfo = new fcPacket_GetHeroInfoAck();
				heroInfo.receiver_player_no = req.receiver_player_no;
				heroInfo.receiver_hero_no = hero != null ? (ulong)hero.Uid : 0;
				heroInfo.hero_key = hero != null ? (short)hero.Key : (short)0;
				heroInfo.hero_level = hero != null ? (short)hero.Level : (short)0;
				connection.Send(new AckWriter(heroInfo, fcPacketType.Packet_GetHeroInfoAck).Put(heroInfo.tmp1).Put(heroInfo.receiver_player_no)
					.Put(heroInfo.receiver_hero_no).Put(heroInfo.hero_key).Put(heroInfo.hero_level).Bytes());

				List<Item> equipped = new List<Item>();
				foreach (Item item in other.Items)
				{
					if (hero != null && item.HeroNo == hero.Uid && item.Position > 0)
						equipped.Add(item);
				}
				int page = 0;
				do
				{
					fcPacket_GetHeroEquipItemListAck items = new fcPacket_GetHeroEquipItemListAck();
					int count = Math.Min(items.item_list.Length, equipped.Count - page);
					for (int i = 0; i < items.item_list.Length; ++i)
						items.item_list[i] = i < count ? SmithProperty(other, equipped[page + i]) : new ItemProperty();
					items.owner_player_no = req.receiver_player_no;
					items.item_count = (byte)count;
					items.start = page == 0;
					page += items.item_list.Length;
					items.end = page >= equipped.Count;
					AckWriter writer = new AckWriter(items, fcPacketType.Packet_GetHeroEquipItemListAck).Put(items.tmp1).Put(items.owner_player_no)
						.Put(items.start).Put(items.end).Put(items.item_count);
					foreach (ItemProperty property in items.item_list)
						writer.Put(s => property.Serialize(ref s));
					connection.Send(writer.Bytes());
				} while (page < equipped.Count);

				List<KeyValuePair<int, int>> skills = new List<KeyValuePair<int, int>>(other.PlayerSkills);
				page = 0;
				do
				{
					fcPacket_GetPlayerSkillPointAck points = new fcPacket_GetPlayerSkillPointAck();
					int count = Math.Min(points.player_skills.Length, skills.Count - page);
					for (int i = 0; i < count; ++i)
					{
						points.player_skills[i].skill_key = (short)skills[page + i].Key;
						points.player_skills[i].point = (short)skills[page + i].Value;
					}
					points.player_no = req.receiver_player_no;
					points.player_skill_count = count;
					points.info_case = req.info_case;
					points.start = page == 0;
					page += points.player_skills.Length;
					points.end = page >= skills.Count;
					AckWriter writer = new AckWriter(points, fcPacketType.Packet_GetPlayerSkillPointAck).Put(points.tmp1).Put(points.player_no)
						.Put(points.start).Put(points.end).Put(points.player_skill_count);
					foreach (PlayerSkillInfo skill in points.player_skills)
						writer.Put(s => skill.Serialize(ref s));
					connection.Send(writer.Put(points.info_case).Bytes());
				} while (page < skills.Count);
			}
		}

		// GetHeroSkillListReq (owner, hero) → GetHeroSkillListAck: the owner's skill stones (up to 50).
		private void GetHeroSkillList(Connection connection, byte[] frame)
		{
			if (Social(connection) == null)
				return;
			fcPacket_GetHeroSkillListReq req = new fcPacket_GetHeroSkillListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.owner_player_no = reader.Get(req.owner_player_no);
			req.hero_no = reader.Get(req.hero_no);

			fcPacket_GetHeroSkillListAck ack = new fcPacket_GetHeroSkillListAck();
			ack.hero_no = req.hero_no;
			ack.start = true;
			ack.end = true;
			lock (GameState.Instance.Sync)
			{
				Player owner = GameState.Instance.PlayerByNo((long)req.owner_player_no);
				if (owner != null)
					foreach (SkillInfo skill in owner.SkillStones.Values)
						if (ack.skill_info_count < ack.skill_info.Length)
							ack.skill_info[ack.skill_info_count++] = skill;
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetHeroSkillListAck).Put(ack.tmp1).Put(ack.hero_no).Put(ack.start).Put(ack.end).Put(ack.skill_info_count);
			foreach (SkillInfo info in ack.skill_info)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Bytes());
		}

		private static ulong ReadRankedPlayer(fcPacketBase req, byte[] frame)
		{
			ReqReader reader = new ReqReader(req, frame);
			reader.Get((ulong)0);
			reader.Get((short)0);
			return reader.Get((ulong)0);
		}

		// GetPlayerRankingReq → GetPlayerRankingAck: the player's world boss points (all bosses) and
		// rank among the world's players with points, and its deathmatch rating and rank once rated
		// (0 without).
		private void GetPlayerRanking(Connection connection, byte[] frame)
		{
			if (Social(connection) == null)
				return;
			fcPacket_GetPlayerRankingAck ack = new fcPacket_GetPlayerRankingAck();
			ack.ranking_player_no = ReadRankedPlayer(new fcPacket_GetPlayerRankingReq(), frame);
			List<Player> ranks = DeathMatchRanks();
			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByNo((long)ack.ranking_player_no);
				if (other != null)
				{
					ack.world_boss_score = (int)TotalPoints(other);
					ack.world_boss_ranking = RankOf(GameState.Instance.PlayersInWorld(_world_no), other, TotalPoints);
					ack.death_match_ranking = ranks.IndexOf(other) + 1;
					ack.death_match_score = ack.death_match_ranking > 0 ? other.DeathMatchRating : 0;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetPlayerRankingAck).Put(ack.tmp1).Put(ack.ranking_player_no)
				.Put(ack.world_boss_ranking).Put(ack.world_boss_score).Put(ack.death_match_ranking).Put(ack.death_match_score).Bytes());
		}

		// GetPlayerRankingMatchReq → GetPlayerRankingMatchAck: the player's ranking match rank.
		private void GetPlayerRankingMatch(Connection connection, byte[] frame)
		{
			if (Social(connection) == null)
				return;
			fcPacket_GetPlayerRankingMatchAck ack = new fcPacket_GetPlayerRankingMatchAck();
			ack.ranking_player_no = ReadRankedPlayer(new fcPacket_GetPlayerRankingMatchReq(), frame);
			Player other = GameState.Instance.PlayerByNo((long)ack.ranking_player_no);
			ack.ranking_no = (uint)(GameState.Instance.RankingMatchRanks(_world_no).IndexOf(other) + 1);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetPlayerRankingMatchAck).Put(ack.tmp1).Put(ack.ranking_player_no).Put(ack.ranking_no).Bytes());
		}

		// GetPlayerEndlessScoreReq → GetPlayerEndlessScoreAck: no endless dungeon record (0).
		private void GetPlayerEndlessScore(Connection connection, byte[] frame)
		{
			if (Social(connection) == null)
				return;
			fcPacket_GetPlayerEndlessScoreAck ack = new fcPacket_GetPlayerEndlessScoreAck();
			ack.score_player_no = ReadRankedPlayer(new fcPacket_GetPlayerEndlessScoreReq(), frame);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetPlayerEndlessScoreAck).Put(ack.tmp1).Put(ack.score_player_no)
				.Put(ack.step).Put(ack.clear_time_seconds).Bytes());
		}
	}
}
