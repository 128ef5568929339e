/// <summary>
/// Applies the server reply to an activity charge purchase. On result 0, Update shows the purchase
/// text and stores, for the stamina type given by the packet, the new activity amount, seconds
/// until the next update and purchase count. It then refreshes the title bar and, on the stage
/// screen, the skip panel's label, each only if present. Any other result shows the purchase error
/// text instead.
/// </summary>
public class fcGM_Packet_ChargeActivityAck : fcGameMessage {
	private int _result;
	private int _activity_type;
	private int _update_second;
	private int _activity;
	private int _purchase_count;

	public fcGM_Packet_ChargeActivityAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_ChargeActivityAck pPacket = new fcPacket_ChargeActivityAck();
		pPacket.ByteToPacket( pData );

		_result			= pPacket.result;
		_activity_type	= pPacket.activity_type;
		// The delay until the next activity update is kept in seconds and passed on unchanged to
		// SetStaminaDateTime.
		_update_second	= pPacket.next_activity_update_second;
		_activity		= pPacket.activity;
		_purchase_count	= pPacket.activity_purchase_count;
	}

	public override bool Update()
	{
		if( _result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_Purchase_Comment", fcE_MESSAGE_BOX_TYPE.OK );
			fcSingleton<fcPlayerInfo>.Instance.SetStaminaDateTime( (fcE_STAMINA_TYPE)_activity_type, _activity, _update_second, _purchase_count );

			// 타이틀바 정보 갱신
			if(fcSingleton<fcUIManager>.Instance.p_titlebar != null)
			{
				fcSingleton<fcUIManager>.Instance.p_titlebar.UpdateUI();
			}

			if(fcSingleton< fcGameManager >.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
				fcSingleton< fcUIManager >.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
			{
				if(fcSingleton<fcUIManager>.Instance.p_stage_ui != null && 
					fcSingleton<fcUIManager>.Instance.p_stage_ui.p_skip != null)
				{
					fcSingleton<fcUIManager>.Instance.p_stage_ui.p_skip.UpdateLabel();
				}
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_Purchase_Error", fcE_MESSAGE_BOX_TYPE.OK );
		}

		return false;
	}
}
