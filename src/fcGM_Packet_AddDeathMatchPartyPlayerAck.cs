/*
 * Parses a death match add-player packet and copies the party number and the added player's info
 * into the inherited fields, which the shared Update then acts on.
 */
using UnityEngine;

public class fcGM_Packet_AddDeathMatchPartyPlayerAck : fcGM_Packet_AddPartyPlayerAck
{
	public fcGM_Packet_AddDeathMatchPartyPlayerAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AddDeathMatchPartyPlayerAck fcPacketAddDeathMatchPartyPlayerAck = new fcPacket_AddDeathMatchPartyPlayerAck();
		fcPacketAddDeathMatchPartyPlayerAck.ByteToPacket(pData);
		this._party_no = fcPacketAddDeathMatchPartyPlayerAck.party_no;
		this._player_info = fcPacketAddDeathMatchPartyPlayerAck.party_player_info;
	}
}
