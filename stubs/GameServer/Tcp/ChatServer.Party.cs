// Stand-in for the chat server's part in party invitations: casts to a player whose device the
// stand-in plays (Player.Played) are answered the way that player's game answers them.
namespace GameServer
{
	public partial class ChatServer
	{
		private void HandleParty()
		{
			Handle(fcPacketType.Packet_UnicastScalarReq, (c, f) => { if (!PlayedScalar(c, f)) UnicastScalar(c, f); });
		}

		// The played player of the world by that name that has no link of its own, or null.
		private Player Played(int worldNo, string name)
		{
			Player player = GameState.Instance.PlayerByName(name);
			return player != null && player.Played && player.WorldNo == worldNo && Receiver(worldNo, name) == null ? player : null;
		}

		// A raid party invitation (the mission key) reaches the played player: the returning copy
		// to the inviter, then its game's answer: a rejection (busy) when it is in a party already,
		// else the acceptance with the mission key. A request to add it (the party number): its
		// game joins that party.
		private bool PlayedScalar(Connection connection, byte[] frame)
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

			Player played = Played(req.world_no, Text.Decoded(req.receiver_name));
			Player sender = GameState.Instance.PlayerByName(Text.Decoded(req.sender_name));
			if (played == null || sender == null)
				return false;
			fcE_COMMUNITY_CAST_TYPE cast = (fcE_COMMUNITY_CAST_TYPE)req.cast_type;
			if (cast == fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION)
			{
				connection.Send(ScalarAck(req, fcPacket_UnicastScalarAck.result_type.returning, sender, played, cast, req.scalar));
				bool busy = GameState.Instance.PartyOf(played) != null;
				connection.Send(ScalarAck(req, fcPacket_UnicastScalarAck.result_type.success, played, sender,
					busy ? fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION : fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_ACCEPTANCE, busy ? 1 : req.scalar));
			}
			else if (cast == fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REQUEST_TO_ADD_PLAYER)
			{
				GameplayServer.Current.PlayedJoin(played, (ulong)req.scalar);
			}
			else
			{
				return false;
			}
			return true;
		}

		// UnicastScalarAck of a cast from one player to another.
		private static byte[] ScalarAck(fcPacket_UnicastScalarReq req, fcPacket_UnicastScalarAck.result_type result, Player from, Player to,
			fcE_COMMUNITY_CAST_TYPE cast, long scalar)
		{
			fcPacket_UnicastScalarAck ack = new fcPacket_UnicastScalarAck();
			ack.result = (byte)result;
			ack.sender_account_no = (ulong)GameState.Instance.AccountOf(from).AccountNo;
			ack.sender_name = Text.Chars(from.Name, ack.sender_name.Length);
			ack.receiver_account_no = (ulong)GameState.Instance.AccountOf(to).AccountNo;
			ack.receiver_name = Text.Chars(to.Name, ack.receiver_name.Length);
			ack.cast_type = (byte)cast;
			ack.scalar = scalar;
			return new AckWriter(ack, fcPacketType.Packet_UnicastScalarAck)
				.Put(ack.result).Put(req.game_id).Put(req.world_no).Put(req.group_type).Put(ack.sender_account_no)
				.Put(ack.sender_name).Put(ack.receiver_account_no).Put(ack.receiver_name).Put(ack.cast_type)
				.Put(ack.scalar).Bytes();
		}
	}
}
