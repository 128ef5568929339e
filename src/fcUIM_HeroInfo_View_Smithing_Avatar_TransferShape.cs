/*
 * Runs the avatar shape-transfer panel. A target slot and a material slot are filled through
 * SelectItem and SelectMaterial, and after each accepted change UpdateInfo prices the transfer
 * from the target's grade, enables the process button only when both slots hold items, and
 * repaints the inventory markers through UpdateMaker. The process button leads to
 * Process_TransferShape, which checks both slots and the gold, sends a shape exchange request with
 * both uids and clears the panel. Showing or hiding the panel empties both slots, and the
 * selection and refresh methods return at once while the object is inactive.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Smithing_Avatar_TransferShape : MonoBehaviour {

	//--------------------------------------------------------------------------------
	// 전역변수
	//--------------------------------------------------------------------------------.

	//--------------------------------------------------------------------------------
	// private

		// UI Mode
	fcUIM_HeroInfo_Scene_Smithing.eSmithingView _mode;

		// Item Slot
	fcUIM_ItemSlot _item_taget;
	fcUIM_ItemSlot _item_material;

		// Label
	UILabel _label_title;
	UILabel _label_process;
	UILabel _label_price;
	UILabel _label_info;

		// Click Str
	string _str_btn_process 	= "Btn_Process";
	string _str_btn_tip			= "Btn_Tip";

	GameObject _go_btn_process;
	//--------------------------------------------------------------------------------
	// 함수
	//--------------------------------------------------------------------------------.

	//--------------------------------------------------------------------------------
	public ulong p_item_taget_uid
	{
		get
		{
			return _item_taget.p_item_info != null ? _item_taget.p_item_info.p_uid : 0;
		}
	}

	public ulong p_item_material_uid
	{
		get
		{
			return _item_material.p_item_info != null ? _item_material.p_item_info.p_uid : 0;
		}
	}
	//. Unity - Function
	//--------------------------------------------------------------------------------
	void Awake() 
	{
		//.Slot
		_item_taget = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(gameObject, "Item_Background").transform,	"UIM_ItemSlot", true);
		// Clicking a filled target slot opens the result popup for its item, or closes it when the
		// popup already holds that item key; empty slots ignore the click.
		_item_taget._on_click_callback = (fcUIM_ItemSlot slot) => 
		{
			if(slot.p_item_info == null)
				return;

			if(fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info);
			else
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		};

		_item_material = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(gameObject, "Icon_Meterial").transform,		"UIM_ItemSlot", true);
		// Any click on the material slot removes its item, closes the popup and refreshes the
		// price and markers.
		_item_material._on_click_callback = (fcUIM_ItemSlot slot) => 
		{
			_item_material.SetItem(null);
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
			UpdateInfo();
		};

		//.Btn
		fcUIEventButton.EventClick(gameObject,	_str_btn_tip,		fcE_SOUND_TYPE.Button);
		// The returned object is stored so UpdateInfo can later switch the process button between
		// its enabled and disabled look.
		_go_btn_process = 	fcUIEventButton.EventClick(gameObject,	_str_btn_process,	fcE_SOUND_TYPE.Button);

		//.Label
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Title",		ref _label_title);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Process",	ref _label_process);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Price",		ref _label_price);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Info",		ref _label_info);

		// Hidden from the start; later activations go through OnEnable, which resets both slots
		// and refreshes.
		gameObject.SetActive(false);

		ResetUILabel();
	}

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
	//--------------------------------------------------------------------------------
	public void ResetUILabel()
	{

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title",			"GT_Avatar_Shape_Transfer",			true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process",		"GT_Shape_Transfer",				true);
		// Unlike the other three labels, this one gets an empty key and false.
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_ReoptionInfo",	string.Empty,						false);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Info",			"GT_Avatar_Shape_Transfer_Desc",	true);
	}
	//--------------------------------------------------------------------------------
	// 기능함수

	//--------------------------------------------------------------------------------
	public void SelectItem( fcItemInfo item )
	{
		// Ignored while hidden, so slot contents never change behind an inactive panel.
		if(gameObject.activeSelf == false)
			return;

		// Null empties both slots. A real item becomes the new target and keeps whatever material
		// is already chosen.
		if(item == null) 
		{
			_item_taget.SetItem(null);
			_item_material.SetItem(null);
		}
		else 
		{
			item._show_equip_effect = true;

			_item_taget.SetItem(item);
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		}

		UpdateInfo();
	}

	public void SelectMaterial( fcItemInfo item )
	{
		if(gameObject.activeSelf == false)
			return;

		// With no target, a null item or a locked item, the material slot is emptied instead of
		// filled.
		if(item == null || _item_taget.p_item_info == null || item.p_is_lock == true) 
		{
			_item_material.SetItem(null);
		}

		else 
		{
			// Choosing the same uid again takes the material out; a different item replaces it
			// after the equipped check.
			if(_item_material.p_item_info == null || _item_material.p_item_info.p_uid != item.p_uid) 
			{
				// For an equipped item, a confirm box appears. On confirm with one free inventory
				// slot, only an unequip request goes out. The return skips both the placement and
				// UpdateInfo, so the slot stays as it was.
				if(item.p_list_type == fcItemManager.eListType.equip) 
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_AVATAR_REINFORCE_TRANSFER_ERROR_EQUIP"),fcE_MESSAGE_BOX_TYPE.OK_CANCEL,delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
					{
						if(type == fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm)
						{
							if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.CheckInvneSlotSize(1) == false)
							{
								fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_INVEN_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK,null);
							}
							else
							{
								fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOffReq(item.p_uid, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
								item._show_equip_effect = true;
							}
						}
					});

					return;
				}

				item._show_equip_effect = true;

				_item_material.SetItem(item);
			}
			else 
			{
				_item_material.SetItem(null);
			}

			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		}

		UpdateInfo();
	}
	//--------------------------------------------------------------------------------
	void UpdateInfo()
	{
		if(gameObject.activeSelf == false)
			return;

		// When both slots are filled, the price shows and the button is enabled. When only a
		// target is set, the price shows but the button is disabled. With no target, the price is
		// "0". This view leaves the info label unchanged in every state.
		if(_item_taget.p_item_info != null && _item_material.p_item_info != null) 
		{
			int cost = fcSingleton<fcDataManager>.Instance._other_data.GetAvatarTransferShapeCost(_item_taget.p_item_info.p_data.p_item_grade);
			string str_cost = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);
			// The red prefix appears only when gold is strictly below the cost; for example, 499
			// gold against a cost of 500 turns it red, while 500 does not.
			_label_price.text = (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost) ? "[ff0000]" + str_cost : str_cost;

			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true, true);
		}
		else if(_item_taget.p_item_info != null) 
		{
			int cost = fcSingleton<fcDataManager>.Instance._other_data.GetAvatarTransferShapeCost(_item_taget.p_item_info.p_data.p_item_grade);
			string str_cost = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);

			if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost) 
				_label_price.text = "[ff0000]" + str_cost;
			else 
				_label_price.text = str_cost;

			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false, true);
		}
		else 
		{
			_label_price.text = "0";
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false, true);
		}

		UpdateMaker();
	}
	//--------------------------------------------------------------------------------
	public void UpdateMaker() 
	{
		if(gameObject.activeSelf == false)
			return;

		// If an inventory view exists, its markers are cleared first and then redrawn, green on
		// the target and red on the material, so markers from the previous selection never linger.
		if(fcSingleton<fcUIManager>.Instance.p_inven_view != null) 
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

			if(_item_taget.p_item_info != null) 
			{
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget.p_item_info, Color.green);
			}

			if(_item_material.p_item_info != null) 
			{
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_material.p_item_info, Color.red);
			}

			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_AvatarTransferOption(_item_taget.p_item_info);
		}
	}

	public void UpdateView()
	{
		UpdateInfo();
	}
	//--------------------------------------------------------------------------------
	void Event_Click(string event_name)
	{
		// These names match the strings passed to fcUIEventButton.EventClick in Awake.
		if(event_name == _str_btn_process)			// 재련(재료)
		{
			Process_TransferShape();
		}

		else if(event_name == _str_btn_tip)			// 도움말
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip( fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_ShapeTransfer_Tip") );
		}
	}
	//--------------------------------------------------------------------------------
	void Process_TransferShape()
	{
		//.예외처리
		if(	_item_taget.p_item_info == null || 
			_item_material.p_item_info == null ) 
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM");
			return;
		}

		//.예외처리 - 골드 체크
		int cost = fcSingleton<fcDataManager>.Instance._other_data.GetAvatarTransferShapeCost(_item_taget.p_item_info.p_data.p_item_grade);

		// When gold is short, confirming the box reserves the current UI type and part, then opens
		// the shop at its gold section; cancelling just returns.
		if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost) 
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold",fcE_MESSAGE_BOX_TYPE.OK_CANCEL,delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
			{
				if(confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm) 
					return;

				fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);

				fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
			});

			return;
		}

		// Both this call and the request below read the slot items, so they come before the slots
		// are cleared. The request sends the target uid and then the material uid.
		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Avatar_TransferOption(_item_taget.p_item_info);

		//.재련 신청
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_CostumeShapeExchangeReq(_item_taget.p_item_info.p_uid, _item_material.p_item_info.p_uid);

		//.초기화
		_item_taget.SetItem(null);
		_item_material.SetItem(null);
		fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

		//.UI Refresh
		UpdateInfo();
	}
}
