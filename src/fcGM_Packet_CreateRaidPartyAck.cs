/*
 * Parses a raid party creation reply into the inherited result and party number, and supplies the
 * raid way of inviting a player.
 */
using UnityEngine;

public class fcGM_Packet_CreateRaidPartyAck : fcGM_Packet_CreatePartyAck
{
	public fcGM_Packet_CreateRaidPartyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_CreateRaidPartyAck fcPacketCreateRaidPartyAck = new fcPacket_CreateRaidPartyAck();
		fcPacketCreateRaidPartyAck.ByteToPacket(pData);
		this._result = fcPacketCreateRaidPartyAck.result;
		this._party_no = fcPacketCreateRaidPartyAck.party_no;
	}

	/// <summary>
	/// Unlike the death match version, sends invite_name unconverted as a scalar unicast, with the
	/// party manager's party number.
	/// </summary>
	protected override void ReqToAddPlayer()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(this.invite_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REQUEST_TO_ADD_PLAYER, (long)fcSingleton<fcPartyManager>.Instance.p_party_info._no);
	}
}
