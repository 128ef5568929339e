//==========================================================================
// Class fGM_Packet_FirstClearMissionRewardAck
// 해당 미션의 최초 클리어 어드밴티지 보상에 대한 응답
//====================================================
public class fGM_Packet_FirstClearMissionRewardAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		// The reward is stored on the battle manager right when parsed; Update does nothing.
		fcPacket_FirstClearMissionRewardAck kPacket = new fcPacket_FirstClearMissionRewardAck();
		kPacket.ByteToPacket(pData);

		// 리스트 받아옴
		fcSingleton<fcBattleManager>.Instance.p_mission_first_clear_reward 
			= new fcRewardData( (fcE_REWARD_TYPE)kPacket.attach_type, (int)kPacket.attach_value, (int)kPacket.attach_cnt);
	}

	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{

		return false;
	}
	#endregion GameMessage --------------------------
}
