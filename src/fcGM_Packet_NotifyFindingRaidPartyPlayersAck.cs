/*
 * Shows the party loading window when a raid search starts, doing all its work in SetData. The
 * packet is parsed with the start-raid-battle layout, and its fields are not read.
 */
using UnityEngine;

public class fcGM_Packet_NotifyFindingRaidPartyPlayersAck : fcGameMessage
{
	public fcGM_Packet_NotifyFindingRaidPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_StartRaidBattleAck fcPacketStartRaidBattleAck = new fcPacket_StartRaidBattleAck();
		fcPacketStartRaidBattleAck.ByteToPacket(pData);
		// A pending mission selection from the party info window is used up here, so the next
		// notice takes the raid path instead.
		if (fcSingleton<fcUIManager>.Instance.p_partyinfo_window.p_select_mission)
		{
			fcSingleton<fcUIManager>.Instance.p_partyinfo_window.p_select_mission = false;
			fcSingleton<fcUIManager>.Instance.p_party_loading.Show(fcE_Party_Loading_Type.PartyInfo, true);
		}
		else
		{
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != 60)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Raid, 0);
			}
			// Only the raid path switches to the raid screen first, and it passes whether the
			// local player is the party master.
			fcSingleton<fcUIManager>.Instance.p_party_loading.Show(fcE_Party_Loading_Type.Raid, fcSingleton<fcPartyManager>.Instance.p_party_info.p_my_party_info.player_info.is_master);
		}
	}

	public override bool Update()
	{
		return false;
	}
}
