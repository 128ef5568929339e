/*
 * Parses a raid add-player packet into the inherited party number and player info, so the shared
 * Update handles raid joins the same way as death match ones.
 */
using UnityEngine;

public class fcGM_Packet_AddRaidPartyPlayerAck : fcGM_Packet_AddPartyPlayerAck
{
	public fcGM_Packet_AddRaidPartyPlayerAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AddRaidPartyPlayerAck fcPacketAddRaidPartyPlayerAck = new fcPacket_AddRaidPartyPlayerAck();
		fcPacketAddRaidPartyPlayerAck.ByteToPacket(pData);
		this._party_no = fcPacketAddRaidPartyPlayerAck.party_no;
		this._player_info = fcPacketAddRaidPartyPlayerAck.party_player_info;
	}
}
