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
			return "";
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
						ack.buddy_data[i] = i < count ? Buddy(buddies[page + i]) : new BuddyInfo();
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
		// player, its buddies nor already asked (up to 30).
		private void RecommendBuddyList(Connection connection, byte[] frame)
		{
			Player player = Social(connection);
			if (player == null)
				return;
			fcPacket_RecommendBuddyListAck ack = new fcPacket_RecommendBuddyListAck();
			lock (GameState.Instance.Sync)
			{
				GameState.Instance.Residents(_world_no);
				List<Player> list = new List<Player>();
				foreach (Player other in GameState.Instance.PlayersOf(_world_no))
				{
					if (other != player && !player.Buddies.Contains(other.Uid) && !player.BuddyRequestsSent.Contains(other.Uid)
						&& !player.BuddyRequestsReceived.Contains(other.Uid) && list.Count < ack.buddy_info.Length)
						list.Add(other);
				}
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
		// attachment's gold or carats go to the player, who gets the new amounts in an additory info ack.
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
					connection.Send(AdditoryInfoAck(player));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_OpenPresentAck).Put(ack.tmp1).Put(ack.result).Put(ack.present_no).Bytes());
		}
	}
}
