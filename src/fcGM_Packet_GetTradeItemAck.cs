/*
 * Carries one trade item's detail record from the decoded packet to the purchase panel, whose
 * popup is shown in Update. The constructor overload lets the detail be supplied directly without
 * a packet.
 */
using UnityEngine;

/**
 * 거래소 아이템 상세 정보 Ack
 * @since 2015.07.13
 * @see NetWork
 */
public class fcGM_Packet_GetTradeItemAck : fcGameMessage
{
	#region private var
	TradeItemInfoDetail _trade_item_detail = null;
	#endregion private

	#region public
	public fcGM_Packet_GetTradeItemAck()
	{
		
	}

	public fcGM_Packet_GetTradeItemAck(TradeItemInfoDetail trade_item_detail)
	{
		_trade_item_detail = trade_item_detail;
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetTradeItemAck glp = new fcPacket_GetTradeItemAck();
		glp.ByteToPacket(pData);
		
		_trade_item_detail = glp.trade_item;
	}
	
	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_purchase.ShowPopup(_trade_item_detail);
		return false;
	}
	#endregion public
}
