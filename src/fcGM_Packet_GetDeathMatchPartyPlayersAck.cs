/*
 * Parses a death match party member list, taking the player array and its count from the packet's
 * party info, so the shared Update can add each member.
 */
using UnityEngine;

public class fcGM_Packet_GetDeathMatchPartyPlayersAck : fcGM_Packet_GetPartyPlayersAck
{
	public fcGM_Packet_GetDeathMatchPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetDeathMatchPartyPlayersAck fcPacketGetDeathMatchPartyPlayersAck = new fcPacket_GetDeathMatchPartyPlayersAck();
		fcPacketGetDeathMatchPartyPlayersAck.ByteToPacket(pData);
		this._party_players = fcPacketGetDeathMatchPartyPlayersAck.party_info.party_players;
		this._count = fcPacketGetDeathMatchPartyPlayersAck.party_info.party_player_count;
	}
}
