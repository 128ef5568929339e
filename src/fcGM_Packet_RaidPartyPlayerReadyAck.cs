/*
 * Applies the server's answer to the local player's raid ready request, setting the local player's
 * ready state to the packet's flag, the same as the death match version does.
 */
using UnityEngine;

public class fcGM_Packet_RaidPartyPlayerReadyAck : fcGameMessage
{
	private bool _is_ready;

	public fcGM_Packet_RaidPartyPlayerReadyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_RaidPartyPlayerReadyAck fcPacketRaidPartyPlayerReadyAck = new fcPacket_RaidPartyPlayerReadyAck();
		fcPacketRaidPartyPlayerReadyAck.ByteToPacket(pData);
		this._is_ready = fcPacketRaidPartyPlayerReadyAck.ready;
	}

	public override bool Update()
	{
		fcSingleton<fcPartyManager>.Instance.SetReadyPlayer(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no, this._is_ready);
		return false;
	}
}
