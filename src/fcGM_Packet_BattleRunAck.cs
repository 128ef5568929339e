//==========================================================================
// Class fcGM_Packet_BattleRunAck
// 인스턴스 던전 진행
//==========================================================================
public class fcGM_Packet_BattleRunAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		// The packet is parsed but none of its fields are read; only its arrival matters.
		fcPacket_BattleRunAck kPacket = new fcPacket_BattleRunAck();
		kPacket.ByteToPacket( pData );
	}

	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// 던전 오픈 UI
		fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.B_Battle, 0 );

		// Opens the battle UI with argument 0 whatever the packet held.
		return false;
	}
	#endregion GameMessage --------------------------
}
