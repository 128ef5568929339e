// Stand-in for the chat server's part in party invitations: a raid or deathmatch invitation that
// reaches the invitee's link also comes back to the inviter (result returning), whose game then
// holds the invitee's slot for the answer.
namespace GameServer
{
	public partial class ChatServer
	{
		// A raid party invitation (CAST_PARTY_INVITATION) to a registered link: the returning copy to the inviter.
		private void ReturnInvitation(Connection connection, fcPacket_UnicastScalarReq req)
		{
			Connection receiver = Receiver(req.world_no, Text.Decoded(req.receiver_name));
			if (receiver == null || receiver.Account == null || req.cast_type != (byte)fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION)
				return;
			fcPacket_UnicastScalarAck ack = new fcPacket_UnicastScalarAck();
			ack.result = (byte)fcPacket_UnicastScalarAck.result_type.returning;
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = req.sender_account_no;
			ack.sender_name = Text.Chars(Text.Decoded(req.sender_name), ack.sender_name.Length);
			ack.receiver_account_no = (ulong)receiver.Account.AccountNo;
			ack.receiver_name = Text.Chars(Text.Decoded(req.receiver_name), ack.receiver_name.Length);
			ack.cast_type = req.cast_type;
			ack.scalar = req.scalar;
			connection.Send(ScalarAckBytes(ack));
		}

		// A deathmatch invitation (CAST_DEATH_MATCH_INVITATION) to a registered link: the returning copy to the inviter.
		private void ReturnInvitation(Connection connection, fcPacket_UnicastBinary16Req req)
		{
			Connection receiver = Receiver(req.world_no, Text.Decoded(req.receiver_name));
			if (receiver == null || receiver.Account == null || req.cast_type != (byte)fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_INVITATION)
				return;
			fcPacket_UnicastBinary16Ack ack = new fcPacket_UnicastBinary16Ack();
			// 1 = returning, as the scalar ack numbers it.
			ack.result = 1;
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			ack.sender_account_no = req.sender_account_no;
			ack.sender_name = Text.Chars(Text.Decoded(req.sender_name), ack.sender_name.Length);
			ack.receiver_account_no = (ulong)receiver.Account.AccountNo;
			ack.receiver_name = Text.Chars(Text.Decoded(req.receiver_name), ack.receiver_name.Length);
			ack.cast_type = req.cast_type;
			ack.binary_length = req.binary_length;
			ack.binary = req.binary;
			connection.Send(Binary16AckBytes(ack));
		}
	}
}
