/*
 * Runs a panel that reinforces one avatar item by using up one material item. SelectItem fills the
 * target slot, and SelectMaterial fills, replaces or empties the material slot. UpdateInfo shows
 * the gold cost, success percent and stat preview for the next reinforce level.
 * UpdateInfo_meterial sets the process button from whether a material is present. Both finish in
 * UpdateMaker, which marks the target green and the material red in the inventory view.
 * Process_ReinforceOption checks both slots and the gold, shows the result view, sends the request
 * and empties the material slot.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Smithing_Avatar_Reinforce : MonoBehaviour
{
	#region Initialize
	//---------------------
	private fcUIM_HeroInfo_Scene_Smithing.eSmithingView	_mode;

	private string		_str_btn_process		= "Btn_Process";

	private string      _str_btn_tip			= "Btn_Tip";

	private fcUIM_ItemSlot		_item_taget;
	private fcUIM_ItemSlot		_item_material;

	private UILabel _label_title;
	private UILabel _label_process;
	private UILabel _label_price;
	private UILabel _label_info;
	private UILabel _label_percent;

	private GameObject			_go_btn_process;

	public ulong p_item_taget_uid
	{
		// Both uid properties return 0 for an empty slot.
		get { return (_item_taget.p_item_info != null) ? _item_taget.p_item_info.p_uid : 0; }
	}

	public ulong p_item_material_uid
	{
		get { return (_item_material.p_item_info != null) ? _item_material.p_item_info.p_uid : 0; }
	}


	//---------------------

	private void Awake()
	{
		//_item_taget
		{				
			_item_taget					= fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(gameObject, "Item_Background").transform, "UIM_ItemSlot");
			// Clicking the target toggles the result popup for that item's key, the same way as in
			// the rank-up panel.
			_item_taget._on_click_callback		= delegate(fcUIM_ItemSlot slot)
			{
				if (slot.p_item_info == null)
					return;

				if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
				{
					fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
				}
			};
		}

		//_item_material	
		{ 
			_item_material				= fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(gameObject, "Icon_Meterial").transform, "UIM_ItemSlot");		
			// Clicking the material slot empties it through SelectMaterial(null), which also
			// updates the button and markers.
			_item_material._on_click_callback		= delegate(fcUIM_ItemSlot slot)
			{ 
				SelectMaterial(null);

				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
			};
		}
		

		//buttons
		{ 
            fcUIEventButton.EventClick(gameObject, _str_btn_tip,	fcE_SOUND_TYPE.Button);

			// The process button's object is kept so its enabled colour can be switched.
			_go_btn_process				= fcUIEventButton.EventClick(gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);
		}

		{ 
			fcGameObject.FindComponent<UILabel>(gameObject, "Label_Title", ref _label_title);
			fcGameObject.FindComponent<UILabel>(gameObject, "Label_Process", ref _label_process);
			fcGameObject.FindComponent<UILabel>(gameObject, "Label_Price", ref _label_price);
			fcGameObject.FindComponent<UILabel>(gameObject, "Label_Info", ref _label_info);

		}

		// The Label_Count child holds the success-percent text.
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Count", ref _label_percent);

		// The panel starts hidden, so selection calls do nothing until it is shown.
		gameObject.SetActive(false);

		ResetUILabel();
	}

	private void OnEnable()
	{
        // Both slots are emptied on every opening, and UpdateInfo then shows the no-target texts.
        _item_taget.SetItem(null);
		_item_material.SetItem(null);

        UpdateInfo();
	}

	private void OnDisable()
	{
		_item_taget.SetItem(null);
        _item_material.SetItem(null);
    }
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title",				"GT_Avatar_Reinforce", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process",			"GT_Reinforce", true);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_ReoptionInfo",		"GT_Avatar_Reinforce_About", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_OptionListTitle",	"GT_ITEM_REOPTION_LIST_TITLE", true);
	}
	#endregion

	#region Func
	//---------------------

	public void SelectItem(fcItemInfo item)
	{
		if (gameObject.activeSelf == false)
            return;

		// A null item clears both slots. A new target keeps whatever material is already in its
		// slot.
		if (item == null)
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

    public void SelectMaterial(fcItemInfo item)
    {
        if (gameObject.activeSelf == false)
            return;

        // A null item, a missing target or a locked item all leave the material slot empty.
        if (item == null ||
            _item_taget.p_item_info == null || 
            item.p_is_lock == true)
        { 
            _item_material.SetItem(null);
        }
        else 
        { 
            // Picking a different item replaces the material. Picking the same uid again empties
            // the slot.
            if (_item_material.p_item_info == null || _item_material.p_item_info.p_uid != item.p_uid)
            {
				// An equipped material is not selected. On OK, and only with a free inventory
				// slot, an equip-off request is sent. The early return skips the popup close and
				// the button update.
				if (item.p_list_type == fcItemManager.eListType.equip)
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
						fcSingleton<fcGameText>.Instance.GetText("GT_AVATAR_REINFORCE_TRANSFER_ERROR_EQUIP"), 
						fcE_MESSAGE_BOX_TYPE.OK_CANCEL, 
						delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
						{
							if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
							{
								if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.CheckInvneSlotSize(1) == false)
								{ 
									fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_INVEN_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK);
									return;
								}

								fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOffReq(item.p_uid, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
								item._show_equip_effect = true;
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

        UpdateInfo_meterial();
    }

    #region  Update

	/// <summary>
	/// Updates only the button and markers. The price and stat labels depend on the target alone
	/// and are left unchanged.
	/// </summary>
	private void UpdateInfo_meterial()
	{
        // _item_taget is null only before Awake has run.
        if (_item_taget == null)
        {
            return;
        }


        if (_item_material.p_item_info != null)
		{ 
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true);           
        }
		else
		{
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);            
        }

		UpdateMaker();
	}

	private void UpdateInfo()
	{
		if (gameObject.activeSelf == false)
            return;

        if (_item_taget.p_item_info != null)
		{
            // The cost, percent and added value are all looked up for the next level. For example,
            // a target at reinforce level 3 shows the values for level 4.
            int price					= fcSingleton<fcDataManager>.Instance._other_data.GetAvatarReinforceGold(_item_taget.p_item_info.p_reinforce_level + 1);
			string str_price			= fcSingleton<fcGameText>.Instance.GetNumberComma(price);


            if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < price)
			{
				_label_price.text			= "[ff0000]" + str_price;
			}
			else
			{
				_label_price.text			= str_price;
			}

			_label_percent.text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Reinforce_Percent").Replace("{0}", fcSingleton<fcDataManager>.Instance._other_data.GetAvatarReinforceSuccessPercent(_item_taget.p_item_info.p_reinforce_level + 1).ToString());

            // UpdateInfo always greys the button, even with a material present. Only
            // UpdateInfo_meterial turns it back on.
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);

            // Shows the stat line only for a positive ability type. The left value is the item's
            // current reinforce ability. The green right value is the base ability value plus the
            // added value for the next level; for example, a base of 50 and an addition of 12 show
            // 62.
            if (_item_taget.p_item_info.p_data._ability_type > 0)
            {
                _label_info.text = string.Format("{0}: {1} → [00ff00]{2}",
                    fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_taget.p_item_info.p_data._ability_type.ToString()),
                    _item_taget.p_item_info.p_ability_reinforce.ToString(),
                    (_item_taget.p_item_info.p_data._ability_value + fcSingleton<fcDataManager>.Instance._other_data.GetAvatarReinforceAddValue(_item_taget.p_item_info.p_reinforce_level + 1, _item_taget.p_item_info.p_data._ability_type)).ToString());
            }
        }
		else
		{
			// With no target, the description text replaces the stat line and the percent label is
			// blanked.
			_label_price.text			= "0";
			_label_info.text			= fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Reinforce_Desc");
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);

            _label_percent.text			= string.Empty;
        }

        UpdateMaker();
	}

	/// <summary>
	/// Clears all highlights, marks the target green and the material red, then passes the target
	/// (possibly null) to DisableMaker_AvatarReinforceOption.
	/// </summary>
	public void UpdateMaker()
	{
		if (gameObject.activeSelf == false)
            return;

		if (fcSingleton<fcUIManager>.Instance.p_inven_view != null)
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

			if (_item_taget.p_item_info != null)
			{
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget.p_item_info, Color.green);
			}
			
            if (_item_material.p_item_info != null)
			{
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_material.p_item_info, Color.red);
			}

			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_AvatarReinforceOption(_item_taget.p_item_info);
		}
	}
    #endregion

    public void UpdateView()
	{
		UpdateInfo();
	}

	void Event_Click(string event_name)
	{
		// This panel handles only the process and tip buttons.
		if (event_name == _str_btn_process)
		{
			Process_ReinforceOption();
		}
		else if (event_name == _str_btn_tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_OptionReinforce_Tip"));
		}
	}

	private void Process_ReinforceOption()
	{
		//Check ItemSlot
		if (_item_taget.p_item_info == null || _item_material.p_item_info == null)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		//Check Gold
		int price				= fcSingleton<fcDataManager>.Instance._other_data.GetAvatarReinforceGold(_item_taget.p_item_info.p_reinforce_level + 1);
		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < price)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
				delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
				{
					if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					{
						return;
					}

					// Saves the current UI type and part before moving to the shop's gold part, so
					// the player can return.
					fcSingleton<fcUIManager>.Instance.SetReservationScene(
						fcSingleton<fcUIManager>.Instance.m_iCurUIType, 
						fcSingleton<fcUIManager>.Instance.m_iCurPart);

					fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
					fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
				});
			return;
		}

		//Process
		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Avatar_Reinforce(_item_taget.p_item_info);

		// The target stays selected after the request, which allows repeated reinforcing. Only the
		// material slot is cleared. UpdateInfo then recomputes from the target's reinforce level
		// as it stands in its item info.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_CostumeReinforceReq(_item_taget.p_item_info.p_uid, _item_material.p_item_info.p_uid);

		fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

		_item_material.SetItem(null);
		UpdateInfo();
	}
	//---------------------
	#endregion
}
