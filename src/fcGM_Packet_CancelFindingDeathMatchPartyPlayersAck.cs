/*
 * Parses a death match cancel-finding packet without keeping any of its contents; the inherited
 * Update does all the work.
 */
using UnityEngine;

public class fcGM_Packet_CancelFindingDeathMatchPartyPlayersAck : fcGM_Packet_CancelFindingPartyPlayersAck
{
	public fcGM_Packet_CancelFindingDeathMatchPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_CancelFindingDeathMatchPartyAck fcPacketCancelFindingDeathMatchPartyAck = new fcPacket_CancelFindingDeathMatchPartyAck();
		fcPacketCancelFindingDeathMatchPartyAck.ByteToPacket(pData);
	}
}
