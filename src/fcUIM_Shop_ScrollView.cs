/*
 * Fills the shop's item list for one tab and keeps _item_list, a map from key to slot, which later
 * updates (sold out, free purchase, timers, pension UI, random stock) use to reach the slots.
 * CreatePurchaseItem clears the list and the view, sends the event and carat parts to their own
 * builders, and otherwise builds from the shop UI's per-part tab list. The builders skip entries
 * whose _vip_continue_key leads to an entry within the player's VIP level, and they end with
 * AfterDo to lay out the view. SetRandomItem rebuilds the random part and then applies the
 * player's random stock to its slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class fcUIM_Shop_ScrollView : fcUIScrollView
{
	private Dictionary<int, fcUIM_Shop_Item> _item_list = new Dictionary<int, fcUIM_Shop_Item>();

	public void CreatePurchaseItem(fcE_UI_PART part)
	{
		// Clearing here also covers the event and carat builders, which do not clear the list or
		// view themselves.
		_item_list.Clear();
		DeleteItemAll();

		if (part == fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Event))
		{
			CreateEventPurchaseItem();
			return;
		}
		else if (part == fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat))
		{
            CreateCashPurchaseItem();
			return;
		}

        if (fcUIManager.Instance.p_shop_ui.p_purchase_tab_list.ContainsKey(part) == false)
        {
            return;
        }

		foreach (fcDataInfoShop data in fcUIManager.Instance.p_shop_ui.p_purchase_tab_list[part])
		{
			// Worked case: entry A has a _vip_continue_key pointing at B, and B has _purchase_vip
			// 3. A VIP 3 player skips A only if B's _is_open is 0 or less, or if B's _is_open is
			// in the purchased package list. A VIP 2 player always sees A.
			if (data._vip_continue_key > 0)
			{
				fcDataInfoShop nextShop = fcDataManager.Instance.GetDataInfo<fcDataInfoShop>(data._vip_continue_key, fcE_DATAINFO_TYPE.Shop);

				if (nextShop != null && nextShop._purchase_vip <= fcPlayerInfo.Instance.p_base_info._vip)
				{
					if (nextShop._is_open <= 0 || fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(nextShop._is_open) == true)
					{
						continue;
					}
				}
			}

			fcUIM_Shop_Item item = AddItem<fcUIM_Shop_Item>("UIM_Shop_Item");

			item.SetData(data);
			if (_item_list.ContainsKey(item.p_data._key) == true)
			{
				_item_list.Remove(item.p_data._key);
			}
			_item_list.Add(item.p_data._key, item);
		}

		fcUIManager.Instance.p_shop_ui.SetNotifyPakageList(part);

		AfterDo(UIWidget.Pivot.Left);
	}

	public void CreateEventPurchaseItem()
	{
		// With no event shop data, the player is sent to the main scene instead of seeing an empty
		// tab.
		if (fcEventManager.Instance.p_event_shop_data.Count <= 0)
		{
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
            return;
		}

        List<fcDataInfoShop> data = new List<fcDataInfoShop>();

        foreach(fcDataInfoShop info in fcEventManager.Instance.p_event_shop_data.Values)
        {
            // Remove then Add keeps one copy of each entry, and a repeated entry moves to the end
            // before sorting.
            if(data.Contains(info) == true)
            {
                data.Remove(info);
            }

            data.Add(info);
        }

        data.Sort(
            delegate(fcDataInfoShop x, fcDataInfoShop y)
            {
                if (x._sort < y._sort) { return -1; }
                if (x._sort > y._sort) { return 1; }
                return 0;
            });


        foreach (fcDataInfoShop info in data)
        {
            // Unlike CreatePurchaseItem, a reachable VIP entry alone is enough to skip here; there
            // is no _is_open check.
            if (info._vip_continue_key > 0)
            {
                fcDataInfoShop nextShop = fcDataManager.Instance.GetDataInfo<fcDataInfoShop>(info._vip_continue_key, fcE_DATAINFO_TYPE.Shop);

                if (nextShop != null && nextShop._purchase_vip <= fcPlayerInfo.Instance.p_base_info._vip)
                {
                    continue;
                }
            }

            fcUIM_Shop_Item item = AddItem<fcUIM_Shop_Item>("UIM_Shop_Item");

            item.SetData(info);

            // Event-part entries without the _is_event_shop flag still get a slot in the view but
            // stay out of _item_list, so key-based updates pass them by.
            if (info._part == fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Event) && info._is_event_shop == false)
            {
                continue;
            }
            
            if (_item_list.ContainsKey(item.p_data._key) == true)
            {
                _item_list.Remove(item.p_data._key);
            }
            _item_list.Add(item.p_data._key, item);
        }

		AfterDo(UIWidget.Pivot.Left);
	}

	/// <summary>
	/// Returns true when at least one active Shop entry has _is_continue above 0; the list only
	/// gathers distinct entries for that count.
	/// </summary>
	public bool IsSetCreateContinueItem()
	{
		List<fcDataInfoShop> data = new List<fcDataInfoShop>();

		foreach (fcDataInfoBase info in fcDataManager.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
		{
			fcDataInfoShop shop_data = info as fcDataInfoShop;

			if (shop_data._active == false)
			{
				continue;
			}

			if (shop_data._is_continue > 0)
			{
				if (data.Contains(shop_data) == false)
				{
					data.Add(shop_data);
				}
			}
		}

		return data.Count > 0 ? true : false;
	}

	/// <summary>
	/// Does nothing when the player has no random stock. AngelStoneGroup slots are destroyed when
	/// the stock has no entry, or a null entry, for their key, yet they stay in _item_list. The
	/// remaining AngelStoneGroup slots get the stock detail and the shop UI's p_event_magic_value.
	/// </summary>
	public void SetRandomItem()
	{
		if (fcPlayerInfo.Instance.p_random_item_list.Count <= 0)
		{
			return;
		}

		CreatePurchaseItem(fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Random));

		foreach (fcUIM_Shop_Item item in _item_list.Values)
		{
			if (item.p_data._shop_sell_type != fcE_SHOP_SELL_TYPE.AngelStoneGroup)
			{
				continue;
			}

			if (fcPlayerInfo.Instance.p_random_item_list.ContainsKey(item.p_data._key) == false)
			{
				GameObject.Destroy(item.gameObject);
				continue;
			}

			if (fcPlayerInfo.Instance.p_random_item_list[item.p_data._key] == null)
			{
				GameObject.Destroy(item.gameObject);
				continue;
			}

			item.SetData(fcPlayerInfo.Instance.p_random_item_list[item.p_data._key], fcUIManager.Instance.p_shop_ui.p_event_magic_value);
		}

		AfterDo(UIWidget.Pivot.Left);
	}


	public bool ItemListCheck()
	{
		return _item_list.Count > 0 ? true : false;
	}

	/// <summary>
	/// Marks the first stock entry with this index as no longer on sale, then passes the index to
	/// every listed slot.
	/// </summary>
	public void SoldOutItem(int index)
	{
		foreach (RandomShopInfoDetail item in fcPlayerInfo.Instance.p_random_item_list.Values)
		{
			if (item.index != index)
			{
				continue;
			}

			item.is_sell = false;
			break;
		}

		foreach (fcUIM_Shop_Item item in _item_list.Values)
		{
			item.SellRandomeItem(index);
		}
	}

	public void SetSoldOut(int key)
	{
		if (_item_list.ContainsKey(key) == false)
		{
			return;
		}

		_item_list[key].SetSoldOutUI(true);
	}

	public void UpdatePackagePensionUI()
	{
		foreach (fcUIM_Shop_Item item in _item_list.Values)
		{
			item.UpdatePackagePensionUI();
		}
	}

	/// <summary>
	/// A key of 0 means every listed slot; any other key targets only that slot and is ignored if
	/// it is absent.
	/// </summary>
	public void SetFreePurchase(int key = 0)
	{
		if (key == 0)
		{
			foreach (fcUIM_Shop_Item item in _item_list.Values)
			{
				item.SetFreePurchase();
			}
		}
		else
		{
			if (_item_list.ContainsKey(key) == true)
			{
				_item_list[key].SetFreePurchase();
			}
		}
	}

	public void UpDateTimer()
	{
		foreach (fcUIM_Shop_Item item in _item_list.Values)
		{
			if (item == null)
			{
				// Skips destroyed slots; the slots after them still get their timer update.
				continue;
			}

			item.SetTimer();
		}
	}

	/// <summary>
	/// Builds the carat tab from the product list. For each product id, the first carat-part entry
	/// whose _android_product matches is taken and its _shop_buy_value is set from the product
	/// list; the picks are then sorted by _sort. Nothing is built when the list is null or empty,
	/// and the carat part must have an entry in p_purchase_tab_list.
	/// </summary>
	public void CreateCashPurchaseItem()
	{
		if (fcJalvetixSDK._lst_product == null || fcJalvetixSDK._lst_product.Count <= 0)
		{
			return;
		}

		fcE_UI_PART part = fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat);
		List<fcDataInfoShop> datas = new List<fcDataInfoShop>();
		foreach (string key in fcJalvetixSDK._lst_product.Keys)
		{
			foreach (fcDataInfoShop info in fcUIManager.Instance.p_shop_ui.p_purchase_tab_list[part])
			{
				fcDataInfoShop data = info;
				if (data._android_product != key)
				{
					continue;
				}

				if (datas.Contains(data) == true)
				{
					datas.Remove(data);
				}

				data._shop_buy_value = fcJalvetixSDK._lst_product[key];

				datas.Add(data);
				break;
			}
		}

        datas.Sort(
           delegate(fcDataInfoShop x, fcDataInfoShop y)
           {
               if (x._sort < y._sort) { return -1; }
               if (x._sort > y._sort) { return 1; }
               return 0;
           });

		foreach (fcDataInfoShop data in datas)
		{
			fcUIM_Shop_Item item = AddItem<fcUIM_Shop_Item>("UIM_Shop_Item");

			item.SetData(data);
			if (_item_list.ContainsKey(item.p_data._key) == true)
			{
				_item_list.Remove(item.p_data._key);
			}
			_item_list.Add(item.p_data._key, item);
		}

		AfterDo(UIWidget.Pivot.Left);
	}
}
