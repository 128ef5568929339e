/*
 * Loads one shop product row and derives gamble flags, a stamina type and a game-point type from
 * its parameter columns. DoSubAfterLoad then resolves references into the ShopPart, random-group,
 * Item and Shop data, and also validates them. It relies on those being loaded already, and it
 * fails on the first bad reference. Load adds AngelStoneGroup rows to the other-data store's
 * random shop data. DoSubAfterLoad collects free shops into p_free_shopdata. GetLevelCheck filters
 * a shop by hero and player level ranges.
 */
using UnityEngine;
using System;

public class fcDataInfoShop : fcDataInfoBase
{
	#region [[ Data Field ]]
	public fcE_SHOP_BUY_TYPE _shop_buy_type;

	public fcE_SHOP_SELL_TYPE _shop_sell_type;

	public fcE_STAMINA_TYPE _stamina_type;

	public fcE_SHOP_STATE_TYPE _state;

	public fcDataRandomGroup _random_group;

	public int _random_group_key;

	public int _shop_sell_value;

	public int _shop_buy_value;

	public int _time;

	public int _shop_param1;

	public int _bonus_carat;

	/// <summary>
	/// Private; DoSubAfterLoad only reads it to look up _part from the ShopPart rows.
	/// </summary>
	int part_key;

	public fcE_UI_PART _part;

	public int _sort;

	public bool _is_once;

	public int _is_continue;

	public int _is_open;

	public bool _is_event_shop;

	public int _hero_level_min;

	public int _hero_level_max;

	public int _player_level_min;

	public int _player_level_max;

	public int _free_item_key;

	public int _purchase_vip;

	public int _vip_point;

	public int _vip_continue_key;

	public int _mileage_point;

	public int _angelstone_qroup_shop_key;

	public bool _is_gamble;

	public bool _is_multi_gamble;

	/// <summary>
	/// Starts as Count and changes only when the buy type is GamePoint.
	/// </summary>
	public fcE_ITEM_GAMEPOINT_TYPE _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;

	public string _contents_key = string.Empty;

	public string _shop_param2 = string.Empty;
	
	public string _icon = string.Empty;

	public string _icon_r = string.Empty;

	public string _shop_name = string.Empty;
	
	public string _shop_contents = string.Empty;
	
	/// <summary>
	/// This initial true is replaced by the Active column whenever Load gets that far.
	/// </summary>
	public bool _active = true;

	public string _android_product = string.Empty;

	public string _ios_product = string.Empty;

	public string _facebook_product = string.Empty;

	public string _product_type = string.Empty;
	#endregion [[ Data Field ]]



