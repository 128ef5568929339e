/*
 * Handles the reply to listing an item on the trade market: a result of 0 shows the
 * registration-complete message and refreshes the item slots, and any other value shows the
 * generic error text with the raw code in parentheses.
 */
using UnityEngine;

/**
 * 거래소 아이템 등록  Ack
 * @since 2015.07.13
 * @see NetWork
 */
public class fcGM_Packet_SellTradeItemAck : fcGameMessage
{
	#region private var
	byte _result;
	#endregion private

	#region public
	public fcGM_Packet_SellTradeItemAck()
	{
		
	}
	
	/// <summary>
	/// Lets the result be set directly, skipping SetData decoding.
	/// </summary>
	public fcGM_Packet_SellTradeItemAck(byte result)
	{
		_result = result;
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_SellTradeItemAck glp = new fcPacket_SellTradeItemAck();
		glp.ByteToPacket(pData);
		
		_result = glp.result;
	}
	
	public override bool Update()
	{
		if(_result == 0)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Registration_Complete", fcE_MESSAGE_BOX_TYPE.OK);
			fcSingleton<fcUIManager>.Instance.UpdateItemSlot(false);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_4", true) + "(" + _result.ToString() + ")" , fcE_MESSAGE_BOX_TYPE.OK);
		}
		return false;
	}
	#endregion public
}
