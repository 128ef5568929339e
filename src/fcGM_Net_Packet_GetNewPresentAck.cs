using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_GetNewPresentAck
// 신규 선물이 왔음 (UI 변경해줘야 함)
//==========================================================================
public class fcGM_Net_Packet_GetNewPresentAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_GetNewPresentAck kPacket = new fcPacket_GetNewPresentAck();
		kPacket.ByteToPacket(pData);
		
		// New present
		fcSingleton<fcPlayerInfo>.Instance.p_new_maile = true;
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// 메인화면이고 오픈 타입이 메뉴이면 뉴 선물
		if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
		{
			// The marker only updates on the main scene menu; elsewhere it waits for that screen
			// to read the flag.
			fcSingleton<fcUIManager>.Instance.p_main_ui.p_new_maile.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_new_maile);
		}
				
		return false;
	}
	#endregion GameMessage --------------------------
}
