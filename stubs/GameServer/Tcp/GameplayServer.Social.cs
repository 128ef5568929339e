// Stand-in for the game server's answers to the requests of the jobs: guild, friends, mail, rankings, other players.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		// fcE_REWARD_TYPE values (internal to the game's assembly).
		private const byte RewardGold = 1;
		private const byte RewardCaratReward = 3;

		// Name of the player's guild ("" without one).
		private static string GuildName(Player player)
		{
			Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
			return guild != null ? guild.Name : "";
		}

		private void HandleSocial()
		{
			Handle(fcPacketType.Packet_GetPresentListReq, GetPresentList);
			Handle(fcPacketType.Packet_OpenPresentReq, OpenPresent);
			Handle(fcPacketType.Packet_BuddyListReq, BuddyList);
			Handle(fcPacketType.Packet_GetBuddyReceiveListReq, GetBuddyReceiveList);
			Handle(fcPacketType.Packet_GetBuddyRequestListReq, GetBuddyRequestList);
			Handle(fcPacketType.Packet_RecommendBuddyListReq, RecommendBuddyList);
			Handle(fcPacketType.Packet_SearchBuddyReq, SearchBuddy);
			Handle(fcPacketType.Packet_RequestBuddyReq, RequestBuddy);
			Handle(fcPacketType.Packet_AcceptBuddyReq, AcceptBuddy);
			Handle(fcPacketType.Packet_RefuseBuddyReq, RefuseBuddy);
			Handle(fcPacketType.Packet_CancelBuddyRequestReq, CancelBuddyRequest);
			Handle(fcPacketType.Packet_DeleteBuddyReq, DeleteBuddy);
			Handle(fcPacketType.Packet_HelpBuddyReq, HelpBuddy);
			Handle(fcPacketType.Packet_ReceiveBuddyHelpReq, ReceiveBuddyHelp);
			Handle(fcPacketType.Packet_BuddyRewardReq, BuddyReward);
			Handle(fcPacketType.Packet_GetRankingListReq, GetRankingList);
			Handle(fcPacketType.Packet_GetPlayerSkillRankListReq, GetPlayerSkillRankList);
			Handle(fcPacketType.Packet_GetGuildListReq, GetGuildList);
			Handle(fcPacketType.Packet_CreateGuildReq, CreateGuild);
			Handle(fcPacketType.Packet_SearchGuildReq, SearchGuild);
			HandleGuild();
			HandleOtherPlayer();
		}

		// Players whose game link is open, by player number (a link is known from its first social request).
		private static readonly Dictionary<long, Connection> Online = new Dictionary<long, Connection>();

		// The player of the link, noted as online; on its first visit it finds the welcome presents
		// and the friend requests of two residents of the world.
		private Player Social(Connection connection)
		{
			Player player = connection.Player;
			if (player == null)
				return null;
			lock (GameState.Instance.Sync)
			{
				Online[player.Uid] = connection;
				if (!player.WelcomeSent)
				{
					SendWelcome(player);
					List<Player> residents = GameState.Instance.Residents(_world_no);
					for (int i = 0; i < 2; ++i)
					{
						if (!residents[i].Buddies.Contains(player.Uid) && !player.BuddyRequestsReceived.Contains(residents[i].Uid))
						{
							residents[i].BuddyRequestsSent.Add(player.Uid);
							player.BuddyRequestsReceived.Add(residents[i].Uid);
						}
					}
				}
			}
			return player;
		}

		private static bool IsOnline(Player player)
		{
			Connection connection;
			return Online.TryGetValue(player.Uid, out connection) && connection.Player == player;
		}

		// A present for the player, with a GetNewPresentAck to its game link when it is online.
		public static Present GivePresent(Player player, string sender, int messageKey, string substitution, byte attachType, int attachValue, int attachCount)
		{
			lock (GameState.Instance.Sync)
			{
				Present present = new Present();
				present.No = GameState.Instance.NewUid();
				present.Sender = sender;
				present.MessageKey = messageKey;
				present.Substitution = substitution;
				present.AttachType = attachType;
				present.AttachValue = attachValue;
				present.AttachCount = attachCount;
				present.ExpireSeconds = 7 * 24 * 3600;
				player.Presents.Add(present);
				Connection connection;
				if (Online.TryGetValue(player.Uid, out connection) && connection.Player == player)
				{
					fcPacket_GetNewPresentAck ack = new fcPacket_GetNewPresentAck();
					connection.Send(new AckWriter(ack, fcPacketType.Packet_GetNewPresentAck).Put(ack.tmp1).Bytes());
				}
				return present;
			}
		}

		// The welcome presents a new player finds in the mailbox: a message and 1000 gold.
		private static void SendWelcome(Player player)
		{
			if (player.WelcomeSent)
				return;
			player.WelcomeSent = true;
			GivePresent(player, "GM", 5001, player.Name, 0, 0, 0);
			GivePresent(player, "GM", 5002, "1000", RewardGold, 0, 1000);
		}

		// ---- friends (buddies) ----

		private static BuddyInfo Buddy(Player player)
		{
			BuddyInfo info = new BuddyInfo();
			Account account = GameState.Instance.AccountOf(player);
			Hero hero = player.Hero(player.LeaderHeroNo);
			info.name = Text.Chars(player.Name, info.name.Length);
			info.account_no = account != null ? (ulong)account.AccountNo : 0;
			info.player_no = (ulong)player.Uid;
			info.hero_no = hero != null ? (ulong)hero.Uid : 0;
			info.player_level = (short)player.Level;
			info.level = hero != null ? hero.Level : (ushort)1;
			info.image = hero != null ? (ushort)hero.Key : (ushort)0;
			info.is_login = IsOnline(player) ? (byte)1 : (byte)0;
			info.guild_name = Text.Chars(GuildName(player), info.guild_name.Length);
			info.guild_no = (ulong)player.GuildNo;
			info.nation_code = player.NationCode;
			info.frame_no = player.FrameNo;
			return info;
		}

		// Seconds between two helps to the same buddy (the game's FriendHelpRemainTime row, in hours).
		private static int HelpCooldownSeconds { get { return GameState.Instance.OtherDataInt("FriendHelpRemainTime") * 3600; } }

		// A buddy as the viewer sees it: the time left before the viewer may help it again, and
		// whether its help waits for the viewer.
		private static BuddyInfo BuddyOf(Player viewer, Player buddy)
		{
			BuddyInfo info = Buddy(buddy);
			DateTime sent;
			if (viewer.HelpSent.TryGetValue(buddy.Uid, out sent))
				info.help_remain_sec = Math.Max(0, HelpCooldownSeconds - (int)(DateTime.UtcNow - sent).TotalSeconds);
			info.can_get_stamina = viewer.HelpWaiting.Contains(buddy.Uid) ? (byte)1 : (byte)0;
			return info;
		}

		// HelpBuddyReq (a buddy, or 0 for all) → HelpBuddyAck: 0 sent (each helped buddy may receive
		// it); 1 when the buddy is not one or was helped within the cooldown.
		private void HelpBuddy(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_HelpBuddyReq(), frame);
			fcPacket_HelpBuddyAck ack = new fcPacket_HelpBuddyAck();
			ack.buddy_player_no = no;
			lock (GameState.Instance.Sync)
			{
				int helped = 0;
				foreach (Player buddy in Players(player.Buddies))
				{
					if (no != 0 && (ulong)buddy.Uid != no)
						continue;
					if (Help(player, buddy))
						++helped;
				}
				ack.result = helped > 0 ? (byte)0 : (byte)1;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_HelpBuddyAck).Put(ack.tmp1).Put(ack.result).Put(ack.buddy_player_no).Bytes());
		}

		// One buddy's help to another: false within the cooldown; else the receiver may take it.
		public static bool Help(Player player, Player buddy)
		{
			lock (GameState.Instance.Sync)
			{
				DateTime sent;
				if (player.HelpSent.TryGetValue(buddy.Uid, out sent) && (DateTime.UtcNow - sent).TotalSeconds < HelpCooldownSeconds)
					return false;
				player.HelpSent[buddy.Uid] = DateTime.UtcNow;
				if (!buddy.HelpWaiting.Contains(player.Uid))
					buddy.HelpWaiting.Add(player.Uid);
				return true;
			}
		}

		// The friend points item (its GamePointType BuddyPoint row in the other-data list).
		private const int BuddyPointItem = 5001;

		// ReceiveBuddyHelpReq (a buddy, or all) → AddItemAck with the player's friend points, then
		// ReceiveBuddyHelpAck: each waiting help is worth FriendHelpPoint (result 1 when none waits).
		private void ReceiveBuddyHelp(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_ReceiveBuddyHelpReq req = new fcPacket_ReceiveBuddyHelpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.buddy_player_no = reader.Get(req.buddy_player_no);
			req.is_all = reader.Get(req.is_all);

			fcPacket_ReceiveBuddyHelpAck ack = new fcPacket_ReceiveBuddyHelpAck();
			ack.buddy_player_no = req.buddy_player_no;
			ack.is_all = req.is_all;
			lock (GameState.Instance.Sync)
			{
				int taken = player.HelpWaiting.RemoveAll(no => req.is_all != 0 || (ulong)no == req.buddy_player_no);
				ack.result = taken > 0 ? (byte)0 : (byte)1;
				if (taken > 0)
				{
					Item points = player.Items.Find(i => i.Key == BuddyPointItem);
					if (points == null)
					{
						points = new Item(GameState.Instance.NewUid(), BuddyPointItem, 0);
						points.StackCount = 0;
						player.Items.Add(points);
					}
					points.StackCount += (uint)(taken * GameState.Instance.OtherDataInt("FriendHelpPoint"));
					ack.result_point = points.StackCount;
					fcPacket_AddItemAck add = new fcPacket_AddItemAck();
					add.item = points.Property();
					add.reason = (byte)fcE_CHANGE_ITEM_REASON.ADD_BUDDY_POINT;
					connection.Send(new AckWriter(add, fcPacketType.Packet_AddItemAck).Put(add.tmp1).Put(s => add.item.Serialize(ref s)).Put(add.reason).Bytes());
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_ReceiveBuddyHelpAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.buddy_player_no).Put(ack.is_all).Put(ack.result_point).Bytes());
		}

		// The random group (RandomGroup.txt) that the friend-point draw gives from.
		private const int BuddyRewardGroup = 5001;

		// BuddyRewardReq → FriendGamblePoint friend points are taken (RemoveItemAck), one draw of the
		// friend-point group's gold or carats is given (additory info ack), then UseItemAck (reason
		// ADD_BUDDY_REWARD) with the draw. With fewer points nothing is taken or sent.
		private void BuddyReward(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				int cost = GameState.Instance.OtherDataInt("FriendGamblePoint");
				Item points = player.Items.Find(i => i.Key == BuddyPointItem);
				if (points == null || points.StackCount < cost)
					return;
				points.StackCount -= (uint)cost;
				if (points.StackCount == 0)
					player.Items.Remove(points);
				connection.Send(RemoveItemAck(points, cost, fcE_CHANGE_ITEM_REASON.REMOVE_USE_BUDDY_POINT));

				RandomGroupRow drawn = ShopDraw(BuddyRewardGroup);
				fcE_REWARD_TYPE type = fcDataType.ConvertRewardType(fcDataType.GetRandomGroupType(drawn.Type));
				if (type == fcE_REWARD_TYPE.Gold)
					player.GoldReward += drawn.Count;
				else if (type == fcE_REWARD_TYPE.CaratReward)
					player.CaratReward += drawn.Count;
				connection.Send(AdditoryInfoAck(player));
				fcPacket_UseItemAck ack = new fcPacket_UseItemAck();
				ack.attach_type = (byte)type;
				ack.attach_value = (uint)drawn.Value;
				ack.attach_cnt = (uint)drawn.Count;
				ack.reason = (int)fcE_CHANGE_ITEM_REASON.ADD_BUDDY_REWARD;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_UseItemAck)
					.Put(ack.tmp1).Put(ack.attach_type).Put(ack.attach_value).Put(ack.attach_cnt).Put(ack.reason).Bytes());
			}
		}

		private static List<Player> Players(List<long> numbers)
		{
			List<Player> list = new List<Player>();
			foreach (long no in numbers)
			{
				Player player = GameState.Instance.PlayerByNo(no);
				if (player != null)
					list.Add(player);
			}
			return list;
		}

		// BuddyListReq → BuddyListAck pages of 5 (start on the first, end on the last).
		private void BuddyList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				List<Player> buddies = Players(player.Buddies);
				int page = 0;
				do
				{
					fcPacket_BuddyListAck ack = new fcPacket_BuddyListAck();
					int count = Math.Min(ack.buddy_data.Length, buddies.Count - page);
					for (int i = 0; i < ack.buddy_data.Length; ++i)
						ack.buddy_data[i] = i < count ? BuddyOf(player, buddies[page + i]) : new BuddyInfo();
					ack.buddy_count = (byte)count;
					ack.start = page == 0;
					page += ack.buddy_data.Length;
					ack.end = page >= buddies.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_BuddyListAck).Put(ack.tmp1).Put(ack.start).Put(ack.end);
					foreach (BuddyInfo info in ack.buddy_data)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Put(ack.buddy_count).Bytes());
				} while (page < buddies.Count);
			}
		}

		// The requests this player received (or sent) in one page of up to 10.
		private static byte[] BuddyPage(fcPacketBase ack, fcPacketType type, List<Player> players)
		{
			BuddyInfo[] data = new BuddyInfo[10];
			int count = Math.Min(data.Length, players.Count);
			for (int i = 0; i < data.Length; ++i)
				data[i] = i < count ? Buddy(players[i]) : new BuddyInfo();
			AckWriter writer = new AckWriter(ack, type).Put((ulong)0).Put((byte)0).Put(true).Put(true);
			foreach (BuddyInfo info in data)
				writer.Put(s => info.Serialize(ref s));
			return writer.Put((byte)count).Bytes();
		}

		private void GetBuddyReceiveList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
				connection.Send(BuddyPage(new fcPacket_GetBuddyReceiveListAck(), fcPacketType.Packet_GetBuddyReceiveListAck, Players(player.BuddyRequestsReceived)));
		}

		private void GetBuddyRequestList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
				connection.Send(BuddyPage(new fcPacket_GetBuddyRequestListAck(), fcPacketType.Packet_GetBuddyRequestListAck, Players(player.BuddyRequestsSent)));
		}

		private static RecommendBuddyInfo Recommend(Player player)
		{
			BuddyInfo buddy = Buddy(player);
			RecommendBuddyInfo info = new RecommendBuddyInfo();
			info.buddy_player_no = buddy.player_no;
			info.hero_no = buddy.hero_no;
			info.name = buddy.name;
			info.player_level = buddy.player_level;
			info.leader_key = buddy.image;
			info.level = buddy.level;
			info.guild_name = buddy.guild_name;
			info.guild_no = buddy.guild_no;
			info.nation_code = buddy.nation_code;
			info.frame_no = buddy.frame_no;
			return info;
		}

		// RecommendBuddyListReq → RecommendBuddyListAck: players of the world who are neither this
		// player, its buddies nor already asked, the most recently active first (online ones, then
		// by their last sign-out; up to 30).
		private void RecommendBuddyList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_RecommendBuddyListAck ack = new fcPacket_RecommendBuddyListAck();
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Player> list = GameState.Instance.PlayersOf(_world_no).FindAll(other => other != player && !player.Buddies.Contains(other.Uid)
					&& !player.BuddyRequestsSent.Contains(other.Uid) && !player.BuddyRequestsReceived.Contains(other.Uid));
				list.Sort((x, y) => IsOnline(x) != IsOnline(y) ? IsOnline(y).CompareTo(IsOnline(x))
					: x.LastLogout != y.LastLogout ? y.LastLogout.CompareTo(x.LastLogout) : y.Uid.CompareTo(x.Uid));
				list = list.GetRange(0, Math.Min(list.Count, ack.buddy_info.Length));
				for (int i = 0; i < ack.buddy_info.Length; ++i)
					ack.buddy_info[i] = i < list.Count ? Recommend(list[i]) : new RecommendBuddyInfo();
				ack.buddy_count = (byte)list.Count;
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_RecommendBuddyListAck).Put(ack.tmp1);
			foreach (RecommendBuddyInfo info in ack.buddy_info)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.buddy_count).Bytes());
		}

		// SearchBuddyReq → SearchBuddyAck: the players of the world whose name contains the text (up to 10).
		private void SearchBuddy(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SearchBuddyReq req = new fcPacket_SearchBuddyReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.buddy_name = reader.Get(req.buddy_name);
			string text = Text.Decoded(req.buddy_name);

			fcPacket_SearchBuddyAck ack = new fcPacket_SearchBuddyAck();
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				foreach (Player other in GameState.Instance.PlayersOf(_world_no))
				{
					if (other != player && text.Length > 0 && other.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 && ack.search_count < ack.search_buddies.Length)
						ack.search_buddies[ack.search_count++] = Buddy(other);
				}
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_SearchBuddyAck).Put(ack.tmp1).Put(ack.search_count);
			foreach (BuddyInfo info in ack.search_buddies)
				writer.Put(s => info.Serialize(ref s));
			foreach (char[] message in ack.messages)
				writer.Put(message);
			connection.Send(writer.Bytes());
		}

		// RequestBuddyReq (name) → RequestBuddyAck: 0 sent; otherwise the game's GT_Friend_Request_Error_<n>:
		// 1 no such player, 2 already a buddy, 3 already asked, 5 oneself.
		private void RequestBuddy(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_RequestBuddyReq req = new fcPacket_RequestBuddyReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.buddy_name = reader.Get(req.buddy_name);
			string name = Text.Decoded(req.buddy_name);

			fcPacket_RequestBuddyAck ack = new fcPacket_RequestBuddyAck();
			ack.buddy_name = Text.Chars(name, ack.buddy_name.Length);
			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByName(name);
				if (other == null || other.WorldNo != _world_no)
					ack.result = 1;
				else if (player.Buddies.Contains(other.Uid))
					ack.result = 2;
				else if (player.BuddyRequestsSent.Contains(other.Uid) || player.BuddyRequestsReceived.Contains(other.Uid))
					ack.result = 3;
				else if (other == player)
					ack.result = 5;
				else
				{
					player.BuddyRequestsSent.Add(other.Uid);
					other.BuddyRequestsReceived.Add(player.Uid);
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RequestBuddyAck).Put(ack.tmp1).Put(ack.result).Put(ack.buddy_name).Bytes());
		}

		private static ulong ReadBuddyNo(fcPacketBase req, byte[] frame)
		{
			ReqReader reader = new ReqReader(req, frame);
			reader.Get((ulong)0);
			reader.Get((ushort)0);
			return reader.Get((ulong)0);
		}

		// AcceptBuddyReq → AcceptBuddyAck (0, or 1 when there is no such request); both become buddies.
		private void AcceptBuddy(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_AcceptBuddyReq(), frame);
			fcPacket_AcceptBuddyAck ack = new fcPacket_AcceptBuddyAck();
			ack.buddy_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByNo((long)no);
				if (other == null || !player.BuddyRequestsReceived.Contains(other.Uid))
					ack.result = 1;
				else
				{
					player.BuddyRequestsReceived.Remove(other.Uid);
					other.BuddyRequestsSent.Remove(player.Uid);
					player.Buddies.Add(other.Uid);
					other.Buddies.Add(player.Uid);
					Account account = GameState.Instance.AccountOf(other);
					ack.buddy_account_no = account != null ? (ulong)account.AccountNo : 0;
					ack.buddy_name = Text.Chars(other.Name, ack.buddy_name.Length);
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_AcceptBuddyAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.buddy_account_no).Put(ack.buddy_player_no).Put(ack.buddy_name).Bytes());
		}

		// RefuseBuddyReq → RefuseBuddyAck: the received request is dropped.
		private void RefuseBuddy(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_RefuseBuddyReq(), frame);
			fcPacket_RefuseBuddyAck ack = new fcPacket_RefuseBuddyAck();
			ack.buddy_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByNo((long)no);
				ack.result = other != null && player.BuddyRequestsReceived.Remove(other.Uid) ? (byte)0 : (byte)1;
				if (other != null)
					other.BuddyRequestsSent.Remove(player.Uid);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RefuseBuddyAck).Put(ack.tmp1).Put(ack.result).Put(ack.buddy_player_no).Bytes());
		}

		// CancelBuddyRequestReq → CancelBuddyRequestAck: the sent request is withdrawn.
		private void CancelBuddyRequest(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_CancelBuddyRequestReq(), frame);
			fcPacket_CancelBuddyRequestAck ack = new fcPacket_CancelBuddyRequestAck();
			ack.buddy_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByNo((long)no);
				ack.result = other != null && player.BuddyRequestsSent.Remove(other.Uid) ? (byte)0 : (byte)1;
				if (other != null)
					other.BuddyRequestsReceived.Remove(player.Uid);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelBuddyRequestAck).Put(ack.tmp1).Put(ack.result).Put(ack.buddy_player_no).Bytes());
		}

		// DeleteBuddyReq → DeleteBuddyAck: the two are no longer buddies.
		private void DeleteBuddy(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			ulong no = ReadBuddyNo(new fcPacket_DeleteBuddyReq(), frame);
			fcPacket_DeleteBuddyAck ack = new fcPacket_DeleteBuddyAck();
			ack.buddy_player_no = no;
			lock (GameState.Instance.Sync)
			{
				Player other = GameState.Instance.PlayerByNo((long)no);
				ack.result = other != null && player.Buddies.Remove(other.Uid) ? (byte)0 : (byte)1;
				if (other != null)
					other.Buddies.Remove(player.Uid);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_DeleteBuddyAck).Put(ack.tmp1).Put(ack.result).Put(ack.buddy_player_no).Bytes());
		}

		// ---- guilds ----

		private static GuildPublicInfo PublicInfo(Guild guild)
		{
			GuildPublicInfo info = new GuildPublicInfo();
			Player master = GameState.Instance.PlayerByNo(guild.MasterNo);
			info.no = guild.No;
			info.name = Text.Chars(guild.Name, info.name.Length);
			info.master_name = Text.Chars(master != null ? master.Name : "", info.master_name.Length);
			info.join_info.join_type = guild.JoinType;
			info.join_info.acceptable_leader_hero_level = guild.AcceptableLevel;
			for (int i = 0; i < info.symbol.symbol.Length; ++i)
				info.symbol.symbol[i] = guild.Symbol[i];
			info.introduction = Text.Chars(guild.Introduction, info.introduction.Length);
			info.nation_code = guild.NationCode;
			info.member_count = (byte)guild.Members.Count;
			info.point = guild.Point;
			info.level = guild.Level;
			return info;
		}

		// Guild list acks in pages of 5 (start on the first, end on the last); also the advanced search's
		// acks, which the game reads as it reads these.
		private static void SendGuildPages(Connection connection, List<Guild> guilds, fcPacketType type = fcPacketType.Packet_GetGuildListAck)
		{
			int page = 0;
			do
			{
				fcPacket_GetGuildListAck ack = new fcPacket_GetGuildListAck();
				int count = Math.Min(ack.guild_public_infos.Length, guilds.Count - page);
				for (int i = 0; i < count; ++i)
					ack.guild_public_infos[i] = PublicInfo(guilds[page + i]);
				ack.guild_count = count;
				ack.start = page == 0;
				page += ack.guild_public_infos.Length;
				ack.end = page >= guilds.Count;
				AckWriter writer = new AckWriter(ack, type).Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.guild_count);
				foreach (GuildPublicInfo info in ack.guild_public_infos)
					writer.Put(s => info.Serialize(ref s));
				connection.Send(writer.Bytes());
			} while (page < guilds.Count);
		}

		// GetGuildListReq → GetGuildListAck: the guilds whose masters play in this world.
		private void GetGuildList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Guild> guilds = new List<Guild>();
				foreach (Guild guild in GameState.Instance.Guilds)
				{
					Player master = GameState.Instance.PlayerByNo(guild.MasterNo);
					if (master != null && master.WorldNo == _world_no)
						guilds.Add(guild);
				}
				SendGuildPages(connection, guilds);
			}
		}

		// SearchGuildReq (word) → SearchGuildAck pages of 5: the world's guilds whose name contains the word.
		private void SearchGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_SearchGuildReq req = new fcPacket_SearchGuildReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.word = reader.Get(req.word);
			string word = Text.Decoded(req.word);

			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Guild> found = new List<Guild>();
				foreach (Guild guild in GameState.Instance.Guilds)
				{
					Player master = GameState.Instance.PlayerByNo(guild.MasterNo);
					if (master != null && master.WorldNo == _world_no && guild.Name.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
						found.Add(guild);
				}
				int page = 0;
				do
				{
					fcPacket_SearchGuildAck ack = new fcPacket_SearchGuildAck();
					int count = Math.Min(ack.guild_public_infos.Length, found.Count - page);
					for (int i = 0; i < count; ++i)
						ack.guild_public_infos[i] = PublicInfo(found[page + i]);
					ack.word = Text.Chars(word, ack.word.Length);
					ack.guild_count = count;
					ack.start = page == 0;
					page += ack.guild_public_infos.Length;
					ack.end = page >= found.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_SearchGuildAck).Put(ack.tmp1).Put(ack.word).Put(ack.start).Put(ack.end).Put(ack.guild_count);
					foreach (GuildPublicInfo info in ack.guild_public_infos)
						writer.Put(s => info.Serialize(ref s));
					connection.Send(writer.Bytes());
				} while (page < found.Count);
			}
		}

		// CreateGuildReq → CreateGuildAck: a new guild led by the player, or the game's refusals
		// (already in a guild, name taken).
		private void CreateGuild(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_CreateGuildReq req = new fcPacket_CreateGuildReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.guild_name = reader.Get(req.guild_name);
			req.join_type = reader.Get(req.join_type);
			req.symbol = reader.Get(req.symbol);
			req.language = reader.Get(req.language);
			string name = Text.Decoded(req.guild_name);

			fcPacket_CreateGuildAck ack = new fcPacket_CreateGuildAck();
			lock (GameState.Instance.Sync)
			{
				bool taken = GameState.Instance.Guilds.Exists(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
				if (player.GuildNo > 0)
					ack.result = (byte)fcPacket_CreateGuildAck.result_type.gameplay_player_joined_other_guild_already;
				else if (taken)
					ack.result = (byte)fcPacket_CreateGuildAck.result_type.gameplay_name_exist_already;
				else
				{
					Guild guild = new Guild(GameState.Instance.NewUid(), name, player.Uid);
					guild.JoinType = req.join_type;
					guild.NationCode = player.NationCode;
					for (int i = 0; i < guild.Symbol.Length && i < req.symbol.Length; ++i)
						guild.Symbol[i] = req.symbol[i];
					GameState.Instance.Guilds.Add(guild);
					player.GuildNo = guild.No;
					player.GuildGrade = GradeMaster;
					ack.result = (byte)fcPacket_CreateGuildAck.result_type.succsss;
					ack.guild_no = guild.No;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CreateGuildAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.guild_no).Put(ack.join_limit_remain_time_seconds).Bytes());
		}

		// ---- rankings ----

		// GetRankingListReq (type, page) → GetRankingListAck pages of 10: the world's players by
		// their score on the board (RankScore), ties by number, with their guild and its level; the
		// first packet starts, the last ends.
		private void GetRankingList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GetRankingListReq req = new fcPacket_GetRankingListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.rank_type = reader.Get(req.rank_type);
			req.page_no = reader.Get(req.page_no);

			fcPacket_GetRankingListAck ack = new fcPacket_GetRankingListAck();
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Player> board = GameState.Instance.PlayersOf(_world_no);
				Dictionary<Player, ulong> scores = SortByScore(board, req.rank_type);
				int first = Math.Max(0, req.page_no - 1) * ack.rankings.Length;
				ack.total_count = board.Count;
				ack.start = true;
				ack.end = true;
				for (int i = 0; i < ack.rankings.Length && first + i < board.Count; ++i)
				{
					ack.rankings[i] = RankingRow(board[first + i], first + i + 1, scores[board[first + i]]);
					ack.ranking_count = i + 1;
				}
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetRankingListAck).Put(ack.tmp1)
				.Put(ack.total_count).Put(ack.start).Put(ack.end).Put(ack.ranking_count);
			foreach (RankingInfo info in ack.rankings)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Bytes());
		}

		// The players by their score on the board (RankScore, worked out once for each), ties by number.
		private Dictionary<Player, ulong> SortByScore(List<Player> board, int type)
		{
			Dictionary<Player, ulong> scores = new Dictionary<Player, ulong>();
			foreach (Player p in board)
				scores[p] = RankScore(p, type);
			board.Sort((x, y) => scores[x] != scores[y] ? scores[y].CompareTo(scores[x]) : x.Uid.CompareTo(y.Uid));
			return scores;
		}

		// A player's row on a board: its rank and score, its leader hero, its guild with its level.
		private static RankingInfo RankingRow(Player p, int rank, ulong score)
		{
			Hero hero = p.Hero(p.LeaderHeroNo);
			RankingInfo info = new RankingInfo();
			info._player_no = (ulong)p.Uid;
			info._player_name = Text.Chars(p.Name, info._player_name.Length);
			info._rank = (ulong)rank;
			info._hero_key = hero != null ? (short)hero.Key : (short)0;
			info._score = score;
			info._guild_name = Text.Chars(GuildName(p), info._guild_name.Length);
			Guild guild = GuildOf(p);
			if (guild != null)
			{
				info._guild_mark1 = guild.Symbol[0];
				info._guild_mark2 = guild.Symbol[1];
				info._guild_mark3 = guild.Symbol[2];
				info._guild_mark4 = guild.Symbol[3];
				info._guild_level = guild.Level;
			}
			info._nation_code = (int)p.NationCode;
			info._player_level = (short)p.Level;
			info._character_frame = p.FrameNo;
			info._hero_no = hero != null ? (ulong)hero.Uid : 0;
			return info;
		}

		// GetPlayerSkillRankListReq (hero type, deck type) → GetPlayerSkillRankListAck: the skills in
		// the decks of that type of the world's players whose hero is of that type, by how many decks
		// hold each (ties by key), with each one's share of all those uses in percent; the first ten.
		private void GetPlayerSkillRankList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GetPlayerSkillRankListReq req = new fcPacket_GetPlayerSkillRankListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.hero_key = reader.Get(req.hero_key);
			req.skill_key = reader.Get(req.skill_key);

			fcPacket_GetPlayerSkillRankListAck ack = new fcPacket_GetPlayerSkillRankListAck();
			ack.skill_key = (short)req.skill_key;
			ack.start = true;
			ack.end = true;
			string heroType = ((fcE_CHARACTER_TYPE)req.hero_key).ToString();
			Dictionary<int, int> uses = new Dictionary<int, int>();
			int total = 0;
			lock (GameState.Instance.Sync)
			{
				foreach (Player other in GameState.Instance.PlayersOf(_world_no))
				{
					Hero hero = other.Hero(other.HeroNo);
					Dictionary<string, string> character = hero != null ? GameState.SheetRow("Character", hero.Key) : null;
					SkillDeckListInfo deck;
					if (character == null || character["CharacterType"] != heroType || !other.SkillDecks.TryGetValue(req.skill_key, out deck))
						continue;
					for (int i = 0; i < deck.count; ++i)
					{
						int count;
						uses.TryGetValue(deck.info[i].skill_key, out count);
						uses[deck.info[i].skill_key] = count + 1;
						++total;
					}
				}
			}
			List<KeyValuePair<int, int>> board = new List<KeyValuePair<int, int>>(uses);
			board.Sort((x, y) => x.Value != y.Value ? y.Value.CompareTo(x.Value) : x.Key.CompareTo(y.Key));
			for (int i = 0; i < ack.rank_list.Length; ++i)
			{
				PlayerSkillRankInfo info = new PlayerSkillRankInfo();
				if (i < board.Count)
				{
					info._skill_rank = i + 1;
					info._skill_key = (short)board[i].Key;
					info._skill_count = board[i].Value;
					info._skill_percent = board[i].Value * 100f / total;
					ack.rank_count = (byte)(i + 1);
				}
				ack.rank_list[i] = info;
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetPlayerSkillRankListAck).Put(ack.tmp1).Put(ack.skill_key);
			foreach (PlayerSkillRankInfo info in ack.rank_list)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.rank_count).Put(ack.start).Put(ack.end).Bytes());
		}

		// ---- mail (presents) ----

		// GetPresentListReq → GetPresentListAck: up to 10 presents below last_present_no (0 = from the
		// newest), newest first; an eleventh marks that more exist.
		private void GetPresentList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_GetPresentListReq req = new fcPacket_GetPresentListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.last_present_no = reader.Get(req.last_present_no);

			fcPacket_GetPresentListAck ack = new fcPacket_GetPresentListAck();
			lock (GameState.Instance.Sync)
			{
				List<Present> list = new List<Present>();
				foreach (Present present in player.Presents)
				{
					if (req.last_present_no == 0 || (ulong)present.No <= req.last_present_no)
						list.Add(present);
				}
				list.Sort((x, y) => y.No.CompareTo(x.No));
				int count = Math.Min(list.Count, ack.present_data.Length);
				for (int i = 0; i < ack.present_data.Length; ++i)
				{
					PresentInfo info = new PresentInfo();
					if (i < count)
					{
						Present present = list[i];
						info.no = (ulong)present.No;
						info.sender_name = Text.Chars(present.Sender, info.sender_name.Length);
						info.message_key = present.MessageKey;
						info.message_substitution = Text.Chars(present.Substitution, info.message_substitution.Length);
						info.attach_type = present.AttachType;
						info.attach_value = present.AttachValue;
						info.attach_count = present.AttachCount;
						info.expire_time = present.ExpireSeconds;
					}
					ack.present_data[i] = info;
				}
				ack.Present_count = (byte)count;
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetPresentListAck).Put(ack.tmp1);
			foreach (PresentInfo info in ack.present_data)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.Present_count).Bytes());
		}

		// OpenPresentReq → OpenPresentAck (result 0, or 1 for a present that is not there); the
		// attachment's gold or carats go to the player, who gets the new amounts in an additory info ack,
		// an item goes to the played hero's inventory (AddItemAck).
		private void OpenPresent(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_OpenPresentReq req = new fcPacket_OpenPresentReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.present_no = reader.Get(req.present_no);

			fcPacket_OpenPresentAck ack = new fcPacket_OpenPresentAck();
			ack.present_no = req.present_no;
			lock (GameState.Instance.Sync)
			{
				Present present = player.Present((long)req.present_no);
				ack.result = present != null ? (byte)0 : (byte)1;
				if (present != null)
				{
					player.Presents.Remove(present);
					if (present.AttachType == RewardGold)
						player.GoldReward += present.AttachCount;
					else if (present.AttachType == RewardCaratReward)
						player.CaratReward += present.AttachCount;
					else if (present.AttachType == (byte)fcE_REWARD_TYPE.Item)
						connection.Send(SmithAddItemAck(player, SmithGive(player, present.AttachValue, (uint)present.AttachCount), fcE_CHANGE_ITEM_REASON.ADD_PRESENT));
					connection.Send(AdditoryInfoAck(player));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_OpenPresentAck).Put(ack.tmp1).Put(ack.result).Put(ack.present_no).Bytes());
		}
	}
}
