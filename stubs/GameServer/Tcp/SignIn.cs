// Stand-in for the sign-in steps every game server shares: AuthorizeReq on connect and CheckCredentials.
namespace GameServer
{
	public static class SignIn
	{
		// The server speaks first: Packet_AuthorizeReq (9001) with tmp1 = the server's type.
		public static void Authorize(Connection connection, fcE_SERVER_TYPE serverType)
		{
			fcPacket_AuthorizeReq packet = new fcPacket_AuthorizeReq();
			packet.tmp1 = (short)serverType;
			connection.Send(new AckWriter(packet, fcPacketType.Packet_AuthorizeReq).Put(packet.tmp1).Put(packet.tmp2).Bytes());
		}

		// CheckCredentialsReq → CheckCredentialsAck (result 0 when the account number and the
		// credentials the web sign-in gave match, 1 unauthorized) with this server's type.
		public static void CheckCredentials(Connection connection, byte[] frame, fcE_SERVER_TYPE serverType)
		{
			fcPacket_CheckCredentialsReq req = new fcPacket_CheckCredentialsReq();
			ReqReader reader = new ReqReader(req, frame);
			req.account_no = reader.Get(req.account_no);
			req.credentials = reader.Get(req.credentials);

			Account account = GameState.Instance.AccountByNo((long)req.account_no);
			fcPacket_CheckCredentialsAck ack = new fcPacket_CheckCredentialsAck();
			if (account != null && account.Credentials == req.credentials)
			{
				connection.Account = account;
				ack.result = (byte)fcPacket_CheckCredentialsAck.result_type.success;
			}
			else
			{
				ack.result = (byte)fcPacket_CheckCredentialsAck.result_type.unauthorized;
			}
			ack.server_type = (ushort)serverType;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CheckCredentialsAck).Put(ack.result).Put(ack.server_type).Bytes());
		}
	}
}
