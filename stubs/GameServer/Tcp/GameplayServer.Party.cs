// Stand-in for the game server's answers to the requests of the jobs: raid, deathmatch, ranking match, world boss, guild match.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class GameplayServer
	{
		// World boss map keys start at 3000; a boss's slot in the acks is its key - 3000 + 1.
		private const int WorldBossFirstKey = 3000;
		private const int RaidPartySize = 3;
		// The ranking match rows of OtherDataOne: the wait between matches, the carat that ends it.
		private const int RankingMatchWaitTimeKey = 3000;
		private const int RankingMatchRemoveWaitTimeCostKey = 3001;
		// The guild match's wait (minutes) between the pairing and the match (OtherDataOne).
		private const int GuildMatchWaitTimeKey = 3002;
		// The guild match maps of OtherDataList (GuildMatchMap rows: map number, levels, guild point).
		private const int GuildMatchMapFirstKey = 3008;
		private const int GuildMatchMapCount = 1;
		// The deathmatch mission of the data (Mission sheet, sub mission type DeathMatch): two
		// parties of three.
		internal const int DeathMatchMapKey = 3003;
		private const int DeathMatchPartySize = 3;

		private void HandleParty()
		{
			Handle(fcPacketType.Packet_GetRankingMatchInfoReq, GetRankingMatchInfo);
			Handle(fcPacketType.Packet_RefreshRankingMatchInfoReq, GetRankingMatchInfo);
			Handle(fcPacketType.Packet_GetRankingMatchHistoryReq, GetRankingMatchHistory);
			Handle(fcPacketType.Packet_StartRankingMatchReq, StartRankingMatch);
			Handle(fcPacketType.Packet_RemoveRankingMatchCooltimeReq, RemoveRankingMatchCooltime);
			Handle(fcPacketType.Packet_GetWorldBossInfoReq, GetWorldBossInfo);
			Handle(fcPacketType.Packet_RequestWorldBossRewardReq, RequestWorldBossReward);
			Handle(fcPacketType.Packet_CreateRaidPartyReq, CreateRaidParty);
			Handle(fcPacketType.Packet_AddRaidPartyPlayerReq, AddRaidPartyPlayerReq);
			Handle(fcPacketType.Packet_GetRaidPartyPlayersReq, GetRaidPartyPlayers);
			Handle(fcPacketType.Packet_RaidPartyPlayerReadyReq, RaidPartyPlayerReady);
			Handle(fcPacketType.Packet_GetRaidWaitingPlayerCountReq, GetRaidWaitingPlayerCount);
			Handle(fcPacketType.Packet_FindRaidPartyPlayersReq, FindRaidPartyPlayers);
			Handle(fcPacketType.Packet_CancelFindingRaidPartyPlayersReq, CancelFindingRaidPartyPlayers);
			Handle(fcPacketType.Packet_StartRaidBattleReq, StartRaidBattle);
			Handle(fcPacketType.Packet_RemoveRaidPartyPlayerReq, RemoveRaidPartyPlayer);
			Handle(fcPacketType.Packet_CreateDeathMatchPartyReq, CreateDeathMatchParty);
			Handle(fcPacketType.Packet_FindDeathMatchPartyReq, FindDeathMatchParty);
			Handle(fcPacketType.Packet_CancelFindingDeathMatchPartyReq, CancelFindingDeathMatchParty);
			Handle(fcPacketType.Packet_AddDeathMatchPartyPlayerReq, (c, f) => { if (c.Player != null) JoinDeathMatchParty(c.Player, PartyNo(f)); });
			Handle(fcPacketType.Packet_GetDeathMatchPartyPlayersReq, GetDeathMatchPartyPlayers);
			Handle(fcPacketType.Packet_DeathMatchPartyPlayerReadyReq, DeathMatchPartyPlayerReady);
			Handle(fcPacketType.Packet_RemoveDeathMatchPartyPlayerReq, RemoveDeathMatchPartyPlayer);
			Handle(fcPacketType.Packet_GetGuildWarInfoReq, GetGuildWarInfo);
			Handle(fcPacketType.Packet_RequestGuildWarReq, RequestGuildWar);
			Handle(fcPacketType.Packet_CancelGuildWarReq, CancelGuildWar);
			Handle(fcPacketType.Packet_GetGuildWarMembersReq, GetGuildWarMembers);
		}

		// The party requests that carry only the party number after the header fields.
		private static ulong PartyNo(byte[] frame)
		{
			fcPacket_GetRaidPartyPlayersReq req = new fcPacket_GetRaidPartyPlayersReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			return reader.Get(req.party_no);
		}

		private static Party PartyByNo(ulong no)
		{
			lock (GameState.Instance.Sync)
			{
				return GameState.Instance.Parties.Find(p => p.No == no);
			}
		}

		// The game link of a player that is signed in, or null.
		private Connection LinkOf(Player player)
		{
			return Connections().Find(c => c.Player == player);
		}

		private void SendToParty(Party party, byte[] bytes)
		{
			foreach (Player member in party.Members.ToArray())
			{
				Connection link = LinkOf(member);
				if (link != null)
					link.Send(bytes);
			}
		}

		private RaidPartyPlayerInfo MemberInfo(Party party, Player member)
		{
			RaidPartyPlayerInfo info = new RaidPartyPlayerInfo();
			info.account_no = (ulong)GameState.Instance.AccountOf(member).AccountNo;
			info.player_no = (ulong)member.Uid;
			info.gameplay_no = _world_no;
			info.is_master = party.Members[0] == member;
			info.ready = party.Ready.Contains(member);
			info.connected = LinkOf(member) != null;
			Hero hero = member.Hero(member.HeroNo);
			if (hero != null)
			{
				info.hero_key = hero.Key;
				info.hero_level = hero.Level;
			}
			return info;
		}

		// CreateRaidPartyReq → CreateRaidPartyAck: a new party on the map with the player as its
		// master (result 0), or the party on the map the player is in already (result 1).
		private void CreateRaidParty(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CreateRaidPartyReq req = new fcPacket_CreateRaidPartyReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.content_map_key = reader.Get(req.content_map_key);
			RaidPartyPlayerInfo info = req.party_player_info;
			info.account_no = reader.Get(info.account_no);
			info.player_no = reader.Get(info.player_no);
			info.gameplay_no = reader.Get(info.gameplay_no);
			info.is_master = reader.Get(info.is_master);
			info.ready = reader.Get(info.ready);
			info.battle = reader.Get(info.battle);
			info.connected = reader.Get(info.connected);
			info.hero_key = reader.Get(info.hero_key);
			info.hero_level = reader.Get(info.hero_level);

			fcPacket_CreateRaidPartyAck ack = new fcPacket_CreateRaidPartyAck();
			lock (GameState.Instance.Sync)
			{
				bool made;
				Party party = PartyOrNew(player, req.content_map_key, out made);
				ack.result = made ? (byte)fcPacket_CreateRaidPartyAck.result_type.success : (byte)fcPacket_CreateRaidPartyAck.result_type.failed_to_create_party;
				ack.party_no = party.No;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CreateRaidPartyAck).Put(ack.tmp1).Put(ack.result).Put(ack.party_no).Bytes());
		}

		// The player's party on the map; a player in none there leaves the party it was in and
		// leads a new one of its own on the map.
		private Party PartyOrNew(Player player, int mapKey, out bool made)
		{
			Party party = GameState.Instance.PartyOf(player);
			made = party == null || party.MapKey != mapKey;
			if (made)
			{
				if (party != null)
					LeaveParty(party, player);
				party = new Party((ulong)GameState.Instance.NewUid(), mapKey);
				party.Members.Add(player);
				GameState.Instance.Parties.Add(party);
			}
			return party;
		}

		// AddRaidPartyPlayerReq (the player's game joins the party its master asked it to) → the
		// player joins while a seat is free (AddRaidPartyPlayer), leaving the party it was in.
		private void AddRaidPartyPlayerReq(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AddRaidPartyPlayerReq req = new fcPacket_AddRaidPartyPlayerReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.map_key = reader.Get(req.map_key);
			req.party_no = reader.Get(req.party_no);
			Party party = PartyByNo(req.party_no);
			lock (GameState.Instance.Sync)
			{
				if (party == null || party.Members.Contains(player) || party.Members.Count >= RaidPartySize)
					return;
				Party before = GameState.Instance.PartyOf(player);
				if (before != null)
					LeaveParty(before, player);
			}
			AddRaidPartyPlayer(party, player);
		}

		// GetRaidPartyPlayersReq → GetRaidPartyPlayersAck: the party's members, the master first.
		private void GetRaidPartyPlayers(Connection connection, byte[] frame)
		{
			Party party = PartyByNo(PartyNo(frame));
			if (connection.Player == null || party == null)
				return;
			fcPacket_GetRaidPartyPlayersAck ack = new fcPacket_GetRaidPartyPlayersAck();
			lock (GameState.Instance.Sync)
			{
				ack.party_info.party_no = party.No;
				ack.party_info.party_player_count = party.Members.Count;
				for (int i = 0; i < party.Members.Count; ++i)
					ack.party_info.party_players[i] = MemberInfo(party, party.Members[i]);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetRaidPartyPlayersAck).Put(ack.tmp1)
				.Put(s => ack.party_info.Serialize(ref s)).Bytes());
		}

		// RaidPartyPlayerReadyReq → RaidPartyPlayerReadyAck (the state asked for), and
		// NotifyPartyPlayerReadyAck with the member's new state to the party.
		private void RaidPartyPlayerReady(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RaidPartyPlayerReadyReq req = new fcPacket_RaidPartyPlayerReadyReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.party_no = reader.Get(req.party_no);
			req.ready = reader.Get(req.ready);
			Party party = PartyByNo(req.party_no);
			if (party == null || !party.Members.Contains(player))
				return;
			fcPacket_RaidPartyPlayerReadyAck ack = new fcPacket_RaidPartyPlayerReadyAck();
			ack.ready = req.ready;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RaidPartyPlayerReadyAck).Put(ack.tmp1).Put(ack.ready).Bytes());
			SetReady(party, player, req.ready);
		}

		// GetRaidWaitingPlayerCountReq → GetRaidWaitingPlayerCountAck in pages of ten: for each raid
		// map, how many parties on it look for players.
		private void GetRaidWaitingPlayerCount(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			Dictionary<int, int> counts = new Dictionary<int, int>();
			foreach (Party party in AskingHelp())
			{
				int count;
				counts.TryGetValue(party.MapKey, out count);
				counts[party.MapKey] = count + 1;
			}
			List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(counts);
			int page = 0;
			do
			{
				fcPacket_GetRaidWaitingPlayerCountAck ack = new fcPacket_GetRaidWaitingPlayerCountAck();
				ack.start = page == 0;
				for (int i = 0; i < ack.waiting_counts.Length && page + i < list.Count; ++i)
				{
					ack.waiting_counts[i] = list[page + i];
					ack.count = i + 1;
				}
				page += ack.waiting_counts.Length;
				ack.end = page >= list.Count;
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetRaidWaitingPlayerCountAck).Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.count);
				foreach (KeyValuePair<int, int> pair in ack.waiting_counts)
					writer.Put(pair.Key).Put(pair.Value);
				connection.Send(writer.Bytes());
			}
			while (page < list.Count);
		}

		// FindRaidPartyPlayersReq → FindRaidPartyPlayersAck (no_gameplay_server without the party)
		// and NotifyFindingRaidPartyPlayersAck; then the resident players who wait (Waiting) join
		// (AddRaidPartyPlayerAck to the members) until the party is full, and a full party starts
		// its battle; a party still short asks for help until it is full or stops looking.
		private void FindRaidPartyPlayers(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Party party = PartyByNo(PartyNo(frame));
			fcPacket_FindRaidPartyPlayersAck ack = new fcPacket_FindRaidPartyPlayersAck();
			ack.result = (byte)(party != null && party.Members.Contains(player)
				? fcPacket_FindRaidPartyPlayersAck.result_type.success : fcPacket_FindRaidPartyPlayersAck.result_type.no_gameplay_server);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_FindRaidPartyPlayersAck).Put(ack.tmp1).Put(ack.result).Bytes());
			if (ack.result != 0)
				return;
			// The client reads this notice with the start-raid ack's fields.
			fcPacket_StartRaidBattleAck notice = new fcPacket_StartRaidBattleAck();
			SendToParty(party, new AckWriter(notice, fcPacketType.Packet_NotifyFindingRaidPartyPlayersAck).Put(notice.tmp1).Put(notice.result).Bytes());

			// A resident who waits for a match joins ready, under the lock it is found in.
			lock (GameState.Instance.Sync)
			{
				foreach (Player other in Waiting(RaidPartySize - party.Members.Count))
				{
					party.Ready.Add(other);
					AddRaidPartyPlayer(party, other);
				}
			}
			if (party.Members.Count >= RaidPartySize)
			{
				StartPartyBattle(party.MapKey, party.Members, new List<Player>());
				return;
			}
			lock (GameState.Instance.Sync)
			{
				if (!GameState.Instance.RaidHelpAsked.Contains(party))
					GameState.Instance.RaidHelpAsked.Add(party);
			}
		}

		// Up to count resident players of the world who wait for a match: with a hero, in no party
		// of a signed-in player nor the rivals of one in its match; each leaves the party it was in.
		// The caller holds the lock until those found have joined their match.
		private List<Player> Waiting(int count)
		{
			List<Player> found = new List<Player>();
			foreach (Player other in GameState.Instance.Residents(_world_no))
			{
				if (found.Count >= count)
					break;
				Party busy = GameState.Instance.PartyOf(other);
				if (other.Hero(other.HeroNo) == null || LinkOf(other) != null || (busy != null && (busy.Members.Exists(m => LinkOf(m) != null)
					|| GameState.Instance.Parties.Exists(p => p.Rivals == busy && p.Members.Exists(m => LinkOf(m) != null)))))
					continue;
				lock (GameState.Instance.Sync)
				{
					if (busy != null)
						busy.Members.Remove(other);
				}
				found.Add(other);
			}
			return found;
		}

		// CancelFindingRaidPartyPlayersReq → CancelFindingRaidPartyPlayersAck; the party asks for
		// help no more.
		private void CancelFindingRaidPartyPlayers(Connection connection, byte[] frame)
		{
			Party party = PartyByNo(PartyNo(frame));
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.RaidHelpAsked.Remove(party);
			}
			fcPacket_CancelFindingRaidPartyPlayersAck ack = new fcPacket_CancelFindingRaidPartyPlayersAck();
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelFindingRaidPartyPlayersAck).Put(ack.tmp1).Bytes());
		}

		// StartRaidBattleReq → StartRaidBattleAck: the master starts the party's battle (result 0);
		// no_gameplay_server for a player who is not the master of the party.
		private void StartRaidBattle(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Party party = PartyByNo(PartyNo(frame));
			fcPacket_StartRaidBattleAck ack = new fcPacket_StartRaidBattleAck();
			ack.result = (byte)(party != null && party.Members[0] == player
				? fcPacket_StartRaidBattleAck.result_type.success : fcPacket_StartRaidBattleAck.result_type.no_gameplay_server);
			connection.Send(new AckWriter(ack, fcPacketType.Packet_StartRaidBattleAck).Put(ack.tmp1).Put(ack.result).Bytes());
			if (ack.result != 0)
				return;
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.RaidHelpAsked.Remove(party);
			}
			// A full deathmatch party's game asks this before its FindDeathMatchPartyReq, which
			// makes the match.
			if (party.MapKey != DeathMatchMapKey)
				StartPartyBattle(party.MapKey, party.Members, new List<Player>());
		}

		// Each member signed in starts the stage battle of the map (the answer to StartBattleReq),
		// then gets the other members' heroes beside its own (team 1) and the opponents' heroes
		// against it (team 2, fought as the map's enemies are) in CharacterListAck and
		// PlayerHeroBattleInfoListAck. Its Ready is spent: its game is not ready when it is back in
		// the lobby (fcPartyManager.Clear).
		private void StartPartyBattle(int mapKey, List<Player> team, List<Player> opponents)
		{
			fcPacket_StartBattleReq start = new fcPacket_StartBattleReq();
			start.mission_key = mapKey;
			// The hero of a player not signed in starts this battle here: its score is this battle's.
			lock (GameState.Instance.Sync)
			{
				foreach (Player other in team.Concat(opponents))
					if (LinkOf(other) == null)
					{
						other.BattleKills = 0;
						other.BattleGold = 0;
					}
			}
			foreach (Player member in team.ToArray())
			{
				Connection link = LinkOf(member);
				if (link == null)
					continue;
				StartBattle(link, start.PacketToByte());
				List<CharacterBattleInfo> heroes = new List<CharacterBattleInfo>();
				List<KeyValuePair<int, Player>> drawn = new List<KeyValuePair<int, Player>>();
				lock (GameState.Instance.Sync)
				{
					Party party = GameState.Instance.PartyOf(member);
					if (party != null)
						party.Ready.Remove(member);
					int id = 10;
					foreach (Player other in team)
					{
						if (other != member)
							heroes.Add(HeroInBattle(member, other, ++id, 1));
					}
					foreach (Player other in opponents)
						heroes.Add(HeroInBattle(member, other, ++id, 2));
					foreach (CharacterBattleInfo c in heroes)
						drawn.Add(new KeyValuePair<int, Player>(c.battle_id, member.BattleFighters[c.battle_id]));
				}
				for (int first = 0; first < heroes.Count; first += 5)
				{
					fcPacket_CharacterListAck list = new fcPacket_CharacterListAck();
					AckWriter writer = new AckWriter(list, fcPacketType.Packet_CharacterListAck).Put(list.tmp1);
					for (int i = 0; i < 5; i++)
					{
						CharacterBattleInfo c = first + i < heroes.Count ? heroes[first + i] : new CharacterBattleInfo();
						writer.Put(s => c.Serialize(ref s));
					}
					list.info_count = (byte)Math.Min(5, heroes.Count - first);
					link.Send(writer.Put(list.info_count).Bytes());
				}
				SendPlayerHeroBattleInfo(link, drawn);
			}
		}

		// PlayerHeroBattleInfoListAck (five a packet) after the CharacterListAck of other players'
		// heroes in the battle of the player of `to`, by battle id: the skills of each hero's deck
		// for the mission's deck type, what it wears, its guild's number, name and symbol, its
		// nation, battle power and level. The game draws another player's hero (with its equipment
		// and skills) only once this has come; its score board reads the guild and nation from it.
		private static void SendPlayerHeroBattleInfo(Connection to, IEnumerable<KeyValuePair<int, Player>> heroes)
		{
			List<PlayerHeroBattleInfo> infos = new List<PlayerHeroBattleInfo>();
			lock (GameState.Instance.Sync)
			{
				ushort deckType = (ushort)fcDataType.GetDeckType(GameState.SheetRow("Mission", to.Player.BattleMission)["DeckType"].Trim());
				foreach (KeyValuePair<int, Player> hero in heroes)
				{
					Player owner = hero.Value;
					PlayerHeroBattleInfo info = new PlayerHeroBattleInfo();
					info.battle_id = hero.Key;
					SkillDeckListInfo deck;
					if (owner.SkillDecks.TryGetValue(deckType, out deck))
						for (int i = 0; i < deck.count && info.skill_key_count < info.skill_key_list.Length; i++)
							info.skill_key_list[info.skill_key_count++] = deck.info[i].skill_key;
					foreach (Item item in owner.Items)
						if (item.HeroNo == owner.HeroNo && item.Position != 0 && info.item_key_count < info.item_key_list.Length)
							info.item_key_list[info.item_key_count++] = item.Key;
					Guild guild = GuildOf(owner);
					if (guild != null)
					{
						info.guild_no = guild.No;
						info.guild_name = Text.Chars(guild.Name, info.guild_name.Length);
						Array.Copy(guild.Symbol, info.guild_symbol.symbol, info.guild_symbol.symbol.Length);
					}
					info.nation_code = owner.NationCode;
					info.battle_point = BattlePower(owner);
					info.player_level = owner.Level;
					info.rating_value = owner.DeathMatchRating;
					infos.Add(info);
				}
			}
			for (int first = 0; first < infos.Count; first += 5)
			{
				fcPacket_PlayerHeroBattleInfoListAck list = new fcPacket_PlayerHeroBattleInfoListAck();
				AckWriter writer = new AckWriter(list, fcPacketType.Packet_PlayerHeroBattleInfoListAck).Put(list.tmp1);
				for (int i = 0; i < 5; i++)
				{
					PlayerHeroBattleInfo info = first + i < infos.Count ? infos[first + i] : new PlayerHeroBattleInfo();
					writer.Put(s => info.Serialize(ref s));
				}
				list.info_count = (byte)Math.Min(5, infos.Count - first);
				to.Send(writer.Put(list.info_count).Bytes());
			}
		}

		// Another player's hero in the viewer's battle: allies stand beside the spawn, opponents
		// across from it and are kept with the viewer's enemies (whose HP ends the battle).
		private static CharacterBattleInfo HeroInBattle(Player viewer, Player owner, int battleId, byte team)
		{
			Hero hero = owner.Hero(owner.HeroNo);
			StageCharacter ch = GameState.Character(hero.Key);
			float[] spawn = GameState.SectorSpawn(viewer.BattleMission, 1);
			ch.X = spawn[0] + (battleId - 10) * 2f;
			ch.Z = team == 1 ? spawn[1] : spawn[1] + 10f;
			CharacterBattleInfo info = BattleInfo(battleId, ch, GuildWarTeam(viewer, owner, team));
			info.player_no = (ulong)owner.Uid;
			info.hero_no = (ulong)owner.HeroNo;
			info.level = hero.Level;
			info.name = Text.Chars(owner.Name, info.name.Length);
			info.battle_point = BattlePower(owner);
			viewer.BattleFighters[battleId] = owner;
			if (team == 2)
			{
				viewer.BattleHp[battleId] = info.hp;
				viewer.BattleCharacters[battleId] = ch;
			}
			return info;
		}

		// CreateDeathMatchPartyReq → CreateDeathMatchPartyAck: a deathmatch party with the player as
		// its master (result 0), or the party the player is in already (result 1).
		private void CreateDeathMatchParty(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CreateDeathMatchPartyAck ack = new fcPacket_CreateDeathMatchPartyAck();
			lock (GameState.Instance.Sync)
			{
				bool made;
				Party party = PartyOrNew(player, DeathMatchMapKey, out made);
				ack.result = made ? (byte)fcPacket_CreateDeathMatchPartyAck.result_type.success : (byte)fcPacket_CreateDeathMatchPartyAck.result_type.failed_to_create_party;
				ack.party_no = party.No;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CreateDeathMatchPartyAck).Put(ack.tmp1).Put(ack.result).Put(ack.party_no).Bytes());
		}

		// FindDeathMatchPartyReq → FindDeathMatchPartyAck, then the party's match (MatchDeathMatch).
		private void FindDeathMatchParty(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Party party = PartyByNo(PartyNo(frame));
			if (party == null || !party.Members.Contains(player))
				return;
			fcPacket_FindDeathMatchPartyAck ack = new fcPacket_FindDeathMatchPartyAck();
			connection.Send(new AckWriter(ack, fcPacketType.Packet_FindDeathMatchPartyAck).Put(ack.tmp1).Put(ack.result).Bytes());
			MatchDeathMatch(party);
		}

		// NotifyFindingDeathMatchPartyAck; the resident players who wait (Waiting) fill the party
		// to three (AddDeathMatchPartyPlayerAck for each), keeping at least one for the opposing
		// party of up to three; then DeathMatchCharacterListAck (the party first) and the battle.
		// Without one who waits the party waits.
		private void MatchDeathMatch(Party party)
		{
			fcPacket_NotifyFindingDeathMatchPartyAck notice = new fcPacket_NotifyFindingDeathMatchPartyAck();
			SendToParty(party, new AckWriter(notice, fcPacketType.Packet_NotifyFindingDeathMatchPartyAck).Put(notice.tmp1).Bytes());

			List<Player> found;
			Party rivals;
			fcPacket_DeathMatchCharacterListAck list = new fcPacket_DeathMatchCharacterListAck();
			// Those found join under the lock they are found in: another match finds them taken. The
			// party's last match is over (its rivals free) when it looks for another.
			lock (GameState.Instance.Sync)
			{
				party.Rivals = null;
				found = Waiting(2 * DeathMatchPartySize - party.Members.Count);
				if (found.Count == 0)
					return;
				int partners = Math.Min(DeathMatchPartySize - party.Members.Count, found.Count - 1);
				rivals = new Party((ulong)GameState.Instance.NewUid(), DeathMatchMapKey);
				for (int i = 0; i < found.Count; ++i)
					(i < partners ? party : rivals).Members.Add(found[i]);
				GameState.Instance.Parties.Add(rivals);
				party.Rivals = rivals;
				List<Player> seats = new List<Player>(party.Members);
				seats.AddRange(rivals.Members);
				for (int i = 0; i < seats.Count && i < list.players.Length; ++i)
				{
					Player seat = seats[i];
					Hero hero = seat.Hero(seat.HeroNo);
					DeathMatchPlayer info = list.players[i];
					info.party_no = i < party.Members.Count ? party.No : rivals.No;
					info.player_no = (ulong)seat.Uid;
					info.player_level = (short)seat.Level;
					info.name = Text.Chars(seat.Name, info.name.Length);
					info.level = (short)hero.Level;
					info.hero_key = hero.Key;
					info.hero_no = (ulong)hero.Uid;
				}
			}
			// The partners found have joined the player's party.
			foreach (Player other in found)
			{
				if (party.Members.Contains(other))
					SendDeathMatchMemberAdded(party, other);
			}
			AckWriter writer = new AckWriter(list, fcPacketType.Packet_DeathMatchCharacterListAck).Put(list.tmp1);
			foreach (DeathMatchPlayer info in list.players)
				writer.Put(s => info.Serialize(ref s));
			SendToParty(party, writer.Bytes());
			StartPartyBattle(DeathMatchMapKey, party.Members, rivals.Members);
		}

		// CancelFindingDeathMatchPartyReq → CancelFindingDeathMatchPartyAck.
		private void CancelFindingDeathMatchParty(Connection connection, byte[] frame)
		{
			fcPacket_CancelFindingDeathMatchPartyAck ack = new fcPacket_CancelFindingDeathMatchPartyAck();
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelFindingDeathMatchPartyAck).Put(ack.tmp1).Bytes());
		}

		// A member of a deathmatch party as the party acks carry it.
		private DeathMatchPartyPlayerInfo DeathMatchMemberInfo(Party party, Player member)
		{
			DeathMatchPartyPlayerInfo info = new DeathMatchPartyPlayerInfo();
			info.account_no = (ulong)GameState.Instance.AccountOf(member).AccountNo;
			info.player_no = (ulong)member.Uid;
			info.gameplay_no = _world_no;
			info.is_master = party.Members[0] == member;
			info.ready = party.Ready.Contains(member);
			info.connected = LinkOf(member) != null;
			info.name = Text.Chars(member.Name, info.name.Length);
			info.player_level = (short)member.Level;
			info.level = member.Hero(member.HeroNo).Level;
			info.hero_key = member.Hero(member.HeroNo).Key;
			info.elo = member.DeathMatchRating;
			return info;
		}

		// AddDeathMatchPartyPlayerAck to the members: the member who joined.
		private void SendDeathMatchMemberAdded(Party party, Player member)
		{
			fcPacket_AddDeathMatchPartyPlayerAck add = new fcPacket_AddDeathMatchPartyPlayerAck();
			lock (GameState.Instance.Sync)
			{
				add.party_no = party.No;
				add.party_player_info = DeathMatchMemberInfo(party, member);
			}
			SendToParty(party, new AckWriter(add, fcPacketType.Packet_AddDeathMatchPartyPlayerAck).Put(add.tmp1).Put(add.party_no)
				.Put(s => add.party_player_info.Serialize(ref s)).Bytes());
		}

		// The player joins the deathmatch party its master's game asked it to (AddDeathMatchPartyPlayerReq),
		// leaving the party it was in: AddDeathMatchPartyPlayerAck to the members when a seat is free.
		private void JoinDeathMatchParty(Player player, ulong partyNo)
		{
			Party party = PartyByNo(partyNo);
			lock (GameState.Instance.Sync)
			{
				if (party == null || party.Members.Contains(player) || party.Members.Count >= DeathMatchPartySize)
					return;
				Party before = GameState.Instance.PartyOf(player);
				if (before != null)
					LeaveParty(before, player);
				party.Members.Add(player);
			}
			SendDeathMatchMemberAdded(party, player);
		}

		// GetDeathMatchPartyPlayersReq → GetDeathMatchPartyPlayersAck: the members, the master first.
		private void GetDeathMatchPartyPlayers(Connection connection, byte[] frame)
		{
			Party party = PartyByNo(PartyNo(frame));
			if (connection.Player == null || party == null)
				return;
			fcPacket_GetDeathMatchPartyPlayersAck ack = new fcPacket_GetDeathMatchPartyPlayersAck();
			lock (GameState.Instance.Sync)
			{
				ack.party_info.party_no = party.No;
				ack.party_info.party_player_count = party.Members.Count;
				for (int i = 0; i < party.Members.Count; ++i)
					ack.party_info.party_players[i] = DeathMatchMemberInfo(party, party.Members[i]);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetDeathMatchPartyPlayersAck).Put(ack.tmp1)
				.Put(s => ack.party_info.Serialize(ref s)).Bytes());
		}

		// DeathMatchPartyPlayerReadyReq → DeathMatchPartyPlayerReadyAck (the state asked for), and the
		// member's new state to the party (SetReady).
		private void DeathMatchPartyPlayerReady(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_DeathMatchPartyPlayerReadyReq req = new fcPacket_DeathMatchPartyPlayerReadyReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.party_no = reader.Get(req.party_no);
			req.ready = reader.Get(req.ready);
			Party party = PartyByNo(req.party_no);
			if (party == null || !party.Members.Contains(player))
				return;
			fcPacket_DeathMatchPartyPlayerReadyAck ack = new fcPacket_DeathMatchPartyPlayerReadyAck();
			ack.ready = req.ready;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_DeathMatchPartyPlayerReadyAck).Put(ack.tmp1).Put(ack.ready).Bytes());
			SetReady(party, player, req.ready);
		}

		// The member's ready state, and NotifyPartyPlayerReadyAck with it to the members.
		private void SetReady(Party party, Player member, bool ready)
		{
			lock (GameState.Instance.Sync)
			{
				if (ready)
					party.Ready.Add(member);
				else
					party.Ready.Remove(member);
			}
			fcPacket_NotifyPartyPlayerReadyAck notice = new fcPacket_NotifyPartyPlayerReadyAck();
			SendToParty(party, new AckWriter(notice, fcPacketType.Packet_NotifyPartyPlayerReadyAck).Put(notice.tmp1)
				.Put((ulong)member.Uid).Put(ready).Bytes());
		}

		// RemoveDeathMatchPartyPlayerReq → RemoveDeathMatchPartyPlayerAck to the player and the
		// members; a party with no member signed in is gone.
		private void RemoveDeathMatchPartyPlayer(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RemoveDeathMatchPartyPlayerReq req = new fcPacket_RemoveDeathMatchPartyPlayerReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.party_no = reader.Get(req.party_no);
			req.result = reader.Get(req.result);
			Party party = PartyByNo(req.party_no);
			if (party == null || !party.Members.Contains(player))
				return;
			fcPacket_RemoveDeathMatchPartyPlayerAck ack = new fcPacket_RemoveDeathMatchPartyPlayerAck();
			ack.party_no = party.No;
			ack.remove_player_no = (ulong)player.Uid;
			ack.reason = req.result;
			SendToParty(party, new AckWriter(ack, fcPacketType.Packet_RemoveDeathMatchPartyPlayerAck)
				.Put(ack.tmp1).Put(ack.party_no).Put(ack.remove_player_no).Put(ack.reason).Bytes());
			LeaveParty(party, player);
		}

		// The player leaves the party: its ready state goes, and a party with no member signed
		// in is gone; a master who leaves makes the next member the master
		// (NotifyPartyMasterChangedAck to the members).
		private void LeaveParty(Party party, Player player)
		{
			bool master;
			lock (GameState.Instance.Sync)
			{
				master = party.Members.IndexOf(player) == 0;
				party.Members.Remove(player);
				party.Ready.Remove(player);
				if (party.Members.Find(m => LinkOf(m) != null) == null)
					GameState.Instance.Parties.Remove(party);
			}
			if (!master || party.Members.Count == 0)
				return;
			fcPacket_NotifyPartyMasterChangedAck notice = new fcPacket_NotifyPartyMasterChangedAck();
			notice.player_no = (ulong)player.Uid;
			notice.party_no = party.No;
			notice.master_player_no = (ulong)party.Members[0].Uid;
			SendToParty(party, new AckWriter(notice, fcPacketType.Packet_NotifyPartyMasterChangedAck)
				.Put(notice.player_no).Put(notice.party_no).Put(notice.master_player_no).Bytes());
		}

		// The guild of the player, or null.
		private static Guild GuildOf(Player player)
		{
			return player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
		}

		// GetGuildWarInfoReq → the guild's guild match state: GetGuildWarInfoBattleAck (the match
		// has started: the opponent and the time since), GetGuildWarInfoMatchedAck (its request
		// paired with another guild's request for the same map: the opponent and the time left
		// before the match, GuildMatchWaitTime minutes after the pairing),
		// GetGuildWarInfoQueuedAck (the map and time asked for, no opponent yet) or
		// GetGuildWarInfoNoneAck (no request).
		private void GetGuildWarInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Guild guild = GuildOf(player);
			KeyValuePair<int, int> request = new KeyValuePair<int, int>();
			bool queued = false;
			GuildWarMatch match = null;
			lock (GameState.Instance.Sync)
			{
				if (guild != null)
					queued = GameState.Instance.GuildWarRequests.TryGetValue(guild.No, out request);
				if (queued && !GameState.Instance.GuildWarMatches.TryGetValue(guild.No, out match))
				{
					foreach (KeyValuePair<long, KeyValuePair<int, int>> other in GameState.Instance.GuildWarRequests)
					{
						if (other.Key == guild.No || other.Value.Key != request.Key || GameState.Instance.GuildWarMatches.ContainsKey(other.Key))
							continue;
						ulong no = (ulong)GameState.Instance.NewUid();
						long start = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + OtherDataOneInt(GuildMatchWaitTimeKey) * 60;
						match = new GuildWarMatch { No = no, Opponent = other.Key, Start = start };
						GameState.Instance.GuildWarMatches[guild.No] = match;
						GameState.Instance.GuildWarMatches[other.Key] = new GuildWarMatch { No = no, Opponent = guild.No, Start = start };
						break;
					}
				}
			}
			if (match != null && match.Start <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
			{
				fcPacket_GetGuildWarInfoBattleAck ack = new fcPacket_GetGuildWarInfoBattleAck();
				lock (GameState.Instance.Sync)
				{
					ack.continent_key = request.Key;
					ack.time_key = request.Value;
					ack.past_time_seconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - match.Start;
					Opponent(ack.opponent, match);
					ack.battle_info[0].guild_no = guild.No;
					ack.battle_info[1].guild_no = match.Opponent;
					GuildWarBattle(ack.battle_info, match);
				}
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetGuildWarInfoBattleAck).Put(ack.tmp1).Put(ack.continent_key).Put(ack.time_key)
					.Put(ack.past_time_seconds).Put(s => ack.opponent.Serialize(ref s));
				foreach (GuildWarBattleInfo battle in ack.battle_info)
					writer.Put(s => battle.Serialize(ref s));
				connection.Send(writer.Bytes());
				SendGuildWarBattleMembers(connection, guild.No, match);
			}
			else if (match != null)
			{
				fcPacket_GetGuildWarInfoMatchedAck ack = new fcPacket_GetGuildWarInfoMatchedAck();
				lock (GameState.Instance.Sync)
				{
					ack.continent_key = request.Key;
					ack.time_key = request.Value;
					ack.remain_time_seconds = match.Start - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					ack.match_no = match.No;
					Opponent(ack.opponent, match);
					ack.buff_info[0].guild_no = guild.No;
					ack.buff_info[1].guild_no = match.Opponent;
				}
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetGuildWarInfoMatchedAck).Put(ack.tmp1).Put(ack.continent_key).Put(ack.time_key)
					.Put(ack.remain_time_seconds).Put(ack.match_no).Put(s => ack.opponent.Serialize(ref s));
				foreach (GuildWarBuffInfo buff in ack.buff_info)
					writer.Put(s => buff.Serialize(ref s));
				connection.Send(writer.Bytes());
			}
			else if (queued)
			{
				fcPacket_GetGuildWarInfoQueuedAck ack = new fcPacket_GetGuildWarInfoQueuedAck();
				ack.continent_key = request.Key;
				ack.time_key = request.Value;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_GetGuildWarInfoQueuedAck).Put(ack.tmp1).Put(ack.continent_key).Put(ack.time_key).Bytes());
			}
			else
			{
				fcPacket_GetGuildWarInfoNoneAck ack = new fcPacket_GetGuildWarInfoNoneAck();
				connection.Send(new AckWriter(ack, fcPacketType.Packet_GetGuildWarInfoNoneAck).Put(ack.tmp1).Bytes());
			}
		}

		// The other guild of the match as the guild match acks carry it.
		private static void Opponent(GuildWarOpponent info, GuildWarMatch match)
		{
			Guild opponent = GameState.Instance.Guild(match.Opponent);
			info.guild_no = opponent.No;
			info.guild_nation_code = opponent.NationCode;
			info.guild_name = Text.Chars(opponent.Name, info.guild_name.Length);
			for (int i = 0; i < opponent.Symbol.Length && i < info.guild_symbol.symbol.Length; ++i)
				info.guild_symbol.symbol[i] = opponent.Symbol[i];
		}

		// RequestGuildWarReq → RequestGuildWarAck: the guild's request for the map and time, paid
		// with the map's guild point (result 0 with the guild's points left), or result 1 without a
		// guild, a known map or enough points, or with a request already held.
		private void RequestGuildWar(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RequestGuildWarReq req = new fcPacket_RequestGuildWarReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.guild_no = reader.Get(req.guild_no);
			req.continent_key = reader.Get(req.continent_key);
			req.time_key = reader.Get(req.time_key);
			Guild guild = GuildOf(player);
			int cost = GuildMatchMapPoint(req.continent_key);
			fcPacket_RequestGuildWarAck ack = new fcPacket_RequestGuildWarAck();
			lock (GameState.Instance.Sync)
			{
				if (guild == null || cost < 0 || guild.Point < cost || GameState.Instance.GuildWarRequests.ContainsKey(guild.No))
				{
					ack.result = 1;
				}
				else
				{
					guild.Point -= cost;
					GameState.Instance.GuildWarRequests[guild.No] = new KeyValuePair<int, int>(req.continent_key, req.time_key);
					ack.guild_no = guild.No;
					ack.content_key = req.continent_key;
					ack.time_key = req.time_key;
				}
				ack.result_guild_point = guild != null ? guild.Point : 0;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RequestGuildWarAck).Put(ack.tmp1).Put(ack.result).Put(ack.guild_no)
				.Put(ack.content_key).Put(ack.time_key).Put(ack.result_guild_point).Bytes());
		}

		// CancelGuildWarReq → CancelGuildWarAck: the guild's request is dropped and its guild point
		// given back (result 0), or result 1 without one or once it is matched.
		private void CancelGuildWar(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Guild guild = GuildOf(player);
			fcPacket_CancelGuildWarAck ack = new fcPacket_CancelGuildWarAck();
			lock (GameState.Instance.Sync)
			{
				KeyValuePair<int, int> request;
				if (guild == null || !GameState.Instance.GuildWarRequests.TryGetValue(guild.No, out request) || GameState.Instance.GuildWarMatches.ContainsKey(guild.No))
				{
					ack.result = 1;
				}
				else
				{
					GameState.Instance.GuildWarRequests.Remove(guild.No);
					guild.Point += Math.Max(0, GuildMatchMapPoint(request.Key));
					ack.guild_no = guild.No;
				}
				ack.result_guild_point = guild != null ? guild.Point : 0;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelGuildWarAck).Put(ack.tmp1).Put(ack.result).Put(ack.guild_no)
				.Put(ack.result_guild_point).Bytes());
		}

		// GetGuildWarMembersReq → GetGuildWarMembersAck in pages of five: the guild's members.
		private void GetGuildWarMembers(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Guild guild = GuildOf(player);
			List<Player> members = new List<Player>();
			if (guild != null)
			{
				foreach (long no in guild.Members.ToArray())
				{
					Player member = GameState.Instance.PlayerByNo(no);
					if (member != null)
						members.Add(member);
				}
			}
			int page = 0;
			do
			{
				fcPacket_GetGuildWarMembersAck ack = new fcPacket_GetGuildWarMembersAck();
				ack.start = page == 0;
				lock (GameState.Instance.Sync)
				{
					for (int i = 0; i < ack.members.Length && page + i < members.Count; ++i)
					{
						ack.members[i] = GuildWarMemberOf(members[page + i]);
						ack.member_count = i + 1;
					}
				}
				page += ack.members.Length;
				ack.end = page >= members.Count;
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetGuildWarMembersAck).Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.member_count);
				foreach (GuildWarMember info in ack.members)
					writer.Put(s => info.Serialize(ref s));
				connection.Send(writer.Bytes());
			}
			while (page < members.Count);
		}

		// The guild point a guild match map takes (its GuildMatchMap row), -1 for an unknown map.
		private static int GuildMatchMapPoint(int map)
		{
			for (int key = GuildMatchMapFirstKey; key < GuildMatchMapFirstKey + GuildMatchMapCount; ++key)
			{
				Dictionary<string, string> row = GameState.SheetRow("OtherDataList", key);
				if (row != null && row["Type"] == "GuildMatchMap" && row["Param1"] == map.ToString())
					return string.IsNullOrEmpty(row["Param4"]) ? 0 : int.Parse(row["Param4"]);
			}
			return -1;
		}

		// RemoveRaidPartyPlayerReq → RemoveRaidPartyPlayerAck to the player and the members; a
		// party with no member signed in is gone.
		private void RemoveRaidPartyPlayer(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			Party party = PartyByNo(PartyNo(frame));
			if (party == null || !party.Members.Contains(player))
				return;
			fcPacket_RemoveRaidPartyPlayerAck ack = new fcPacket_RemoveRaidPartyPlayerAck();
			ack.party_no = party.No;
			ack.remove_player_no = (ulong)player.Uid;
			byte[] bytes = new AckWriter(ack, fcPacketType.Packet_RemoveRaidPartyPlayerAck)
				.Put(ack.tmp1).Put(ack.party_no).Put(ack.remove_player_no).Put(ack.reason).Bytes();
			SendToParty(party, bytes);
			LeaveParty(party, player);
		}

		// GetRankingMatchInfoReq / RefreshRankingMatchInfoReq → GetRankingMatchInfoAck in pages of
		// four: the player's own entry and the opponents it may challenge, the four ranked just
		// above it (those below when there are fewer above), by GameState.RankingMatchRanks.
		private void GetRankingMatchInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<Player> ranked = GameState.Instance.RankingMatchRanks(_world_no);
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
						info.battle_point = BattlePower(other);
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

		// StartRankingMatchReq (mission, the opponent's rank) → RankingMatchCharacterListAck (the
		// player and the opponent), then the battle of the mission against the opponent's hero; the
		// next match waits RankingMatchWaitTime seconds (OtherDataOne).
		private void StartRankingMatch(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_StartRankingMatchReq req = new fcPacket_StartRankingMatchReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.mission_key = reader.Get(req.mission_key);
			req.rank = reader.Get(req.rank);
			List<Player> ranked = GameState.Instance.RankingMatchRanks(_world_no);
			Player rival = req.rank >= 1 && req.rank <= ranked.Count ? ranked[req.rank - 1] : null;
			if (rival == null || rival == player || rival.Hero(rival.HeroNo) == null || player.Hero(player.HeroNo) == null)
				return;
			fcPacket_RankingMatchCharacterListAck list = new fcPacket_RankingMatchCharacterListAck();
			lock (GameState.Instance.Sync)
			{
				player.RankingMatchCooltimeEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + OtherDataOneInt(RankingMatchWaitTimeKey);
				player.RankingMatchRival = rival;
				player.RankingMatchKey = req.mission_key;
				Player[] both = { player, rival };
				for (int i = 0; i < both.Length; ++i)
				{
					list.players[i].hero_key = both[i].Hero(both[i].HeroNo).Key;
					list.players[i].battle_point = BattlePower(both[i]);
					list.players[i].name = Text.Chars(both[i].Name, list.players[i].name.Length);
				}
			}
			AckWriter writer = new AckWriter(list, fcPacketType.Packet_RankingMatchCharacterListAck).Put(list.tmp1);
			foreach (RankingMatchPlayer info in list.players)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Bytes());
			StartPartyBattle(req.mission_key, new List<Player> { player }, new List<Player> { rival });
		}

		// Seconds left before the player's next ranking match (0 when it may start).
		private static int RankingMatchWait(Player player)
		{
			return (int)Math.Max(0, player.RankingMatchCooltimeEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		}

		// RemoveRankingMatchCooltimeReq → RemoveRankingMatchCooltimeAck: for
		// RankingMatchRemoveWaitTimeCost carat (OtherDataOne) the wait is over (result 0, then the
		// player's currency and wait), or result 1 with too little carat.
		private void RemoveRankingMatchCooltime(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RemoveRankingMatchCooltimeAck ack = new fcPacket_RemoveRankingMatchCooltimeAck();
			lock (GameState.Instance.Sync)
			{
				if (ShopPay(player, "Carat", OtherDataOneInt(RankingMatchRemoveWaitTimeCostKey)))
					player.RankingMatchCooltimeEnd = 0;
				else
					ack.result = 1;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RemoveRankingMatchCooltimeAck).Put(ack.tmp1).Put(ack.result).Bytes());
			if (ack.result == 0)
			{
				connection.Send(AdditoryInfoAck(player));
				connection.Send(ExpandableInfoAck(player));
			}
		}

		// The Int1 of an OtherDataOne row.
		private static int OtherDataOneInt(int key)
		{
			Dictionary<string, string> row = GameState.SheetRow("OtherDataOne", key);
			return row != null ? int.Parse(row["Int1"]) : 0;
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
						ack.history[i] = RankingMatchHistoryEntry(player, page + i);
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
				ack.info._info[slot].boss_map_key = (ushort)key;
				ack.info._info[slot].point = Points(player, key);
				ack.info._info[slot].max_step = WorldBossStep(player, key);
			}
			ack.info.is_rewarded = player.WorldBossRewarded;
			return new AckWriter(ack, fcPacketType.Packet_GetPlayerWorldBossInfoAck).Put(ack.tmp1)
				.Put(s => ack.info.Serialize(ref s)).Bytes();
		}

		// RequestWorldBossRewardReq → the reward of the player's rank among the world boss's
		// participants, once: the first WorldBossRankingReward row (OtherDataList: Param1 the last
		// rank it is for, Param2 the world boss points (WorldBossPoint), Param3/Param4 an item and
		// its count, Param5 carat) whose Param1 is not below the rank. Points and item: AddItemAck;
		// carat: GetPlayerAdditoryInfoAck; then RequestWorldBossRewardAck (result 0 with the points,
		// carat and rank), or result 1 once it was taken or for a player without points.
		private void RequestWorldBossReward(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RequestWorldBossRewardAck ack = new fcPacket_RequestWorldBossRewardAck();
			List<Player> players = GameState.Instance.PlayersInWorld(_world_no);
			int item = 0, count = 0;
			lock (GameState.Instance.Sync)
			{
				ack.ret_point = RankOf(players, player, TotalPoints);
				if (player.WorldBossRewarded || ack.ret_point == 0)
					ack.result = 1;
				foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
				{
					if (ack.result != 0 || row["Type"].Trim() != "WorldBossRankingReward" || int.Parse(row["Param1"]) < ack.ret_point)
						continue;
					ack.rank_point = int.Parse(row["Param2"]);
					item = int.Parse(row["Param3"]);
					count = int.Parse(row["Param4"]);
					ack.rank_carat = int.Parse(row["Param5"]);
					break;
				}
				if (ack.result == 0)
				{
					player.WorldBossRewarded = true;
					player.CaratReward += ack.rank_carat;
					int pointKey = int.Parse(GameState.OtherDataListRow("GamePointType", "WorldBossPoint")["Param2"]);
					if (ack.rank_point > 0)
						connection.Send(ShopAddItemAck(ShopGiveItem(player, pointKey, (uint)ack.rank_point), (byte)fcE_CHANGE_ITEM_REASON.ADD_WORLD_BOSS));
					if (count > 0)
						connection.Send(ShopAddItemAck(ShopGiveItem(player, item, (uint)count), (byte)fcE_CHANGE_ITEM_REASON.ADD_WORLD_BOSS));
					connection.Send(AdditoryInfoAck(player));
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

		// The players with points, best first, ties by number (as on the ranking boards).
		private static List<Player> Participants(List<Player> players, Func<Player, uint> points)
		{
			List<Player> list = players.FindAll(p => points(p) > 0);
			list.Sort((a, b) => points(b) != points(a) ? points(b).CompareTo(points(a)) : a.Uid.CompareTo(b.Uid));
			return list;
		}

		// 1-based place among the participants, 0 for a player without points.
		private static int RankOf(List<Player> players, Player player, Func<Player, uint> points)
		{
			return Participants(players, points).IndexOf(player) + 1;
		}
	}
}
