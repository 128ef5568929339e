/*
 * Holds the listings received for the current query and builds at most one page of rows from them.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_TradeMarket_PurchaseScrollView : fcUIScrollView
{
	List< TradeItemInfo > _item_list = new List<TradeItemInfo>();
	public List< TradeItemInfo > p_item_list
	{
		get { return _item_list; }
	}

	public void Additem( List<TradeItemInfo> trade_items, bool is_start )
	{
		if( is_start == true ) ClearAll();
		
		_item_list.AddRange( trade_items );
	}

	public void Init( int page_size )
	{
		// Caps the number of rows at the page size: 11 listings with a page size of 10 gives 10
		// rows.
		int count = _item_list.Count > page_size ? page_size : _item_list.Count;
		for( int i=0; i<count; i++ )
		{
			fcUIM_TradeMarket_PurchaseItem item_ui = AddItem< fcUIM_TradeMarket_PurchaseItem >( "UIM_PurchaseItem" );
			item_ui.SetData( _item_list[i] );
		}

		AfterDo(UIWidget.Pivot.TopLeft);
	}

	public void ClearAll()
	{
		// Clears both the stored listings and the drawn rows, so the two always stay in step.
		_item_list.Clear();
		DeleteItemAll();
	}
}
