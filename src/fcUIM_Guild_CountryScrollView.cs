/*
 * Scroll list of every flag record, sorted by key, with one item per country and the currently
 * selected item tracked.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_CountryScrollView : fcUIScrollView
{
	fcUIM_Guild_CountryItem _select_item;

	List<fcUIM_Guild_CountryItem> _items = new List<fcUIM_Guild_CountryItem>();
	public fcUIM_Guild_CountryItem p_select_item { get { return _select_item; } set { _select_item = value; } }


	/// <summary>
	/// Items are built only on the first call. Later calls just move the selection to the matching
	/// code and return, and do nothing when the selection is null, already has that code, or no
	/// item matches. Selecting an item calls SetFlag, which also notifies the search window.
	/// </summary>
	public void CreateFlag(int country_code)
	{
		if (_items.Count > 0)
		{
			if (_select_item != null && _select_item.p_country_code != country_code)
			{
				foreach (fcUIM_Guild_CountryItem item in _items)
				{
					if (item.p_country_code == country_code)
					{
						_select_item.SetSelectUI(false);
						item.SetFlag();
						_select_item = item;
						break;
					}
				}
			}

			return;
		}

		DeleteItemAll();

		List<fcDataInfoFlag> temp_list = new List<fcDataInfoFlag>();

		foreach(fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Flag].Values)
		{
			fcDataInfoFlag temp = data as fcDataInfoFlag;
			temp_list.Add(temp);
		}

		// Ascending by key; keys 3, 1, 2 come out as 1, 2, 3.
		temp_list.Sort(delegate(fcDataInfoFlag x, fcDataInfoFlag y)
		{
			if (x._key < y._key)
				return -1;
			if (x._key > y._key)
				return 1;
			return 0;
		});

		foreach(fcDataInfoFlag data in temp_list)
		{
			fcUIM_Guild_CountryItem item = AddItem<fcUIM_Guild_CountryItem>("UIM_Guild_ConutryItem");
			item.SetData(data);

			if (data._key == country_code)
			{
				item.SetFlag();
				_select_item = item;
			}

			_items.Add(item);
		}

		SetPivot(UIWidget.Pivot.Top);
	}
}
