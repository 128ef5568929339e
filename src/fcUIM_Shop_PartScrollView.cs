/*
 * Builds and controls the shop's tab strip. CreateItem runs only while no tabs exist: it collects
 * the active ShopPart data, sorts it, drops parts that are not open, and adds one tab per
 * remaining part, keyed by part in _part_list. SetEvent, SetNotice and SetActive then look up tabs
 * by part and ignore parts that have no tab; SetActive also scrolls the strip to the selected tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Shop_PartScrollView : fcUIScrollView
{
	private fcUIScrollViewMove _scm;

	private Dictionary<fcE_UI_PART, fcUIM_Shop_PartItem> _part_list = new Dictionary<fcE_UI_PART, fcUIM_Shop_PartItem>();

	public void CreateItem()
	{
		// This guard builds the strip once; later calls keep the existing tabs.
		if (_part_list.Count > 0)
		{
			return;
		}

		DeleteItemAll();

		_part_list.Clear();

        List<fcDataInfoShopPart> shop = new List<fcDataInfoShopPart>();
        foreach (fcDataInfoBase info in fcDataManager.Instance._data_list[(int)fcE_DATAINFO_TYPE.ShopPart].Values)
        {
            fcDataInfoShopPart data = (fcDataInfoShopPart)info;

            if (data._active == false)
            {
                continue;
            }
            shop.Add(data);
        }

        // Orders the tabs by _sort, lowest first.
        shop.Sort(
            delegate(fcDataInfoShopPart x, fcDataInfoShopPart y)
            {
                if (x._sort < y._sort) { return -1; }
                if (x._sort > y._sort) { return 1; }
                return 0;
            });
        
        foreach (fcDataInfoShopPart data in shop)
        {
            if (data._active == false)
            {
                continue;
            }

            fcE_UI_PART part = data._part;

            if (IsOpenShopPart(part) == false)
            {
                continue;
            }

            fcUIM_Shop_PartItem item = AddItem<fcUIM_Shop_PartItem>("UIM_Shop_RartItem");
            item.SetData(part);

            // If two entries share a part, only the later tab stays in _part_list, although both
            // tabs remain in the view.
            if (_part_list.ContainsKey(part) == true)
			{
				_part_list.Remove(part);
			}

			_part_list.Add(part, item);

			item.SetBestLabel(data._best);
		}

		AfterDo(UIWidget.Pivot.Top);
	}

	/// <summary>
	/// A part is not open when it is None, when it is the guild shop part while guild dungeon
	/// content is off, or when it is the event shop part and no event shop data exists.
	/// </summary>
	private bool IsOpenShopPart(fcE_UI_PART part)
	{
		if (part == fcE_UI_PART.None)
		{
			return false;
		}
		if (part == fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Guild) && fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon) == false)
		{
			return false;
		}

        if (part == fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Event) && fcEventManager.Instance.p_event_shop_data.Count <= 0)
        {
            return false;
        }

		return true;
	}

	public void SetEvent(fcE_UI_PART part, bool active)
	{
		if (_part_list.ContainsKey(part) == false)
		{
			return;
		}

		// An active sale hides the best label; turning the sale off does not bring the best label
		// back.
		_part_list[part].SetSaleLabel(active);

		if (active == true)
		{
			_part_list[part].SetBestLabel(false);
		}
	}

	public void SetNotice(fcE_UI_PART part, bool active)
	{
		if (_part_list.ContainsKey(part) == false)
		{
			return;
		}

		_part_list[part].SetNotice(active);
	}

	public void SetActive(fcE_UI_PART part)
	{
		if (_part_list.ContainsKey(part) == false)
		{
			return;
		}

		foreach (fcUIM_Shop_PartItem item in _part_list.Values)
		{
			item.SetActive(false);
		}

		_part_list[part].SetActive(true);

		// The scroll mover is looked up on first use and then reused.
		if (_scm == null)
		{
			_scm = gameObject.GetComponent<fcUIScrollViewMove>();
		}
		_scm.Move(_part_list[part].gameObject.transform.position, false);
	}
}
