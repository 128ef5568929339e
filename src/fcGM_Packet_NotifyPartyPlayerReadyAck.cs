/*
 * Applies another member's ready change, and queues the whole packet when the party screen is not
 * showing.
 */
using UnityEngine;

public class fcGM_Packet_NotifyPartyPlayerReadyAck : fcGameMessage
{
	/// <summary>
	/// The parsed packet is kept so it can be added to p_stack_ready_info as it is.
	/// </summary>
	private fcPacket_NotifyPartyPlayerReadyAck _ack;

	private ulong _player_no;

	private bool _is_ready;

	public fcGM_Packet_NotifyPartyPlayerReadyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyPartyPlayerReadyAck fcPacketNotifyPartyPlayerReadyAck = new fcPacket_NotifyPartyPlayerReadyAck();
		fcPacketNotifyPartyPlayerReadyAck.ByteToPacket(pData);
		this._ack = fcPacketNotifyPartyPlayerReadyAck;
		this._player_no = fcPacketNotifyPartyPlayerReadyAck.ready_player;
		this._is_ready = fcPacketNotifyPartyPlayerReadyAck.ready;
	}

	public override bool Update()
	{
		// The local player's own notice is ignored; the ready replies in the raid and death match
		// ready classes set that state.
		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no != this._player_no)
		{
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != 60)
			{
				fcSingleton<fcPartyManager>.Instance.p_stack_ready_info.Add(this._ack);
				return false;
			}
			// On UI type 60, the change is applied only when the party scene is M_Raid; otherwise
			// it is dropped.
			if (fcSingleton<fcPartyManager>.Instance.p_party_scene == fcE_UI_TYPE.M_Raid)
			{
				fcSingleton<fcPartyManager>.Instance.SetReadyPlayer(this._player_no, this._is_ready);
			}
		}
		return false;
	}
}
