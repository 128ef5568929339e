
/// <summary>
/// Parses a raid cancel-finding packet and keeps none of its fields; the inherited Update closes
/// the loading window and may send a remove request.
/// </summary>
public class fcGM_Packet_CancelFindingRaidPartyPlayersAck : fcGM_Packet_CancelFindingPartyPlayersAck
{
	public fcGM_Packet_CancelFindingRaidPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_CancelFindingRaidPartyPlayersAck fcPacketCancelFindingRaidPartyPlayersAck = new fcPacket_CancelFindingRaidPartyPlayersAck();
		fcPacketCancelFindingRaidPartyPlayersAck.ByteToPacket(pData);
	}
}
