/*
 * Handles a player leaving a raid party by always running the inherited Processing, whatever
 * reason the packet gives.
 */
using UnityEngine;

public class fcGM_Packet_RemoveRaidPartyPlayerAck : fcGM_Packet_RemovePartyPlayerAck
{
	private fcPacket_RemoveRaidPartyPlayerAck.reason_type _result;

	public fcGM_Packet_RemoveRaidPartyPlayerAck()
	{
		// Disconnected is the default until SetData reads the reason; _Update does not check it.
		this._result = fcPacket_RemoveRaidPartyPlayerAck.reason_type.disconnected;
	}

	public override bool _Update()
	{
		this.Processing();
		return false;
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_RemoveRaidPartyPlayerAck fcPacketRemoveRaidPartyPlayerAck = new fcPacket_RemoveRaidPartyPlayerAck();
		fcPacketRemoveRaidPartyPlayerAck.ByteToPacket(pData);
		this._remove_player_no = fcPacketRemoveRaidPartyPlayerAck.remove_player_no;
		this._result = (fcPacket_RemoveRaidPartyPlayerAck.reason_type)fcPacketRemoveRaidPartyPlayerAck.reason;
	}
}
