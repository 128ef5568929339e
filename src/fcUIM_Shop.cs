/*
 * Runs the shop screen. It switches between shop tabs, builds each tab's product list once from
 * the shop data, and shows the point balance, VIP progress and random-shop reset time that belong
 * to the open tab. ChangeScene is the main path: it checks access, fills the tab cache, resets the
 * panels, sets tab notices and labels, then ends in UpdatePointUI, which calls SetVIPData.
 * SetRewardEffect shows a purchase reward either at once or after a two-second effect, and OnBack
 * holds back navigation while that effect or a multi-artifact view is present. The two ShowGift
 * overloads form one sequence: the first stores the item and asks for a recipient name, and the
 * second takes the player-info reply and confirms the purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Shop : fcUIScene
{
	/// <summary>
	/// Each name is used for registration in Awake, for label setting, and for the string
	/// comparison in Event_Click, so all three places agree only through these constants.
	/// </summary>
	private const string _btn_reset = "Btn_Reset";
	private const string _btn_benefit = "Btn_Benefit";
	private const string _btn_vip_tip = "Btn_Tip";
	private const string _btn_send_mieageshop = "Btn_SendMieageShop";

	/// <summary>
	/// ChangeScene reads None as "no tab opened yet" and uses it to choose the fallback tab;
	/// _CloseScene sets it back to None.
	/// </summary>
	fcE_UI_PART _now_type;

	/// <summary>
	/// Maps each tab part to its sorted products. Once this has entries, _SetShopDataInfo returns
	/// at once and does not rebuild it.
	/// </summary>
	Dictionary<fcE_UI_PART, List<fcDataInfoShop>> _purchase_tab_list = new Dictionary<fcE_UI_PART, List<fcDataInfoShop>>();

	/// <summary>
	/// ChangeScene overwrites this from the data table before it sends the random list request.
	/// </summary>
	ushort _random_key = 1;
	/// <summary>
	/// Event_Click reads slot 1 of the random info held by the UI manager's shop UI and stops the
	/// reset when that slot is null.
	/// </summary>
	RandomShopInfo[] _random_info = new RandomShopInfo[3];

	fcUIM_Shop_MultiArtifact _multi_artifact;
	fcEffectObject _effect;

	fcRewardData _reward_data;
	GameObject _go_effect;
	
	UITexture _tex_effect;
	
	/// <summary>
	/// Also carries the item through the gift flow: the first ShowGift sets it, and the second
	/// reads it and clears it on OK.
	/// </summary>
	fcDataInfoShop _reward_shop_data;//보상텍스쳐출력위해

	/// <summary>
	/// SetEvent resets this to 0 and then lets GetEvent fill it by ref.
	/// </summary>
	int _event_magic_value;

	/// <summary>
	/// Chooses the reward popup variant that runs a follow-up message box after closing.
	/// </summary>
	bool _mail_message;

	fcUIM_Shop_PartScrollView _part;
	fcUIM_Shop_ScrollView _scr;

	GameObject _go_point;
	GameObject _go_random_ui;
	GameObject _go_mileage_ui;

	UISprite _point_icon;

	UISlider _vip_progress_bar;

	fcUIM_InviteWindow _invite_window;
	
	bool _is_free_purchase = false;

	public fcE_UI_PART p_now_type { get { return _now_type; } }
	public Dictionary<fcE_UI_PART, List<fcDataInfoShop>> p_purchase_tab_list { get { return _purchase_tab_list; } }

	public ushort p_random_key { get { return _random_key; } set { _random_key = value; } }
	public RandomShopInfo[] p_random_info { get { return _random_info; } set { _random_info = value; } }

	public fcUIM_Shop_MultiArtifact p_multi_artifact { get { return _multi_artifact; } set { _multi_artifact = value; } }
	public fcDataInfoShop p_reward_shop_data { get { return _reward_shop_data; } set { _reward_shop_data = value; } }

	public int p_event_magic_value { get { return _event_magic_value; } }


	public fcUIM_Shop_PartScrollView p_part { get { return _part; } set { _part = value; } }
	public fcUIM_Shop_ScrollView p_scr { get { return _scr; } set { _scr = value; } }
	public bool p_is_free_purchase { get { return _is_free_purchase; } set { _is_free_purchase = value; } }
	/// <summary>
	/// Caches the child objects by name, hides the effect panel, fills the VIP bar and blanks the
	/// world-boss label. ChangeScene uses _go_point, _part and _scr directly, so these lookups must
	/// run before any tab is opened.
	/// </summary>
	void Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_reset, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_benefit, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_vip_tip, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_send_mieageshop, fcE_SOUND_TYPE.Button);



		_go_effect = fcGameObject.FindChild(this.gameObject, "Effect");
		_go_effect.SetActive(false);


		_go_point = fcGameObject.FindChild(this.gameObject, "PointUI");
		_go_random_ui = fcGameObject.FindChild(this.gameObject, "RandomUI");
		_go_mileage_ui = fcGameObject.FindChild(this.gameObject, "MileageUI");

		fcGameObject.FindComponent(this.gameObject, "EffectIcon", ref _tex_effect);

		fcGameObject.FindComponent(this.gameObject, "Point_Icon", ref _point_icon);

		fcGameObject.FindComponent(this.gameObject, "Part_ScrollView", ref _part);
		fcGameObject.FindComponent(this.gameObject, "ScrollView", ref _scr);
		fcGameObject.FindComponent(this.gameObject, "VIP_Bar", ref _vip_progress_bar);
		_vip_progress_bar.value = 1f;

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Worldboss_Point_Label", string.Empty);
	}
	public override void _ChangeScene(int iPartType)
	{



	}
	public void ResetUILabel()
	{

		// The title key is the prefix plus the enum name of _now_type, so each tab part needs its
		// own text entry. ChangeScene calls this only after it assigns _now_type.
		fcSingleton<fcUIManager>.Instance.p_titlebar.SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_ShopName_" + _now_type));
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_benefit, "GT_VIP_Benefit");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_send_mieageshop, "GT_Send_MileageShop");
	}
	/// <summary>
	/// Returning true means the back press was handled here. It is held while the reward effect
	/// plays or a multi-artifact view exists, and it only closes the invite window when that window
	/// is open.
	/// </summary>
	public override bool OnBack()
	{
		if (_go_effect != null && _go_effect.activeSelf)
		{
			// 연출중에는 뒤로가기 막음
			return true;
		}

		// This class only replaces this field in ShowMultiGamble and never clears it, so back
		// stays held until other code resets it through p_multi_artifact.
		if (_multi_artifact != null)
		{
			return true;
		}

		if (_invite_window != null && _invite_window.gameObject.activeSelf)
		{
			_invite_window.Show(false);
			return true;
		}

		return false;
	}
	/// <summary>
	/// Resetting _now_type makes the next ChangeScene count as a first open again, and that enables
	/// the fallback tab in ChangeScene.
	/// </summary>
	public override void _CloseScene()
	{

		if (_effect != null)
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effect);
		}

		if (_invite_window != null && _invite_window.gameObject.activeSelf)
		{
			_invite_window.Show(false);
		}

		_now_type = fcE_UI_PART.None;
		
	}
	/// <summary>
	/// Only the Carat part can fail. It fails with a message when the BuyCarat content switch is
	/// off or the login is a guest, and every other part passes.
	/// </summary>
	public bool ChageSceneCheck(fcE_UI_PART part)
	{
		if (part == fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat) )
		{
			if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.BuyCarat) == false )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK);

				return false;
			}

			if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_Guest", fcE_MESSAGE_BOX_TYPE.OK);

				return false;
			}
			
		}
		
		return true;
	}
	public void ChangeScene(fcE_UI_PART part)
	{
		// When the check fails before any tab has ever been opened, the first shop type is opened
		// in its place, so the screen is never left empty. If the rejected part is that first
		// type itself, nothing more is opened.
		if( !ChageSceneCheck(part))
		{
			// The nested call ends the recursion. If the first shop type fails too, that call sees
			// part equal to it and returns, so there is at most one extra level.
			if( _now_type == fcE_UI_PART.None && part != fcSingleton<fcDataManager>.Instance._other_data.GetFirstShopType() )
			{
				ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetFirstShopType());
			}
			return;
		}

		// This fills the tab cache only on the first call and is a no-op after that.
		_SetShopDataInfo(); //구매탭목록 셋팅        
	
		// All three optional panels are hidden here, so only the branch below for the new tab
		// turns its own panel back on.
		_go_point.SetActive(false);
		_go_random_ui.SetActive(false);
		_go_mileage_ui.SetActive(false);



		// Assigned before ResetUILabel, the branch chain and UpdatePointUI, all of which read
		// _now_type.
		_now_type = part;

		_part.CreateItem();

		SetEvent(); //이벤트셋팅보다는 높이

		ResetUILabel();
		SetVIPData();

		// Tabs that still hold unseen packages get a notice. SetNotifyPakageList removes a part
		// from this list, so that part stops lighting up here.
		foreach (fcE_UI_PART ePart in fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list.Keys)
		{
			_part.SetNotice(ePart, true);
		}

		foreach( fcDataInfoShop DataInfo in fcSingleton<fcDataManager>.Instance._other_data.p_free_shopdata)
		{
			// A purchase count above zero means the free item was already taken, so its tab gets
			// no notice.
			if (fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey(DataInfo._key) == true
				&& fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list[DataInfo._key] > 0)
				continue;

			_part.SetNotice(DataInfo._part, true);

		}

		// Cleared after the loops above, so the open tab never shows its own notice even if it
		// qualified.
		_part.SetNotice(_now_type, false);
		_part.SetActive(_now_type);

		

		// 랜덤상점 목록
		if (part != fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Random))
			_scr.CreatePurchaseItem(_now_type);
		else //랜덤상점
			_scr.DeleteItemAll();

		//속성조절
		string strContents = string.Empty;
		// Each branch compares _now_type against one shop type's part, and the first match wins.
		// Carat, DeathMatch, WorldBoss and Guild leave strContents empty, and both Gold and
		// PointShop show the mileage icon.
		if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat) == _now_type )
		{
			// 돌 결제 상품 표시
			fcSingleton<fcPurchaseManager>.Instance.CheckPurchase(fcE_Billing_CheckType.Click_Cash);
		}		
		else if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.DeathMatch) == _now_type )
		{			
			_go_point.SetActive(true);
			_point_icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(fcE_SHOP_BUY_TYPE.GamePoint, fcE_ITEM_GAMEPOINT_TYPE.BattleZonePoint);
		}		
		else if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.WorldBoss) == _now_type )
		{
			
			_go_point.SetActive(true);
			_point_icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(fcE_SHOP_BUY_TYPE.GamePoint, fcE_ITEM_GAMEPOINT_TYPE.WorldBossPoint);
		}		
		else if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Guild) == _now_type )
		{
			
			_go_point.SetActive(true);
			_point_icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(fcE_SHOP_BUY_TYPE.GamePoint, fcE_ITEM_GAMEPOINT_TYPE.GuildPoint);
		}
		else if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.PointShop) == _now_type )
		{
			strContents = fcSingleton<fcGameText>.Instance.GetText("GT_Shop_PointShop_Contents");
 
			_go_point.SetActive(true);
			_point_icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(fcE_SHOP_BUY_TYPE.GamePoint, fcE_ITEM_GAMEPOINT_TYPE.MileagePoint);
		}
		else if (fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Event) == _now_type)
		{
			fcSingleton<fcUserConfig>.Instance.SaveEventShopItem(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key);
		}
		else if (fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.BuffItem) == _now_type)
		{
			strContents = fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Buff_Item_Desc");
		}
		else if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold) == _now_type )
		{
			_go_mileage_ui.SetActive(true);
			strContents = fcSingleton<fcGameText>.Instance.GetText("GT_MileageShop_Contents");


			_go_point.SetActive(true);
			_point_icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(fcE_SHOP_BUY_TYPE.GamePoint, fcE_ITEM_GAMEPOINT_TYPE.MileagePoint);
			
		}
		else if( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Random) == _now_type )
		{
			_go_random_ui.SetActive(true);

			string strDate = string.Empty;
			string strTime = string.Empty;


			// 초초로 해서 계산.
			System.DateTime				NowTime = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
			// Seconds since midnight of server time. For example, 03:30:00 gives 12600.
			int							iTotalTimeSecond = NowTime.Hour * 60 * 60 + NowTime.Minute * 60 + NowTime.Second;

			// The reset hour turned into seconds since midnight. For example, an hour of 5 gives
			// 18000, which leaves 5400 seconds when the server time is 03:30:00.
			int iUpdateTime = fcSingleton<fcPlayerInfo>.Instance.GetUTCTimeShopReset() * 60 * 60;
			

			int							iRemainSecond = iUpdateTime - iTotalTimeSecond;

			// The remaining seconds are added to the device clock, not to the server time, to get
			// the displayed reset moment.
			System.DateTime				ResetDate = System.DateTime.Now.AddSeconds(iRemainSecond);

			// Builds a 12-hour time. For 15:07, the hour needs no pad, 15 becomes 3 and the minute
			// pads to 07, giving "3 : 07" with PM. The zero pad is chosen from the 24-hour value,
			// so 09:05 gives "09 : 05", midnight gives "00 : ..", and 12 stays 12 and counts as
			// PM.
			int							nHour = ResetDate.Hour;

			if (ResetDate.Hour < 10)
				strTime += "0";

			if (nHour > 12)
				nHour = nHour - 12;

			strTime += nHour + " : ";

			if (ResetDate.Minute < 10)
				strTime += "0";

			strTime += ResetDate.Minute;

			if (ResetDate.Hour >= 12)
				strDate = fcSingleton<fcGameText>.Instance.GetText("GT_PM");//"오후";
			else
				strDate = fcSingleton<fcGameText>.Instance.GetText("GT_AM");//"오전";

			// The static fcGameText calls build text in one buffer that is read back through
			// p_temp_text, so each sequence here is read out before the next SetText.
			fcGameText.SetText("GT_Shop_Random_Reset");
			fcGameText.Replace("{Date}", strDate);
			fcGameText.Replace("{Time}", strTime);


			strContents = fcGameText.p_temp_text;

			

			// The random tab's item list is not built here, and _scr was emptied above for it. The
			// request only asks for the list with this key.
			_random_key = (ushort)fcSingleton<fcDataManager>.Instance._other_data._normal_random_shop_key;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_RandomShopListReq(_random_key);

		}

		// Written for every tab, so an empty string clears text left over from the previous tab.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label", strContents);
		UpdatePointUI();

		// Switching tabs removes any reward effect still alive from an earlier purchase.
		if (_effect != null)
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effect);
		}

	}
	void Event_Click(string strName)
	{
		if (strName == _btn_reset)
		{
			// The reset limit depends on the VIP level. For example, with a maximum of 3 and a
			// count of 3, the error message is shown and no purchase dialog opens.
			int iVipLevel = fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip;
			int iMaxCount = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(iVipLevel, fcE_VIP_CONTENTS_TYPE.ShopItemInitRight);

			// 더이상 구매할 수 없다. 
			if (fcSingleton<fcPlayerInfo>.Instance.p_shopitem_init_count >= iMaxCount)
			{
				fcGameText.SetText("GT_ShopItem_Init_Error");
				fcGameText.Append("\n");
				fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Vip_Level_Up_Please"));
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);

				return;
			}

			int iFindIndex = 1;
		
			RandomShopInfo info = fcSingleton<fcUIManager>.Instance.p_shop_ui.p_random_info[iFindIndex];
			

			if (info == null) return;

			int reset_cost = fcSingleton<fcDataManager>.Instance._other_data._random_shop_reset_cost;

			fcGameText.SetText("GT_RandomItem_Reset_Contents");
			// The purchase dialog gets the Carat cost and a callback, and the refresh request is
			// sent only from that callback.
			fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcGameText.p_temp_text, reset_cost, fcE_SHOP_BUY_TYPE.Carat, ()=> 
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_RandomShopRefreshReq();
			});
		}
		else if (strName == _btn_benefit)
		{
			fcSingleton<fcUIManager>.Instance.p_vip_benefit.SetData();
		}
		else if (strName == _btn_vip_tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Shop_VIP_Tip"), string.Empty);
		}
		else if (strName == _btn_send_mieageshop)
		{
			// This goes through the full ChangeScene path, including its access check, to open the
			// PointShop tab.
			ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.PointShop));
		}
	}
	/// <summary>
	/// 전체 상품을 받아와 탭데이터로 변환함
	/// </summary>
	void _SetShopDataInfo()
	{
		if (0 < _purchase_tab_list.Count)
		{
			return;
		}
		_purchase_tab_list.Clear();

		foreach (fcDataInfoBase info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
		{
			fcDataInfoShop shop_info = info as fcDataInfoShop;

			// An inactive product stays listed only when it has a free item key and the player
			// still holds at least one of that item.
			if (shop_info._active == false)
			{
				if( shop_info._free_item_key > 0 )
				{
					// 무료 상품이 있고.
					if( fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(shop_info._free_item_key) <= 0 )
					{
						// 무료 상품을 다 썻으면 이 항목은 안보여 준다.
						continue;
					}
                }
				else
				{
					// 활성화 되지 않고, 무료가 아닌 아이템은.. 보여주지 않는다.
					continue;
				}				
			}

			// Products with no tab part, or with the Count marker part, are never cached.
			if (fcE_UI_PART.None == shop_info._part ||
				fcE_UI_PART.Count == shop_info._part)
			{
				// None 항목은 넣지 않는다.
				continue;
			}

			if (false == _purchase_tab_list.ContainsKey(shop_info._part))
			{
				List<fcDataInfoShop> shop_list = new List<fcDataInfoShop>();
				shop_list.Add(shop_info);

				_purchase_tab_list.Add(shop_info._part, shop_list);
			}
			else
			{
				_purchase_tab_list[shop_info._part].Add(shop_info);
			}
		}

		//정렬
		foreach (List<fcDataInfoShop> list in _purchase_tab_list.Values)
		{
			// Sorts each tab ascending by _sort. Items with equal _sort values have no defined
			// order, because List.Sort is not stable.
			list.Sort(delegate(fcDataInfoShop x, fcDataInfoShop y)
			{
				if (x._sort < y._sort)
				{
					return -1;
				}
				if (x._sort > y._sort)
				{
					return 1;
				}
				return 0;
			});
		}
	}
	/// <summary>
	/// Returns false when no shop data is stored, or when the product is an Item with no random
	/// group and a param1 above zero. For example, Item with random group 0 and param1 5 gives
	/// false, and the same item with random group 2 gives true.
	/// </summary>
	bool _GetDoEffectShopItem()
	{
		fcDataInfoShop shopData = _reward_shop_data;
		if (shopData == null)
			return false;

		switch (shopData._shop_sell_type)
		{
			case fcE_SHOP_SELL_TYPE.Item:
				{
					if (shopData._random_group_key <= 0)
					{
						if (shopData._shop_param1 > 0)
							return false;
					}
				}
				break;
		}
		return true;
	}
	/// <summary>
	/// Stores the reward and the popup variant in fields, then shows the popup either at once or
	/// from the two-second timer. The timer reads _reward_data when it fires, so a second call
	/// within two seconds replaces what the first timer shows, and whichever timer finds the field
	/// already cleared shows nothing.
	/// </summary>
	public void SetRewardEffect(fcE_SHOP_SELL_TYPE type, fcRewardData data, bool mail_call = false)
	{
		_reward_data = data;
		_mail_message = mail_call;

		string add_string = string.Empty;

		// Items that cannot be sold get an extra line of text added to the popup.
		if (type == fcE_SHOP_SELL_TYPE.Item)
		{
			fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data.value, fcE_DATAINFO_TYPE.Item);

			if (item != null && item.p_is_sell_item == false)
			{
				add_string = "\n" + fcSingleton<fcGameText>.Instance.GetText("GT_We_Purchase_Warehouse_Comment");
			}
		}

		if (false == _GetDoEffectShopItem())
		{
			if (_reward_data != null)
			{
				if (_mail_message)
				{
					fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(_reward_data, () => {
						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Quest_Complete_Check", fcE_MESSAGE_BOX_TYPE.OK);
					}, add_string);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(_reward_data, null, add_string, _reward_shop_data);
				}

				// Cleared so that a pending timer callback from an earlier effect finds null and
				// does not show this reward twice.
				_reward_data = null;
			}
		}
		else
		{
			// 연출을 보여줌
			_go_effect.SetActive(true);
			fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

			if (_effect != null)
			{
				fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effect);
			}

			if (_reward_shop_data != null)
			{
				// Uses the alpha icon when _icon is set, and otherwise the opaque _icon_r texture.
				if (_reward_shop_data._icon != string.Empty)
				{
					fcSingleton<fcUIManager>.Instance.CreateTexture(_tex_effect, _reward_shop_data._icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.CreateTexture(_tex_effect, _reward_shop_data._icon_r, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				}
				_tex_effect.MakePixelPerfect();
				// Applied after MakePixelPerfect, so the icon ends at 2.5 times its native size.
				// For example, 100 by 100 becomes 250 by 250.
				_tex_effect.transform.localScale = new Vector3(_tex_effect.transform.localScale.x * 2.5f, _tex_effect.transform.localScale.y * 2.5f, _tex_effect.transform.localScale.z * 2.5f); //보상삭스 연출 배율
			}


			_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactEffect, this.gameObject, 100);
			fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ShopFreeGameble);

			// 2초가 지난 후에 다시한번 알림.
			fcTimer_Callback.Begin(this.gameObject, 2f, () =>
			{
				// The effect panel stays active until this runs, so OnBack holds back navigation
				// for these two seconds.
				fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
				_go_effect.SetActive(false);


				if (_reward_data != null)
				{
					if (_mail_message)
					{
						fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(_reward_data, () => {
							fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Quest_Complete_Check", fcE_MESSAGE_BOX_TYPE.OK);
						}, add_string);
					}
					else
					{
						fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(_reward_data, null, add_string,_reward_shop_data);
					}

					_reward_data = null;
				}
			});
		}
	}
	public void SetEvent()
	{
		_event_magic_value = 0;
		// The Random tab's event marker is driven by the RandomshopDiscount event, and its value
		// lands in _event_magic_value.
		_part.SetEvent(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Random), fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.RandomshopDiscount, ref _event_magic_value));
	}
	/// <summary>
	/// For each package key left in the part's list, writes false under the save option key plus
	/// "Package_" plus the shop key, then removes the part so ChangeScene stops giving it a notice.
	/// An absent part does nothing.
	/// </summary>
	public void SetNotifyPakageList(fcE_UI_PART part )
	{
		List<int> iPakageList = new List<int>();

		if ( fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list.TryGetValue(part, out iPakageList) == false)
			return;
		foreach (int shopKey in iPakageList)
		{
			fcGameConfig.Set(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "Package_" + shopKey, false);
		}

		fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list.Remove(part);
	
	}
	/// <summary>
	/// Closes any open view and creates a fresh one for each call. The field stays set afterwards,
	/// which makes OnBack hold the back press.
	/// </summary>
	public void ShowMultiGamble(int[] keys, uint[] cnt)
	{
		if (_multi_artifact != null)
		{
			_multi_artifact.Close();
		}
		_multi_artifact = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Shop_MultiArtifact>(base.gameObject.transform, "ShopBuyArtifact_Ani");

		_multi_artifact.SetData(keys, cnt);
	}

	/// <summary>
	/// Only the open tab's point type is shown, and only while the point panel is visible. In every
	/// other case the label is blanked. Because this calls SetVIPData, ChangeScene runs SetVIPData
	/// twice.
	/// </summary>
	public void UpdatePointUI()
	{
		SetVIPData();

		string strValue = string.Empty;

		if (_now_type == fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.WorldBoss) && _go_point.activeSelf)
		{
			strValue = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.WorldBossPoint));
		}
		if (_now_type == fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Guild) && _go_point.activeSelf)
		{
			strValue = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.GuildPoint));
		}
		if (_now_type == fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.DeathMatch) && _go_point.activeSelf)
		{
			strValue = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BattleZonePoint));
		}
		if (_now_type == fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.PointShop) && _go_point.activeSelf)
		{
			strValue = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.MileagePoint));
		}
		if (_now_type == fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold) && _go_point.activeSelf)
		{
			strValue = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.MileagePoint));
		}



		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", strValue);
	}
	
	/// <summary>
	/// Shows the VIP level, the progress to the next level and the reset-count button label.
	/// </summary>
	public void SetVIPData()
	{
		int iVIPLv = fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip;
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "VIPLevel", iVIPLv.ToString());

		

		string strVIPContents = string.Empty;

		// At the maximum level, the bar is full and the contents label stays empty.
		if (iVIPLv >= fcSingleton<fcDataManager>.Instance.GetMaxVipLevel())
		{
			_vip_progress_bar.value = 1f;
		}
		else
		{
			fcGameText.SetText("GT_VIP_NextStep");
			int vip_point = 0;

			if (fcSingleton<fcDataManager>.Instance._other_data.GetVIPPoint(iVIPLv + 1, out vip_point) == false)
			{
				vip_point = 0;
			}

			// For example, 450 points toward a next level needing 1000 gives a bar of 0.45. The
			// text shows both numbers, 550 for {Value}, and the next level number for {VIP}.
			float fPer = (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip_point / (float)vip_point;
			_vip_progress_bar.value = fPer;

			fcGameText.Reset();
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip_point) + " / " + fcSingleton<fcGameText>.Instance.GetNumberComma(vip_point));
			fcGameText.Append("  " + fcSingleton<fcGameText>.Instance.GetText("GT_VIP_NextStep"));
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(vip_point - fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip_point));
			fcGameText.Replace("{VIP}", (iVIPLv + 1).ToString());

			strVIPContents = fcGameText.p_temp_text;
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "VIP_Contents", strVIPContents);

		{
			// The reset button shows the used count over the VIP maximum, the same limit that
			// Event_Click enforces.
			int iMaxInit = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.ShopItemInitRight);
			fcGameText.SetText("GT_Shop_Btn_ResetItem");
			fcGameText.Append(" " + fcSingleton<fcPlayerInfo>.Instance.p_shopitem_init_count + " / " + iMaxInit);

			fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_reset, fcGameText.p_temp_text, false);
		}
	}

	/// <summary>
	/// Creates the invite window once and reuses it afterwards. The entered name is sent as a
	/// player-info request.
	/// </summary>
	public void ShowGift(fcDataInfoShop data)
	{
		_reward_shop_data = data;

		if (_invite_window == null)
		{
			_invite_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_InviteWindow>(base.gameObject.transform, "UIM_Raid_FriendWindow");
		}
		_invite_window.ShowGift(true, (string name) => 
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_GetRecivedPlayerInfoReq(name);
		});
	}
	
	/// <summary>
	/// Does nothing unless the first ShowGift stored an item. A hero key that is not found leaves
	/// {Type} empty.
	/// </summary>
	public void ShowGift(fcPacket_GetRecivedPlayerInfoAck ack)
	{
		if (_reward_shop_data == null)
		{
			return;
		}

		fcGameText.SetText("GT_Gift_Contents");

		{
			fcDataInfoCharacter heroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>((int)ack.received_hero_key, fcE_DATAINFO_TYPE.Character);
			fcGameText.Replace("{Type}", heroInfo != null ? heroInfo.p_name : string.Empty);
		}
		
		fcGameText.Replace("{Server}", fcSingleton<fcPlayerInfo>.Instance.p_server_name);
		fcGameText.Replace("{Name}", fcNetManager.ConvertString(ack.received_player_name));
		fcGameText.Replace("{HeroLevel}", ack.received_hero_level.ToString());
		fcGameText.Replace("{PlayerLevel}", ack.received_player_level.ToString());
		fcGameText.Replace("{Item}", _reward_shop_data.p_name);

		// The recipient number is set before the dialog opens. OK sends the purchase to that
		// recipient and clears the pending item, while Cancel restores the player's own number.
		fcSingleton<fcPlayerInfo>.Instance.p_purchase_player_no = ack.received_player_no;

		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) => 
		{
			if (fcE_MESSAGE_BOX_CONFIRM_TYPE.OK == type)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseCashItemReq(_reward_shop_data._key, ack.received_player_no);
				_reward_shop_data = null;
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance.p_purchase_player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
			}
		});
	}

	
}
