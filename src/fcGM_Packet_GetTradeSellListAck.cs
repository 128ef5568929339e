/*
 * Gathers the player's own listed items from one reply together with start and end flags, and
 * Update hands the list and both flags to the sell panel. The list constructor only sets the
 * items, so both flags stay false in that case.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 판매등록한 아이템 리스트 Ack
 * @since 2015.07.21
 * @see NetWork
 */
public class fcGM_Packet_GetTradeSellListAck : fcGameMessage
{
	#region private var
	List<TradeItemSellInfo> _trade_sell_items = new List<TradeItemSellInfo>();
	bool _begin_list;
	bool _end_list;
	#endregion private

	#region public
	public fcGM_Packet_GetTradeSellListAck()
	{
	}

	public fcGM_Packet_GetTradeSellListAck(List<TradeItemSellInfo> trade_sell_items)
	{
		_trade_sell_items = trade_sell_items;
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetTradeSellListAck glp = new fcPacket_GetTradeSellListAck();
		glp.ByteToPacket(pData);
		
		_begin_list = glp.start;
		_end_list = glp.end;

		// Items append after any already held.
		for(int i = 0; i < glp.trade_item_count; ++i)
		{
			_trade_sell_items.Add(glp.trade_items[i]);
		}
	}

	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_sell.AddSellInfo(_trade_sell_items, _begin_list, _end_list);
		return false;
	}
	#endregion public
}
