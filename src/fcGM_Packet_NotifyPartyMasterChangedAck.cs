/*
 * Passes a new party master number to the party list when the party screen is showing.
 */
using UnityEngine;

public class fcGM_Packet_NotifyPartyMasterChangedAck : fcGameMessage
{
	private ulong _master_player_no;

	public fcGM_Packet_NotifyPartyMasterChangedAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyPartyMasterChangedAck fcPacketNotifyPartyMasterChangedAck = new fcPacket_NotifyPartyMasterChangedAck();
		fcPacketNotifyPartyMasterChangedAck.ByteToPacket(pData);
		this._master_player_no = fcPacketNotifyPartyMasterChangedAck.master_player_no;
	}

	public override bool Update()
	{
		// Outside the main scene, it sets _delay_time to 0.2 and returns true instead of acting;
		// this is the only path in these handlers that returns true.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
		{
			this._delay_time = 0.2f;
			return true;
		}
		// In the main scene under any UI type other than 60, the change is dropped.
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 60)
		{
			fcSingleton<fcPartyManager>.Instance.p_party_list.ChangeMaster(this._master_player_no);
		}
		return false;
	}
}
