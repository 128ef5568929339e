/*
 * Reacts to a cancelled party search by closing the party loading window and, in some cases,
 * asking to leave the party.
 */
using UnityEngine;

public class fcGM_Packet_CancelFindingPartyPlayersAck : fcGameMessage
{
	public fcGM_Packet_CancelFindingPartyPlayersAck()
	{
	}

	public override bool Update()
	{
		// Nothing happens when the loading window is not active.
		if (fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active)
		{
			fcSingleton<fcUIManager>.Instance.p_party_loading.Close();
			// A remove request is sent only for a non-Raid loading type on a party with a mission,
			// and its kind follows the mission type, not the loading type.
			if (fcSingleton<fcUIManager>.Instance.p_party_loading.p_type != fcE_Party_Loading_Type.Raid && fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
			{
				if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveRaidPartyPlayerReq();
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveDeathMatchPartyPlayerReq();
				}
			}
		}
		return false;
	}
}
