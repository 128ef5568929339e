/*
 * Moves the client to a new party number sent by the server, then refetches the member list and
 * registers the party group again under that number, all inside SetData.
 */
using UnityEngine;

public class fcGM_Packet_NotifyPartyChangedAck : fcGameMessage
{
	public fcGM_Packet_NotifyPartyChangedAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyPartyChangedAck fcPacketNotifyPartyChangedAck = new fcPacket_NotifyPartyChangedAck();
		fcPacketNotifyPartyChangedAck.ByteToPacket(pData);
		// The number is stored first because both requests below read it back from the party info.
		fcSingleton<fcPartyManager>.Instance.p_party_info._no = fcPacketNotifyPartyChangedAck.new_party_no;
		// Without battle manager mission data, no member list is requested; a non-Raid mission
		// asks for the death match list.
		if (fcSingleton<fcBattleManager>.Instance._mission_data != null)
		{
			if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.Raid)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_GetDeathMatchPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._no);
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_GetRaidPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._no);
			}
		}
		// Registration happens in every case, even when no member list was requested.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY, (long)fcSingleton<fcPartyManager>.Instance.p_party_info._no, true);
	}

	public override bool Update()
	{
		return false;
	}
}
