/*
 * Gathers one batch of trade-market listings with its page number and its start and end flags.
 * Update then passes all of them to the purchase panel's AddSellInfo.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 거래소 아이템 리스트 정보 Ack
 * @since 2015.07.21
 * @see NetWork
 */
public class fcGM_Packet_GetTradeListAck : fcGameMessage
{
	#region private var
	List<TradeItemInfo> _trade_items = new List<TradeItemInfo>();
	bool _begin_list;
	bool _end_list;
	int _page_no;

	#endregion private
	
	#region public
	public fcGM_Packet_GetTradeListAck()
	{
	}

	public fcGM_Packet_GetTradeListAck(List<TradeItemInfo> trade_items)
	{
		_trade_items = trade_items;
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetTradeListAck glp = new fcPacket_GetTradeListAck();
		glp.ByteToPacket(pData);
		
		_begin_list = glp.start;
		_end_list = glp.end;
		_page_no = glp.page_no;
		
		// trade_item_count bounds the copy, so entries past it in the packet array are ignored and
		// new items append after any already held.
		for(int i = 0; i < glp.trade_item_count; ++i)
		{
			_trade_items.Add(glp.trade_items[i]);
		}
	}
	
	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_purchase.AddSellInfo(_trade_items, _page_no, _begin_list, _end_list);
		return false;
	}
	#endregion public

}
