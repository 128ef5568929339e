/*
 * Parses a raid party member list, taking the player array and its count from the packet's party
 * info for the shared Update to add.
 */
using UnityEngine;

public class fcGM_Packet_GetRaidPartyPlayersAck : fcGM_Packet_GetPartyPlayersAck
{
	public fcGM_Packet_GetRaidPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetRaidPartyPlayersAck fcPacketGetRaidPartyPlayersAck = new fcPacket_GetRaidPartyPlayersAck();
		fcPacketGetRaidPartyPlayersAck.ByteToPacket(pData);
		this._party_players = fcPacketGetRaidPartyPlayersAck.party_info.party_players;
		this._count = fcPacketGetRaidPartyPlayersAck.party_info.party_player_count;
	}
}
