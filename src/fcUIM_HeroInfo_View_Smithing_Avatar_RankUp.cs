/*
 * Runs a panel that raises an avatar item's grade. The player picks one target item and exactly
 * five material items, then a grade-up request is sent; an automatic mode instead passes a run
 * count to another component. SelectItem and SelectMaterial change the target slot and the
 * _metarial_info list. Each change goes through UpdateInfo, which redraws the five material slots,
 * the preview slot, the price label and the process button, then calls UpdateMaker to colour the
 * inventory markers: green for the target, red for the materials. Awake hides the object, and the
 * public methods return early while it is inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_HeroInfo_View_Smithing_Avatar_RankUp : MonoBehaviour 
{
	#region Initialize
	//---------------------
	public static int	METERIAL_SLOT_COUNT = 5;
	
	/// <summary>
	/// Child object names. Awake registers each one as a button, and Event_Click matches the same
	/// strings, so a renamed scene child must be renamed here too.
	/// </summary>
	private string		_str_btn_close				= "Btn_Close";
	private string      _str_btn_process			= "Btn_Process";

	private string      _str_btn_tip				= "Btn_Tip";
	
	/// <summary>
	/// The four grade buttons only set _cur_auto_grade. The auto rank-up button then confirms and
	/// runs an automatic pass at that grade.
	/// </summary>
	private string      _str_btn_auto_c				= "Btn_Auto_C";
	private string      _str_btn_auto_b				= "Btn_Auto_B";
	private string      _str_btn_auto_a				= "Btn_Auto_A";
	/// <summary>
	/// In Event_Click this S button selects Grade_R.
	/// </summary>
	private string		_str_btn_auto_s				= "Btn_Auto_S";
	private string      _str_btn_auto_rank_up		= "Btn_AutoDismantle";

	private string		_str_btn_keep_checkbox		= "KeepCheckBox";
	

	/// <summary>
	/// The target slot holds the item to grade up. The preview slot below shows that item at one
	/// grade higher.
	/// </summary>
	private fcUIM_ItemSlot			_item_taget;
	private fcUIM_ItemSlot			_item_upgrade;

	private fcUIM_ItemSlot[]		_item_meterial_slot		= new fcUIM_ItemSlot[METERIAL_SLOT_COUNT];

	private UILabel					_label_result;
	private UILabel					_label_price;
	private GameObject				_btn_process;

	private UIToggle				_keep_checkbox;
	//---------------------


	private List<fcItemInfo>		_metarial_info				= new List<fcItemInfo>();

	/// <summary>
	/// The grade used by the auto rank-up button. It keeps the enum's zero value until one of the
	/// four grade buttons is pressed.
	/// </summary>
	private fcE_ITEM_GRADE			_cur_auto_grade;

	public ulong p_item_taget_uid
	{
		// Returns 0 when no target is selected.
		get { return _item_taget.p_item_info != null ? _item_taget.p_item_info.p_uid : 0; }
	}

	private void Awake()
	{
		//_item_taget
		{ 
			// Clicking the target slot toggles the result popup. If the popup shows a different
			// item key, it switches to this item; if it already shows this item, it closes.
			_item_taget				= fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(gameObject, "Item_Background").transform, "UIM_ItemSlot");
			_item_taget._on_click_callback = delegate(fcUIM_ItemSlot slot)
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
		
		//_item_upgrade
		{ 
			GameObject go_upgrade	= fcGameObject.FindChild(gameObject, "UpgradeItem_Background");
			// The preview slot has no click callback and only reflects the target.
			_item_upgrade			= fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(go_upgrade.transform, "UIM_ItemSlot");
		}

		
		//buttons
		{
            fcUIEventButton.EventClick(gameObject, _str_btn_tip, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(gameObject, _str_btn_close, fcE_SOUND_TYPE.Button);
			
			// Only the process button's object is kept, so UpdateInfo can switch its enabled
			// colour.
			_btn_process				= fcUIEventButton.EventClick(gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);

			fcUIEventButton.EventClick(gameObject, _str_btn_auto_c, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(gameObject, _str_btn_auto_b, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(gameObject, _str_btn_auto_a, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(gameObject, _str_btn_auto_s, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(gameObject, _str_btn_auto_rank_up, fcE_SOUND_TYPE.Button);
		}
		
		{ 
			fcGameObject.FindComponent<UILabel>(gameObject, "Label_Result", ref _label_result);
			fcGameObject.FindComponent<UILabel>(gameObject, "Label_Price", ref _label_price);
			
			//_item_meterial_slot
			for (int i = 0; i < METERIAL_SLOT_COUNT; ++i)
			{
				// Each material slot is created from the prefab and moved onto Item_Slot_i. A
				// missing child for any index would fail here.
				GameObject temp				= fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");
				_item_meterial_slot[i]		= temp.GetComponent<fcUIM_ItemSlot>();
				_item_meterial_slot[i].ReplaceTransform(fcGameObject.FindChild(gameObject, "Item_Slot_" + i.ToString()).transform);

				// Clicking a filled material slot removes that item from the list. After the
				// redraw, the remaining materials move up one slot. Clicking an empty slot just
				// redraws.
				_item_meterial_slot[i]._on_click_callback = delegate(fcUIM_ItemSlot slot)
				{
					if (_metarial_info.Contains(slot.p_item_info))
					{
						_metarial_info.Remove(slot.p_item_info);
					}

					UpdateInfo();
				};
			}

			fcGameObject.FindComponent<UIToggle>(gameObject, _str_btn_keep_checkbox, ref _keep_checkbox);
			// The keep checkbox starts on. It decides whether the preview shows the target item,
			// and it is sent as the keep flag in the grade-up request.
			_keep_checkbox.value		= true;
			fcUIEventButton.EventClick(gameObject, _str_btn_keep_checkbox, fcE_SOUND_TYPE.Button);
		}

		// The panel starts hidden. Because of the activeSelf checks, selection calls do nothing
		// until it is shown.
		gameObject.SetActive(false);

		ResetUILabel();
	}



	private void OnEnable()
	{
		// Empties both slots on every opening. UpdateInfo then sees no target, shows a price of
		// "0" and greys the process button.
		_item_taget.SetItem(null);
		_item_upgrade.SetItem(null);
		UpdateInfo();
	}

	private void OnDisable()
	{
		_item_taget.SetItem(null);
		_item_upgrade.SetItem(null);
	}

	public void ResetUILabel()
	{ 
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title",			"GT_Avatar_Combination_Rankup", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process",		"GT_Combination_Rankup", true);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Item",			"GT_ITEM_COMBINATION_ITEM", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Upgrade",		"GT_ITEM_COMBINATION_UPGRADE", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Meterial",		"GT_Avatar_Rankup_Material", true);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Keep",			"GT_Avatar_Keep_Shape", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_About",			string.Empty);

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _str_btn_auto_rank_up, "GT_Avatar_Auto_Rankup", true);
	}
	#endregion

	#region FuncPublic
	//---------------------
	public void SelectItem(fcItemInfo send_item)
	{
		// Changing the target always drops every chosen material first.
		if (gameObject.activeSelf == false)
			return;

		_metarial_info.Clear();

		// A null or locked item clears the target instead of selecting it.
		if (send_item == null || send_item.p_is_lock)
		{ 
			_item_taget.SetItem(null);
		}
		else
		{ 
			// An equipped item is not selected. The player is asked to unequip it, and on OK an
			// equip-off request is sent only if one inventory slot is free. The player must then
			// pick the item again.
			if (send_item.p_list_type == fcItemManager.eListType.equip)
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

							fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOffReq(send_item.p_uid, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
							send_item._show_equip_effect = true;
						}
					});

				return;
			}

			send_item._show_equip_effect = true;
			_item_taget.SetItem(send_item);

			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		}

		UpdateInfo();
	}

	public void SelectMaterial(fcItemInfo item)
	{
		if (gameObject.activeSelf == false)
			return;

		// Toggles the item: one already chosen is removed. A new one is refused when five are
		// already chosen or when it is locked, so the list never holds more than
		// METERIAL_SLOT_COUNT.
		if (_metarial_info.Contains(item))
		{ 
			_metarial_info.Remove(item);
		}
		else
		{ 
			if ((_metarial_info.Count >= METERIAL_SLOT_COUNT) ||
				item.p_is_lock == true)
				return;

			item._show_equip_effect = true;

			_metarial_info.Add(item);
		}

		UpdateInfo();
	}

	private void UpdateInfo()
	{
		if (gameObject.activeSelf == false)
			return;

		// Clears every slot before refilling them from the list in order. For example, with [A, B,
		// C], removing B leaves A and C in slots 0 and 1 and slot 2 empty.
		for (int i = 0; i < METERIAL_SLOT_COUNT; ++i)
		{
			_item_meterial_slot[i].SetItem(null);
		}

		if (_item_taget.p_item_info != null)
		{
			// With keep on, the preview copies the target item. In both cases it is then given a
			// grade one step above the target's grade.
			if(_keep_checkbox.value)
				_item_upgrade.SetItem(_item_taget.p_item_info);

			_item_upgrade.SetGrade(_item_taget.p_item_info.p_data.p_item_grade + 1, fcE_ITEM_TYPE.Avatar);

			if (_metarial_info.Count > 0)
			{
                // The process button looks enabled only when all five materials are chosen.
                if (_metarial_info.Count == METERIAL_SLOT_COUNT)
                {
                    fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, true);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, false);
                }

				// i cannot pass the last slot because SelectMaterial caps the list at the slot
				// count.
				int i = 0;
				foreach (fcItemInfo meterial in _metarial_info)
				{
					_item_meterial_slot[i].SetItem(meterial);
					i += 1;
				}


				//price
				int price = fcSingleton<fcDataManager>.Instance._other_data.GetAvatarUpgradeCost(_item_taget.p_item_info.p_data.p_item_grade);
				string str_price = fcSingleton<fcGameText>.Instance.GetNumberComma(price);
				// When gold is below the cost of the target's current grade, the price text gets
				// NGUI's red colour prefix. For example, a cost of 1000 with 900 gold shows the
				// formatted number in red.
				if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < price)
				{
					_label_price.text = "[ff0000]" + str_price;
				}
				else
				{
					_label_price.text = str_price;
				}
			}
		}
		else
		{
			// With no target, the price is reset to "0", the preview is cleared and the button is
			// greyed.
			_label_price.text = "0";
			
			_item_upgrade.SetItem(null);

            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, false);
		}

		UpdateMaker();
	}

	/// <summary>
	/// Rebuilds the inventory highlights from scratch: it clears them all, marks the target green
	/// and each material red, then passes the target (possibly null) to DisableMaker_AvatarRankUp.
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
			foreach (fcItemInfo meterial in _metarial_info)
			{
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(meterial, Color.red);
			}

			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_AvatarRankUp(_item_taget.p_item_info);
		}
	}

	public void UpdateView()
	{
		UpdateInfo();
	}
	//---------------------
	#endregion
	#region FuncPrivate
	//---------------------
	private void Event_Click(string event_name)
	{
		if (event_name == _str_btn_close)
		{ 
			// Closing switches the smithing scene to no view. OnDisable then empties the slots.
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None, null);
		}
		else if (event_name == _str_btn_process)
		{ 
			Process_RankUp();
		}
		else if (event_name == _str_btn_tip)
		{ 
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_CombinationRankup_Tip"));
		}
		else if (event_name == _str_btn_auto_c)
		{
			_cur_auto_grade = fcE_ITEM_GRADE.Grade_C;
		}
		else if (event_name == _str_btn_auto_b)
		{
			_cur_auto_grade = fcE_ITEM_GRADE.Grade_B;
		}
		else if (event_name == _str_btn_auto_a)
		{
			_cur_auto_grade = fcE_ITEM_GRADE.Grade_A;
		}
		else if (event_name == _str_btn_auto_s)
		{
			_cur_auto_grade = fcE_ITEM_GRADE.Grade_R;
		}
		else if (event_name == _str_btn_auto_rank_up)
		{ 
			// Puts the localised grade name into {Rank}. The name's key is "GT_ITEM_GRADE_" plus
			// the enum member name. The automatic pass runs only on OK, using _cur_auto_grade as
			// it is at that moment.
			string text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Auto_Rankup_Popup").Replace("{Rank}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + _cur_auto_grade.ToString()));

			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
				text, 
				fcE_MESSAGE_BOX_TYPE.OK_CANCEL, 
				delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
				{
					if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					{
						Process_Auto_RankUp(_cur_auto_grade);
					}
				});
		}
		else if (event_name == _str_btn_keep_checkbox)
		{ 
			if (_item_taget.p_item_info != null)
			{
				if(_keep_checkbox.value)
					_item_upgrade.SetItem(_item_taget.p_item_info);
				else 
					_item_upgrade.SetItem(null);

				_item_upgrade.SetGrade(_item_taget.p_item_info.p_data.p_item_grade + 1, fcE_ITEM_TYPE.Avatar);
			}
		}
	}

	private void Process_Auto_RankUp(fcE_ITEM_GRADE grade)
	{
		// Grades above Grade_R are not processed.
		if (grade > fcE_ITEM_GRADE.Grade_R)
			return;

		List<fcItemInfo> list			= FindAvatarList(grade);
		// Each automatic run uses six eligible items (one target and five materials). For example,
		// 20 items give 20 / 6 = 3 runs.
		int count_process				= list.Count / 6;
		int price						= fcSingleton<fcDataManager>.Instance._other_data.GetAvatarUpgradeCost(grade);

		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < price * count_process)
		{
			// Lowers the run count until its total cost fits the player's gold. For example, a
			// cost of 500 with 1200 gold goes from 3 runs (1500) to 2 runs (1000). At 0 runs the
			// cost is 0, which ends the loop when gold is not negative.
			for (; fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < price * count_process; --count_process)
			{
			}
		}

		// At most ten runs are passed on in one pass.
		count_process					= count_process > 10 ? 10 : count_process;

		if (count_process <= 0)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Avatar_Auto_Rankup_Fail", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		// The run count and grade go to the auto rank-up component. The local target and materials
		// are then cleared so the manual panel starts empty.
		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_auto_avatar_rankUp.InitAndStart(count_process, grade);

		_item_taget.SetItem(null);
		_metarial_info.Clear();
		
		UpdateInfo();
	}

	/// <summary>
	/// Returns avatar-type inventory items whose grade matches exactly, that are not locked and
	/// that are not equipped in a deck. This list is the pool counted by Process_Auto_RankUp.
	/// </summary>
	public static List<fcItemInfo> FindAvatarList(fcE_ITEM_GRADE grade)
	{
		List<fcItemInfo> list_all				= new List<fcItemInfo>();
		List<fcItemInfo> list_material			= new List<fcItemInfo>();

		list_all.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
		foreach (fcItemInfo info in list_all)
		{
			if (info.p_data.p_item_grade == grade && 
				info.p_is_lock == false && 
				info.IsDeckEquipedItem() == false)
			{
				list_material.Add(info);
			}
		}
		return list_material;
	}

	/// <summary>
	/// The checks run in this order: full slots, then gold, then the target's lock. Each failure
	/// shows a message and sends nothing.
	/// </summary>
	private void Process_RankUp()
	{
		//Check ItemSlot
		if (_item_taget.p_item_info == null || _metarial_info.Count != METERIAL_SLOT_COUNT)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		//Check Gold
		int price						= fcSingleton<fcDataManager>.Instance._other_data.GetAvatarUpgradeCost(_item_taget.p_item_info.p_data.p_item_grade);
		if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < price)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
				delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
				{
					if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					{
						return;
					}

					// Records the current UI type and part before switching to the shop's gold
					// part, so the scene can be restored later.
					fcSingleton<fcUIManager>.Instance.SetReservationScene(
						fcSingleton<fcUIManager>.Instance.m_iCurUIType, 
						fcSingleton<fcUIManager>.Instance.m_iCurPart);

					fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
					fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
				});
			return;
		}

		//lock process
		if (_item_taget.p_item_info.p_is_lock)
		{ 
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Avatar_Rankup_Fail_Lock", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		//Process
		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Combination_Artifact(_item_taget.p_item_info);
		ulong[] uids		= new ulong[METERIAL_SLOT_COUNT];

		for (int i = 0; i < METERIAL_SLOT_COUNT; ++i)
		{
			// Material uids go in list order, which is also their slot order.
			uids[i]			= _metarial_info[i].p_uid;
		}


		// The request sends the target uid, the five material uids and the keep flag. The local
		// state is cleared right after, without waiting for a reply.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_CostumeGradeUpReq(_item_taget.p_item_info.p_uid,
			uids, _keep_checkbox.value, false);
		_item_taget.SetItem(null);

		_metarial_info.Clear();

		fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		UpdateInfo();
	}
	//---------------------
	#endregion
}
