/*
 * Handles the server's reply to withdrawing a listed trade item: SetData stores the result byte
 * and Update reacts to it. On success the item slots are refreshed without a message box, code 1
 * shows the sold-out text, and any other code shows the generic error text with the number
 * appended.
 */
using UnityEngine;

/**
 * 판매중인 아이템 회수 Ack
 * @since 2015.07.13
 * @see NetWork
 */
public class fcGM_Packet_CancelTradeAck : fcGameMessage
{
	#region private var
	byte _result;
	#endregion private

	#region public
	public fcGM_Packet_CancelTradeAck()
	{
		
	}
	
	public fcGM_Packet_CancelTradeAck(byte result)
	{
		_result = result;
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_CancelTradeAck glp = new fcPacket_CancelTradeAck();
		glp.ByteToPacket(pData);
		
		_result = glp.result;
	}
	
	public override bool Update()
	{
		switch(_result)
		{
		case 0:	// 회수 성공
			fcSingleton<fcUIManager>.Instance.UpdateItemSlot(false);
			break;
		case 1:	// 아이템 매진
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Error_Sold_Out", fcE_MESSAGE_BOX_TYPE.OK);
			break;
		default:
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_4", true) + "(" + _result.ToString() + ")" , fcE_MESSAGE_BOX_TYPE.OK);
			break;
		}
		return false;
	}
	#endregion public
}
