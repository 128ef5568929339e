// Stand-in for the game server's profile requests (nickname, nation flag, frame).
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleProfile()
		{
			Handle(fcPacketType.Packet_PlayerInfoChangeReq, PlayerInfoChange);
			Handle(fcPacketType.Packet_UpdateFrameInfoReq, UpdateFrameInfo);
		}

		// PlayerInfoChangeReq (text XOR-35) → PlayerInfoChangeAck: a new nickname (already_exist when
		// another player has it) or a new nation code (sent as its number in text).
		private void PlayerInfoChange(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_PlayerInfoChangeReq req = new fcPacket_PlayerInfoChangeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.language = reader.Get(req.language);
			req.change_type = reader.Get(req.change_type);
			req.string_value = reader.Get(req.string_value);

			string value = Text.Decoded(req.string_value);
			fcPacket_PlayerInfoChangeAck ack = new fcPacket_PlayerInfoChangeAck();
			ack.change_type = req.change_type;
			lock (GameState.Instance.Sync)
			{
				if (req.change_type == (byte)fcE_PLAYER_INFO_CHANGE_TYPE.NickName)
				{
					Player other = GameState.Instance.PlayerByName(value);
					if (other != null && other != player)
						ack.result = (byte)fcPacket_PlayerInfoChangeAck.result_type.already_exist;
					else
						player.Name = value;
				}
				else if (req.change_type == (byte)fcE_PLAYER_INFO_CHANGE_TYPE.Nation)
				{
					uint nation;
					if (uint.TryParse(value, out nation))
						player.NationCode = nation;
				}
				else
				{
					return;
				}
				ack.nickname = Text.Chars(player.Name, ack.nickname.Length);
				ack.nation_code = player.NationCode;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_PlayerInfoChangeAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.change_type).Put(ack.nickname).Put(ack.guildname)
				.Put(ack.nation_code).Bytes());
		}

		// UpdateFrameInfoReq → UpdateFrameInfoAck with the frame now kept with the player: the normal
		// frame (NormalFrameKey) or one the player owns (a frame item); another keeps the frame it has.
		private void UpdateFrameInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UpdateFrameInfoReq req = new fcPacket_UpdateFrameInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.frame_no = reader.Get(req.frame_no);

			fcPacket_UpdateFrameInfoAck ack = new fcPacket_UpdateFrameInfoAck();
			lock (GameState.Instance.Sync)
			{
				if (req.frame_no == (ulong)GameState.Instance.OtherDataInt("NormalFrameKey") || player.Items.Exists(i => (ulong)i.Key == req.frame_no))
					player.FrameNo = req.frame_no;
				ack.frame_no = player.FrameNo;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_UpdateFrameInfoAck).Put(ack.tmp1).Put(ack.frame_no).Bytes());
		}
	}
}
