// Stand-in for the game's community manager (PORT+3): signs the chat link in and points it at the
// chat server (PORT+4).
namespace GameServer
{
	public partial class CommunityManager : Listener
	{
		private readonly string _host;
		private readonly int _chat_port;

		public CommunityManager(string host, int chatPort)
		{
			_host = host;
			_chat_port = chatPort;
			Handle(fcPacketType.Packet_CheckCredentialsReq, (c, f) => SignIn.CheckCredentials(c, f, fcE_SERVER_TYPE.Community));
			Handle(fcPacketType.Packet_GetCommunityGatewayInfoReq, GetCommunityGatewayInfo);
			Handle(fcPacketType.Packet_KeepAliveReq, (c, f) => { });
		}

		protected override void OnConnect(Connection connection)
		{
			SignIn.Authorize(connection, fcE_SERVER_TYPE.Community);
		}

		// GetCommunityGatewayInfoReq → GetCommunityGatewayInfoAck with the chat server's address
		// (result 1 before the link signed in).
		private void GetCommunityGatewayInfo(Connection connection, byte[] frame)
		{
			fcPacket_GetCommunityGatewayInfoReq req = new fcPacket_GetCommunityGatewayInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp = reader.Get(req.tmp);

			fcPacket_GetCommunityGatewayInfoAck ack = new fcPacket_GetCommunityGatewayInfoAck();
			if (connection.Account == null)
			{
				ack.result = 1;
			}
			else
			{
				ack.ip = Text.Chars(_host, ack.ip.Length);
				ack.port = (ushort)_chat_port;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetCommunityGatewayInfoAck)
				.Put(ack.tmp).Put(ack.result).Put(ack.ip).Put(ack.port).Bytes());
		}
	}
}
