// Stand-in for the game server's answers to the guild war and the raid help.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleGuildWar()
		{
			Handle(fcPacketType.Packet_EnterGuildWarReq, EnterGuildWar);
			Handle(fcPacketType.Packet_GetNeedsOfHelpRaidReq, GetNeedsOfHelpRaid);
			Handle(fcPacketType.Packet_HelpRaidReq, HelpRaid);
			Handle(fcPacketType.Packet_CancelHelpRaidReq, CancelHelpRaid);
		}

		// The members of the guild in the match's battle: those signed in who entered it, and the
		// played members (not signed in, with a hero), who are there from its start.
		private List<Player> InGuildWar(long guildNo, GuildWarMatch match)
		{
			List<Player> list = new List<Player>();
			List<Player> entered;
			GameState.Instance.GuildWarEntered.TryGetValue(match.No, out entered);
			foreach (long no in GameState.Instance.Guild(guildNo).Members.ToArray())
			{
				Player member = GameState.Instance.PlayerByNo(no);
				if (member != null && member.Hero(member.HeroNo) != null && (LinkOf(member) == null || (entered != null && entered.Contains(member))))
					list.Add(member);
			}
			return list;
		}

		// A member as the guild match acks carry it: the player and its leader hero.
		private static GuildWarMember GuildWarMemberOf(Player member)
		{
			GuildWarMember info = new GuildWarMember();
			Hero hero = member.Hero(member.LeaderHeroNo) ?? member.Hero(member.HeroNo);
			info.player_no = (ulong)member.Uid;
			info.player_name = Text.Chars(member.Name, info.player_name.Length);
			info.player_level = (short)member.Level;
			info.player_nation_code = member.NationCode;
			info.player_frame_no = member.FrameNo;
			if (hero != null)
			{
				info.player_leader_hero_no = (ulong)hero.Uid;
				info.player_leader_hero_key = (short)hero.Key;
				info.player_leader_hero_level = (short)hero.Level;
			}
			return info;
		}

		// The two guilds' records of the match's battle (GetGuildWarInfoBattleAck): the members in
		// it, the heroes brought down and the points they gave (GuildMatchGetPointPlayer each).
		private void GuildWarBattle(GuildWarBattleInfo[] battle, GuildWarMatch match)
		{
			foreach (GuildWarBattleInfo info in battle)
			{
				int kills;
				GameState.Instance.GuildWarKills.TryGetValue(info.guild_no, out kills);
				info.kills = kills;
				info.point = kills * GameState.Instance.OtherDataInt("GuildMatchGetPointPlayer");
				info.player_count = (byte)InGuildWar(info.guild_no, match).Count;
			}
		}

		// After the battle's record: GetGuildWarInfoBattleMembersAck of each guild, the members in
		// the battle (up to ten).
		private void SendGuildWarBattleMembers(Connection connection, long guildNo, GuildWarMatch match)
		{
			foreach (long no in new[] { guildNo, match.Opponent })
			{
				fcPacket_GetGuildWarInfoBattleMembersAck ack = new fcPacket_GetGuildWarInfoBattleMembersAck();
				ack.guild_no = no;
				foreach (Player member in InGuildWar(no, match))
					if (ack.guild_war_member_count < ack.guild_war_members.Length)
						ack.guild_war_members[ack.guild_war_member_count++] = GuildWarMemberOf(member);
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetGuildWarInfoBattleMembersAck)
					.Put(ack.tmp1).Put(ack.guild_no).Put(ack.guild_war_member_count);
				foreach (GuildWarMember info in ack.guild_war_members)
					writer.Put(s => info.Serialize(ref s));
				connection.Send(writer.Bytes());
			}
		}

		// EnterGuildWarReq (no ack of its own) → once the guild's match has begun, the player enters
		// its battle: the mission of the match's map (its GuildMatchMapKey row), the guild's
		// members in the battle beside the player and the other guild's against it.
		private void EnterGuildWar(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Player> team, opponents;
			int mission;
			lock (GameState.Instance.Sync)
			{
				Guild guild = GuildOf(player);
				GuildWarMatch match;
				if (guild == null || !GameState.Instance.GuildWarMatches.TryGetValue(guild.No, out match) || match.Start > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
					return;
				List<Player> entered;
				if (!GameState.Instance.GuildWarEntered.TryGetValue(match.No, out entered))
					GameState.Instance.GuildWarEntered[match.No] = entered = new List<Player>();
				if (!entered.Contains(player))
					entered.Add(player);
				mission = int.Parse(GameState.OtherDataListRow("GuildMatchMapKey", GameState.Instance.GuildWarRequests[guild.No].Key.ToString())["Param2"]);
				team = InGuildWar(guild.No, match);
				opponents = InGuildWar(match.Opponent, match);
			}
			StartPartyBattle(mission, team, opponents);
		}

		// In a guild match's battle, a hero brought down by a hero of the other guild counts for the
		// killer's guild: NotifyGuildWarKillPointAck with that guild's kills.
		private static void GuildWarKill(Player player, Player killer, List<byte[]> packets)
		{
			Dictionary<string, string> mission = GameState.SheetRow("Mission", player.BattleMission);
			if (mission["MissionType"] != "GuildMatch")
				return;
			int kills;
			GameState.Instance.GuildWarKills.TryGetValue(killer.GuildNo, out kills);
			GameState.Instance.GuildWarKills[killer.GuildNo] = ++kills;
			fcPacket_NotifyGuildWarKillPointAck ack = new fcPacket_NotifyGuildWarKillPointAck();
			ack.guild_no = killer.GuildNo;
			ack.kill_point = kills;
			packets.Add(new AckWriter(ack, fcPacketType.Packet_NotifyGuildWarKillPointAck).Put(ack.tmp1).Put(ack.guild_no).Put(ack.kill_point).Bytes());
		}

		// The team the game gives a hero in the viewer's battle: in a guild match the two guilds are
		// teams 10 (red: the guild of the smaller number) and 11, else the team given.
		private static byte GuildWarTeam(Player viewer, Player owner, byte team)
		{
			Dictionary<string, string> mission = GameState.SheetRow("Mission", viewer.BattleMission);
			GuildWarMatch match;
			if (mission == null || mission["MissionType"] != "GuildMatch" || !GameState.Instance.GuildWarMatches.TryGetValue(owner.GuildNo, out match))
				return team;
			return (byte)(owner.GuildNo < match.Opponent ? 10 : 11);
		}

		// The raid parties that ask for help and can take one more player: a party none of whose
		// members is signed in any more asks no more.
		private List<Party> AskingHelp()
		{
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.RaidHelpAsked.RemoveAll(p => !GameState.Instance.Parties.Contains(p) || p.Members.Count >= RaidPartySize
					|| !p.Members.Exists(m => LinkOf(m) != null));
				return new List<Party>(GameState.Instance.RaidHelpAsked);
			}
		}

		// The player joins the raid party: AddRaidPartyPlayerAck to its members.
		private void AddRaidPartyPlayer(Party party, Player other)
		{
			fcPacket_AddRaidPartyPlayerAck add = new fcPacket_AddRaidPartyPlayerAck();
			lock (GameState.Instance.Sync)
			{
				party.Members.Add(other);
				add.party_no = party.No;
				add.party_player_info = MemberInfo(party, other);
			}
			SendToParty(party, new AckWriter(add, fcPacketType.Packet_AddRaidPartyPlayerAck).Put(add.tmp1).Put(add.party_no)
				.Put(s => add.party_player_info.Serialize(ref s)).Bytes());
		}

		// GetNeedsOfHelpRaidReq → GetNeedsOfHelpRaidAck: how many raid parties ask for help (a
		// helper's own party among them while the helper waits in it).
		private void GetNeedsOfHelpRaid(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_GetNeedsOfHelpRaidAck ack = new fcPacket_GetNeedsOfHelpRaidAck();
			ack.waiting_count = AskingHelp().Count;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetNeedsOfHelpRaidAck).Put(ack.tmp1).Put(ack.waiting_count).Bytes());
		}

		// HelpRaidReq → the helper joins the party that asked first: HelpRaidAck (success),
		// NotifyFindingHelpRaidPartyPlayersAck (the helper waits for the party), the party's
		// AddRaidPartyPlayerAck; a party made full starts its battle. HelpRaidAck
		// no_gameplay_server when no party asks for help.
		private void HelpRaid(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Party> asking = AskingHelp().FindAll(p => !p.Members.Contains(player));
			fcPacket_HelpRaidAck ack = new fcPacket_HelpRaidAck();
			ack.result = (byte)(asking.Count > 0 ? fcPacket_HelpRaidAck.result_type.success : fcPacket_HelpRaidAck.result_type.no_gameplay_server);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_HelpRaidAck).Put(ack.tmp1).Put(ack.result).Bytes());
			if (asking.Count == 0)
				return;
			fcPacket_NotifyFindingHelpRaidPartyPlayersAck notice = new fcPacket_NotifyFindingHelpRaidPartyPlayersAck();
			connection.Send(new AckWriter(notice, fcPacketType.Packet_NotifyFindingHelpRaidPartyPlayersAck).Put(notice.tmp1).Bytes());
			// The helper leaves a party it was in before.
			Party before = GameState.Instance.PartyOf(player);
			if (before != null)
				lock (GameState.Instance.Sync)
				{
					before.Members.Remove(player);
				}
			Party party = asking[0];
			AddRaidPartyPlayer(party, player);
			if (party.Members.Count < RaidPartySize)
				return;
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.RaidHelpAsked.Remove(party);
			}
			StartPartyBattle(party.MapKey, party.Members, new List<Player>());
		}

		// CancelHelpRaidReq → the helper leaves the party it waits in; CancelHelpRaidAck.
		private void CancelHelpRaid(Connection connection, byte[] frame)
		{
			Party party = connection.Player != null ? GameState.Instance.PartyOf(connection.Player) : null;
			if (party != null)
				lock (GameState.Instance.Sync)
				{
					party.Members.Remove(connection.Player);
				}
			fcPacket_CancelHelpRaidAck ack = new fcPacket_CancelHelpRaidAck();
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelHelpRaidAck).Put(ack.tmp1).Bytes());
		}
	}
}
