/*
 * Decodes the server's reply to a trade-market purchase into one result byte in SetData, and
 * Update turns that byte into feedback. A result of 0 shows the purchase-complete message and
 * refreshes the purchase page, 1 shows the sold-out message, and any other value shows a generic
 * error text.
 */
using UnityEngine;

/**
 * 거래소 아이템 구입  Ack
 * @since 2015.07.13
 * @see NetWork
 */
public class fcGM_Packet_BuyTradeItemAck : fcGameMessage
{
	#region private var
	byte _result;
	#endregion private

	#region public
	public fcGM_Packet_BuyTradeItemAck()
	{
		
	}
	
	public fcGM_Packet_BuyTradeItemAck(byte result)
	{
		_result = result;
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_BuyTradeItemAck glp = new fcPacket_BuyTradeItemAck();
		glp.ByteToPacket(pData);
		
		_result = glp.result;
	}
	
	public override bool Update()
	{
		switch(_result)
		{
		case 0:	// 구입 성공
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Buy_Complete", fcE_MESSAGE_BOX_TYPE.OK);
			fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_purchase.UpdatePage();
			break;
		case 1:	// 아이템 매진
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Error_Sold_Out", fcE_MESSAGE_BOX_TYPE.OK);
			break;
		default:
			// For an unlisted code such as 7, the text shown is the looked-up message followed by
			// "(7)", so the raw server code stays visible.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_4", true) + "(" + _result.ToString() + ")" , fcE_MESSAGE_BOX_TYPE.OK);
			break;
		}
		return false;
	}
	#endregion public
}
