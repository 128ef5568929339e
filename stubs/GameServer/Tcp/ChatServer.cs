// Stand-in for the game's chat server (PORT+4): group registration, and string/scalar groupcasts and
// unicasts relayed to the links registered (texts arrive XOR-35 by the game's EncodeString and go
// out plain, as the acks' readers take them).
using System.Collections.Generic;

namespace GameServer
{
	public partial class ChatServer : Listener
	{
		private const int StringGroupUnicast = (int)fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST;

		// Group key (world, group type, group name or number) → the links registered to it.
		private readonly Dictionary<string, List<Connection>> _groups = new Dictionary<string, List<Connection>>();

		public ChatServer()
		{
			Handle(fcPacketType.Packet_CheckCredentialsReq, (c, f) => SignIn.CheckCredentials(c, f, fcE_SERVER_TYPE.Chat));
			Handle(fcPacketType.Packet_KeepAliveReq, (c, f) => { });
			Handle(fcPacketType.Packet_RegisterToStringGroupReq, RegisterToStringGroup);
			Handle(fcPacketType.Packet_RegisterToScalarGroupReq, RegisterToScalarGroup);
			Handle(fcPacketType.Packet_StringGroupcastStringReq, StringGroupcastString);
			Handle(fcPacketType.Packet_ScalarGroupcastStringReq, ScalarGroupcastString);
			Handle(fcPacketType.Packet_ScalarGroupcastScalarReq, ScalarGroupcastScalar);
			Handle(fcPacketType.Packet_UnicastStringReq, UnicastString);
			Handle(fcPacketType.Packet_UnicastScalarReq, (c, f) => { fcPacket_UnicastScalarReq req = ReadUnicastScalar(f); ReturnInvitation(c, req); UnicastScalar(c, req); });
			Handle(fcPacketType.Packet_UnicastBinary16Req, (c, f) => { fcPacket_UnicastBinary16Req req = ReadUnicastBinary16(f); ReturnInvitation(c, req); UnicastBinary16(c, req); });
		}

		protected override void OnConnect(Connection connection)
		{
			SignIn.Authorize(connection, fcE_SERVER_TYPE.Chat);
		}

		protected override void OnClose(Connection connection)
		{
			lock (_groups)
			{
				foreach (List<Connection> members in _groups.Values)
					members.Remove(connection);
			}
		}

		private static string StringKey(int worldNo, int groupType, string group)
		{
			return worldNo + "/" + groupType + "/s/" + group;
		}

		private static string ScalarKey(int worldNo, int groupType, long group)
		{
			return worldNo + "/" + groupType + "/n/" + group;
		}

		// Adds the link to the group (leaving old when given); gives the group's member count.
		private int Join(Connection connection, string key, string oldKey)
		{
			lock (_groups)
			{
				List<Connection> members;
				if (oldKey != null && _groups.TryGetValue(oldKey, out members))
					members.Remove(connection);
				if (!_groups.TryGetValue(key, out members))
				{
					members = new List<Connection>();
					_groups.Add(key, members);
				}
				if (!members.Contains(connection))
					members.Add(connection);
				return members.Count;
			}
		}

		private List<Connection> Members(string key)
		{
			lock (_groups)
			{
				List<Connection> members;
				return _groups.TryGetValue(key, out members) ? new List<Connection>(members) : new List<Connection>();
			}
		}

