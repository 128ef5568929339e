// Stand-in for the game server's answers to what the main menu asks when it opens.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleMain()
		{
			Handle(fcPacketType.Packet_DeathMatchInfoReq, DeathMatchInfo);
			Handle(fcPacketType.Packet_GetActiveEventsReq, GetActiveEvents);
		}

		// DeathMatchInfoReq → DeathMatchInfoAck with the player's deathmatch record; a player who
		// has played no match has its placement matches still to play.
		private void DeathMatchInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_DeathMatchInfoAck ack = new fcPacket_DeathMatchInfoAck();
			lock (GameState.Instance.Sync)
			{
				ack.rating = player.DeathMatchRating;
				ack.total_join_count = player.DeathMatchMatches;
				ack.win_count = player.DeathMatchWins;
				ack.total_match_count = player.DeathMatchMatches;
				ack.rewarded = (byte)(player.DeathMatchMatches == 0
					? fcPacket_DeathMatchInfoAck.reward_type.placement_match_not_enough
					: fcPacket_DeathMatchInfoAck.reward_type.not_rewarded);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_DeathMatchInfoAck)
				.Put(ack.tmp1).Put(ack.remain_seconds).Put(ack.rating).Put(ack.remain_placement_match_count)
				.Put(ack.rank).Put(ack.total_join_count).Put(ack.win_count).Put(ack.total_match_count)
				.Put(ack.rewarded).Bytes());
		}

		// GetActiveEventsReq → GetActiveEventsAck: the server runs no events (count 0, one chunk).
		private void GetActiveEvents(Connection connection, byte[] frame)
		{
			fcPacket_GetActiveEventsAck ack = new fcPacket_GetActiveEventsAck();
			ack.start = true;
			ack.end = true;
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetActiveEventsAck)
				.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.event_composition_count);
			foreach (EventComposition composition in ack.event_compositions)
				writer.Put(s => composition.Serialize(ref s));
			connection.Send(writer.Bytes());
		}
	}
}
