// Stand-in for the game server's profile requests (nickname, nation flag, guild name, frame).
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
		// another player has it), a new nation code (sent as its number in text) or the master's new
		// guild name (already_exist when another guild has it, 1 for anyone but the master or without
		// the price).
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
				else if (req.change_type == (byte)fcE_PLAYER_INFO_CHANGE_TYPE.GuildName)
				{
					Guild guild = player.GuildNo > 0 ? GameState.Instance.Guild(player.GuildNo) : null;
					if (guild == null || guild.MasterNo != player.Uid)
						ack.result = 1;
					else if (GameState.Instance.Guilds.Exists(g => g != guild && string.Equals(g.Name, value, System.StringComparison.OrdinalIgnoreCase)))
						ack.result = (byte)fcPacket_PlayerInfoChangeAck.result_type.already_exist;
					else if (!PayGuildRename(connection, player))
						ack.result = 1;
					else
						guild.Name = value;
					ack.guildname = Text.Chars(guild != null ? guild.Name : "", ack.guildname.Length);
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

		// A guild's new name costs, as the game's option window offers it, one of the free item
		// (OtherDataOne ChangeNameFreeItemKey Float1) when the master has one (RemoveItemAck), else
		// GuildNameChangeCost carat (GetPlayerAdditoryInfoAck); false when it is not there.
		private static bool PayGuildRename(Connection connection, Player player)
		{
			int free = GameState.Instance.OtherDataInt("ChangeNameFreeItemKey", "Float1");
			Item item = free > 0 ? player.Items.Find(i => i.Key == free) : null;
			if (item != null)
			{
				if (--item.StackCount == 0)
					player.Items.Remove(item);
				connection.Send(RemoveItemAck(item, 1, fcE_CHANGE_ITEM_REASON.REMOVE_USE));
				return true;
			}
			if (!ShopPay(player, "Carat", GameState.Instance.OtherDataInt("GuildNameChangeCost")))
				return false;
			connection.Send(AdditoryInfoAck(player));
			return true;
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
