/*
 * The trade market's tab list. CreateItem makes one tab for each of the parts 1 to 3, keyed by
 * part, and SetActive highlights only the requested tab.
 */
using UnityEngine;
using System.Collections.Generic;



public class fcUIM_TradeMarket_PartScrollView : fcUIScrollView
{
    Dictionary<fcE_UI_PART, fcUIM_TradeMarket_PartItem> _part_list = new Dictionary<fcE_UI_PART, fcUIM_TradeMarket_PartItem>();



    public void CreateItem()
    {
        // Returns early once tabs exist, so that repeat calls from ChangeScene don't duplicate
        // them.
        if (_part_list.Count > 0)
            return;

        DeleteItemAll();
        _part_list.Clear();

        for (fcE_UI_PART part = fcE_UI_PART.TradeMarketPart_1; part <= fcE_UI_PART.TradeMarketPart_3; ++part)
        {
            var item = AddItem<fcUIM_TradeMarket_PartItem>("UIM_TradePartsItem");
            item.SetData(part);

            if (_part_list.ContainsKey(part))
                _part_list.Remove(part);

            _part_list.Add(part, item);
        }


        // Run after all the tabs are added, to lay the list out from the top.
        AfterDo(UIWidget.Pivot.Top);
	}

    public void SetActive(fcE_UI_PART part)
    {
        // An unknown part returns before anything changes, so the current highlight stays.
        if (!_part_list.ContainsKey(part))
            return;

        foreach (var item in _part_list.Values)
        {
            item.SetActive(false);
        }

        _part_list[part].SetActive(true);
    }
}