	/// <summary>
	/// Returns false at the first missing column. tempStr is reused for SellType, BuyType and
	/// StateType, each of which is converted right after it is read.
	/// </summary>
	public override bool Load(fcDataSheet dataSheet)
	{ 
		if(!base.Load(dataSheet))
		{
			return false;
		}

		// [[ Business Run ]]
		string tempStr = string.Empty;

		// SellType
		if(!dataSheet.GetData<string>("SellType", ref tempStr, false))
		{
			return false;
		}

		this._shop_sell_type = fcDataType.GetShopSellType(tempStr);

		// SellValue
		if(!dataSheet.GetData<int>("SellValue", ref this._shop_sell_value, false))
		{
			return false;
		}

		// BuyType
		if(!dataSheet.GetData<string>("BuyType", ref tempStr, false))
		{
			return false;
		}

		this._shop_buy_type = fcDataType.GetShopBuyType(tempStr);

		// BuyValue
		if(!dataSheet.GetData<int>("BuyValue", ref this._shop_buy_value, false))
		{
			return false;
		}

		// Time
		if(!dataSheet.GetData<int>("Time", ref this._time, false))
		{
			return false;
		}

		// RandomGroupKey
		if(!dataSheet.GetData<int>("RandomGroupKey", ref this._random_group_key, false))
		{
			return false;
		}
		// Icon
		if(!dataSheet.GetData<string>("Icon", ref this._icon, false))
		{
			return false;
		}

		// Icon_R
		if(!dataSheet.GetData<string>("Icon_R", ref this._icon_r, false))
		{
			return false;
		}


		// BonusCarat
		if(!dataSheet.GetData<int>("BonusCarat", ref this._bonus_carat, false))
		{
			return false;
		}

		// Param1
		if(!dataSheet.GetData<int>("Param1", ref this._shop_param1, false))
		{
			return false;
		}

		// Param2
		if(!dataSheet.GetData<string>("Param2", ref this._shop_param2, false))
		{
			return false;
		}

		// FreeItemKey
		if(!dataSheet.GetData<int>("FreeItemKey", ref this._free_item_key, false))
		{
			return false;
		}

		// IsOnce
		if(!dataSheet.GetData<bool>("IsOnce", ref this._is_once, false))
		{
			return false;
		}


		// PartKey
		if(!dataSheet.GetData<int>("PartKey", ref this.part_key, false))
		{
			return false;
		}

		// ShopKey
		if(!dataSheet.GetData<int>("ShopKey", ref this._angelstone_qroup_shop_key, false))
		{
			return false;
		}

		if(this._shop_sell_type == fcE_SHOP_SELL_TYPE.AngelStoneGroup)
		{
			fcSingleton<fcDataManager>.Instance._other_data.AddRandomShopData(this);
		}

		// Sort
		if(!dataSheet.GetData<int>("Sort", ref this._sort, false))
		{
			return false;
		}

		// Active
		if(!dataSheet.GetData<bool>("Active", ref this._active, false))
		{
			return false;
		}

		// HeroLevelMin
		if(!dataSheet.GetData<int>("HeroLevelMin", ref this._hero_level_min, false))
		{
			return false;
		}

		// HeroLevelMax
		if(!dataSheet.GetData<int>("HeroLevelMax", ref this._hero_level_max, false))
		{
			return false;
		}

		// PlayerLevelMin
		if(!dataSheet.GetData<int>("PlayerLevelMin", ref this._player_level_min, false))
		{
			return false;
		}

		// PlayerLevelMax
		if(!dataSheet.GetData<int>("PlayerLevelMax", ref this._player_level_max, false))
		{
			return false;
		}

		// IsContinue
		if(!dataSheet.GetData<int>("IsContinue", ref this._is_continue, false))
		{
			return false;
		}

		// IsOpen
		if(!dataSheet.GetData<int>("IsOpen", ref this._is_open, false))
		{
			return false;
		}

		// IsEventShop
		if(!dataSheet.GetData<bool>("IsEventShop", ref this._is_event_shop, false))
		{
			return false;
		}

		// PurchaseVIP
		if(!dataSheet.GetData<int>("PurchaseVIP", ref this._purchase_vip, false))
		{
			return false;
		}

		// Android
		if(!dataSheet.GetData<string>("Android", ref this._android_product, false))
		{
			return false;
		}

		// Ios
		if(!dataSheet.GetData<string>("Ios", ref this._ios_product, false))
		{
			return false;
		}

		// Facebook
		if(!dataSheet.GetData<string>("Facebook", ref this._facebook_product, false))
		{
			return false;
		}

		// ProductType
		if(!dataSheet.GetData<string>("ProductType", ref this._product_type, false))
		{
			return false;
		}

		// VIPPoint
		if(!dataSheet.GetData<int>("VIPPoint", ref this._vip_point, false))
		{
			return false;
		}

		// VIPContinueKey
		if(!dataSheet.GetData<int>("VIPContinueKey", ref this._vip_continue_key, false))
		{
			return false;
		}
		
		// MileagePoint
		if(!dataSheet.GetData<int>("MileagePoint", ref this._mileage_point, false))
		{
			return false;
		}

		// ShopState
		if(!dataSheet.GetData<string>("StateType", ref tempStr, false))
		{
			return false;
		}

		this._state = fcDataType.GetShopStateType(tempStr);

		// For stamina rows, the SellValue read earlier is replaced by the stamina maximum for the
		// type named in Param2.
		if(this._shop_sell_type == fcE_SHOP_SELL_TYPE.Stamina)
		{
			this._stamina_type = fcDataType.GetStaminaType(this._shop_param2);
			this._shop_sell_value = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(this._stamina_type);
		}

		if(this._shop_buy_type == fcE_SHOP_BUY_TYPE.GamePoint)
		{
			this._point_type = fcDataType.GetItemGamePointType(this._shop_param2);
		}

		// Multi
		if(this._shop_sell_type == fcE_SHOP_SELL_TYPE.Item && this._random_group_key > 0)
		{
			this._is_gamble = true;

			if(this._shop_param1 > 0)
			{
				this._is_multi_gamble = true;
			}
		}

		return true;
	}