		// RegisterToStringGroupReq → RegisterToStringGroupAck (result 0, the group as registered,
		// member count); invalid_account before the link signed in.
		private void RegisterToStringGroup(Connection connection, byte[] frame)
		{
			fcPacket_RegisterToStringGroupReq req = new fcPacket_RegisterToStringGroupReq();
			ReqReader reader = new ReqReader(req, frame);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.account_no = reader.Get(req.account_no);
			req.name = reader.Get(req.name);
			req.old_group = reader.Get(req.old_group);
			req.move = reader.Get(req.move);
			req.group = reader.Get(req.group);
			req.group_no = reader.Get(req.group_no);
			req.numbering = reader.Get(req.numbering);
			req.enable_notification = reader.Get(req.enable_notification);

			string name = Text.Decoded(req.name);
			string group = Text.Decoded(req.group);
			string old_group = Text.Decoded(req.old_group);

			fcPacket_RegisterToStringGroupAck ack = new fcPacket_RegisterToStringGroupAck();
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.account_no = req.account_no;
			ack.name = Text.Chars(name, ack.name.Length);
			ack.old_group = Text.Chars(old_group, ack.old_group.Length);
			ack.move = req.move;
			ack.group = Text.Chars(group, ack.group.Length);
			ack.group_no = req.group_no;
			ack.enable_notification = req.enable_notification;
			if (connection.Account == null || (ulong)connection.Account.AccountNo != req.account_no)
			{
				ack.result = (byte)fcPacket_RegisterToStringGroupAck.result_type.invalid_account;
			}
			else
			{
				connection.ChatName = name;
				string old_key = req.move ? StringKey(req.world_no, req.group_type, old_group) : null;
				ack.count = Join(connection, StringKey(req.world_no, req.group_type, group), old_key);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RegisterToStringGroupAck)
				.Put(ack.result).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.account_no)
				.Put(ack.name).Put(ack.old_group).Put(ack.move).Put(ack.group).Put(ack.group_no)
				.Put(ack.count).Put(ack.enable_notification).Bytes());
		}

		// RegisterToScalarGroupReq → RegisterToScalarGroupAck (result 0 and the member count, or
		// invalid_account).
		private void RegisterToScalarGroup(Connection connection, byte[] frame)
		{
			fcPacket_RegisterToScalarGroupReq req = new fcPacket_RegisterToScalarGroupReq();
			ReqReader reader = new ReqReader(req, frame);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.account_no = reader.Get(req.account_no);
			req.name = reader.Get(req.name);
			req.group = reader.Get(req.group);
			req.enable_notification = reader.Get(req.enable_notification);

			string name = Text.Decoded(req.name);
			fcPacket_RegisterToScalarGroupAck ack = new fcPacket_RegisterToScalarGroupAck();
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.account_no = req.account_no;
			ack.name = Text.Chars(name, ack.name.Length);
			ack.group = req.group;
			ack.enable_notification = req.enable_notification;
			if (connection.Account == null || (ulong)connection.Account.AccountNo != req.account_no)
			{
				ack.result = 1;
			}
			else
			{
				connection.ChatName = name;
				ack.count = Join(connection, ScalarKey(req.world_no, req.group_type, req.group), null);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RegisterToScalarGroupAck)
				.Put(ack.result).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.account_no)
				.Put(ack.name).Put(ack.group).Put(ack.count).Put(ack.enable_notification).Bytes());
		}

		// StringGroupcastStringReq → StringGroupcastStringAck to every member of the group.
		private void StringGroupcastString(Connection connection, byte[] frame)
		{
			fcPacket_StringGroupcastStringReq req = new fcPacket_StringGroupcastStringReq();
			ReqReader reader = new ReqReader(req, frame);
			req.group = reader.Get(req.group);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.sender_account_no = reader.Get(req.sender_account_no);
			req.sender_player_no = reader.Get(req.sender_player_no);
			req.cast_type = reader.Get(req.cast_type);
			req.message = reader.Get(req.message);
			req.language = reader.Get(req.language);
			if (connection.Account == null)
				return;

			string group = Text.Decoded(req.group);
			fcPacket_StringGroupcastStringAck ack = new fcPacket_StringGroupcastStringAck();
			ack.group = Text.Chars(group, ack.group.Length);
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = (ulong)connection.Account.AccountNo;
			ack.sender_name = Text.Chars(connection.ChatName, ack.sender_name.Length);
			ack.sender_player_no = req.sender_player_no;
			ack.cast_type = req.cast_type;
			ack.message = Text.Chars(Text.Decoded(req.message), ack.message.Length);
			byte[] bytes = new AckWriter(ack, fcPacketType.Packet_StringGroupcastStringAck)
				.Put(ack.group).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.sender_player_no).Put(ack.cast_type).Put(ack.message).Bytes();
			foreach (Connection member in Members(StringKey(req.world_no, req.group_type, group)))
				member.Send(bytes);
		}

		// ScalarGroupcastStringReq → ScalarGroupcastStringAck to every member of the group.
		private void ScalarGroupcastString(Connection connection, byte[] frame)
		{
			fcPacket_ScalarGroupcastStringReq req = new fcPacket_ScalarGroupcastStringReq();
			ReqReader reader = new ReqReader(req, frame);
			req.group = reader.Get(req.group);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.sender_account_no = reader.Get(req.sender_account_no);
			req.sender_player_no = reader.Get(req.sender_player_no);
			req.cast_type = reader.Get(req.cast_type);
			req.message = reader.Get(req.message);
			req.language = reader.Get(req.language);
			if (connection.Account == null)
				return;

			fcPacket_ScalarGroupcastStringAck ack = new fcPacket_ScalarGroupcastStringAck();
			ack.group = req.group;
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = (ulong)connection.Account.AccountNo;
			ack.sender_name = Text.Chars(connection.ChatName, ack.sender_name.Length);
			ack.sender_player_no = req.sender_player_no;
			ack.cast_type = req.cast_type;
			ack.message = Text.Chars(Text.Decoded(req.message), ack.message.Length);
			byte[] bytes = new AckWriter(ack, fcPacketType.Packet_ScalarGroupcastStringAck)
				.Put(ack.group).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.sender_player_no).Put(ack.cast_type).Put(ack.message).Bytes();
			foreach (Connection member in Members(ScalarKey(req.world_no, req.group_type, req.group)))
				member.Send(bytes);
		}

		// ScalarGroupcastScalarReq → ScalarGroupcastScalarAck to every member of the group.
		private void ScalarGroupcastScalar(Connection connection, byte[] frame)
		{
			fcPacket_ScalarGroupcastScalarReq req = new fcPacket_ScalarGroupcastScalarReq();
			ReqReader reader = new ReqReader(req, frame);
			req.group = reader.Get(req.group);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.sender_account_no = reader.Get(req.sender_account_no);
			req.cast_type = reader.Get(req.cast_type);
			req.scalar = reader.Get(req.scalar);
			if (connection.Account == null)
				return;

			fcPacket_ScalarGroupcastScalarAck ack = new fcPacket_ScalarGroupcastScalarAck();
			ack.group = req.group;
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = (ulong)connection.Account.AccountNo;
			ack.sender_name = Text.Chars(connection.ChatName, ack.sender_name.Length);
			ack.cast_type = req.cast_type;
			ack.scalar = req.scalar;
			byte[] bytes = new AckWriter(ack, fcPacketType.Packet_ScalarGroupcastScalarAck)
				.Put(ack.group).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.cast_type).Put(ack.scalar).Bytes();
			foreach (Connection member in Members(ScalarKey(req.world_no, req.group_type, req.group)))
				member.Send(bytes);
		}

		// The link registered to the receiver's whisper group (its own name), or null.
		private Connection Receiver(int worldNo, string name)
		{
			List<Connection> members = Members(StringKey(worldNo, StringGroupUnicast, name));
			return members.Count > 0 ? members[0] : null;
		}

		// The game server's notice to a player who joined a guild (CAST_ADD_GUILD_MEMBER with the
		// guild's number): UnicastScalarAck to the player's link, whose game then registers it to the
		// guild's group. Nothing when the player has no link.
		public void CastAddGuildMember(Player player, long guildNo)
		{
			Connection receiver = Receiver(player.WorldNo, player.Name);
			if (receiver == null)
				return;
			fcPacket_UnicastScalarAck ack = new fcPacket_UnicastScalarAck();
			ack.game_id = (int)fcE_NETWORK_GAME_ID.GAME_VICTORY;
			ack.world_no = player.WorldNo;
			ack.group_type = StringGroupUnicast;
			ack.receiver_account_no = receiver.Account != null ? (ulong)receiver.Account.AccountNo : 0;
			ack.receiver_name = Text.Chars(player.Name, ack.receiver_name.Length);
			ack.cast_type = (byte)fcE_COMMUNITY_CAST_TYPE.CAST_ADD_GUILD_MEMBER;
			ack.scalar = guildNo;
			receiver.Send(ScalarAckBytes(ack));
		}

		// UnicastStringReq → UnicastStringAck to the receiver and back to the sender (result 0), or
		// to the sender alone with not_connected_account.
		private void UnicastString(Connection connection, byte[] frame)
		{
			fcPacket_UnicastStringReq req = new fcPacket_UnicastStringReq();
			ReqReader reader = new ReqReader(req, frame);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.sender_account_no = reader.Get(req.sender_account_no);
			req.sender_name = reader.Get(req.sender_name);
			req.sender_player_no = reader.Get(req.sender_player_no);
			req.receiver_name = reader.Get(req.receiver_name);
			req.cast_type = reader.Get(req.cast_type);
			req.message = reader.Get(req.message);
			req.language = reader.Get(req.language);

			string receiver_name = Text.Decoded(req.receiver_name);
			Connection receiver = Receiver(req.world_no, receiver_name);
			fcPacket_UnicastStringAck ack = new fcPacket_UnicastStringAck();
			ack.result = (byte)(receiver != null ? fcPacket_UnicastStringAck.result_type.success : fcPacket_UnicastStringAck.result_type.not_connected_account);
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = req.sender_account_no;
			ack.sender_name = Text.Chars(Text.Decoded(req.sender_name), ack.sender_name.Length);
			ack.sender_player_no = req.sender_player_no;
			ack.receiver_account_no = receiver != null && receiver.Account != null ? (ulong)receiver.Account.AccountNo : 0;
			ack.receiver_name = Text.Chars(receiver_name, ack.receiver_name.Length);
			ack.cast_type = req.cast_type;
			ack.message = Text.Chars(Text.Decoded(req.message), ack.message.Length);
			byte[] bytes = new AckWriter(ack, fcPacketType.Packet_UnicastStringAck)
				.Put(ack.result).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.sender_player_no).Put(ack.receiver_account_no).Put(ack.receiver_name)
				.Put(ack.cast_type).Put(ack.message).Bytes();
			if (receiver != null && receiver != connection)
				receiver.Send(bytes);
			connection.Send(bytes);
		}

		// UnicastScalarReq → UnicastScalarAck to the receiver, or back to the sender with
		// not_connected_account.
		private void UnicastScalar(Connection connection, fcPacket_UnicastScalarReq req)
		{
			string receiver_name = Text.Decoded(req.receiver_name);
			Connection receiver = Receiver(req.world_no, receiver_name);
			fcPacket_UnicastScalarAck ack = new fcPacket_UnicastScalarAck();
			ack.result = (byte)(receiver != null ? fcPacket_UnicastScalarAck.result_type.success : fcPacket_UnicastScalarAck.result_type.not_connected_account);
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = req.sender_account_no;
			ack.sender_name = Text.Chars(Text.Decoded(req.sender_name), ack.sender_name.Length);
			ack.receiver_account_no = receiver != null && receiver.Account != null ? (ulong)receiver.Account.AccountNo : 0;
			ack.receiver_name = Text.Chars(receiver_name, ack.receiver_name.Length);
			ack.cast_type = req.cast_type;
			ack.scalar = req.scalar;
			(receiver ?? connection).Send(ScalarAckBytes(ack));
		}

		private static fcPacket_UnicastScalarReq ReadUnicastScalar(byte[] frame)
		{
			fcPacket_UnicastScalarReq req = new fcPacket_UnicastScalarReq();
			ReqReader reader = new ReqReader(req, frame);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.sender_account_no = reader.Get(req.sender_account_no);
			req.sender_name = reader.Get(req.sender_name);
			req.receiver_name = reader.Get(req.receiver_name);
			req.cast_type = reader.Get(req.cast_type);
			req.scalar = reader.Get(req.scalar);
			return req;
		}

		private static byte[] ScalarAckBytes(fcPacket_UnicastScalarAck ack)
		{
			return new AckWriter(ack, fcPacketType.Packet_UnicastScalarAck)
				.Put(ack.result).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.receiver_account_no).Put(ack.receiver_name).Put(ack.cast_type)
				.Put(ack.scalar).Bytes();
		}

		// UnicastBinary16Req → UnicastBinary16Ack to the receiver, or back to the sender with
		// not_connected_account.
		private void UnicastBinary16(Connection connection, fcPacket_UnicastBinary16Req req)
		{
			string receiver_name = Text.Decoded(req.receiver_name);
			Connection receiver = Receiver(req.world_no, receiver_name);
			fcPacket_UnicastBinary16Ack ack = new fcPacket_UnicastBinary16Ack();
			// 2 = not_connected_account, as the other unicast acks number it.
			ack.result = (byte)(receiver != null ? 0 : 2);
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = req.sender_account_no;
			ack.sender_name = Text.Chars(Text.Decoded(req.sender_name), ack.sender_name.Length);
			ack.receiver_account_no = receiver != null && receiver.Account != null ? (ulong)receiver.Account.AccountNo : 0;
			ack.receiver_name = Text.Chars(receiver_name, ack.receiver_name.Length);
			ack.cast_type = req.cast_type;
			ack.binary_length = req.binary_length;
			ack.binary = req.binary;
			(receiver ?? connection).Send(Binary16AckBytes(ack));
		}

		private static fcPacket_UnicastBinary16Req ReadUnicastBinary16(byte[] frame)
		{
			fcPacket_UnicastBinary16Req req = new fcPacket_UnicastBinary16Req();
			ReqReader reader = new ReqReader(req, frame);
			req.game_id = reader.Get(req.game_id);
			req.world_no = reader.Get(req.world_no);
			req.group_type = reader.Get(req.group_type);
			req.sender_account_no = reader.Get(req.sender_account_no);
			req.sender_name = reader.Get(req.sender_name);
			req.receiver_name = reader.Get(req.receiver_name);
			req.cast_type = reader.Get(req.cast_type);
			req.binary_length = reader.Get(req.binary_length);
			req.binary = reader.Get(req.binary);
			return req;
		}

		private static byte[] Binary16AckBytes(fcPacket_UnicastBinary16Ack ack)
		{
			return new AckWriter(ack, fcPacketType.Packet_UnicastBinary16Ack)
				.Put(ack.result).Put(ack.game_id).Put(ack.world_no).Put(ack.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.receiver_account_no).Put(ack.receiver_name).Put(ack.cast_type)
				.Put(ack.binary_length).Put(ack.binary).Bytes();
		}
	}
}
