/*
 * Keeps the player's sell listings and rebuilds the row widgets from them. Additem adds batches to
 * _item_list and clears both the list and the rows when a new load starts. Init adds one sell-item
 * row per entry and lays them out from the top-left. Sort reorders _item_list in place by name,
 * price or status in either direction, then deletes and recreates every row. The list therefore
 * holds the state, and the rows only display it.
 */
using UnityEngine;

public class fcUIM_TradeMarket_SellScrollView : fcUIScrollView 
{
	/// <summary>
	/// Exposed through a getter only; the sell tab reads its Count for labels and for the
	/// registration limit.
	/// </summary>
	System.Collections.Generic.List<TradeItemSellInfo>	_item_list = new System.Collections.Generic.List<TradeItemSellInfo>();

	public System.Collections.Generic.List<TradeItemSellInfo> p_item_list 
	{
		get
		{
			return _item_list;
		}
	}

	/// <summary>
	/// Only stores data and builds no rows; Init must run afterwards to show them.
	/// </summary>
	public void Additem(System.Collections.Generic.List<TradeItemSellInfo> trade_items,bool is_start)
	{
		if ( is_start )
		{
			_item_list.Clear();
			DeleteItemAll();
		}		
		
		_item_list.AddRange(trade_items);
	}

	/// <summary>
	/// Doesn't clear old rows itself; Sort and an is_start load call DeleteItemAll before rows are
	/// rebuilt.
	/// </summary>
	public override void Init ()
	{
		for ( int i = 0; i < _item_list.Count; ++i )
		{
			fcUIM_TradeMarket_SellItem		getItem = AddItem<fcUIM_TradeMarket_SellItem>(fcE_UI.UIM_SellItem);
			getItem.SetData(_item_list[i]);
		}

		AfterDo(UIWidget.Pivot.TopLeft);
	}

	public void Sort(fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell type )
	{
		if ( type == fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell.ItemNameAsc )
		{
			// Names are compared with string.Compare, which is culture-sensitive; the descending
			// version swaps the arguments.
			_item_list.Sort(delegate(TradeItemSellInfo x, TradeItemSellInfo y) {

				fcItemInfo tmp_x = new fcItemInfo(x._item_key);
				fcItemInfo tmp_y = new fcItemInfo(y._item_key);
				if ( tmp_x != null && tmp_y != null )
					return string.Compare( tmp_x.p_data.p_name, tmp_y.p_data.p_name );

				return 0;
			});
		}
		
		else if ( type == fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell.ItemNameDesc )
		{
			_item_list.Sort(delegate(TradeItemSellInfo x, TradeItemSellInfo y) {
				
				fcItemInfo tmp_x = new fcItemInfo(x._item_key);
				fcItemInfo tmp_y = new fcItemInfo(y._item_key);
				if ( tmp_x != null && tmp_y != null )
					return string.Compare( tmp_y.p_data.p_name, tmp_x.p_data.p_name );
				
				return 0;
			});
		}

		else if ( type == fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell.PriceAsc )
		{
			// Returns -1, 1 or 0 by comparing prices; with prices 500 and 1200, ascending puts 500
			// first and the descending version flips the signs to put 1200 first.
			_item_list.Sort(delegate(TradeItemSellInfo x, TradeItemSellInfo y) {
				
				if ( x._price < y._price )
					return -1;

				else if ( x._price > y._price)
					return 1;

				return 0;
			});
		}
		
		else if ( type == fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell.PriceDesc )
		{
			_item_list.Sort(delegate(TradeItemSellInfo x, TradeItemSellInfo y) {
				
				if ( x._price < y._price )
					return 1;
				
				else if ( x._price > y._price)
					return -1;
				
				return 0;
			});
		}
		
		else if ( type == fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell.InfoAsc )
		{
			// Ascending places status 1 before 2 before 3. List.Sort isn't stable, so listings
			// with equal status may swap places.
			_item_list.Sort(delegate(TradeItemSellInfo x, TradeItemSellInfo y) {
				
				if ( x._status < y._status )
					return -1;
				
				else if ( x._status > y._status)
					return 1;
				
				return 0;
			});
		}
		
		else if ( type == fcUIM_TradeMarket_Sell.fcE_Sort_Trade_Sell.InfoDesc )
		{
			_item_list.Sort(delegate(TradeItemSellInfo x, TradeItemSellInfo y) {
				
				if ( x._status < y._status )
					return 1;
				
				else if ( x._status > y._status)
					return -1;
				
				return 0;
			});
		}

		// Rows get their data only through SetData, so reordering the list alone wouldn't change
		// what they display.
		DeleteItemAll();
		Init();
	}
}
