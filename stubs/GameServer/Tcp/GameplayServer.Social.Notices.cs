// Stand-in for the game server's answers to the new-present notice, announcements and the top notice.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleNotices()
		{
		}

		// The world's announcements (State/Announcements.txt) to a player entering it: one AnnounceAck
		// each, whole in one piece (start and end).
		private static void SendAnnouncements(Connection connection)
		{
			foreach (string text in GameState.Instance.OperatorTexts("Announcements.txt"))
			{
				fcPacket_AnnounceAck ack = new fcPacket_AnnounceAck();
				ack.start = true;
				ack.end = true;
				ack.message = Text.Chars(text, ack.message.Length);
				connection.Send(new AckWriter(ack, fcPacketType.Packet_AnnounceAck)
					.Put(ack.start).Put(ack.end).Put(ack.language).Put(ack.message).Bytes());
			}
		}

		// The operators' present command (AdminCommandReq present: reward type, value, count) → a
		// present in the player's mail, with the new-present notice.
		private static void AdminPresent(Player player, fcPacket_AdminCommandReq req)
		{
			GivePresent(player, "GM", 5500, "", req.value_int8, req.value_int32, (int)req.value_int64);
		}
	}
}
