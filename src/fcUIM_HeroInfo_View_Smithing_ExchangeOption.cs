/*
 * Runs the option exchange panel, which holds a target item slot and a material item slot. With
 * both slots filled it shows the transfer description and enables the process button. With only a
 * target it shows the gold cost, coloured red when the player has less gold than that. SelectItem
 * and SelectMaterial change the slots and call UpdateInfo, which redraws the labels and then has
 * UpdateMaker mark the target green and the material red in the inventory. Processing checks both
 * items and the gold, sends the exchange request with both uids, and empties the slots.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Smithing_ExchangeOption : MonoBehaviour
{
	fcUIM_HeroInfo_Scene_Smithing.eSmithingView _mode	= fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None;

	string		_str_btn_process	= "Btn_Process";
	string		_str_btn_tip		= "Btn_Tip";

	fcUIM_ItemSlot					_item_taget		= null;
	fcUIM_ItemSlot					_item_material	= null;

	// ui
	UILabel							_label_title		= null;
	UILabel							_label_process		= null;
	UILabel							_label_price		= null;
	UILabel							_label_info			= null;
	UILabel							_label_option_title	= null;

	GameObject						_go_btn_process		= null;

	void Awake()
	{
		// Clicking the target slot toggles the result popup: it opens for this item unless the
		// popup already shows the same item key, in which case it closes.
		_item_taget = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(this.gameObject, "Item_Background").transform, "UIM_ItemSlot");
		_item_taget._on_click_callback = (global::fcUIM_ItemSlot slot) => 
		{
			if (slot.p_item_info == null)
				return;

			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
			{
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info, null, null);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
			}
		};

		_item_material = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(this.gameObject, "Icon_Meterial").transform, "UIM_ItemSlot");
		// Clicking the material slot empties it, closes the popup and redraws.
		_item_material._on_click_callback = (global::fcUIM_ItemSlot slot) => 
		{
			_item_material.SetItem(null);
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
			UpdateInfo();
		};

		fcUIEventButton.EventClick(this.gameObject, _str_btn_tip		, fcE_SOUND_TYPE.Button);
		_go_btn_process = fcUIEventButton.EventClick(this.gameObject, _str_btn_process	, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Title"			, ref _label_title);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Process"			, ref _label_process);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Price"	, ref _label_price);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Info"	, ref _label_info);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_ReoptionInfo"	, ref _label_option_title);

		this.gameObject.SetActive(false);

		ResetUILabel();
	}

	/// <summary>
	/// Each time the panel opens both slots start empty.
	/// </summary>
	void OnEnable()
	{
		_item_taget.SetItem(null);
		_item_material.SetItem(null);

		UpdateInfo();
	}

	void OnDisable()
	{
		_item_taget.SetItem(null);
		_item_material.SetItem(null);
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Title"		, "GT_ITEM_EXCHANGE_OPTION_TITLE"		, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Process"	, "GT_ITEM_EXCHANGE_OPTION_TITLE"		, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Info"	, "GT_Equip_Optioin_Transfer_Desc"	, true);
	}

	/// <summary>
	/// A null item empties both slots, since a material is kept only with a target. Otherwise the
	/// target is replaced and the current material is left in place.
	/// </summary>
	public void SelectItem(fcItemInfo item)
	{
		if(this.gameObject.activeSelf == false)
			return;

		if(item == null)
		{
			_item_taget.SetItem(null);
			_item_material.SetItem(null);
		}
		else
		{
			item._show_equip_effect = true;
			_item_taget.SetItem(item);
			// 결과 팝업 닫음
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		}

		UpdateInfo();
	}

	/// <summary>
	/// A material is accepted only while a target is set; selecting the item whose uid is already
	/// in the material slot empties that slot instead.
	/// </summary>
	public void SelectMaterial(fcItemInfo item)
	{
		if(this.gameObject.activeSelf == false)
			return;

		if( item == null || _item_taget.p_item_info == null)
		{
			_item_material.SetItem(null);
		}
		else
		{
			if(_item_material.p_item_info == null ||
			   _item_material.p_item_info.p_uid != item.p_uid)
			{
				item._show_equip_effect = true;
				_item_material.SetItem(item);
			}
			else			_item_material.SetItem(null);

			// 결과 팝업 닫음
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		}

		UpdateInfo();
	}

	/// <summary>
	/// Picks one of three layouts: both slots filled, target only, or empty. In the both-filled
	/// case _label_price is not touched and keeps its last value.
	/// </summary>
	void UpdateInfo()
	{
		if(this.gameObject.activeSelf == false)
			return;
		
		if (_item_taget.p_item_info != null && _item_material.p_item_info != null)
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true, true);
			
			_label_info.text = _item_material.p_item_info.p_data.GetString_EquipSubDesc(_item_material.p_item_info, _item_taget.p_item_info);
			_label_option_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Transfer_Value");
		}
		else if(_item_taget.p_item_info != null)
		{
			int	cost	= fcSingleton<fcDataManager>.Instance._other_data.GetOptionChangeCost(_item_taget.p_item_info.p_data);
			string text_cost	= fcSingleton<fcGameText>.Instance.GetNumberComma(cost);

			if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost)
			{
				// The [ff0000] tag colours the cost red when the player's gold is below it.
				_label_price.text = "[ff0000]" + text_cost;
			}
			else
			{
				_label_price.text = text_cost;
			}

			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false, true);
			_label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_Equip_Optioin_Transfer_Desc");
			_label_option_title.text = string.Empty;
		}
		else
		{
			_label_price.text = "0";
			_label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_Equip_Optioin_Transfer_Desc");
			_label_option_title.text = string.Empty;
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false, true);
		}

		UpdateMaker();
	}

	/// <summary>
	/// Does nothing when the inventory view is missing; otherwise rebuilds the markers and passes
	/// the target, possibly null, to DisableMaker_ExchangeOption.
	/// </summary>
	public void UpdateMaker()
	{
		if(this.gameObject.activeSelf == false)
			return;
		
		if(fcSingleton<fcUIManager>.Instance.p_inven_view != null)
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

			if(_item_taget.p_item_info != null)
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget.p_item_info, Color.green);

			if(_item_material.p_item_info != null)
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_material.p_item_info, Color.red);

			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_ExchangeOption(_item_taget.p_item_info);
		}
	}
	public void UpdateView()
	{
		UpdateInfo();
	}
	void Event_Click(string event_name)
	{
		if(event_name == _str_btn_process)
		{
			Process_ExchangeOption();
		}
		else if(event_name == _str_btn_tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(	fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_ChangeOption"),
			                                					string.Empty);
		}
	}

	/// <summary>
	/// Returns 0 when the slot is empty.
	/// </summary>
	public ulong p_item_taget_uid
	{
		get{	return _item_taget.p_item_info != null ? _item_taget.p_item_info.p_uid : 0;	}
	}
	public ulong p_item_material_uid
	{
		get{	return _item_material.p_item_info != null ? _item_material.p_item_info.p_uid : 0;	}
	}

	/// <summary>
	/// Both slots must be filled and the player's gold must cover the target's option change cost.
	/// When gold is short, OK saves the current UI type and part as the reservation scene and opens
	/// the gold section of the shop.
	/// </summary>
	void Process_ExchangeOption()
	{
		if (_item_taget.p_item_info == null || _item_material.p_item_info == null)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM");
			return;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < fcSingleton<fcDataManager>.Instance._other_data.GetOptionChangeCost(_item_taget.p_item_info.p_data))
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold",fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
			                                                                        (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
			                                                                        {
				if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					return;
				fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
				fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
			});
			return;
		}

		// The result view is shown before the request is sent.
		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Avatar_TransferOption(_item_taget.p_item_info);
		// 패킷 전송
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOptionExchangeReq(_item_taget.p_item_info.p_uid, _item_material.p_item_info.p_uid);

		// Slots are emptied right after sending, without waiting for a reply.
		_item_taget.SetItem(null);
		_item_material.SetItem(null);

		fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

		UpdateInfo();
	}
}
