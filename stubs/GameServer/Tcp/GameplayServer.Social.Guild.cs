// Stand-in for the game server's answers about guilds after their making: info and members, join requests,
// leaving, grades and master, notice and options, level and skills, the guild boards.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		// fcE_GUILD_JOIN_TYPE and fcE_GUILD_MEMBER_GRADE values (internal to the game's assembly).
		private const byte JoinAuto = 0;
		private const byte JoinDisable = 2;
		private const byte GradeMember = 0;
		private const byte GradeStaff = 1;
		private const byte GradeMaster = 2;
		// fcE_COMMUNITY_CAST_TYPE values of the guild log.
		private const short LogJoined = 2;
		private const short LogGrade = 3;
		private const short LogLeft = 8;
		private const short LogSentAway = 9;

		private static void AddLog(Guild guild, Player player, short type, string message, long value)
		{
			Account account = GameState.Instance.AccountOf(player);
			guild.Log.Add(new GuildLogEntry { AccountNo = account != null ? account.AccountNo : 0, PlayerName = player.Name, Type = type, Message = message, Value = value });
		}

		private void HandleGuild()
		{
			Handle(fcPacketType.Packet_GetGuildInfoReq, GetGuildInfo);
			Handle(fcPacketType.Packet_RequestToJoinGuildReq, RequestToJoinGuild);
			Handle(fcPacketType.Packet_GetRequestsToJoinGuildReq, GetRequestsToJoinGuild);
			Handle(fcPacketType.Packet_AcceptRequestToJoinGuildReq, AcceptRequestToJoinGuild);
			Handle(fcPacketType.Packet_RejectRequestToJoinGuildReq, RejectRequestToJoinGuild);
			Handle(fcPacketType.Packet_QuitGuildReq, QuitGuild);
			Handle(fcPacketType.Packet_DeleteGuildReq, DeleteGuild);
			Handle(fcPacketType.Packet_SetGuildNoticeReq, SetGuildNotice);
			Handle(fcPacketType.Packet_SetGuildIntroductionReq, SetGuildIntroduction);
			Handle(fcPacketType.Packet_SetGuildMemberGradeReq, SetGuildMemberGrade);
			Handle(fcPacketType.Packet_HandOverGuildMasterReq, HandOverGuildMaster);
			Handle(fcPacketType.Packet_GuildLevelUpReq, GuildLevelUp);
			Handle(fcPacketType.Packet_GuildSkillListReq, GuildSkillList);
			Handle(fcPacketType.Packet_GuildSkillLevelUpReq, GuildSkillLevelUp);
			Handle(fcPacketType.Packet_SetGuildInfoReq, SetGuildInfo);
			Handle(fcPacketType.Packet_TakeOverGuildMasterReq, TakeOverGuildMaster);
			Handle(fcPacketType.Packet_GetGuildRankingListReq, GetGuildRankingList);
			Handle(fcPacketType.Packet_GetGuildMemberRankingListReq, GetGuildMemberRankingList);
			Handle(fcPacketType.Packet_SearchGuildAdvancedReq, SearchGuildAdvanced);
			Handle(fcPacketType.Packet_SetGuildNationCodeReq, SetGuildNationCode);
		}

		private static GuildMemberInfo MemberInfo(Player player)
		{
			GuildMemberInfo info = new GuildMemberInfo();
			Account account = GameState.Instance.AccountOf(player);
			Hero hero = player.Hero(player.LeaderHeroNo);
			info.account_no = account != null ? (ulong)account.AccountNo : 0;
			info.player_no = (ulong)player.Uid;
			info.player_level = (short)player.Level;
			info.name = Text.Chars(player.Name, info.name.Length);
			info.leader_hero_no = hero != null ? (ulong)hero.Uid : 0;
			info.leader_hero_level = hero != null ? (short)hero.Level : (short)1;
			info.leader_hero_key = hero != null ? (short)hero.Key : (short)0;
			info.grade = player.GuildGrade;
			info.login = IsOnline(player);
			info.logout_time_seconds = info.login ? 0 : new DateTimeOffset(player.LastLogout).ToUnixTimeSeconds();
			info.nation_code = player.NationCode;
			info.frame_no = player.FrameNo;
			return info;
		}

		// GetGuildInfoReq → the guild's info and members (SendGuildInfo).
		private void GetGuildInfo(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GetGuildInfoReq req = new fcPacket_GetGuildInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.guild_no = reader.Get(req.guild_no);
			SendGuildInfo(connection, req.guild_no);
		}

		// At entry, a player in a guild gets its info and members, and its master or staff whether
		// requests to join it wait (after the members, whose list gives the game the player's grade).
		private static void SendEntryGuild(Connection connection, Player player)
		{
			Guild guild = GuildOf(player);
			if (guild == null)
				return;
			SendGuildInfo(connection, guild.No);
			if (player.GuildGrade >= GradeStaff)
				SendNewRequest(connection, guild.Requests.Count > 0);
		}

		// GetNewRequestToJoinGuildAck: whether requests to join the guild wait.
		private static void SendNewRequest(Connection connection, bool waiting)
		{
			fcPacket_GetNewRequestToJoinGuildAck notice = new fcPacket_GetNewRequestToJoinGuildAck();
			notice.new_request = waiting;
			connection.Send(new AckWriter(notice, fcPacketType.Packet_GetNewRequestToJoinGuildAck).Put(notice.tmp1).Put(notice.new_request).Bytes());
		}

		// GetGuildInfoAck (result 1 for a guild that is not there), then the guild's members in
		// GetGuildMemberListAck pages of 5 and its skills.
		private static void SendGuildInfo(Connection connection, long guildNo)
		{
			lock (GameState.Instance.Sync)
			{
				Guild guild = GameState.Instance.Guild(guildNo);
				fcPacket_GetGuildInfoAck ack = new fcPacket_GetGuildInfoAck();
				ack.result = guild != null ? (byte)0 : (byte)1;
				if (guild != null)
				{
					ack.guild_info.public_info = PublicInfo(guild);
					ack.guild_info.notice = Text.Chars(guild.Notice, ack.guild_info.notice.Length);
				}
				GuildInfo info = ack.guild_info;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_GetGuildInfoAck).Put(ack.tmp1).Put(ack.result).Put(s => info.Serialize(ref s)).Bytes());
				if (guild == null)
					return;

				List<Player> members = Players(guild.Members);
				int page = 0;
				do
				{
					fcPacket_GetGuildMemberListAck list = new fcPacket_GetGuildMemberListAck();
					int count = Math.Min(list.guild_member_infos.Length, members.Count - page);
					for (int i = 0; i < count; ++i)
						list.guild_member_infos[i] = MemberInfo(members[page + i]);
					list.guild_no = guild.No;
					list.guild_member_count = count;
					list.start = page == 0;
					page += list.guild_member_infos.Length;
					list.end = page >= members.Count;
					AckWriter writer = new AckWriter(list, fcPacketType.Packet_GetGuildMemberListAck).Put(list.tmp1).Put(list.guild_no).Put(list.start).Put(list.end).Put(list.guild_member_count);
					foreach (GuildMemberInfo member in list.guild_member_infos)
						writer.Put(s => member.Serialize(ref s));
					connection.Send(writer.Bytes());
				} while (page < members.Count);
				SendGuildSkills(connection, guild);
			}
		}

		// GuildSkillListReq → the player's guild's skills (nothing without a guild).
		private void GuildSkillList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player != null && player.GuildNo > 0)
				SendGuildSkills(connection, GameState.Instance.Guild(player.GuildNo));
		}

		// GuildSkillListAck pages of 5: the guild's skills and their levels.
		private static void SendGuildSkills(Connection connection, Guild guild)
		{
			if (guild == null)
				return;
			lock (GameState.Instance.Sync)
			{
				List<KeyValuePair<int, ushort>> skills = new List<KeyValuePair<int, ushort>>(guild.Skills);
				int page = 0;
				do
				{
					fcPacket_GuildSkillListAck ack = new fcPacket_GuildSkillListAck();
					int count = Math.Min(ack.skill_infos.Length, skills.Count - page);
					for (int i = 0; i < ack.skill_infos.Length; ++i)
					{
						ack.skill_infos[i] = new GuildSkillInfo();
						if (i < count)
						{
							ack.skill_infos[i].skill_key = skills[page + i].Key;
							ack.skill_infos[i].skill_level = skills[page + i].Value;
						}
					}
					ack.guild_no = guild.No;
					ack.skill_count = (byte)count;
					ack.start = page == 0;
					page += ack.skill_infos.Length;
					ack.end = page >= skills.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GuildSkillListAck).Put(ack.tmp1).Put(ack.guild_no).Put(ack.start).Put(ack.end);
					foreach (GuildSkillInfo info in ack.skill_infos)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Put(ack.skill_count).Bytes());
				} while (page < skills.Count);
			}
		}

		// GuildLevelUpReq → GuildLevelUpAck with the guild's level and points: the master's guild
		// pays the next level's guild points (unchanged when it is not the master's, has too few
		// points or is at the last level).
		private void GuildLevelUp(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GuildLevelUpAck ack = new fcPacket_GuildLevelUpAck();
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				if (guild == null)
					return;
				int cost = GameState.Instance.GuildLevelPoint(guild.Level + 1);
				if (guild.MasterNo == player.Uid && cost >= 0 && guild.Point >= cost)
				{
					guild.Point -= cost;
					guild.Level += 1;
				}
				ack.ret_level = (ushort)guild.Level;
				ack.ret_point = (uint)guild.Point;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GuildLevelUpAck).Put(ack.tmp1).Put(ack.ret_level).Put(ack.ret_point).Bytes());
		}

		// GuildSkillLevelUpReq (skill) → GuildSkillLevelUpAck with the skill's level and the guild's
		// points: the master's guild pays Point + level × PlusPoint for the next level, which the
		// guild's level must allow (unchanged otherwise).
		private void GuildSkillLevelUp(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GuildSkillLevelUpReq req = new fcPacket_GuildSkillLevelUpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.skill_key = reader.Get(req.skill_key);

			fcPacket_GuildSkillLevelUpAck ack = new fcPacket_GuildSkillLevelUpAck();
			ack.skill_key = (uint)req.skill_key;
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				int[] row = GameState.Instance.GuildSkillRow(req.skill_key);
				if (guild == null || row == null)
					return;
				ushort level;
				guild.Skills.TryGetValue(req.skill_key, out level);
				int cost = row[0] + level * row[1];
				if (guild.MasterNo == player.Uid && 2 + level < row.Length && row[2 + level] <= guild.Level && guild.Point >= cost)
				{
					guild.Point -= cost;
					guild.Skills[req.skill_key] = ++level;
				}
				ack.ret_level = level;
				ack.ret_point = (uint)guild.Point;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GuildSkillLevelUpAck).Put(ack.tmp1).Put(ack.skill_key).Put(ack.ret_level).Put(ack.ret_point).Bytes());
		}

		private static void JoinGuild(Guild guild, Player player)
		{
			foreach (Guild other in GameState.Instance.Guilds)
				other.Requests.RemoveAll(r => r.PlayerNo == player.Uid);
			guild.Members.Add(player.Uid);
			player.GuildNo = guild.No;
			player.GuildGrade = GradeMember;
			AddLog(guild, player, LogJoined, "", 0);
			// The chat server tells the player's game, which joins the guild's chat group.
			if (TcpServers.Chat != null)
				TcpServers.Chat.CastAddGuildMember(player, guild.No);
		}

		// A player's request to join a guild, by the guild's rule: an open guild takes the player at
		// once, one by approval keeps the request for its master. The result is the ack's result_type
		// (0 joined or asked; 1 no guild, 3 in a guild already, 4 asked already, 5 closed or the
		// leader hero's level too low, 8 full).
		public static byte RequestToJoin(Player player, Guild guild, string message)
		{
			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero(player.LeaderHeroNo);
				if (guild == null)
					return 1;
				if (player.GuildNo > 0)
					return 3;
				if (guild.Requests.Exists(r => r.PlayerNo == player.Uid))
					return 4;
				if (guild.JoinType == JoinDisable || (hero != null ? hero.Level : 1) < guild.AcceptableLevel)
					return 5;
				if (guild.Members.Count >= fcE_CONST.MAX_GUILD_MEMBER_COUNT)
					return 8;
				if (guild.JoinType == JoinAuto)
					JoinGuild(guild, player);
				else
				{
					guild.Requests.Add(new GuildJoinRequest { PlayerNo = player.Uid, Message = message });
					// The master, when online, learns of the new request.
					Connection master;
					if (Online.TryGetValue(guild.MasterNo, out master) && master.Player != null && master.Player.Uid == guild.MasterNo)
						SendNewRequest(master, true);
				}
				return 0;
			}
		}

		// RequestToJoinGuildReq → RequestToJoinGuildAck (guild_no set when the player joined at once).
		private void RequestToJoinGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_RequestToJoinGuildReq req = new fcPacket_RequestToJoinGuildReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.guild_no = reader.Get(req.guild_no);
			req.message = reader.Get(req.message);

			fcPacket_RequestToJoinGuildAck ack = new fcPacket_RequestToJoinGuildAck();
			ack.result = RequestToJoin(player, GameState.Instance.Guild(req.guild_no), Text.Decoded(req.message));
			if (ack.result == 0 && player.GuildNo == req.guild_no)
				ack.guild_no = req.guild_no;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RequestToJoinGuildAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.guild_no).Put(ack.join_guild_limit_time_seconds).Bytes());
		}

		// The guild the player leads or helps to lead (null for a member or a player without one).
		private static Guild StaffGuild(Player player)
		{
			Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
			return guild != null && player.GuildGrade >= GradeStaff ? guild : null;
		}

		// GetRequestsToJoinGuildReq → GetRequestsToJoinGuildAck pages of 5: the requests to the
		// guild that the player leads (none for a member).
		private void GetRequestsToJoinGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				Guild guild = StaffGuild(player);
				List<GuildJoinRequest> requests = guild != null ? guild.Requests : new List<GuildJoinRequest>();
				int page = 0;
				do
				{
					fcPacket_GetRequestsToJoinGuildAck ack = new fcPacket_GetRequestsToJoinGuildAck();
					int count = Math.Min(ack.requests.Length, requests.Count - page);
					for (int i = 0; i < count; ++i)
					{
						GuildJoinRequest request = requests[page + i];
						Player asker = GameState.Instance.PlayerByNo(request.PlayerNo);
						Hero hero = asker != null ? asker.Hero(asker.LeaderHeroNo) : null;
						GuildRequestsToJoin info = ack.requests[i];
						info.player_no = (ulong)request.PlayerNo;
						info.name = Text.Chars(asker != null ? asker.Name : "", info.name.Length);
						info.level = hero != null ? (short)hero.Level : (short)1;
						info.leader_hero_key = hero != null ? (short)hero.Key : (short)0;
						info.message = Text.Chars(request.Message, info.message.Length);
						info.request_time_seconds = (int)(DateTime.UtcNow - request.Time).TotalSeconds;
						info.frame_no = asker != null ? asker.FrameNo : 0;
					}
					ack.request_count = count;
					ack.start = page == 0;
					page += ack.requests.Length;
					ack.end = page >= requests.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetRequestsToJoinGuildAck).Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.request_count);
					foreach (GuildRequestsToJoin info in ack.requests)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Bytes());
				} while (page < requests.Count);
			}
		}

		// AcceptRequestToJoinGuildReq → AcceptRequestToJoinGuildAck: 0 the asker joins; 1 no such
		// request (or not the leader's to accept), 2 the asker joined another guild meanwhile, 3 the guild is full.
		private void AcceptRequestToJoinGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_AcceptRequestToJoinGuildReq(), frame);
			fcPacket_AcceptRequestToJoinGuildAck ack = new fcPacket_AcceptRequestToJoinGuildAck();
			ack.accept_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Guild guild = StaffGuild(player);
				Player asker = GameState.Instance.PlayerByNo((long)no);
				if (guild == null || asker == null || !guild.Requests.Exists(r => r.PlayerNo == asker.Uid))
					ack.result = 1;
				else if (asker.GuildNo > 0)
					ack.result = 2;
				else if (guild.Members.Count >= fcE_CONST.MAX_GUILD_MEMBER_COUNT)
					ack.result = 3;
				else
					JoinGuild(guild, asker);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_AcceptRequestToJoinGuildAck).Put(ack.tmp1).Put(ack.result).Put(ack.accept_player_no).Bytes());
		}

		// RejectRequestToJoinGuildReq → RejectRequestToJoinGuildAck: the request is dropped (1 when there is none).
		private void RejectRequestToJoinGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_RejectRequestToJoinGuildReq(), frame);
			fcPacket_RejectRequestToJoinGuildAck ack = new fcPacket_RejectRequestToJoinGuildAck();
			ack.reject_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Guild guild = StaffGuild(player);
				ack.result = guild != null && guild.Requests.RemoveAll(r => r.PlayerNo == (long)no) > 0 ? (byte)0 : (byte)1;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RejectRequestToJoinGuildAck).Put(ack.tmp1).Put(ack.result).Put(ack.reject_player_no).Bytes());
		}

		// QuitGuildReq (oneself, or a member the master or staff sends away) → QuitGuildAck: 0 gone;
		// 1 not a member, or not one's to send away (the master stays while others are in the guild).
		private void QuitGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_QuitGuildReq(), frame);
			fcPacket_QuitGuildAck ack = new fcPacket_QuitGuildAck();
			ack.quit_player_no = no;
			ack.result = 1;
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				Player quitter = GameState.Instance.PlayerByNo((long)no);
				bool mine = quitter == player ? player.GuildGrade != GradeMaster : player.GuildGrade > (quitter != null ? quitter.GuildGrade : GradeMaster);
				if (guild != null && quitter != null && guild.Members.Contains(quitter.Uid) && mine)
				{
					guild.Members.Remove(quitter.Uid);
					quitter.GuildNo = 0;
					quitter.GuildGrade = GradeMember;
					AddLog(guild, quitter, quitter == player ? LogLeft : LogSentAway, quitter == player ? "" : player.Name, 0);
					ack.result = 0;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_QuitGuildAck).Put(ack.tmp1).Put(ack.result).Put(ack.quit_player_no).Bytes());
		}

		// DeleteGuildReq → DeleteGuildAck: the master alone in the guild disbands it (1 otherwise).
		private void DeleteGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_DeleteGuildAck ack = new fcPacket_DeleteGuildAck();
			ack.result = 1;
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				if (guild != null && guild.MasterNo == player.Uid && guild.Members.Count == 1)
				{
					GameState.Instance.Guilds.Remove(guild);
					ack.guild_no = (ulong)guild.No;
					player.GuildNo = 0;
					player.GuildGrade = GradeMember;
					ack.result = 0;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_DeleteGuildAck).Put(ack.tmp1).Put(ack.guild_no).Put(ack.result).Bytes());
		}

		// SetGuildNoticeReq → SetGuildNoticeAck with the new notice (result 1 for a member).
		private void SetGuildNotice(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SetGuildNoticeReq req = new fcPacket_SetGuildNoticeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.notice = reader.Get(req.notice);
			string text = Text.Decoded(req.notice);

			fcPacket_SetGuildNoticeAck ack = new fcPacket_SetGuildNoticeAck();
			lock (GameState.Instance.Sync)
			{
				Guild guild = StaffGuild(player);
				ack.result = guild != null ? (byte)0 : (byte)1;
				if (guild != null)
					guild.Notice = text;
			}
			ack.notice = Text.Chars(text, ack.notice.Length);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetGuildNoticeAck).Put(ack.tmp1).Put(ack.result).Put(ack.notice).Bytes());
		}

		// SetGuildInfoReq (symbol, join rule, leader hero level) → SetGuildInfoAck: 0 the master's
		// guild takes them, 1 for anyone else.
		private void SetGuildInfo(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SetGuildInfoReq req = new fcPacket_SetGuildInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.guild_no = reader.Get(req.guild_no);
			req.symbol = reader.Get(req.symbol);
			req.join_type = reader.Get(req.join_type);
			req.acceptable_leader_hero_level = reader.Get(req.acceptable_leader_hero_level);

			fcPacket_SetGuildInfoAck ack = new fcPacket_SetGuildInfoAck();
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				ack.result = guild != null && guild.MasterNo == player.Uid && guild.No == req.guild_no ? (byte)0 : (byte)1;
				if (ack.result == 0)
				{
					guild.JoinType = req.join_type;
					guild.AcceptableLevel = req.acceptable_leader_hero_level;
					Array.Copy(req.symbol, guild.Symbol, Math.Min(req.symbol.Length, guild.Symbol.Length));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetGuildInfoAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// The world flag's key (the Flag sheet's row named "ALL"), the flag of a guild open to every nation.
		private static uint WorldFlag()
		{
			return uint.Parse(GameState.SheetRows("Flag").Find(row => row["CountryName"].Contains("ALL"))["Key"]);
		}

		// SetGuildNationCodeReq (united) → SetGuildNationCodeAck: the master's guild shows the world flag
		// or the master's nation from now on; 1 for anyone else. The ack names the guild's nation.
		private void SetGuildNationCode(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SetGuildNationCodeReq req = new fcPacket_SetGuildNationCodeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.united = reader.Get(req.united);

			fcPacket_SetGuildNationCodeAck ack = new fcPacket_SetGuildNationCodeAck();
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				ack.result = guild != null && guild.MasterNo == player.Uid ? (byte)0 : (byte)1;
				if (ack.result == 0)
					guild.NationCode = req.united ? WorldFlag() : player.NationCode;
				ack.nation_code = guild != null ? guild.NationCode : 0;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetGuildNationCodeAck).Put(ack.tmp1).Put(ack.result).Put(ack.nation_code).Bytes());
		}

		// SearchGuildAdvancedReq (nation, leader hero level range, join rule, last_guild_no) → SearchGuildAdvancedAck
		// pages of 5: the world's guilds of that join rule whose leader hero level (1 when they ask none) is in the
		// range and whose flag is the nation's (any flag for the world flag or none picked), oldest first from
		// last_guild_no (the guild after the ten the list shows) on; none: one empty page, the game says so.
		private void SearchGuildAdvanced(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SearchGuildAdvancedReq req = new fcPacket_SearchGuildAdvancedReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.nation_code = reader.Get(req.nation_code);
			req.acceptable_leader_hero_level_min = reader.Get(req.acceptable_leader_hero_level_min);
			req.acceptable_leader_hero_level_max = reader.Get(req.acceptable_leader_hero_level_max);
			req.join_type = reader.Get(req.join_type);
			req.last_guild_no = reader.Get(req.last_guild_no);
			bool anyNation = req.nation_code == WorldFlag() || GameState.SheetRow("Flag", (int)req.nation_code) == null;

			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Guild> found = new List<Guild>();
				foreach (Guild guild in GameState.Instance.Guilds)
				{
					Player master = GameState.Instance.PlayerByNo(guild.MasterNo);
					short level = Math.Max(guild.AcceptableLevel, (short)1);
					if (master != null && master.WorldNo == _world_no && (ulong)guild.No >= req.last_guild_no && guild.JoinType == req.join_type
						&& level >= req.acceptable_leader_hero_level_min && level <= req.acceptable_leader_hero_level_max
						&& (anyNation || guild.NationCode == req.nation_code))
						found.Add(guild);
				}
				SendGuildPages(connection, found, fcPacketType.Packet_SearchGuildAdvancedAck);
			}
		}

		// SetGuildIntroductionReq → SetGuildIntroductionAck with the new introduction (result 1 for a member).
		private void SetGuildIntroduction(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SetGuildIntroductionReq req = new fcPacket_SetGuildIntroductionReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.introduction = reader.Get(req.introduction);
			string text = Text.Decoded(req.introduction);

			fcPacket_SetGuildIntroductionAck ack = new fcPacket_SetGuildIntroductionAck();
			lock (GameState.Instance.Sync)
			{
				Guild guild = StaffGuild(player);
				ack.result = guild != null ? (byte)0 : (byte)1;
				if (guild != null)
					guild.Introduction = text;
			}
			ack.introduction = Text.Chars(text, ack.introduction.Length);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetGuildIntroductionAck).Put(ack.tmp1).Put(ack.result).Put(ack.introduction).Bytes());
		}

		// A member of the master's own guild other than the master (null otherwise).
		private static Player MasterOver(Player master, ulong no)
		{
			Guild guild = master.GuildNo > 0 ? GameState.Instance.Guild(master.GuildNo) : null;
			Player member = GameState.Instance.PlayerByNo((long)no);
			if (guild == null || guild.MasterNo != master.Uid || member == null || member == master || !guild.Members.Contains(member.Uid))
				return null;
			return member;
		}

		// SetGuildMemberGradeReq → SetGuildMemberGradeAck: the master makes a member staff or member
		// again (result 1 for anyone else or another grade).
		private void SetGuildMemberGrade(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SetGuildMemberGradeReq req = new fcPacket_SetGuildMemberGradeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.grade_player_no = reader.Get(req.grade_player_no);
			req.grade = reader.Get(req.grade);

			fcPacket_SetGuildMemberGradeAck ack = new fcPacket_SetGuildMemberGradeAck();
			ack.grade_player_no = req.grade_player_no;
			ack.grade = req.grade;
			lock (GameState.Instance.Sync)
			{
				Player member = MasterOver(player, req.grade_player_no);
				ack.result = member != null && req.grade < GradeMaster ? (byte)0 : (byte)1;
				if (ack.result == 0)
				{
					member.GuildGrade = req.grade;
					AddLog(GameState.Instance.Guild(player.GuildNo), member, LogGrade, "", req.grade);
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetGuildMemberGradeAck).Put(ack.tmp1).Put(ack.result).Put(ack.grade_player_no).Put(ack.grade).Bytes());
		}

		// HandOverGuildMasterReq → HandOverGuildMasterAck: the member becomes master, the old master
		// staff (result 1 for anyone but the master).
		private void HandOverGuildMaster(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_HandOverGuildMasterReq(), frame);
			fcPacket_HandOverGuildMasterAck ack = new fcPacket_HandOverGuildMasterAck();
			ack.new_master_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Player member = MasterOver(player, no);
				ack.result = member != null ? (byte)0 : (byte)1;
				if (member != null)
				{
					GameState.Instance.Guild(player.GuildNo).MasterNo = member.Uid;
					member.GuildGrade = GradeMaster;
					player.GuildGrade = GradeStaff;
					AddLog(GameState.Instance.Guild(player.GuildNo), member, LogGrade, "", GradeMaster);
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_HandOverGuildMasterAck).Put(ack.tmp1).Put(ack.result).Put(ack.new_master_player_no).Bytes());
		}

		// TakeOverGuildMasterReq → TakeOverGuildMasterAck: a member takes the guild over from a master
		// who has been away (offline) for the other data's GuildMasterChangeTime (staff) or
		// GuildMasterChangeTimeMember (members); the old master becomes staff. Result 1 otherwise.
		private void TakeOverGuildMaster(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_TakeOverGuildMasterAck ack = new fcPacket_TakeOverGuildMasterAck();
			ack.result = 1;
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				Player master = guild != null ? GameState.Instance.PlayerByNo(guild.MasterNo) : null;
				if (master != null && master != player && !IsOnline(master))
				{
					int away = GameState.Instance.OtherDataInt(player.GuildGrade == GradeStaff ? "GuildMasterChangeTime" : "GuildMasterChangeTimeMember");
					if ((DateTime.UtcNow - master.LastLogout).TotalSeconds >= away)
					{
						guild.MasterNo = player.Uid;
						player.GuildGrade = GradeMaster;
						master.GuildGrade = GradeStaff;
						AddLog(guild, player, LogGrade, "", GradeMaster);
						ack.result = 0;
					}
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_TakeOverGuildMasterAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// GetGuildRankingListReq (type, page) → GetGuildRankingListAck, a page of 10: the world's
		// guilds by score (their members' scores on the players' board of the same number added up,
		// the guild match kills on the kill board), ties by number.
		private void GetGuildRankingList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GetGuildRankingListReq req = new fcPacket_GetGuildRankingListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.rank_type = reader.Get(req.rank_type);
			req.page_no = reader.Get(req.page_no);

			fcPacket_GetGuildRankingListAck ack = new fcPacket_GetGuildRankingListAck();
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Guild> board = new List<Guild>();
				foreach (Guild guild in GameState.Instance.Guilds)
				{
					Player master = GameState.Instance.PlayerByNo(guild.MasterNo);
					if (master != null && master.WorldNo == _world_no)
						board.Add(guild);
				}
				Func<Guild, ulong> score = g =>
				{
					int kills;
					if (req.rank_type == (int)fcE_RANKING_GUILD_TYPE.BattleZoneHeroKillGuild)
						return GameState.Instance.GuildWarKills.TryGetValue(g.No, out kills) ? (ulong)kills : 0;
					ulong total = 0;
					foreach (Player member in Players(g.Members))
						total += RankScore(member, req.rank_type);
					return total;
				};
				board.Sort((x, y) => score(x) != score(y) ? score(y).CompareTo(score(x)) : x.No.CompareTo(y.No));
				int first = Math.Max(0, req.page_no - 1) * ack.rankings.Length;
				ack.total_count = board.Count;
				ack.start = true;
				ack.end = true;
				for (int i = 0; i < ack.rankings.Length && first + i < board.Count; ++i)
				{
					Guild guild = board[first + i];
					GuildRankingInfo info = ack.rankings[i];
					info._guild_rank = first + i + 1;
					info._guild_mark1 = guild.Symbol[0];
					info._guild_mark2 = guild.Symbol[1];
					info._guild_mark3 = guild.Symbol[2];
					info._guild_mark4 = guild.Symbol[3];
					info._guild_no = guild.No;
					info._guild_name = Text.Chars(guild.Name, info._guild_name.Length);
					info._guild_score = score(guild);
					info._guild_nation_code = (int)guild.NationCode;
					info._guild_level = guild.Level;
					ack.ranking_count = i + 1;
				}
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetGuildRankingListAck).Put(ack.tmp1)
				.Put(ack.total_count).Put(ack.start).Put(ack.end).Put(ack.ranking_count);
			foreach (GuildRankingInfo info in ack.rankings)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Bytes());
		}

		// GetGuildMemberRankingListReq (type) → GetGuildMemberRankingListAck pages of 10: the members
		// of the player's guild (none without one) by their score on the players' board of the same
		// number, as on that board.
		private void GetGuildMemberRankingList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GetGuildMemberRankingListReq req = new fcPacket_GetGuildMemberRankingListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.rank_type = reader.Get(req.rank_type);
			lock (GameState.Instance.Sync)
			{
				Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
				List<Player> members = guild != null ? Players(guild.Members) : new List<Player>();
				Dictionary<Player, ulong> scores = SortByScore(members, req.rank_type);
				int page = 0;
				do
				{
					fcPacket_GetGuildMemberRankingListAck ack = new fcPacket_GetGuildMemberRankingListAck();
					int count = Math.Min(ack.rankings.Length, members.Count - page);
					for (int i = 0; i < ack.rankings.Length; ++i)
						ack.rankings[i] = i < count ? RankingRow(members[page + i], page + i + 1, scores[members[page + i]]) : new RankingInfo();
					ack.ranking_count = count;
					ack.start = page == 0;
					page += ack.rankings.Length;
					ack.end = page >= members.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetGuildMemberRankingListAck).Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.ranking_count);
					foreach (RankingInfo info in ack.rankings)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Bytes());
				} while (page < members.Count);
			}
		}
	}
}
