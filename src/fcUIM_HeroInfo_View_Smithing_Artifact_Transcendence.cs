/*
 * Runs a panel for transcending an artifact: the player picks a target item and a material item,
 * and the panel previews the target one transcendence level higher, shows the gold cost and sends
 * the request. Awake builds the three item slots and wires their clicks. SelectItem,
 * SelectMaterial and the slot callbacks change the slots and then call UpdateInfo, which refreshes
 * the cost, preview, info text and process button, and ends in UpdateMaker to mark inventory
 * items. OnEnable and OnDisable clear every slot, so picks do not last across showing and hiding.
 * Process_Trans checks its preconditions, sends the request and clears the slots.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Smithing_Artifact_Transcendence : MonoBehaviour
{
	private fcUIM_ItemSlot _item_taget;
	private fcUIM_ItemSlot _item_material;
	private fcUIM_ItemSlot _item_upgrade;

	private UILabel _label_title;
	private UILabel _label_process;
	private UILabel _label_info;
	private UILabel _label_result;
	private UILabel _label_price;
	private UILabel _label_count;

	private UISprite _sprite_unknow_slot;
	private UISprite _sprite_unknow_grade;

	private string _str_btn_close = "Btn_Close";
	private string _str_btn_process = "Btn_Process";	
	private string _str_btn_tip = "Btn_Tip";	

	private GameObject _go_btn_process;

	/// <summary>
	/// Yields 0 when the target slot is empty, which also avoids a null access on the slot's item.
	/// </summary>
	public ulong p_item_taget_uid { get { return (_item_taget.p_item_info != null) ? _item_taget.p_item_info.p_uid : 0; } }
	public ulong p_item_material_uid { get { return (_item_material.p_item_info != null) ? _item_material.p_item_info.p_uid : 0; } }

	/// <summary>
	/// Creates the target, material and preview slots under the children "Item_A", "Item_B" and
	/// "Item_C", then looks up the labels and sprites by child name.
	/// </summary>
	private void Awake()
	{
		_item_taget = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(
			fcGameObject.FindChild(gameObject, "Item_A").transform, 
			"UIM_ItemSlot",
			true);
		// Toggles the item detail popup: it opens when the popup holds a different item key and
		// closes when it already shows this item.
		_item_taget._on_click_callback = delegate(fcUIM_ItemSlot slot)
		{
			if (slot.p_item_info == null) { return; }

			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info); 
			else
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		};
		_item_material = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(
			fcGameObject.FindChild(gameObject, "Item_B").transform, 
			"UIM_ItemSlot",
			true);
		// Any click on the material slot empties it, even when it is already empty, and then
		// refreshes the panel.
		_item_material._on_click_callback = delegate(fcUIM_ItemSlot slot)
		{
			_item_material.SetItem(null);
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
			UpdateInfo();
		};
		_item_upgrade = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(
			fcGameObject.FindChild(gameObject, "Item_C").transform, 
			"UIM_ItemSlot",
			true);
		// Opens a popup that compares the preview with the current target, or closes it when it
		// already shows this key.
		_item_upgrade._on_click_callback = delegate(fcUIM_ItemSlot slot)
		{
			if (slot.p_item_info == null) { return; }

			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowSyncPopup(slot.p_item_info, _item_taget.p_item_info); 
			else
				fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		};

		fcUIEventButton.EventClick(gameObject, _str_btn_tip, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _str_btn_close, fcE_SOUND_TYPE.Button);
		// Only the process button is kept, so UpdateInfo can switch its enabled color.
		_go_btn_process = fcUIEventButton.EventClick(gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Title", ref _label_title);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Process", ref _label_process);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Info", ref _label_info);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Result", ref _label_result);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Price", ref _label_price);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_Count", ref _label_count);

		fcGameObject.FindComponent<UISprite>(gameObject, "Unknow_Grade", ref _sprite_unknow_grade);
		fcGameObject.FindComponent<UISprite>(gameObject, "Unknow_Slot", ref _sprite_unknow_slot);

		// Comes after every slot and sprite is found, because disabling an active object runs
		// OnDisable, which uses them.
		gameObject.SetActive(false);

		ResetUILabel();
	}

	private void OnEnable()
	{
		// Empties the slots and then runs UpdateInfo, so the panel opens with price "0", a
		// disabled button and the first info text.
		_item_taget.SetItem(null);
		_item_material.SetItem(null);
		_item_upgrade.SetItem(null);
		
		_sprite_unknow_grade.gameObject.SetActive(false);
		_sprite_unknow_slot.gameObject.SetActive(false);
		
		UpdateInfo();
	}

	private void OnDisable()
	{
		_item_taget.SetItem(null);
		_item_material.SetItem(null);
		_item_upgrade.SetItem(null);

		_sprite_unknow_grade.gameObject.SetActive(false);
		_sprite_unknow_slot.gameObject.SetActive(false);
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "GT_ITEM_SMITHING_TRANS_ARTIFACT_TITLE", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process", "GT_ITEM_SMITHING_TRANS_ARTIFACT_PROCESS", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Item", "GT_ITEM_SMITHING_RANKUP_ARTIFACT_ITEM", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Item2", "GT_ITEM_SMITHING_RANKUP_ARTIFACT_ITEM2", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Upgrade", "GT_ITEM_SMITHING_RANKUP_ARTIFACT_UPGRADE", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Info", "GT_ITEM_SMITHING_TRANS_ARTIFACT_INFO", true);
	}

	public void SelectItem(fcItemInfo item)
	{
        // Picks made while the panel is hidden are ignored, as in SelectMaterial, UpdateInfo and
        // UpdateMaker.
        if (gameObject.activeSelf == false)
            return;


        if ( item == null )
		{
			// Clearing the target clears the material too, because a material is only valid
			// against a target.
			_item_taget.SetItem(null);
			_item_material.SetItem(null);
		}
		else
		{
			item._show_equip_effect = true;
			// A new target leaves the current material in its slot without checking it again.
			_item_taget.SetItem(item);
			
			fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		}

		UpdateInfo();
	}

	public void SelectMaterial(fcItemInfo item)
	{
        if (gameObject.activeSelf == false)
            return;


        // A material is only checked against an existing target. An item that fails
        // IsCanArtifactMaterial_Transcendence changes no slot, but UpdateInfo still runs.
        if ( item == null || _item_taget.p_item_info == null)
		{
			_item_material.SetItem(null);
		}
		else
		if (item.IsCanArtifactMaterial_Transcendence(_item_taget.p_item_info) == true)
		{
			// Picking the item already in the slot (same uid) removes it, so a repeated pick works
			// as a toggle.
			if (_item_material.p_item_info == null || _item_material.p_item_info.p_uid != item.p_uid)
			{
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

	private void UpdateInfo()
	{		
		if (gameObject.activeSelf == false)
            return;


        // This only sets the second info text and enables the button. The target branch below sets
        // the button again in the same way.
        if (_item_taget.p_item_info != null && _item_material.p_item_info != null)
		{
			_label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_TRANS_ARTIFACT_INFO_2", true);

			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true);
		}

		if (_item_taget.p_item_info != null)
		{
			// The cost is looked up for the next level: a target at transcendence level 2 with
			// grade g costs GetArtifactTransCost(g, 3). The "[ff0000]" prefix tints the price red
			// when the player's gold is below that cost.
			int cost = fcSingleton<fcDataManager>.Instance._other_data.GetArtifactTransCost((int)_item_taget.p_item_info.p_data.p_item_grade, (_item_taget.p_item_info.p_transcendence_level + 1));
			string cost_str = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);
			if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost)
				_label_price.text = "[ff0000]" + cost_str;
			else
				_label_price.text = cost_str;
			
			// The preview is a new item built from the target's key at level + 1, so the target
			// item itself stays unchanged.
			fcItemInfo iteminfo = new fcItemInfo(_item_taget.p_item_info.p_key);
			iteminfo.SetTranscendence((byte)(_item_taget.p_item_info.p_transcendence_level + 1));
			_item_upgrade.SetItem(iteminfo);
			
			_sprite_unknow_grade.gameObject.SetActive(false);
			_sprite_unknow_slot.gameObject.SetActive(false);
			
			_sprite_unknow_grade.transform.localScale = new Vector3(1.8f, 1.8f, 1);
			
			// The button is enabled only when a material is also placed.
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, _item_material.p_item_info != null);
		}
		else
		{
			// The count label is only hidden here. No other step in this class shows it again.
			_label_count.gameObject.SetActive(false);
			_label_price.text = "0";
			
			_item_upgrade.SetItem(null);

			_sprite_unknow_grade.gameObject.SetActive(false);
			_sprite_unknow_slot.gameObject.SetActive(false);
			
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);
			
			_label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_TRANS_ARTIFACT_INFO", true);
		}
		
		UpdateMaker();
	}

	/// <summary>
	/// Clears all inventory markers, then marks the target green and the material red.
	/// DisableMaker_ArtifactTrans then runs with the target, which may be null. Nothing happens
	/// when there is no inventory view.
	/// </summary>
	public void UpdateMaker()
	{
        if (gameObject.activeSelf == false)
            return;


        if (fcSingleton<fcUIManager>.Instance.p_inven_view != null)
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();
			if (_item_taget.p_item_info != null)
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget.p_item_info, Color.green);
			if (_item_material.p_item_info != null)
				fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_material.p_item_info, Color.red);
			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_ArtifactTrans(_item_taget.p_item_info);
		}
	}

	public void UpdateView()
	{
		UpdateInfo();
	}

	private void Event_Click(string event_name)
	{
		if (event_name == _str_btn_close)
		{
			// Close returns the smithing UI to no sub-view. The tip button shows the artifact
			// rank-up help text.
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None);
		}
		else
		if (event_name == _str_btn_process)
		{
			Process_Trans();
		}
		else
		if (event_name == _str_btn_tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Artifact_RankUp"));
		}
	}

	/// <summary>
	/// Checks in order: the game-contents flag, the target, the material, then gold. The first
	/// failing check shows a message and stops.
	/// </summary>
	private void Process_Trans()
	{
		if ( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode) == true )
		{
			((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		if (_item_taget.p_item_info == null)
		{
			((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		if (_item_material.p_item_info == null)
		{
			((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_ITEM_ERROR_NEED_MATERIAL", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		// Repeats UpdateInfo's cost lookup with the same grade and next level.
		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < 
				fcSingleton<fcDataManager>.Instance._other_data.GetArtifactTransCost(
			        (int)_item_taget.p_item_info.p_data.p_item_grade,
			        (_item_taget.p_item_info.p_transcendence_level + 1)
		            ))
		{		
			// On OK, saves the current UI type and part as the reserved scene, then opens the shop
			// on its gold part.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, 
                delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
			{
				if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					return;

				fcSingleton<fcUIManager>.Instance.SetReservationScene(
					(fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType,
					fcSingleton<fcUIManager>.Instance.m_iCurPart
					);	
				
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);

				fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(
					
					fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold)
					);
			});

			return;
		}
		
		// The result view gets the target's info before the request is sent. The slots are then
		// cleared right away, without waiting for a reply.
		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Trans_Artifact(_item_taget.p_item_info);
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_ArtifactTranscendenceReq(_item_taget.p_item_info.p_uid, _item_material.p_item_info.p_uid);

		_item_taget.SetItem(null);
		_item_material.SetItem(null);
		
		_sprite_unknow_grade.gameObject.SetActive(false);
		_sprite_unknow_slot.gameObject.SetActive(false);
		
		fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
		UpdateInfo();
	}
}
