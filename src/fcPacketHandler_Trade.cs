/// <summary>
/// Builds and sends trade request packets and maps the seven trade acknowledgement types to new
/// message objects. No case sets flag, so every returned trade message gets _hide_indicator false,
/// and an unlisted type returns null. Every sender copies its arguments into a fresh packet with no
/// local checks, serializes it with PacketToByte and passes false and 10f to the fcNetManager
/// singleton's Send.
/// </summary>
public class fcPacketHandler_Trade : fcPacketHandler
{
	public fcPacketHandler_Trade()
	{
	}

	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
			case fcPacketType.Packet_GetTradeListAck:
			{
				fcGameMessage = new fcGM_Packet_GetTradeListAck();
				break;
			}
			case fcPacketType.Packet_GetTradeItemAck:
			{
				fcGameMessage = new fcGM_Packet_GetTradeItemAck();
				break;
			}
			case fcPacketType.Packet_BuyTradeItemAck:
			{
				fcGameMessage = new fcGM_Packet_BuyTradeItemAck();
				break;
			}
			case fcPacketType.Packet_SellTradeItemAck:
			{
				fcGameMessage = new fcGM_Packet_SellTradeItemAck();
				break;
			}
			case fcPacketType.Packet_GetTradeSellListAck:
			{
				fcGameMessage = new fcGM_Packet_GetTradeSellListAck();
				break;
			}
			case fcPacketType.Packet_CancelTradeAck:
			{
				fcGameMessage = new fcGM_Packet_CancelTradeAck();
				break;
			}
			case fcPacketType.Packet_GetTradeHistoryAck:
			{
				fcGameMessage = new fcGM_Packet_GetTradeHistoryAck();
				break;
			}
		}
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	/// <summary>
	/// Paging, the two category values and sort_method are sent exactly as given; no range or
	/// combination is checked here.
	/// </summary>
	public void Packet_GetTradeListReq(int page_no, int page_size, int category1, int category2, int sort_method)
	{
		fcPacket_GetTradeListReq _fcPacketGetTradeListReq = new fcPacket_GetTradeListReq();
		_fcPacketGetTradeListReq.page_no = page_no;
		_fcPacketGetTradeListReq.page_size = page_size;
		_fcPacketGetTradeListReq.category1 = category1;
		_fcPacketGetTradeListReq.category2 = category2;
		_fcPacketGetTradeListReq.sort_method = sort_method;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetTradeListReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Fetches a single listing by its trade_no.
	/// </summary>
	public void Packet_GetTradeItemReq(ulong trade_no)
	{
		fcPacket_GetTradeItemReq _fcPacketGetTradeItemReq = new fcPacket_GetTradeItemReq();
		_fcPacketGetTradeItemReq.trade_no = trade_no;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetTradeItemReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Buying names both the listing, trade_no, and the item inside it, item_no, the same pair that
	/// Packet_CancelTradeReq sends.
	/// </summary>
	public void Packet_BuyTradeItemReq(ulong trade_no, ulong item_no)
	{
		fcPacket_BuyTradeItemReq _fcPacketBuyTradeItemReq = new fcPacket_BuyTradeItemReq();
		_fcPacketBuyTradeItemReq.trade_no = trade_no;
		_fcPacketBuyTradeItemReq.item_no = item_no;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketBuyTradeItemReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Lists an inventory item for sale by item_no at the given int price; no trade_no exists yet,
	/// so none is sent.
	/// </summary>
	public void Packet_SellTradeItemReq(ulong item_no, int price)
	{
		fcPacket_SellTradeItemReq _fcPacketSellTradeItemReq = new fcPacket_SellTradeItemReq();
		_fcPacketSellTradeItemReq.item_no = item_no;
		_fcPacketSellTradeItemReq.price = price;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketSellTradeItemReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Asks for the player's own sale listings; the request carries no fields, so the server
	/// decides which listings belong to the player.
	/// </summary>
	public void Packet_GetTradeSellListReq()
	{
		fcPacket_GetTradeSellListReq _fcPacketGetTradeSellListReq = new fcPacket_GetTradeSellListReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetTradeSellListReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Cancelling identifies the listing by trade_no and the listed item by item_no, with no local
	/// check that the player owns the listing.
	/// </summary>
	public void Packet_CancelTradeReq(ulong trade_no, ulong item_no)
	{
		fcPacket_CancelTradeReq _fcPacketCancelTradeReq = new fcPacket_CancelTradeReq();
		_fcPacketCancelTradeReq.trade_no = trade_no;
		_fcPacketCancelTradeReq.item_no = item_no;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketCancelTradeReq.PacketToByte(), false, 10f);
	}

	public void Packet_GetTradeHistoryReq()
	{
		fcPacket_GetTradeHistoryReq _fcPacketGetTradeHistoryReq = new fcPacket_GetTradeHistoryReq();
		// History, like the sell list, is requested with an empty packet and false as Send's
		// second argument.
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetTradeHistoryReq.PacketToByte(), false, 10f);
	}
}
