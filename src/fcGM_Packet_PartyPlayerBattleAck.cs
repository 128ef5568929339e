/*
 * Parses a party player battle reply and discards it; Update does nothing and returns false.
 */
using UnityEngine;

public class fcGM_Packet_PartyPlayerBattleAck : fcGameMessage
{
	public fcGM_Packet_PartyPlayerBattleAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_PartyPlayerBattleAck fcPacketPartyPlayerBattleAck = new fcPacket_PartyPlayerBattleAck();
		fcPacketPartyPlayerBattleAck.ByteToPacket(pData);
	}

	public override bool Update()
	{
		return false;
	}
}
