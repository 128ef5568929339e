/*
 * Handles a player leaving a death match party, acting through the inherited Processing only for
 * some removal reasons.
 */
using UnityEngine;

public class fcGM_Packet_RemoveDeathMatchPartyPlayerAck : fcGM_Packet_RemovePartyPlayerAck
{
	private fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type _result;

	public fcGM_Packet_RemoveDeathMatchPartyPlayerAck()
	{
		// Disconnected is the default until SetData overwrites it with the packet's reason.
		this._result = fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type.disconnected;
	}

	public override bool _Update()
	{
		// Four reasons remove the player; not_enough_activity and any unlisted value leave the
		// party unchanged.
		switch (this._result)
		{
			case fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type.player_determined:
			case fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type.disconnected:
			case fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type.expired_in_battle_room:
			case fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type.death_match_ranking_mode_end:
			{
				this.Processing();
				break;
			}
			case fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type.not_enough_activity:
			{
				break;
			}
		}
		return false;
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_RemoveDeathMatchPartyPlayerAck fcPacketRemoveDeathMatchPartyPlayerAck = new fcPacket_RemoveDeathMatchPartyPlayerAck();
		fcPacketRemoveDeathMatchPartyPlayerAck.ByteToPacket(pData);
		// The removed player number goes into the inherited field that Processing compares with
		// the local player.
		this._remove_player_no = fcPacketRemoveDeathMatchPartyPlayerAck.remove_player_no;
		this._result = (fcPacket_RemoveDeathMatchPartyPlayerAck.reason_type)fcPacketRemoveDeathMatchPartyPlayerAck.reason;
	}
}
