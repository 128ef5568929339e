/// <summary>
/// Handles the two server replies in a cash purchase: one approves a purchase and starts the store
/// request, the other reports how consuming it went. PurchaseCashItemAck passes the product key and
/// payload to the purchase manager's RequestBuy behind a loading indicator, but only on result 0.
/// ConsumePurchaseCashItemAck maps each result code to a message and decides whether the purchase
/// manager's Consume is called for the product key. Both read only the fields that SetData filled
/// from the packet.
/// </summary>
public class fcGM_Packet_PurchaseCashItemAck : fcGameMessage {
	private int _result;
	private int _item_key;
	private int _payload;

	public fcGM_Packet_PurchaseCashItemAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_PurchaseCashItemAck pPacket = new fcPacket_PurchaseCashItemAck();
		pPacket.ByteToPacket( pData );
		_result		= pPacket.result;
		// The packet's product_type is kept as the item key that RequestBuy receives.
		_item_key	= pPacket.product_type;
		_payload	= pPacket.payload;
	}

	public override bool Update()
	{
		// A nonzero result stops here with no message and leaves the purchase manager untouched.
		if( _result != 0 )
		{
			return false;
		}

		fcSingleton<fcUIManager>.Instance.p_loading.Show();
		fcSingleton<fcPurchaseManager>.Instance.RequestBuy( _item_key, _payload );
		return false;
	}
}

public class fcGM_Packet_ConsumePurchaseCashItemAck : fcGameMessage {
	private fcPacket_ConsumePurchaseCashItemAck.result_type _result;
	private int _item_key;
	private int _world_no;

	public fcGM_Packet_ConsumePurchaseCashItemAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_ConsumePurchaseCashItemAck pPacket = new fcPacket_ConsumePurchaseCashItemAck();
		pPacket.ByteToPacket( pData );
		_result		= (fcPacket_ConsumePurchaseCashItemAck.result_type)pPacket.result;
		_item_key	= pPacket.product_type;
		_world_no	= pPacket.world_no;

	}

	public override bool Update()
	{
		// Decides whether the pending purchase for _item_key is consumed after the switch. Every
		// case assigns it.
		bool bClear = false;

		// Shop data can be missing for the key. shopInfo is then null, and the success path treats
		// the purchase as having no sell type.
		fcDataInfoShop shopInfo = fcSingleton< fcDataManager >.Instance.GetDataInfo<fcDataInfoShop>( _item_key, fcE_DATAINFO_TYPE.Shop );

		switch( (int)_result )
		{
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.success:
				bClear = true;
				fcE_SHOP_SELL_TYPE type = fcE_SHOP_SELL_TYPE.None;
				if( shopInfo != null )
				{
					type = shopInfo._shop_sell_type;
				}
				// For JumpingBox purchases, the code reconnects to the chat server. It runs the
				// account block check only when the box is closed with confirm type 0.
				if(type == fcE_SHOP_SELL_TYPE.JumpingBox)
				{
					fcSingleton<fcPlayerInfo>.Instance.ReconnetChatServer();
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
						fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Complete_Cash" ), fcE_MESSAGE_BOX_TYPE.OK,
						delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE _type) {
							if( (int)_type == 0 )
							{
							   fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.CheckBlockAccount( true );
							}
							return;
						}
					);
					
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_Complete_Cash", fcE_MESSAGE_BOX_TYPE.OK,
						delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE _type) {
							return;
						} 
					);
				}
				break;

			// Shows its message but leaves bClear false, so Consume is not called for this code.
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.invalid_app_id:
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_Cash_Consume_Error_invalid_app_id", fcE_MESSAGE_BOX_TYPE.OK );
				break;

			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.invalid_token:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.invalid_payload:
				bClear = true;
				string strMessage1 = fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Cash_Consume_Error" );
				// The numeric result is appended to the text; for example, a result of 3 shows the
				// text followed by "(3)".
				strMessage1 += "(" + ((int)_result).ToString() + ")";
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( strMessage1, fcE_MESSAGE_BOX_TYPE.OK );
				break;
			// The world name comes from the text key GT_WorldName_ plus the number; if that text
			// is empty, the bare number is shown, so world 12 with no text shows 12. bClear stays
			// false, so the purchase is not consumed.
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.incorrect_world_no:
				string strKey = "GT_WorldName_" + _world_no.ToString();
				string worldName = fcSingleton<fcGameText>.Instance.GetText(strKey, false);
				if(worldName.Length == 0)
				{
					worldName = _world_no.ToString();
				}

				string strMessage = fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Cash_Consume_Error_incorrect_world_no" );
				strMessage = strMessage.Replace( "{Value}", worldName );
				strMessage = strMessage.Replace( "{Value}", worldName );
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( strMessage, fcE_MESSAGE_BOX_TYPE.OK );
				break;
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.db_error:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.consume_error:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.exception:
				bClear = true;
				string strMessageError = fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Cash_Consume_Error_Customer" );
				strMessageError += "(" + ((int)_result).ToString() + ")";
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( strMessageError, fcE_MESSAGE_BOX_TYPE.OK );
				break;

			// These codes consume the purchase without showing any message.
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.cancelled_token:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.different_product_id:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.consumed_token:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.used_payload:
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.expired_payload:
				bClear = true;
				break;

			// Unlisted codes also consume silently. The default label sits before the last case,
			// but C# matches cases by value, not by position.
			default:
				bClear = true;
				break;
			// Keeps the purchase unconsumed and shows a retry text. Whatever confirm type closes
			// the box, the UI changes to the main scene.
			case (int)fcPacket_ConsumePurchaseCashItemAck.result_type.receipt_not_yet:

				string strMessage2 = fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Cash_Consume_Error_Retry" );
				strMessage2 += "(" + ((int)_result).ToString() + ")";
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( strMessage2 , fcE_MESSAGE_BOX_TYPE.OK , delegate ( fcE_MESSAGE_BOX_CONFIRM_TYPE bt) {
					fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Main );
				});
				bClear = false;
				break;

		}

		// Consume runs after any message box has been opened, for every case that set bClear.
		if( bClear )
		{
			fcSingleton< fcPurchaseManager >.Instance.Consume( _item_key );
		}

		return false;
	}
}
