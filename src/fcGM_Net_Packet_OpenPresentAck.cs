//==========================================================================
// Class fcGM_Net_Packet_OpenPresentAck
// 선물을 열었다 
//==========================================================================
public class fcGM_Net_Packet_OpenPresentAck : fcGameMessage
{
	/// <summary>
	/// The class keeps no fields, and all the work is in SetData.
	/// </summary>
	public fcGM_Net_Packet_OpenPresentAck() { }
	
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_OpenPresentAck kPacket = new fcPacket_OpenPresentAck();
		kPacket.ByteToPacket(pData);
		
		// Only result 0 changes the UI. The opened present, found by present_no, is removed from
		// the mailbox scroll view and the remaining items are repositioned. Any other result is
		// ignored without a message.
		if( kPacket.result == 0 )
		{
			// 해당하는 슬롯에서 삭제후 나머지 정렬 
			fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_scroll_view.ItemDeleteRePosition(kPacket.present_no);
			
			//UI갱신
			if( fcSingleton<fcUIManager>.Instance.p_titlebar != null)
			{
				// The title bar is refreshed only when it exists, while the mailbox view above has
				// no such check.
				fcSingleton<fcUIManager>.Instance.p_titlebar.UpdateUI();
			}
		}	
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
