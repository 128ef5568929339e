/*
 * Parses a death match party creation reply into the inherited result and party number, and
 * supplies the death match way of inviting a player.
 */
using UnityEngine;

public class fcGM_Packet_CreateDeathMatchPartyAck : fcGM_Packet_CreatePartyAck
{
	public fcGM_Packet_CreateDeathMatchPartyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_CreateDeathMatchPartyAck fcPacketCreateDeathMatchPartyAck = new fcPacket_CreateDeathMatchPartyAck();
		fcPacketCreateDeathMatchPartyAck.ByteToPacket(pData);
		this._result = fcPacketCreateDeathMatchPartyAck.result;
		this._party_no = fcPacketCreateDeathMatchPartyAck.party_no;
	}

	/// <summary>
	/// Sends the invite name, converted by ConvertString, as a binary unicast with the party number
	/// read from the party manager rather than _party_no, plus a trailing 0.
	/// </summary>
	protected override void ReqToAddPlayer()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastBinary16_Death_Match_Req(fcNetManager.ConvertString(this.invite_name), fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_REQUEST_TO_ADD_PLAYER, (long)fcSingleton<fcPartyManager>.Instance.p_party_info._no, 0L);
	}
}
