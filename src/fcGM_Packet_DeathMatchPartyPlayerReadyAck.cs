/*
 * Applies the server's answer to the local player's death match ready request by setting the local
 * player's ready state to the packet's flag.
 */
using UnityEngine;

public class fcGM_Packet_DeathMatchPartyPlayerReadyAck : fcGameMessage
{
	private bool _is_ready;

	public fcGM_Packet_DeathMatchPartyPlayerReadyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_DeathMatchPartyPlayerReadyAck fcPacketDeathMatchPartyPlayerReadyAck = new fcPacket_DeathMatchPartyPlayerReadyAck();
		fcPacketDeathMatchPartyPlayerReadyAck.ByteToPacket(pData);
		this._is_ready = fcPacketDeathMatchPartyPlayerReadyAck.ready;
	}

	public override bool Update()
	{
		// No player number is read from the packet; the ready flag always goes to the local
		// player.
		fcSingleton<fcPartyManager>.Instance.SetReadyPlayer(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no, this._is_ready);
		return false;
	}
}
