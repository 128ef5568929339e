//==========================================================================
// Class fcGM_Net_Packet_GetPresentListAck
// 선물을 받을 수 있는 리스트 
//==========================================================================
public class fcGM_Net_Packet_GetPresentListAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		// The parsed packet is passed whole to the mailbox UI, which reads the present entries
		// from it. p_mailbax_ui is used without a null check, so it must exist when this message
		// arrives.
		fcPacket_GetPresentListAck kPacket = new fcPacket_GetPresentListAck();
		kPacket.ByteToPacket(pData);
		
		// Result
		fcSingleton<fcUIManager>.Instance.p_mailbax_ui.AddPresentInfo( kPacket );
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// All the work happens in SetData, so Update has nothing left to do.
		return false;
	}
	#endregion GameMessage --------------------------
}
