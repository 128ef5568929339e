// Stand-in for the game's load balancer (PORT+1): signs the account in and points it at the game
// server (PORT+2) and the community manager (PORT+3).
namespace GameServer
{
	public class LoadBalancer : Listener
	{
		private readonly string _host;
		private readonly int _game_port;
		private readonly int _community_port;
		private readonly short _world_no;

		public LoadBalancer(string host, int gamePort, int communityPort, short worldNo)
		{
			_host = host;
			_game_port = gamePort;
			_community_port = communityPort;
			_world_no = worldNo;
			Handle(fcPacketType.Packet_CheckCredentialsReq, (c, f) => SignIn.CheckCredentials(c, f, fcE_SERVER_TYPE.Loadbalance));
			Handle(fcPacketType.Packet_GetGatewayInfoReq, GetGatewayInfo);
			Handle(fcPacketType.Packet_KeepAliveReq, (c, f) => { });
		}

		protected override void OnConnect(Connection connection)
		{
			SignIn.Authorize(connection, fcE_SERVER_TYPE.Loadbalance);
		}

		// GetGatewayInfoReq → GetGatewayInfoAck: the game server and community manager of this
		// machine; the gameplay number is the world's number.
		private void GetGatewayInfo(Connection connection, byte[] frame)
		{
			fcPacket_GetGatewayInfoReq req = new fcPacket_GetGatewayInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.account_no = reader.Get(req.account_no);

			fcPacket_GetGatewayInfoAck ack = new fcPacket_GetGatewayInfoAck();
			if (connection.Account == null || connection.Account.AccountNo != (long)req.account_no)
			{
				ack.result = (byte)fcPacket_GetGatewayInfoAck.result_type.unregistered_gateway;
			}
			else
			{
				ack.result = (byte)fcPacket_GetGatewayInfoAck.result_type.success;
				ack.ip = Text.Chars(_host, ack.ip.Length);
				ack.port = (ushort)_game_port;
				ack.gameplay_no = _world_no;
				ack.community_manager_ip = Text.Chars(_host, ack.community_manager_ip.Length);
				ack.community_manager_port = (ushort)_community_port;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetGatewayInfoAck)
				.Put(ack.result).Put(ack.ip).Put(ack.port).Put(ack.gameplay_no)
				.Put(ack.community_manager_ip).Put(ack.community_manager_port).Bytes());
		}
	}
}
