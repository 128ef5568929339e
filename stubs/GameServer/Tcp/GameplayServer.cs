// Stand-in for the game server (PORT+2): login, player list and creation, the player's info, and the
// requests of the jobs (one partial file per area).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer : Listener
	{
		private readonly short _world_no;

		public GameplayServer(short worldNo)
		{
			_world_no = worldNo;
			Handle(fcPacketType.Packet_PlayerLoginReq, PlayerLogin);
			Handle(fcPacketType.Packet_KeepAliveReq, (c, f) => { });
			Handle(fcPacketType.Packet_GetPlayerListReq, GetPlayerList);
			Handle(fcPacketType.Packet_CreatePlayerReq, CreatePlayer);
			Handle(fcPacketType.Packet_GetPlayerBasicInfoReq, GetPlayerBasicInfo);
			Handle(fcPacketType.Packet_TutorialCompleteReq, TutorialComplete);
			HandleHero();
			HandleMain();
			HandleProfile();
			HandleItems();
			HandleBattle();
			HandleParty();
			HandleShop();
			HandleSocial();
			HandleQuests();
			HandleSmithing();
			HandleStages();
			HandleRanking();
			HandleGuildWar();
			HandleNotices();
			HandleRewards();
			HandleWorldBoss();
		}

		protected override void OnConnect(Connection connection)
		{
			SignIn.Authorize(connection, fcE_SERVER_TYPE.Game);
		}

		// The links of every world's game server (a player's link is on its world's one): what reaches
		// a player from outside its own request (a grant, a quest's step) finds it in any world.
		public new List<Connection> Connections()
		{
			List<Connection> links = new List<Connection>();
			lock (TcpServers.GameServers)
			{
				foreach (GameplayServer server in TcpServers.GameServers)
					links.AddRange(((Listener)server).Connections());
			}
			return links;
		}

		// PlayerLoginReq → PlayerLoginAck (result fcE_NAK_TYPE.None, or InvalidCredentials); the
		// world becomes the account's last connected world.
		private void PlayerLogin(Connection connection, byte[] frame)
		{
			fcPacket_PlayerLoginReq req = new fcPacket_PlayerLoginReq();
			ReqReader reader = new ReqReader(req, frame);
			req.publisher_type = reader.Get(req.publisher_type);
			req.credentials = reader.Get(req.credentials);
			req.client_version = reader.Get(req.client_version);
			req.service_type = reader.Get(req.service_type);
			req.data_version = reader.Get(req.data_version);
			req.gameplay_no = reader.Get(req.gameplay_no);
			req.account_no = reader.Get(req.account_no);

			fcPacket_PlayerLoginAck ack = new fcPacket_PlayerLoginAck();
			ack.publisher_type = req.publisher_type;
			ack.credentials = req.credentials;
			Account account = GameState.Instance.AccountByNo((long)req.account_no);
			if (account != null && (uint)account.Credentials == req.credentials && req.gameplay_no == _world_no)
			{
				connection.Account = account;
				lock (GameState.Instance.Sync)
				{
					account.LastWorld = _world_no;
				}
				ack.result = (int)fcE_NAK_TYPE.None;
			}
			else
			{
				ack.result = (int)fcE_NAK_TYPE.InvalidCredentials;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_PlayerLoginAck)
				.Put(ack.tmp1).Put(ack.publisher_type).Put(ack.login_diff_time_seconds).Put(ack.credentials).Put(ack.result).Bytes());
		}

		// GetPlayerListReq → GetPlayerListAck: the account's players in this world (up to 5) and the
		// one that entered last.
		private void GetPlayerList(Connection connection, byte[] frame)
		{
			if (connection.Account == null)
				return;
			fcPacket_GetPlayerListAck ack = new fcPacket_GetPlayerListAck();
			ack.world_no = _world_no;
			List<Player> players = connection.Account.PlayersIn(_world_no);
			lock (GameState.Instance.Sync)
			{
				for (int i = 0; i < ack.login_player_list.Length; ++i)
				{
					PlayerListInfo info = new PlayerListInfo();
					if (i < players.Count)
					{
						info.player_no = (ulong)players[i].Uid;
						info.name = Text.Chars(players[i].Name, info.name.Length);
						info.nation_code = players[i].NationCode;
						if (players[i].Uid == connection.Account.LastPlayerNo)
							ack.last_login_player_no = (ulong)players[i].Uid;
					}
					ack.login_player_list[i] = info;
				}
				ack.login_player_list_count = (byte)Math.Min(players.Count, ack.login_player_list.Length);
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetPlayerListAck)
				.Put(ack.tmp1).Put(ack.world_no).Put(ack.last_login_player_no);
			foreach (PlayerListInfo info in ack.login_player_list)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.login_player_list_count).Bytes());
		}

		// CreatePlayerReq (name XOR-35 by the game's EncodeString) → CreatePlayerAck with the new
		// player's number and name, or gameplay_name_exist_already.
		private void CreatePlayer(Connection connection, byte[] frame)
		{
			if (connection.Account == null)
				return;
			fcPacket_CreatePlayerReq req = new fcPacket_CreatePlayerReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.tmp3 = reader.Get(req.tmp3);
			req.tmp4 = reader.Get(req.tmp4);
			req.publisher_type = reader.Get(req.publisher_type);
			req.game_id = reader.Get(req.game_id);
			req.name = reader.Get(req.name);
			req.nation_code = reader.Get(req.nation_code);
			req.language = reader.Get(req.language);

			string name = Text.Decoded(req.name);
			fcPacket_CreatePlayerAck ack = new fcPacket_CreatePlayerAck();
			ack.nation_code = req.nation_code;
			Player player = GameState.Instance.CreatePlayer(connection.Account, _world_no, name, req.nation_code);
			if (player == null)
			{
				ack.result = (int)fcPacket_CreatePlayerAck.result_type.gameplay_name_exist_already;
			}
			else
			{
				connection.Player = player;
				ack.player_no = player.Uid;
				ack.name = Text.Chars(name, ack.name.Length);
				ack.result = (int)fcPacket_CreatePlayerAck.result_type.succsss;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CreatePlayerAck)
				.Put(ack.tmp1).Put(ack.tmp2).Put(ack.player_no).Put(ack.result).Put(ack.name).Put(ack.nation_code).Bytes());
		}

		// GetPlayerBasicInfoReq → the player's info as the game server pushes it at entry:
		// TutorialCompleteListAck, GetPlayerBasicInfoAck, GetPlayerAdditoryInfoAck,
		// GetPlayerExpandableInfoAck, the hero's AddHeroAck (when it has one), the guild's info
		// (when the player is in one), PlayerInfoFinishAck.
		private void GetPlayerBasicInfo(Connection connection, byte[] frame)
		{
			if (connection.Account == null)
				return;
			fcPacket_GetPlayerBasicInfoReq req = new fcPacket_GetPlayerBasicInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.tmp3 = reader.Get(req.tmp3);
			req.player_no = reader.Get(req.player_no);

			Player player = connection.Account.Player((long)req.player_no);
			if (player == null || player.WorldNo != _world_no)
			{
				fcPacket_GetPlayerBasicInfoAck nak = new fcPacket_GetPlayerBasicInfoAck();
				nak.result = 1;
				connection.Send(BasicInfoAck(nak));
				return;
			}

			connection.Player = player;
			lock (GameState.Instance.Sync)
			{
				connection.Account.LastPlayerNo = player.Uid;
				connection.Send(TutorialCompleteListAck(player));
				connection.Send(BasicInfoAck(player));
				connection.Send(AdditoryInfoAck(player));
				connection.Send(ExpandableInfoAck(player));
				SendQuestsEntryInfo(connection, player);
				Hero hero = player.Hero(player.HeroNo);
				if (hero != null)
				{
					connection.Send(AddHeroAck(player, hero, AddHeroSelect));
					SendSkillStonesAndDecks(connection, player);
				}
				SendStageInfo(connection, player);
				SendPackagePurchaseList(connection, player);
				SendAnnouncements(connection);
				SendEntryGuild(connection, player);
				fcPacket_PlayerInfoFinishAck finish = new fcPacket_PlayerInfoFinishAck();
				connection.Send(new AckWriter(finish, fcPacketType.Packet_PlayerInfoFinishAck).Put(finish.tmp1).Bytes());
			}
		}

		private static byte[] BasicInfoAck(Player player)
		{
			fcPacket_GetPlayerBasicInfoAck ack = new fcPacket_GetPlayerBasicInfoAck();
			ack.result = 0;
			ack.name = Text.Chars(player.Name, ack.name.Length);
			ack.message = Text.Chars(player.Message, ack.message.Length);
			ack.leader_hero_no = (ulong)player.LeaderHeroNo;
			ack.hero_no = (ulong)player.HeroNo;
			ack.guild_no = (ulong)player.GuildNo;
			ack.nation_code = player.NationCode;
			ack.warehouse_slot = player.WarehouseSlot;
			return BasicInfoAck(ack);
		}

		private static byte[] BasicInfoAck(fcPacket_GetPlayerBasicInfoAck ack)
		{
			return new AckWriter(ack, fcPacketType.Packet_GetPlayerBasicInfoAck)
				.Put(ack.tmp1).Put(ack.tmp2).Put(ack.result).Put(ack.name).Put(ack.message)
				.Put(ack.leader_hero_no).Put(ack.hero_no).Put(ack.last_login_day).Put(ack.guild_no)
				.Put(ack.nation_code).Put(ack.warehouse_slot).Bytes();
		}

		private static byte[] AdditoryInfoAck(Player player)
		{
			fcPacket_GetPlayerAdditoryInfoAck ack = new fcPacket_GetPlayerAdditoryInfoAck();
			ack.level = player.Level;
			ack.exp = player.Exp;
			ack.gold_purchase = player.GoldPurchase;
			ack.gold_reward = player.GoldReward;
			ack.carat_purchase = player.CaratPurchase;
			ack.carat_reward = player.CaratReward;
			return new AckWriter(ack, fcPacketType.Packet_GetPlayerAdditoryInfoAck)
				.Put(ack.tmp1).Put(ack.level).Put(ack.exp).Put(ack.gold_purchase).Put(ack.gold_reward)
				.Put(ack.carat_purchase).Put(ack.carat_reward).Put(ack.reason).Bytes();
		}

		private static byte[] ExpandableInfoAck(Player player)
		{
			fcPacket_GetPlayerExpandableInfoAck ack = new fcPacket_GetPlayerExpandableInfoAck();
			ack.max_hero_slot = player.MaxHeroSlot;
			ack.last_received_stamina = player.LastReceivedStamina;
			ack.endless_dungeon_step = player.EndlessStep;
			ack.endless_dungeon_clear_time = player.EndlessClearTime;
			ack.frame_no = player.FrameNo;
			ack.ranking_match_time = (ulong)RankingMatchWait(player);
			return new AckWriter(ack, fcPacketType.Packet_GetPlayerExpandableInfoAck)
				.Put(ack.tmp1).Put(ack.max_hero_slot).Put(ack.last_received_stamina).Put(ack.endless_dungeon_step)
				.Put(ack.endless_dungeon_clear_time).Put(ack.frame_no).Put(ack.ranking_match_time).Bytes();
		}

		private static byte[] TutorialCompleteListAck(Player player)
		{
			fcPacket_TutorialCompleteListAck ack = new fcPacket_TutorialCompleteListAck();
			int count = Math.Min(player.Tutorials.Count, ack.key.Length);
			for (int i = 0; i < count; ++i)
				ack.key[i] = player.Tutorials[i];
			ack.key_count = (byte)count;
			return new AckWriter(ack, fcPacketType.Packet_TutorialCompleteListAck)
				.Put(ack.tmp1).Put(ack.key).Put(ack.key_count).Bytes();
		}

		// TutorialCompleteReq → TutorialCompleteAck with the key, kept with the player.
		private void TutorialComplete(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_TutorialCompleteReq req = new fcPacket_TutorialCompleteReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.key = reader.Get(req.key);

			lock (GameState.Instance.Sync)
			{
				if (!connection.Player.Tutorials.Contains(req.key))
					connection.Player.Tutorials.Add(req.key);
			}
			fcPacket_TutorialCompleteAck ack = new fcPacket_TutorialCompleteAck();
			ack.key = req.key;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_TutorialCompleteAck).Put(ack.tmp1).Put(ack.key).Bytes());
		}
	}
}