	/// <summary>
	/// The Name text fills _shop_name and is copied into the base _name. The Contents text fills
	/// _shop_contents. The method returns true whatever Load_Trans_String reports.
	/// </summary>
	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		// Name
		base.Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._shop_name, load_text);
		this._name = this._shop_name;

		// Contents
		base.Load_Trans_String(dataSheet, "Contents", ref this._contents_key, ref this._shop_contents, load_text);
		return true;
	}

	public override bool DoSubAfterLoad()
	{
		if(this.part_key != 0)
		{
			// Every ShopPart entry is cast to fcDataInfoShopPart. When two entries share the key,
			// the last one scanned sets _part.
			foreach(fcDataInfoBase iter in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.ShopPart].Values)
			{
				fcDataInfoShopPart data = (fcDataInfoShopPart)iter;
				
				if(data._key != part_key)
				{
					continue;
				}
				
				this._part = data._part;
			}
			
			// An error here means either no part matched the key or the matched part's type was
			// None.
			if(this._part == fcE_UI_PART.None)
			{
				PrintError("Can not use [PartKey]", true);

				return false;
			}
		}

		if(this._random_group_key > 0)
		{
			// Only these six sell types may carry a random group key.
			if(this._shop_sell_type != fcE_SHOP_SELL_TYPE.Item && this._shop_sell_type != fcE_SHOP_SELL_TYPE.AngelStone && this._shop_sell_type != fcE_SHOP_SELL_TYPE.Package && this._shop_sell_type != fcE_SHOP_SELL_TYPE.PackagePension && this._shop_sell_type != fcE_SHOP_SELL_TYPE.JumpingBox && this._shop_sell_type != fcE_SHOP_SELL_TYPE.AngelStoneGroup)
			{
				PrintError("Can not use [RandomGroupKey]", true);

				return false;
			}

			this._random_group = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData(this._random_group_key);

			if(this._random_group == null)
			{
				PrintError("Can not find [RandomGroupKey] : " + this._random_group_key.ToString(), true);

				return false;
			}
		}

		// A direct item sale takes Param1 as the item key. That item must exist and must not be
		// tied to a character type.
		if(this._shop_sell_type == fcE_SHOP_SELL_TYPE.Item && this._random_group_key <= 0)
		{
			if(this._shop_param1 <= 0)
			{
				PrintError("Can not find [_shop_param1] - shop key : " + this._key.ToString(), true);
				
				return false;
			}

			fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(this._shop_param1, fcE_DATAINFO_TYPE.Item);

			if(item_data == null)
			{
				PrintError("None ItemData - shop key : " + this._key.ToString() + " Param1 : " + this._shop_param1.ToString(), true);
				
				return false;
			}

			if(item_data.p_character_type != fcE_CHARACTER_TYPE.None)
			{
				PrintError("You can not use item key - shop key : " + this._key.ToString() + " Param1 : " + this._shop_param1.ToString(), true);
				
				return false;
			}
		}

		// Every shop with the same _product_type must also be an event shop. This row matches
		// itself and passes that test.
		if(this._is_event_shop)
		{
			foreach(fcDataInfoBase iter in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
			{
				fcDataInfoShop data = iter as fcDataInfoShop;

				if(this._product_type == data._product_type)
				{
					if(data._is_event_shop == false)
					{
						PrintError("Can use [IsEventShop] = False", true);

						return false;
					}
				}
			}
		}

		// IsOpen holds a shop key here, and that shop must exist.
		if(this._is_open > 0)
		{
			fcDataInfoShop shop_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(this._is_open, fcE_DATAINFO_TYPE.Shop);

			if(shop_data == null)
			{
				PrintError("Can not use data [IsOpen] = " + this._is_open.ToString(), true);
				
				return false;
			}
		}

		// Free, active shops whose part resolved are added to the list. The Contains check keeps a
		// repeated run from adding the same shop twice.
		if(this._shop_buy_type == fcE_SHOP_BUY_TYPE.Free && this._active == true && this._part != fcE_UI_PART.None)
		{
			if(!fcSingleton<fcDataManager>.Instance._other_data.p_free_shopdata.Contains(this))
			{
				fcSingleton<fcDataManager>.Instance._other_data.p_free_shopdata.Add(this);
			}
		}

		return true;
	}


	/// <summary>
	/// The hero level must lie within the inclusive min/max range: with 10–20, a hero at 25 fails.
	/// The player range is checked only when player_level is positive and the hero is at or above
	/// the maximum hero level.
	/// </summary>
	public bool GetLevelCheck(int hero_level, int player_level)
	{
		if(this._hero_level_min > hero_level)
			return false;

		if(this._hero_level_max < hero_level)
			return false;

		if(player_level > 0)
		{
			if(hero_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
			{
				/* pass */
			}
			else
			{
				if(this._player_level_min > player_level)
					return false;

				if(this._player_level_max < player_level)
					return false;
			}
		}

		return true;
	}
}
