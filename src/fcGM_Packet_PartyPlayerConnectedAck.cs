/*
 * Parses a party player connected reply and discards it; Update does nothing and returns false.
 */
using UnityEngine;

public class fcGM_Packet_PartyPlayerConnectedAck : fcGameMessage
{
	public fcGM_Packet_PartyPlayerConnectedAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_PartyPlayerConnectedAck fcPacketPartyPlayerConnectedAck = new fcPacket_PartyPlayerConnectedAck();
		fcPacketPartyPlayerConnectedAck.ByteToPacket(pData);
	}

	public override bool Update()
	{
		return false;
	}
}
