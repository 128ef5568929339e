/*
 * Collects recent trade-history entries from one server reply and passes them in Update to the
 * history panel, together with the start flag that marks whether this batch begins the list.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 최근 거래 10개 내역 Ack
 * @since 2015.07.21
 * @see NetWork
 */
public class fcGM_Packet_GetTradeHistoryAck : fcGameMessage
{
	#region private var
	List<TradeHistoryInfo> _histories = new List<TradeHistoryInfo>();
	bool _begin_list;
	#endregion private

	#region public
	public fcGM_Packet_GetTradeHistoryAck()
	{
		
	}

	public fcGM_Packet_GetTradeHistoryAck(List<TradeHistoryInfo> histories)
	{
		_histories = histories;
		_begin_list = true;
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetTradeHistoryAck glp = new fcPacket_GetTradeHistoryAck();
		glp.ByteToPacket(pData);

		_begin_list = glp.start;

		// Only the first history_count entries are copied, and they are appended after any already
		// in the list.
		for(int i = 0; i < glp.history_count; ++i)
		{
			_histories.Add(glp.histories[i]);
		}
	}
	
	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_history.UpdateInfo(_histories, _begin_list);
		return false;
	}
	#endregion public
}
