/*
 * Applies a party member's connection change to the stored member info and, when the party screen
 * is showing, to the party list, all during SetData.
 */
using UnityEngine;

public class fcGM_Packet_NotifyPartyPlayerConnectedAck : fcGameMessage
{
	public fcGM_Packet_NotifyPartyPlayerConnectedAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyPartyPlayerConnectedAck fcPacketNotifyPartyPlayerConnectedAck = new fcPacket_NotifyPartyPlayerConnectedAck();
		fcPacketNotifyPartyPlayerConnectedAck.ByteToPacket(pData);
		// Players missing from p_member_info are skipped here but may still be passed to the list
		// below.
		if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey(fcPacketNotifyPartyPlayerConnectedAck.connected_player_no))
		{
			fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[fcPacketNotifyPartyPlayerConnectedAck.connected_player_no].player_info.connected = fcPacketNotifyPartyPlayerConnectedAck.connected;
		}
		// Outside the main scene, or away from UI type 60, only the stored member flag is updated.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == 60)
		{
			fcSingleton<fcPartyManager>.Instance.p_party_list.SetConnected(fcPacketNotifyPartyPlayerConnectedAck.connected_player_no, fcPacketNotifyPartyPlayerConnectedAck.connected);
		}
	}

	public override bool Update()
	{
		return false;
	}
}
