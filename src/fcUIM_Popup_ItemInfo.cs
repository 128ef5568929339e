/*
 * Drives the item information popup: it shows one item's name, type, stats, option text, price and
 * lock state, and decides which sell, use/equip, smithing, prev/next and detail buttons appear for
 * the current popup mode. Callers set the hero and mode through SetPopupMode or ShowOtherPopup and
 * then call ShowPopup. ShowPopup fills the labels in SetupItemInfo and then runs UpdateButton,
 * UpdateActionButton and UpdateSmithingButton in that order, because the last one rearranges the
 * action buttons the second one made visible. A second instance can be passed as the compare
 * popup; it is shown in sync mode with its interactive buttons hidden. Clicks are handled in
 * Event_Click, which sends item packets, opens confirmation or counting boxes, or switches to a
 * smithing view with the item handed over through the UI manager's p_temp_item.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// Popup component on the popup root. Awake finds every child widget by name, so the prefab's child
/// names must match the strings used there.
/// </summary>
public class fcUIM_Popup_ItemInfo : MonoBehaviour
{
	/// <summary>
	/// Context the popup was opened in. Inven, Equip, Equip_Artifact and Equip_Avatar get the
	/// use/equip action and the smithing menus. The Smithing_* modes make the action button put the
	/// item into the smithing UI or take it out. TradeMarket_Sell_Popup registers the item for
	/// sale.
	/// </summary>
	public enum eItemPopupMode
	{
		Inven,
		Equip,
		Equip_Artifact,
		Equip_Avatar,
		Smithing_Reinforce,
		Smithing_Dismantle,
		Smithing_Combination,
		Smithing_Alchemy,
		Smithing_ExchangeOption,
		Smithing_Artifact_Reinforce,
		Smithing_Artifact_RankUp,
		Smithing_Artifact_Combination,
		Smithing_Artifact_Trans,
		Smithing_Artifact_Dismantle,
		Smithing_Avatar_RankUp,
		Smithing_Avatar_Reinforce,
		Smithing_Avatar_Transfer_Option,
		Smithing_Avatar_Transfer_Shape,
		TradeMarket_Sell_Popup,
	};

	/// <summary>
	/// Set only by SetPopupMode and ShowOtherPopup; ShowPopup does not change it, so the mode from
	/// the last of those calls stays in force for every later item shown.
	/// </summary>
	eItemPopupMode	_popup_mode;
	/// <summary>
	/// Item currently displayed, or null when the popup is closed. The button and click handlers
	/// read it without a null check, so they may run only after ShowPopup received a non-null item.
	/// </summary>
	fcItemInfo		_item = null;

	/// <summary>
	/// True only after ShowSyncPopup. ShowPopup resets it to false, which is why ShowSyncPopup sets
	/// it after its own ShowPopup call. ReflashIteminfo reads it to avoid re-showing buttons on a
	/// read-only popup.
	/// </summary>
	bool			_is_sync_popup = false;
	/// <summary>
	/// Marks a popup opened through ShowMaterialPopup. The action click then jumps to the alchemy
	/// view instead of running the item's own use/equip path.
	/// </summary>
	bool			_is_material_popup = false;
	public bool p_is_sync_popup { get { return _is_sync_popup; } }
	public bool p_is_material_popup { get { return _is_material_popup; } }

	/// <summary>
	/// Combine group chosen by ShowMaterialPopup and preselected in the alchemy view on action
	/// click. ShowPopup does not clear it, so it can keep a group from an earlier material popup.
	/// </summary>
	fcDataInfoCombineGroup	_material_combine_group_info = null;
	/// <summary>
	/// Both properties report 0 while no item is shown, e.g. after SetPopupMode or ClosePopup.
	/// </summary>
	public ulong p_item_uid { get { if (_item != null) return _item.p_uid; return 0; } }
	public int p_item_key { get { if (_item != null) return _item.p_key; return 0; } }

	/// <summary>
	/// Other popup instance that displays the compare item. It is closed before a new compare popup
	/// is taken and whenever this popup closes.
	/// </summary>
	fcUIM_Popup_ItemInfo _popup_compare;
	/// <summary>
	/// Item whose stats are subtracted from the shown item's stats to build the green/red delta
	/// text. Kept so ReflashIteminfo can redraw the same comparison.
	/// </summary>
	fcItemInfo		_item_compare = null;
	/// <summary>
	/// 3D preview inside the detail view, fed with the item's data only while the detail view is
	/// open.
	/// </summary>
	fcUIR_RenderView _render_view = null;
	/// <summary>
	/// Hero used for inventory-space checks in the use and unequip paths. It must be set through
	/// SetPopupMode or ShowOtherPopup before those clicks.
	/// </summary>
	fcCharacter		_player_hero = null;

	/// <summary>
	/// Reused buffer for the option/description text. SetupItemInfo resets it on each call and
	/// writes it to the option label at the end.
	/// </summary>
	protected StringBuilder _sb_string = new StringBuilder();

	//-------------------------------------------------------------------------------------
	GameObject _btn_close;
	GameObject _btn_sell;
	GameObject _btn_sell_single;
	GameObject _btn_sell_multi;
	GameObject _btn_sell_divide;

	/// <summary>
	/// Detail view holding the artifact name, description and render view. It is only reachable
	/// through the detail button, which UpdateButton shows only for artifacts.
	/// </summary>
	GameObject _go_detail_view;

	GameObject _btn_show_detail_view;
	GameObject _btn_close_detail_view;

	UILabel _labal_artifact_name;
	UILabel _labal_artifact_info;
	UIScrollView _scroll_detailinfo;

	GameObject _btn_action;
	GameObject _btn_action_long;

	GameObject _btn_lock;

	UISprite _sprite_lock;
	/// <summary>
	/// Fold-out menus on the sell, smithing, artifact and avatar header buttons. CloseTween
	/// collapses them on enable and when another menu is opened.
	/// </summary>
	UIPlayTween _play_tween_sell;
	UIPlayTween _play_tween_smithing;
	UIPlayTween _play_tween_smithing_artifact;
	UIPlayTween _play_tween_smithing_avatar;

	GameObject _btn_smithing;
	GameObject _btn_smithing_dismantle;
	GameObject _btn_smithing_reinforce;
	GameObject _btn_smithing_combination;
	GameObject _btn_smithing_exchange_option;

	GameObject _btn_artifact;
	GameObject _btn_smithing_reinforce_artifact;
	GameObject _btn_smithing_combination_artifact;
	GameObject _btn_smithing_rankup_artifact;
	GameObject _btn_smithing_trans_artifact;
	GameObject _btn_smithing_dismantle_artifact;

	GameObject _btn_avatar;
	GameObject _btn_smithing_reinforce_avatar;
	GameObject _btn_smithing_rankup_avatar;
	GameObject _btn_smithing_transfer_option_avatar;
	GameObject _btn_smithing_transfer_shape_avatar;

	GameObject _btn_next;
	GameObject _btn_prev;

	UILabel _label_action = null;
	UILabel _label_action_long = null;
	UILabel _label_alchemy = null;
	UILabel _label_name = null;
	UILabel _label_type = null;
	UILabel _label_value = null;
	UILabel _label_reinforce_value = null;
	UILabel _label_value_type = null;
	UISprite _sprite_ability_type = null;
	UITable _table_equip_value = null;
	UILabel _label_equip_value = null;
	UISprite _sprite_battle_power = null;

	GameObject _go_item_slot = null;
	fcUIM_ItemSlot _item_slot = null;
	UIScrollView _scroll_optioninfo = null;
	UILabel _label_optioninfo = null;
	UILabel _label_price = null;
	UILabel _label_request_level = null;

	UISlider _slider_artifact_exp = null;
	UILabel _label_equip = null;
	UILabel _label_equip_deck = null;

	/// <summary>
	/// Mission chosen by a mission-entry use item. Stored here so the skill-select callback
	/// _EnterMission can read it after the selection box closes.
	/// </summary>
	fcDataInfoMission _find_enter_mission = null;

	//-------------------------------------------------------------------------------------
	void Awake()
	{
		// Widgets are found by child name under the popup root; the ref helpers fill the given
		// field.
		fcGameObject.FindComponent(gameObject, "Label_Name", ref _label_name);
		fcGameObject.FindComponent(gameObject, "Label_Type", ref _label_type);
		fcGameObject.FindComponent(gameObject, "Label_Value", ref _label_value);
		fcGameObject.FindComponent(gameObject, "Label_ReinfoceValue", ref _label_reinforce_value);
		fcGameObject.FindComponent(gameObject, "Label_ValueType", ref _label_value_type);

		_go_item_slot = fcGameObject.FindChild(gameObject, "Icon");
		// Item icon slot, created by the UI manager as a child of the Icon object.
		_item_slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(_go_item_slot.transform, "UIM_ItemSlot");
		fcGameObject.FindComponent(gameObject, "ScrollView_OptionInfo", ref _scroll_optioninfo);
		fcGameObject.FindComponent(gameObject, "Label_OptionInfo", ref _label_optioninfo);
		_btn_lock = fcUIEventButton.EventClick(gameObject, "Label_OptionInfo");
		fcGameObject.FindComponent(gameObject, "Label_Price", ref _label_price);
		fcGameObject.FindComponent(gameObject, "Label_ReqLV", ref _label_request_level);
		fcGameObject.FindComponent(gameObject, "Label_Equip", ref _label_equip);
		fcGameObject.FindComponent(gameObject, "Label_EquipDeck", ref _label_equip_deck);

		fcGameObject.FindComponent(gameObject, "ProgressBar_Exp", ref _slider_artifact_exp);
		_slider_artifact_exp._use_label_f1 = true;

		_btn_lock = fcUIEventButton.EventClick(gameObject, "Btn_Lock");
		// SetupItemInfo switches this sprite between Lock and UnLock from the item's p_is_lock
		// flag.
		_sprite_lock = _btn_lock.GetComponent<UISprite>();

		_btn_close = fcUIEventButton.EventClick(gameObject, "Btn_Close");

		_go_detail_view = fcGameObject.FindChild(gameObject, "DetailView");
		_btn_show_detail_view = fcUIEventButton.EventClick(gameObject, "Btn_Show_DetailView");
		_btn_close_detail_view = fcUIEventButton.EventClick(gameObject, "Btn_Close_DetailView");

		fcGameObject.FindComponent(gameObject, "Label_DetailName", ref _labal_artifact_name);
		fcGameObject.FindComponent(gameObject, "ScrollView_DetailInfo", ref _scroll_detailinfo);
		fcGameObject.FindComponent(gameObject, "Label_DetailInfo", ref _labal_artifact_info);

		// The detail view starts hidden and its open button starts hidden; UpdateButton and
		// ShowDetailView later decide their state per item.
		_render_view = _go_detail_view.GetComponentInChildren<fcUIR_RenderView>();
		_go_detail_view.SetActive(false);
		_btn_show_detail_view.SetActive(false);

		_btn_sell = fcUIEventButton.EventClick(gameObject, "Btn_Sell");
		_btn_sell_single = fcUIEventButton.EventClick(gameObject, "Btn_Sell_Single");
		_btn_sell_multi = fcUIEventButton.EventClick(gameObject, "Btn_Sell_Multi");
		_btn_sell_divide = fcUIEventButton.EventClick(gameObject, "Btn_Sell_Divide");
		_btn_action = fcUIEventButton.EventClick(gameObject, "Btn_Action");
		_btn_action_long = fcUIEventButton.EventClick(gameObject, "Btn_Action_Long");
		fcGameObject.FindComponent(_btn_action, "Label", ref _label_action);
		fcGameObject.FindComponent(_btn_action_long, "Label", ref _label_action_long);
		fcGameObject.FindComponent(gameObject, "Label_Alchemy", ref _label_alchemy);

		// The UIPlayTween components sit on the header buttons themselves, so the same child names
		// are used here and for the click registrations below.
		fcGameObject.FindComponent(gameObject, "Btn_Smithing", ref _play_tween_smithing);
		fcGameObject.FindComponent(gameObject, "Btn_Sell", ref _play_tween_sell);
		fcGameObject.FindComponent(gameObject, "Btn_Artifact", ref _play_tween_smithing_artifact);
		fcGameObject.FindComponent(gameObject, "Btn_Avatar", ref _play_tween_smithing_avatar);

		_btn_smithing = fcUIEventButton.EventClick(gameObject, "Btn_Smithing");
		_btn_smithing_reinforce = fcUIEventButton.EventClick(gameObject, "Btn_Reinforce");
		_btn_smithing_dismantle = fcUIEventButton.EventClick(gameObject, "Btn_Dismantle");
		_btn_smithing_combination = fcUIEventButton.EventClick(gameObject, "Btn_Combination");
		_btn_smithing_exchange_option = fcUIEventButton.EventClick(gameObject, "Btn_Reoption");

		_btn_artifact = fcUIEventButton.EventClick(gameObject, "Btn_Artifact");
		_btn_smithing_reinforce_artifact = fcUIEventButton.EventClick(gameObject, "Btn_Reinforce_Artifact");
		_btn_smithing_combination_artifact = fcUIEventButton.EventClick(gameObject, "Btn_Combination_Artifact");
		_btn_smithing_rankup_artifact = fcUIEventButton.EventClick(gameObject, "Btn_Rankup_Artifact");
		_btn_smithing_dismantle_artifact = fcUIEventButton.EventClick(gameObject, "Btn_Dismantle_Artifact");

		_btn_avatar = fcUIEventButton.EventClick(gameObject, "Btn_Avatar");
		_btn_smithing_reinforce_avatar = fcUIEventButton.EventClick(gameObject, "Btn_Reinforce_Avatar");
		_btn_smithing_rankup_avatar = fcUIEventButton.EventClick(gameObject, "Btn_Rankup_Avatar");
		_btn_smithing_transfer_option_avatar = fcUIEventButton.EventClick(gameObject, "Btn_Transfer_Option_Avatar");
		_btn_smithing_transfer_shape_avatar = fcUIEventButton.EventClick(gameObject, "Btn_Transfer_Shape_Avatar");
		_btn_smithing_trans_artifact = fcUIEventButton.EventClick(gameObject, "Btn_Trans_Artifact");

		UISprite background = null;
		// Backdrop behind the artifact menu. The feature checks below shorten it as they hide
		// buttons.
		fcGameObject.FindComponent(gameObject, "Background_Artifact", ref background);

		// 유물 승급
		if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.ArtifactUpgrade))
		{
			// With artifact upgrade turned off, the rank-up entry is hidden and the two entries
			// listed after it are lowered by 89 local units. The backdrop loses the same 89 so the
			// menu stays compact.
			_btn_smithing_rankup_artifact.SetActive(false);
			_btn_smithing_trans_artifact.transform.localPosition = new Vector3(
				_btn_smithing_trans_artifact.transform.localPosition.x,
				_btn_smithing_trans_artifact.transform.localPosition.y - 89,
				_btn_smithing_trans_artifact.transform.localPosition.z);
			_btn_smithing_dismantle_artifact.transform.localPosition = new Vector3(
				_btn_smithing_dismantle_artifact.transform.localPosition.x,
				_btn_smithing_dismantle_artifact.transform.localPosition.y - 89,
				_btn_smithing_dismantle_artifact.transform.localPosition.z);
			background.height -= 89;
		}

		// 유물 초월
		if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.ArtifactTranscendence))
		{
			// With transcendence turned off, both the transcend and dismantle entries are hidden
			// and the backdrop loses 178, two rows of 89. When both features are off, the backdrop
			// shrinks by 89 + 178 = 267 in total.
			_btn_smithing_trans_artifact.SetActive(false);
			_btn_smithing_dismantle_artifact.SetActive(false);
			background.height -= 178;
		}

		_btn_next = fcUIEventButton.EventClick(gameObject, "Btn_Next");
		_btn_prev = fcUIEventButton.EventClick(gameObject, "Btn_Prev");
		fcGameObject.FindComponent(gameObject, "Sprite_AbilityType", ref _sprite_ability_type);

		fcGameObject.FindComponent(gameObject, "Table_EquipValue", ref _table_equip_value);
		fcGameObject.FindComponent(gameObject, "Label_EquipValue", ref _label_equip_value);
		fcGameObject.FindComponent(gameObject, "Sprite_BattlePower", ref _sprite_battle_power);

		// Runs last because it reads the names of the buttons looked up above.
		ResetUILabel();
	}

	void OnEnable()
	{
		// Every time the popup becomes active, all four menus are collapsed, so no menu stays open
		// from the previous item.
		CloseTween(_play_tween_smithing_artifact);
		CloseTween(_play_tween_smithing);
		CloseTween(_play_tween_sell);
		CloseTween(_play_tween_smithing_avatar);
	}

	/// <summary>
	/// Hides the tween target and rewinds each UITweener on it to its start, so the next play opens
	/// the menu from the collapsed state. The tween player's tweenTarget must be set.
	/// </summary>
	void CloseTween(UIPlayTween tween_player)
	{
		tween_player.tweenTarget.SetActive(false);
		UITweener[] tweens = tween_player.tweenTarget.GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
		{
			tween.ResetToBeginning();
		}
	}

	public void ResetUILabel()
	{
		// Each button label comes from a game-text key, and the button is located by its
		// GameObject name. The three menu headers share the GT_ITEM_BASEVIEW_SMITHING text.
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_sell.name, "GT_ITEM_SELL");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_sell_divide.name, "GT_ITEM_SELL");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_sell_single.name, "GT_ITEM_SINGLE_SELL");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_sell_multi.name, "GT_ITEM_MULTI_SELL");

		// Only this label is null-checked; the other buttons must exist because their names are
		// read directly.
		if (_label_equip != null)
		{
			_label_equip.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_MAKER_EQUIP");
		}

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing.name, "GT_ITEM_BASEVIEW_SMITHING");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_dismantle.name, "GT_ITEM_SMITHING_DISMANTLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_reinforce.name, "GT_ITEM_SMITHING_REINFORCE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_combination.name, "GT_ITEM_COMBINATION_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_exchange_option.name, "GT_ITEM_EXCHANGE_OPTION_TITLE");

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_artifact.name, "GT_ITEM_BASEVIEW_SMITHING");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_reinforce_artifact.name, "GT_ITEM_REINFORCE_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_combination_artifact.name, "GT_ITEM_COMBINATION_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_rankup_artifact.name, "GT_ITEM_RANKUP_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_trans_artifact.name, "GT_ITEM_TRANS_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_dismantle_artifact.name, "GT_Artifact_Smithing_Dismantle");

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_avatar.name, "GT_ITEM_BASEVIEW_SMITHING");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_reinforce_avatar.name, "GT_Avatar_Reinforce");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_rankup_avatar.name, "GT_Avatar_Combination_Rankup");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_transfer_option_avatar.name, "GT_Avatar_Option_Transfer");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smithing_transfer_shape_avatar.name, "GT_Avatar_Shape_Transfer");
	}

	/// <summary>
	/// Stores the hero and mode for the next ShowPopup and clears the current item, so p_item_uid
	/// and p_item_key read 0 until an item is shown. It does not hide the popup.
	/// </summary>
	public void SetPopupMode(fcCharacter hero, eItemPopupMode mode)
	{
		_player_hero = hero;
		_popup_mode = mode;
		_item = null;
	}

	/// <summary>
	/// Shows an item read-only. Passing is_sync_popup true keeps the UI manager's popup references
	/// unchanged. Every action, sell, lock, smithing and navigation button is then hidden, and the
	/// close button shows only when show_close is true.
	/// </summary>
	public void ShowSyncPopup(fcItemInfo item, fcItemInfo compare_item = null, bool show_close = false)
	{
		ShowPopup(item, compare_item, null, true);
		_is_sync_popup = true;
		_btn_close.SetActive(show_close);
		_btn_lock.SetActive(false);
		_btn_sell.SetActive(false);
		_btn_sell_divide.SetActive(false);
		_btn_action.SetActive(false);
		_btn_action_long.SetActive(false);
		_btn_smithing.SetActive(false);
		_btn_artifact.SetActive(false);
		_btn_avatar.SetActive(false);
		_btn_prev.SetActive(false);
		_btn_next.SetActive(false);
	}

	public void ShowMaterialPopup(fcItemInfo item, fcItemInfo compare_item = null, bool show_close = false)
	{
		// item must be non-null, because its key is looked up right after the sync popup is shown.
		ShowSyncPopup(item, compare_item, show_close);
		_is_material_popup = true;

		// 합성 정보
		List<fcDataInfoCombineGroup> combine_group_list = fcSingleton<fcDataManager>.Instance.GetCombineAlchemyListByResultItemKey(item.p_key);
		// Only the first combine group whose GetMaxCount is above zero is used, and the loop stops
		// there. If no group qualifies, the popup stays fully read-only with no action button.
		for (int i = 0; i < combine_group_list.Count; i++)
		{
			if (fcUIM_HeroInfo_View_Smithing_Alchemy.GetMaxCount(combine_group_list[i]) > 0)
			{
				_material_combine_group_info = combine_group_list[i];
				_btn_action_long.SetActive(true);
				// The long action button is turned back on here after ShowSyncPopup hid it. Its
				// click is routed to the alchemy view by the _is_material_popup branch in
				// Event_Click.
				fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_action_long, true);
				_label_action_long.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_ALCHEMY_PROCESS");
				_label_alchemy.gameObject.SetActive(true);
				_label_alchemy.text = fcSingleton<fcGameText>.Instance.GetText("GT_Item_Smithing_Alchemy_Enable");
				break;
			}
		}
	}


	/// <summary>
	/// Shows an item with the given hero and mode, for example another player's gear. Like a sync
	/// popup it leaves the UI manager's references alone and hides the action, sell, lock and
	/// smithing buttons. The prev/next buttons set by UpdatePrevNextBtn stay, so browsing through
	/// the other player's slots still works.
	/// </summary>
	public void ShowOtherPopup(fcCharacter hero, fcItemInfo item, eItemPopupMode mode)
	{
		_popup_mode = mode;
		_player_hero = hero;

		ShowPopup(item, null, null, true);
		_btn_lock.SetActive(false);
		_btn_sell.SetActive(false);
		_btn_sell_divide.SetActive(false);
		_btn_action.SetActive(false);
		_btn_action_long.SetActive(false);
		_btn_smithing.SetActive(false);
		_btn_artifact.SetActive(false);
		_btn_avatar.SetActive(false);
	}

	//-------------------------------------------------------------------------------------
	public void ShowPopup(fcItemInfo item, fcItemInfo compare_item = null, fcUIM_Popup_ItemInfo compare_popup = null, bool is_sync_popup = false)
	{
		// Both flags are cleared for every show. Callers that need them set true, ShowSyncPopup
		// and ShowMaterialPopup, set them after this method returns.
		_item				= item;
		_is_sync_popup		= false;
		_is_material_popup	= false;
		_label_alchemy.gameObject.SetActive(false);

		// Only a primary popup registers itself and its compare popup with the UI manager. Sync
		// and other-player popups leave the registration pointing at the primary.
		if (!is_sync_popup)
		{
			fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view = this;
			fcSingleton<fcUIManager>.Instance.p_sync_popup_iteminfo_view = compare_popup;
		}

		// A null item hides the popup. This happens after the UI manager registration, so the
		// registration still points at this instance.
		if (_item == null)
		{
			gameObject.SetActive(false);
			return;
		}

		_btn_close.SetActive(true);

		// Closing the detail view also recomputes prev/next; the next line computes them again
		// with the same result.
		ShowDetailView(false);
		UpdatePrevNextBtn();

		// 비교창이 열려 있으면 먼저 닫는다.
		if (_popup_compare != null)
			_popup_compare.ClosePopup();

		// The old compare popup was closed just before this, so the one about to be assigned never
		// shows stale data.
		_popup_compare = compare_popup;
		_item_compare = compare_item;

		gameObject.SetActive(true);
		// The compare item is passed so the ability and option text can show deltas against it.
		SetupItemInfo(_item_compare);

		// Order matters: UpdateActionButton decides visibility and text for both action buttons,
		// and UpdateSmithingButton then chooses whether the short or the long one stays on.
		UpdateButton();
		UpdateActionButton();
		UpdateSmithingButton();

		// The compare popup is opened only when both the popup and the compare item were given. It
		// shows the compare item with no comparison of its own.
		if (_popup_compare != null && _item_compare != null)
		{
			compare_popup.ShowSyncPopup(_item_compare, null);
		}
	}

	/// <summary>
	/// Both buttons start hidden. Only the first branch whose view exists and matches the mode sets
	/// them, and the player's own views are checked before the other-player views. Inventory uses
	/// an index: with 5 visible items, index 0 hides prev and index 4 hides next (4 &lt; 5 - 1 is
	/// false). An index of -1 leaves both hidden.
	/// </summary>
	void UpdatePrevNextBtn(bool show = true)
    {
		_btn_prev.SetActive(false);
		_btn_next.SetActive(false);

		if (!show) return;

		if (fcSingleton<fcUIManager>.Instance.p_inven_view != null && _popup_mode == eItemPopupMode.Inven)
		{
			int idx = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemSlotIndex(_item);
			if (idx != -1)
			{
				// These show/hide rules match the Event_Click prev/next handlers, which call the
				// slot at index minus or plus one without their own bounds check.
				_btn_prev.SetActive(idx > 0);
				_btn_next.SetActive(idx < (fcSingleton<fcUIManager>.Instance.p_inven_view.GetViewItemCount() - 1));
			}
		}
		else if(fcSingleton<fcUIManager>.Instance.p_equip_view != null && _popup_mode == eItemPopupMode.Equip)
        {
			_btn_prev.SetActive(fcSingleton<fcUIManager>.Instance.p_equip_view.GetPrevItemSlot(_item) != null);
			_btn_next.SetActive(fcSingleton<fcUIManager>.Instance.p_equip_view.GetNextItemSlot(_item) != null);
		}
		else if (fcSingleton<fcUIManager>.Instance.p_artifact_view != null && _popup_mode == eItemPopupMode.Equip_Artifact)
		{
			_btn_prev.SetActive(fcSingleton<fcUIManager>.Instance.p_artifact_view.GetPrevItemSlot(_item) != null);
			_btn_next.SetActive(fcSingleton<fcUIManager>.Instance.p_artifact_view.GetNextItemSlot(_item) != null);
		}
		else if (fcSingleton<fcUIManager>.Instance.p_avatar_view != null && _popup_mode == eItemPopupMode.Equip_Avatar)
		{
			_btn_prev.SetActive(fcSingleton<fcUIManager>.Instance.p_avatar_view.GetPrevItemSlot(_item) != null);
			_btn_next.SetActive(fcSingleton<fcUIManager>.Instance.p_avatar_view.GetNextItemSlot(_item) != null);
		}
		else if (fcSingleton<fcUIManager>.Instance.p_other_player_equip_view != null && _popup_mode == eItemPopupMode.Equip)
		{
			_btn_prev.SetActive(fcSingleton<fcUIManager>.Instance.p_other_player_equip_view.GetPrevItemSlot(_item) != null);
			_btn_next.SetActive(fcSingleton<fcUIManager>.Instance.p_other_player_equip_view.GetNextItemSlot(_item) != null);
		}
		else if (fcSingleton<fcUIManager>.Instance.p_other_player_artifact_view != null && _popup_mode == eItemPopupMode.Equip_Artifact)
		{
			_btn_prev.SetActive(fcSingleton<fcUIManager>.Instance.p_other_player_artifact_view.GetPrevItemSlot(_item) != null);
			_btn_next.SetActive(fcSingleton<fcUIManager>.Instance.p_other_player_artifact_view.GetNextItemSlot(_item) != null);
		}
		else if (fcSingleton<fcUIManager>.Instance.p_other_player_avatar_view != null && _popup_mode == eItemPopupMode.Equip_Avatar)
		{
			_btn_prev.SetActive(fcSingleton<fcUIManager>.Instance.p_other_player_avatar_view.GetPrevItemSlot(_item) != null);
			_btn_next.SetActive(fcSingleton<fcUIManager>.Instance.p_other_player_avatar_view.GetNextItemSlot(_item) != null);
		}
	}

	void ShowDetailView(bool show)
	{
		// Opening the detail view loads the item's data into the render view. Closing it, or
		// having no item, clears the render object. Prev/next stay hidden while the detail view is
		// open.
		_go_detail_view.SetActive(show);

		if (show && _item != null)
		{
			_render_view.SetRenderObject(_item.p_data);
		}
		else
		{
			_render_view.SetRenderObject(null);
		}

		UpdatePrevNextBtn(!show);
	}

	//-------------------------------------------------------------------------------------
	void UpdateSmithingButton()
	{
		// The three menu headers start hidden. The Set*Button helpers can only show them, so this
		// reset must come first.
		_btn_smithing.SetActive(false);
		_btn_artifact.SetActive(false);
		_btn_avatar.SetActive(false);
		
		// By default any visible action is moved to the long button, which is used when no menu
		// header sits beside it. The branches below switch back to the short button when they show
		// a menu.
		if(_btn_action.activeSelf || _btn_action_long.activeSelf)
		{
			_btn_action.SetActive(false);
			_btn_action_long.SetActive(true);
		}

		// Smithing and trade-market popups get no menus and keep the long action button.
		if (!(_popup_mode == eItemPopupMode.Equip
			|| _popup_mode == eItemPopupMode.Inven
			|| _popup_mode == eItemPopupMode.Equip_Artifact
			|| _popup_mode == eItemPopupMode.Equip_Avatar))
		{
			return;
		}

		if (_item.IsArtifactItem())
        {
			// Artifacts always get all five artifact entries enabled and the artifact header
			// shown, so the short action button is used.
			SetArtifactButton(true, _btn_smithing_reinforce_artifact);
			SetArtifactButton(true, _btn_smithing_combination_artifact);
			SetArtifactButton(true, _btn_smithing_rankup_artifact);
			SetArtifactButton(true, _btn_smithing_trans_artifact);
			SetArtifactButton(true, _btn_smithing_dismantle_artifact);

			if (_btn_action.activeSelf || _btn_action_long.activeSelf)
			{
				_btn_action.SetActive(true);
				_btn_action_long.SetActive(false);
			}
		}
		else if(_item.IsAvatarItem())
        {
			// Avatar menus exist only while the Avatar content is on. The short action button then
			// stays only when the item's character type matches the player's hero.
			if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Avatar))
			{
				SetAvatarButton(true, _btn_smithing_reinforce_avatar);
				SetAvatarButton(true, _btn_smithing_rankup_avatar);
				SetAvatarButton(true, _btn_smithing_transfer_option_avatar);
				SetAvatarButton(true, _btn_smithing_transfer_shape_avatar);

				if (_btn_action.activeSelf || _btn_action_long.activeSelf)
				{
					_btn_action.SetActive(_item.p_data.p_character_type == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type);
					_btn_action_long.SetActive(false);
				}
			}
			else
			{
				// With avatar content off, the avatar action is hidden entirely, not moved to the
				// long button.
				if (_btn_action.activeSelf || _btn_action_long.activeSelf)
				{
					_btn_action.SetActive(false);
					_btn_action_long.SetActive(false);
				}
			}
		}
		else
		{
			// Every call passes the same IsEquipItem result. Equipment enables all four entries
			// and shows the smithing header; other items only grey them out, so the header stays
			// hidden and the long button remains.
			SetSmithingButton(_item.IsEquipItem(), _btn_smithing_reinforce);
			SetSmithingButton(_item.IsEquipItem(), _btn_smithing_dismantle);
			SetSmithingButton(_item.IsEquipItem(), _btn_smithing_combination);
			SetSmithingButton(_item.IsEquipItem(), _btn_smithing_exchange_option);

			if (_btn_smithing.activeSelf)
			{
				if (_btn_action.activeSelf || _btn_action_long.activeSelf)
				{
					_btn_action.SetActive(true);
					_btn_action_long.SetActive(false);
				}
			}			
		}

	}
	//-------------------------------------------------------------------------------------

	void UpdateButton()
	{
		// Divide-sell items use a separate sell button that opens a quantity box, so exactly one
		// of the two sell buttons is visible.
		if (_item.IsDivideSellItem())
		{
			_btn_sell.SetActive(false);
			_btn_sell_divide.SetActive(true);
		}
		else
		{
			_btn_sell.SetActive(true);
			_btn_sell_divide.SetActive(false);
		}

		// An unsellable item greys out both sell buttons.
		if (_item.IsCanSell() == false)
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_sell, false);
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_sell_divide, false);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_sell, true);
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_sell_divide, true);

			// Bulk sell is enabled only for non-important items that are sell items, equipment or
			// artifacts, which are the categories Event_Click's bulk-sell path gathers.
			if (_item.IsImportantItem() == false && (_item.IsSellItem() || _item.IsEquipItem() || _item.IsArtifactItem()))
			{
				fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_sell_multi, true);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_sell_multi, false);
			}
		}

		// The lock button shows for artifacts and avatars, and for equipment unless it currently
		// sits in the smithing UI. With no smithing UI open, equipment always gets it.
		if (_item.IsArtifactItem() || _item.IsAvatarItem() || (_item.IsEquipItem() && (fcSingleton<fcUIManager>.Instance.p_smithing_ui == null || fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == false)))
		{
			_btn_lock.SetActive(true);
		}
		else
		{
			_btn_lock.SetActive(false);
		}

		if(_item.IsArtifactItem())
        {
			// Only artifacts have the detail view with the 3D preview and full description.
			_btn_show_detail_view.SetActive(true);
		}
		else
        {
			_btn_show_detail_view.SetActive(false);
		}
	}

	/// <summary>
	/// Enables or greys out one smithing entry. An active entry also reveals the smithing header,
	/// while an inactive one never hides it.
	/// </summary>
	void SetSmithingButton(bool active, GameObject go)
	{
		if (active)
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(go, true);
			_btn_smithing.SetActive(true);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(go, false);
		}
	}

	/// <summary>
	/// Same as SetSmithingButton, but for the artifact menu and its header.
	/// </summary>
	void SetArtifactButton(bool active, GameObject go)
	{
		if (active)
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(go, true);
			_btn_artifact.SetActive(true);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(go, false);
		}
	}

	/// <summary>
	/// Same as SetSmithingButton, but for the avatar menu and its header.
	/// </summary>
	void SetAvatarButton(bool active, GameObject go)
	{
		if (active)
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(go, true);
			_btn_avatar.SetActive(true);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(go, false);
		}
	}

	/// <summary>
	/// Works out the action label, whether it is visible, and whether it is enabled. In the four
	/// browsing modes, the first matching category wins, in this order: use item, combination
	/// material, alchemy item, equipment, artifact, avatar. An item matching none leaves the button
	/// hidden with empty text.
	/// </summary>
	void UpdateActionButton()
	{
		bool bActive = false;
		bool bVisible = false;
		string text = string.Empty;

		if (_popup_mode == eItemPopupMode.Inven || _popup_mode == eItemPopupMode.Equip || _popup_mode == eItemPopupMode.Equip_Artifact || _popup_mode == eItemPopupMode.Equip_Avatar)
		{
			if (_item.IsUseItem())
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_USE");
				bVisible = true;

				// Use items always show the button, but it is enabled only when IsCanUseItem
				// allows it.
				if (_item.IsCanUseItem())
				{
					bActive = true;
				}
			}
			else if (_item.IsCombinationMaterial())
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_PROCESS");
				bVisible = true;
				bActive = true;
			}
			else if (_item.IsAlchemyItem())
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_ALCHEMY_PROCESS");
				bVisible = true;
				bActive = true;
			}
			else if (_item.IsEquipItem())
			{
				bVisible = true;
				// Equipped gear offers Unequip, always enabled. Unequipped gear offers Equip,
				// enabled only when IsCanEquip passes. Artifacts and avatars below enable Equip
				// without that check.
				if (_item.p_list_type == fcItemManager.eListType.equip)
				{
					text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
					bActive = true;
				}
				else
				{
					text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP");

					if (_item.IsCanEquip())
					{
						bActive = true;
					}
				}
			}
			else if (_item.IsArtifactItem())
			{
				bVisible = true;
				if (_item.p_list_type == fcItemManager.eListType.equip)
				{
					text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
					bActive = true;
				}
				else
				{
					text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP");
					bActive = true;
				}
			}
			else if (_item.IsAvatarItem())
			{
				bVisible = true;
				if (_item.p_list_type == fcItemManager.eListType.equip)
				{
					text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
					bActive = true;
				}
				else
				{
					text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP");
					bActive = true;
				}
			}
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Dismantle)
		{
			// Every smithing mode dereferences p_smithing_ui, so these modes require the smithing
			// UI to exist. The label reads Unequip when the item is already placed there, since
			// the click then removes it.
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_DISMANTLE");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Reinforce)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_ExchangeOption)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EXCHANGE_OPTION_TITLE");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Combination)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_PROCESS");
			}

			bVisible = true;
			// Combination is the only basic smithing mode whose button is enabled by an item
			// check; dismantle, reinforce and option exchange are always enabled.
			if (_item.IsCanCombinationItem())
			{
				bActive = true;
			}
			else
			{
				bActive = false;
			}
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Artifact_Reinforce)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_ARTIFACT_PROCESS");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Artifact_RankUp)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_PROCESS");
			}

			bVisible = true;
			// Among artifact operations, rank-up, combination and transcendence gate the button on
			// item checks. Reinforce and dismantle are always enabled.
			if (_item.IsCanArtifactRankUp())
			{
				bActive = true;
			}
			else
			{
				bActive = false;
			}
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Artifact_Combination)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_ARTIFACT_PROCESS");
			}

			bVisible = true;
			if (_item.IsCanArtifactCombination(true))
			{
				bActive = true;
			}
			else
			{
				bActive = false;
			}
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Artifact_Trans)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_TRANS_ARTIFACT_PROCESS");
			}

			bVisible = true;
			if (_item.IsCanArtifactTrans(true))
        {
				bActive = true;
			}
			else
			{
				bActive = false;
			}
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Artifact_Dismantle)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_Artifact_Smithing_Dismantle");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Avatar_Reinforce)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Reinforce");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Avatar_RankUp)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Combination_Rankup");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Avatar_Transfer_Option)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Option_Transfer");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.Smithing_Avatar_Transfer_Shape)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == true)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_UNEQUIP");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Shape_Transfer");
			}

			bVisible = true;
			bActive = true;
		}
		else if (_popup_mode == eItemPopupMode.TradeMarket_Sell_Popup)
		{
			// Trade market mode labels the button for registration and always enables it.
			// Event_Click still refuses locked items.
			text = fcSingleton<fcGameText>.Instance.GetText("GT_Registration");
			bVisible = true;
			bActive = true;
		}

		// An item with uid 0 can never be acted on, so the button may show but is always disabled.
		if(_item.p_uid == 0)
        {
			bActive = false;
		}

		// Both action buttons get the same state and text; UpdateSmithingButton afterwards decides
		// which one stays active.
		_btn_action.SetActive(bVisible);
		_btn_action_long.SetActive(bVisible);
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_action, bActive);
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_action_long, bActive);
		_label_action.text = text;
		_label_action_long.text = text;
	}

	/// <summary>
	/// Builds the stat-delta suffix with NGUI color tags. For example, 15 gives " [00FF00]" + up
	/// triangle + "15[FFFFFF]" in green, -7 gives a red down triangle and 7, and 0 gives an empty
	/// string.
	/// </summary>
	string GetCompareString(int comp)
	{
		if (comp > 0)
		{
			return (string.Format(" [00FF00]{0}{1}[FFFFFF]", fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.UpTriangle), Mathf.Abs(comp)));
		}
		else if (comp < 0)
		{
			return (string.Format(" [FF0000]{0}{1}[FFFFFF]", fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.DownTriangle), Mathf.Abs(comp)));
		}
		return string.Empty;
	}

	/// <summary>
	/// Redraws all item text. Every field is blanked first, so sections that do not apply to this
	/// item's category stay empty. Shared parts (equip marks, icon, name, price, lock, ability)
	/// come next, then the category block, the description and the sell note. The compare item only
	/// affects the ability delta and the sub-description text.
	/// </summary>
	void SetupItemInfo(fcItemInfo compare_item)
	{
		if (_item != null)
		{
			_label_type.text = string.Empty;
			_label_value.text = string.Empty;
			_label_value_type.text = string.Empty;
			_label_optioninfo.text = string.Empty;
			_label_reinforce_value.text = string.Empty;
			_sprite_ability_type.gameObject.SetActive(false);

			_table_equip_value.gameObject.SetActive(false);
			_label_request_level.text = string.Empty;

			_slider_artifact_exp.gameObject.SetActive(false);

			// Equip and deck marks appear only for items belonging to the player's own hero. Deck
			// marks list each deck number, e.g. decks 1 and 3 give "[1] [3] " followed by the
			// equipped text.
			if(_item.p_hero_uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid)
            {
				_label_equip.gameObject.SetActive(false);
				_label_equip_deck.text = string.Empty;
			}
			else
            {
				_label_equip.gameObject.SetActive(_item.p_list_type == fcItemManager.eListType.equip);
				_label_equip_deck.text = string.Empty;
				if (_item.IsDeckEquipedItem())
				{
					for (int i = 0; i < _item.p_item_deck.Count; i++)
					{
						_label_equip_deck.text += "[" + (int)_item.p_item_deck[i] + "] ";
					}
					_label_equip_deck.text += fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_MAKER_EQUIP");
				}
			}

			_item_slot.SetItem(_item, false);

			_label_name.text = _item.p_item_name;
			// The name is mirrored into the detail view, which shows the same item.
			_labal_artifact_name.text = _label_name.text;

			if (_item.IsCanSell() == false)
			{
				_label_price.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_NotForSale");
			}
			else
			{
				// Divide-sell items are priced for one unit, others for the whole stack. A
				// non-divide stack of 20 shows the price for 20, while a divide-sell stack shows
				// the price of 1.
				int price = _item.p_data.GetItemSalesPrice(_item.IsDivideSellItem() ? 1 : (int)_item._stack_count);
				_label_price.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SELL_PRICE").Replace("{price}", fcSingleton<fcGameText>.Instance.GetNumberComma(price));
			}

			if (_item.p_is_lock == true)
			{
				_sprite_lock.spriteName = "Lock";
			}
			else
			{
				_sprite_lock.spriteName = "UnLock";
			}

			// The ability block shows only when the item's data has a positive base ability. The
			// big number is p_ability_reinforce. When the item is reinforced, a breakdown such as
			// "(120+30)" is added from the base and reinforce values.
			if (_item.p_data._ability_value > 0)
			{
				_label_value_type.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item.p_data._ability_type.ToString());
				_label_value.text = _item.p_ability_reinforce.ToString();

				if (_item.p_reinforce_level > 0)
				{
					_label_reinforce_value.text = string.Format("({0}+{1})", _item.p_ability_value, _item.p_reinforce_value);
				}

				if (compare_item != null)
				{
					// Delta against the compare item's reinforced ability: 150 against 130 appends
					// a green up triangle and 20.
					_label_value.text += GetCompareString(_item.p_ability_reinforce - compare_item.p_ability_reinforce);
				}

				_sprite_ability_type.spriteName = _item.p_data._ability_type.ToString();
				_sprite_ability_type.gameObject.SetActive(true);
			}

			string_Expension.Reset(_sb_string);

			// The unique option line is skipped for buff-use items.
			if (_item.p_data._item_option_data != null && !_item.p_data.p_is_use_buff_item)
			{
				_sb_string.AppendFormat("[ffffff]{0}\n[ed841a]{1}\n\n", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Unique"), _item.p_data._item_option_data.ToGameText_Option(true));
			}

			if (_item.IsEquipItem())
			{
				_label_type.text = string.Format("{0}{1} {2}"
												, fcItemManager.GetItemGradeColorString(_item.p_data.p_item_grade, false)
												, _item.p_data.GetString_GradeType()
												, _item.p_data.GetString_EquipType());

				int equip_option_count = _item.p_data.GetOptionCount();
				// When the item's rolled options are unknown (p_options null), a placeholder with
				// the Lozenge emoticon and the option count is shown instead, but only for a
				// positive count on an item that belongs to a hero (p_hero_uid non-zero).
				if (_item.p_options == null)
				{
					if (equip_option_count > 0 && _item.p_hero_uid != 0)
					{
						_sb_string.AppendFormat("{2}{0} x{1}\n\n", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_OPTION_TYPE_Unknow"), equip_option_count, fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge));
					}
				}
				else
				{
					_sb_string.Append(_item.p_data.GetString_EquipSubDesc(_item, compare_item));
					_sb_string.Append("\n");
				}

				// Gear for another character type shows that type's name in grey in the
				// request-level label.
				if (_item.p_data.p_character_type != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type)
				{
					_label_request_level.text = "[888888]" + fcSingleton<fcGameText>.Instance.GetText("GT_CHARACTER_TYPE_" + _item.p_data.p_character_type.ToString());
				}
				else
				{
					_label_request_level.text = string.Empty;
				}

				_table_equip_value.gameObject.SetActive(true);
				_label_equip_value.text = _item.GetEquipPoint().ToString();
				_sprite_battle_power.gameObject.SetActive(true);

				// Forces the UITable to lay out its children again after the value label changed.
				_table_equip_value.repositionNow = true;
			}
			else if (_item.IsUseItem())
			{
				_label_type.text = string.Format("{0}{1} {2}"
												, fcItemManager.GetItemGradeColorString(_item.p_data.p_item_grade, false)
												, _item.p_data.GetString_GradeType()
												, fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_CONSUMABLE_UseItem"));
				_label_request_level.text = string.Empty;

				_sb_string.Append(_item.p_data.GetUseItemInfo(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type));
			}
			else if(_item.IsArtifactItem())
            {
				// Artifact descriptions go to the detail view's label, not the option text, which
				// is why the shared description step below skips artifacts.
				_labal_artifact_info.text = _item.p_data._desc;
				NGUITools.UpdateWidgetCollider(_labal_artifact_info.gameObject);
				_scroll_detailinfo.ResetPosition();
				_scroll_detailinfo.UpdatePosition();

				_label_type.text = string.Format("{0}{1} {2}"
												, fcItemManager.GetItemGradeColorString(_item.p_data.p_item_grade, false)
												, _item.p_data.GetString_GradeType()
												, _item.p_data.GetString_EquipType());

				// Without a compare item, null data and level 0 are passed.
				_sb_string.Append(_item.p_data.GetString_ArtifactSubDesc(_item.p_reinforce_level, compare_item == null ? null : compare_item.p_data, compare_item == null ? 0 : compare_item.p_reinforce_level));

				_table_equip_value.gameObject.SetActive(true);
				_label_equip_value.text = _item.p_data.GetArtifactPoint(_item.p_reinforce_level).ToString();
				_sprite_battle_power.gameObject.SetActive(true);

				_table_equip_value.repositionNow = true;

				_slider_artifact_exp.gameObject.SetActive(true);
				// The exp bar is full at max reinforce level. Otherwise it is exp divided by
				// _artifact_max_exp, floored to three decimals: exp 1234 over 5000 gives 0.2468,
				// times 1000 is 246.8, floored to 246, giving 0.246. The float cast avoids integer
				// division.
				if (_item.p_reinforce_level >= _item.GetArtifactMaxReinforceLevel())
				{
					_slider_artifact_exp.value = 1.0f;
				}
				else
				{
					_slider_artifact_exp.value = (Mathf.Floor((float)_item.p_artifact_exp / fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp * 1000) * 0.001f);
				}
			}
			else if (_item.IsAvatarItem())
			{
				// Avatar type text uses a fixed color tag instead of the grade color used by the
				// other categories.
				_label_type.text = string.Format("{0}{1} {2} {3}"
					, "[00c09b]", _item.p_data.GetString_GradeType()
					, _item.p_data.GetString_EquipType()
					, fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_BASEVIEW_AVATAR"));

				_table_equip_value.gameObject.SetActive(true);
				_label_equip_value.text = _item.p_data.GetAvatarPoint(_item.p_reinforce_level).ToString();
				_sprite_battle_power.gameObject.SetActive(true);

				_table_equip_value.repositionNow = true;

				int avata_option_count = _item.p_data.GetOptionCount();
				if (_item.p_options == null)
				{
					// Unlike equipment, the unknown-options placeholder for avatars does not
					// depend on a hero uid.
					if (avata_option_count > 0)
					{
						_sb_string.AppendFormat("{2}{0} x{1}\n\n", fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Option"), avata_option_count, fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge));
					}
				}
				else
				{
					_sb_string.Append(_item.p_data.GetString_AvataSubDesc(_item, compare_item));
					_sb_string.Append("\n");
				}
			}
			else if (_item.IsSellItem())
            {
				_label_type.text = string.Format("{0}{1} {2}"
												, fcItemManager.GetItemGradeColorString(_item.p_data.p_item_grade, false)
												, _item.p_data.GetString_GradeType()
												, fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_TYPE_Sellitem"));
			}
			else if(_item.IsCombinationMaterial())
            {
				_label_type.text = string.Format("{0}{1}"
												, fcItemManager.GetItemGradeColorString(_item.p_data.p_item_grade, false)
												, fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_CONSUMABLE_CombineMaterial"));
			}
			else if (_item.IsAlchemyItem())
			{
				_label_type.text = string.Format("{0}{1}"
												, fcItemManager.GetItemGradeColorString(_item.p_data.p_item_grade, false)
												, fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_CONSUMABLE_Alchemy"));
			}
			else
			{
				_label_type.text = string.Empty;
			}

			if (_item.IsArtifactItem() == false)
			{
				// A newline separates the description only when earlier text exists, so a plain
				// item's text does not start with a blank line.
				if (string.IsNullOrEmpty(_item.p_data._desc) == false)
				{
					if (_sb_string.Length > 0)
					{
						_sb_string.Append("\n");
					}
					_sb_string.Append(_item.p_data._desc);
				}
			}

			// Sell items get an extra sale note after a blank line.
			if (_item.IsSellItem())
            {
				if (_sb_string.Length > 0)
				{
					_sb_string.Append("\n\n");
				}
				_sb_string.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Sell_Item_Desc"));
			}

            _label_optioninfo.text = _sb_string.ToString();
			// The label's collider is resized to the new text, because the option tooltip click is
			// registered on this label. Both scroll views are reset so the text starts at the top.
			NGUITools.UpdateWidgetCollider(_label_optioninfo.gameObject);
			_scroll_optioninfo.ResetPosition();
			_scroll_optioninfo.UpdatePosition();
		}
	}

	//-------------------------------------------------------------------------------------
	void Event_Click(string event_name)
	{
		// Dispatch is by GameObject name and the first match wins, so button names must be
		// distinct within the popup.
		if (event_name == _btn_close.name)
		{
			ClosePopup();
		}
		else if (event_name == _btn_lock.name)
		{
			// Sends an item state update request for the current uid. The lock sprite changes only
			// when SetupItemInfo runs again, e.g. through ReflashIteminfo.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_ItemUpdateStateReq(_item.p_uid, true, false);
		}
		else if (event_name == _btn_sell.name)
		{
			// Opening one menu header collapses the other three, so only one fold-out is open at a
			// time.
			CloseTween(_play_tween_smithing);
			CloseTween(_play_tween_smithing_artifact);
			CloseTween(_play_tween_smithing_avatar);
		}
		else if (event_name == _btn_smithing.name)
		{
			CloseTween(_play_tween_sell);
			CloseTween(_play_tween_smithing_artifact);
			CloseTween(_play_tween_smithing_avatar);
		}
		else if (event_name == _btn_artifact.name)
		{
			CloseTween(_play_tween_sell);
			CloseTween(_play_tween_smithing);
			CloseTween(_play_tween_smithing_avatar);
		}
		else if (event_name == _btn_sell_multi.name)
		{
			// Gear, artifacts and avatars that are equipped in a deck cannot be sold; the player
			// gets a message and nothing else happens.
			if (_item.IsEquipItem() || _item.IsArtifactItem() || _item.IsAvatarItem())
			{
				if (_item.IsDeckEquipedItem())
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Item_Deck_Error_Sell"), fcE_MESSAGE_BOX_TYPE.OK, null);
					return;
				}
			}

			CloseTween(_play_tween_sell);

			// For sell items the total covers every sellable item in the inventory, each at full
			// stack price. If exactly one item qualifies, only this item is sold by uid; otherwise
			// a bulk-sell request is sent.
			if (_item.IsSellItem())
			{
				int total_price = 0;
				int sell_count = 0;

				foreach (fcItemInfo iter_itemInfo in fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_list)
				{
					if(iter_itemInfo.IsCanSell())
                    {
						total_price += iter_itemInfo.p_data.GetItemSalesPrice((int)iter_itemInfo._stack_count);
						sell_count += 1;
					}
				}

				string message_text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_MULTI_SELL_ASK_MESSAGE");
				message_text = message_text.Replace("{price}", fcSingleton<fcGameText>.Instance.GetNumberComma(total_price));

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message_text,
					fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
					{
						if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
						{
							fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Sell_Item, true);
							if(sell_count == 1)
                            {
								fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellItemReq(_item.p_uid, _item._stack_count);
							}
							else
                            {
								fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellItemMultiReq();
							}
							ClosePopup();
						}
					});
			}
			else if (_item.IsEquipItem())
            {
				// Builds a batch of at most 10 uids: this item first, then other equipment of the
				// same grade that is sellable, not important and not deck-equipped. The loop stops
				// once the array is full. With 3 matches, entries 0 to 3 are filled and 4 to 9
				// stay 0.
				ulong[] lst_uid = new ulong[10];
				string item_name_list = string.Format("{0}({1})\n", _item.p_item_name, _item.p_data.GetString_GradeType());
				lst_uid[0] = _item.p_uid;

				int total_price = _item.p_data.GetItemSalesPrice((int)_item._stack_count);
				int idx = 1;
				foreach(fcItemInfo iter_itemInfo in fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_list)
                {
					if(_item != iter_itemInfo)
                    {
						if(!iter_itemInfo.IsImportantItem() && iter_itemInfo.IsEquipItem() && iter_itemInfo.IsCanSell() && iter_itemInfo.p_data.p_item_grade == _item.p_data.p_item_grade && !iter_itemInfo.IsDeckEquipedItem())
                        {
							total_price += iter_itemInfo.p_data.GetItemSalesPrice((int)iter_itemInfo._stack_count);
							lst_uid[idx] = iter_itemInfo.p_uid;
							idx += 1;
							item_name_list += string.Format("{0}({1})\n", iter_itemInfo.p_item_name, iter_itemInfo.p_data.GetString_GradeType());
							if(idx >= lst_uid.Length)
                            {
								break;
							}
						}
					}
				}

				string message_text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SELL_ASK_MESSAGE");
				// The total here is inserted without the thousands separator used in the price
				// label.
				message_text = message_text.Replace("{price}", total_price.ToString());
				message_text = message_text.Replace("{item}", item_name_list);

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message_text,
					fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
					{
						if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
						{
							fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Sell_Item, true);

							fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellEquipItemMultiReq(lst_uid);

							ClosePopup();
						}
					});
			}
			else if (_item.IsArtifactItem())
			{
				// Same batching as for equipment, but it collects artifacts of the same grade.
				ulong[] lst_uid = new ulong[10];
				string item_name_list = string.Format("{0}({1})\n", _item.p_item_name, _item.p_data.GetString_GradeType());
				lst_uid[0] = _item.p_uid;

				int total_price = _item.p_data.GetItemSalesPrice((int)_item._stack_count);
				int idx = 1;
				foreach (fcItemInfo iter_itemInfo in fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_list)
				{
					if (_item != iter_itemInfo)
					{
						if (!iter_itemInfo.IsImportantItem() && iter_itemInfo.IsArtifactItem() && iter_itemInfo.IsCanSell() && iter_itemInfo.p_data.p_item_grade == _item.p_data.p_item_grade && !iter_itemInfo.IsDeckEquipedItem())
						{
							total_price += iter_itemInfo.p_data.GetItemSalesPrice((int)iter_itemInfo._stack_count);
							lst_uid[idx] = iter_itemInfo.p_uid;
							idx += 1;
							item_name_list += string.Format("{0}({1})\n", iter_itemInfo.p_item_name, iter_itemInfo.p_data.GetString_GradeType());
							if (idx >= lst_uid.Length)
							{
								break;
							}
						}
					}
				}

				string message_text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SELL_ASK_MESSAGE");
				message_text = message_text.Replace("{price}", total_price.ToString());
				message_text = message_text.Replace("{item}", item_name_list);

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message_text,
					fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
					{
						if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
						{
							fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Sell_Item, true);

							fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellEquipItemMultiReq(lst_uid);

							ClosePopup();
						}
					});
			}
		}
		else if (event_name == _btn_sell_single.name && _item.IsCanSell())
		{
			if (_item.IsEquipItem() || _item.IsArtifactItem() || _item.IsAvatarItem())
			{
				if (_item.IsDeckEquipedItem())
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Item_Deck_Error_Sell"), fcE_MESSAGE_BOX_TYPE.OK, null);
					return;
				}
			}

			CloseTween(_play_tween_sell);

			// Sell items are sold at once without confirmation. Other items ask first: equipment
			// shows name and grade, stacks above one show name and count, and single items show
			// the data name.
			if (_item.IsSellItem())
			{
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Sell_Item, true);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellItemReq(_item.p_uid, _item._stack_count);
				ClosePopup();
			}
			else
			{
				string message_text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SELL_ASK_MESSAGE");
				message_text = message_text.Replace("{price}", _item.p_data.GetItemSalesPrice((int)_item._stack_count).ToString());
				if (_item.IsEquipItem())
				{
					message_text = message_text.Replace("{item}", string.Format("\n{0}({1})", _item.p_item_name, _item.p_data.GetString_GradeType()));
				}
				else
				{
					if (_item._stack_count > 1)
					{
						message_text = message_text.Replace("{item}", string.Format("\n{0}(x{1})", _item.p_item_name, _item._stack_count));
					}
					else
					{
						message_text = message_text.Replace("{item}", _item.p_data.p_name);
					}
				}

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message_text,
					fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
					{
						if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
						{
							fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Sell_Item, true);
							fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellItemReq(_item.p_uid, _item._stack_count);
							ClosePopup();
						}
					});
			}
		}
		else if (event_name == _btn_sell_divide.name)
		{
			if (_item.IsDivideSellItem())
			{
				// Opens a counting box for the quantity. The chosen count is sent as the amount to
				// sell, then the popup closes.
				fcSingleton<fcUIManager>.Instance.p_counting_box.Show(fcSingleton<fcGameText>.Instance.GetText("GT_Item_Sell_Counting_Box"), _item, (int count) =>
				{
					fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Sell_Item, true);
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_SellItemReq(_item.p_uid, (uint)count);
					ClosePopup();
				}, fcUIG_CountingBox.fcE_CountingBox_Type.SellItem);
			}
		}
		else if (event_name == _btn_action.name || event_name == _btn_action_long.name)
		{
			// Branch order matters. A material popup always goes to alchemy, and combination and
			// alchemy items jump to their views even in smithing modes, before the mode-based
			// branches below are checked.
			if (_is_material_popup)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Alchemy, null);
				if (_material_combine_group_info != null)
				{
					fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_view_alchemy.SelectItem(_material_combine_group_info);
				}
			}
			else if (_item.IsCombinationMaterial())
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination, null);
			}
			else if (_item.IsAlchemyItem())
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Alchemy, null);
			}
			else if (_item.IsUseItem())
			{
				// 미션 진입
				_find_enter_mission = null;
				
				// 인벤토리 공간이 없으면 생성 불가
				if (!_player_hero.CheckInvneSlotSize(_item.p_data.GetUseBoxItemCount(_player_hero.p_data_character._character_type)))
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_INVEN_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK, null);
					return;
				}

				if (_item.IsUseEnterMission())
				{
					// Mission-entry items set the mission info and open skill selection for the
					// mission's deck type. _EnterMission runs as the callback. If the data has no
					// mission, the click does nothing.
					_find_enter_mission = _item.p_data._enter_data_mission;

					if (_find_enter_mission != null)
					{
						// 미션 정보 설정
						fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_find_enter_mission);
						fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, _find_enter_mission._deck_type, _EnterMission);
					}
				}
				else if (_item.IsUseSelectBox())
				{
					fcSingleton<fcUIManager>.Instance.p_select_box.Show(true, _item);
				}
				else if (_item.p_data.p_is_use_buff_item)
				{
					// Buff items let the player choose how many to use through a counting box;
					// other use items are used one at a time.
					fcSingleton<fcUIManager>.Instance.p_counting_box.Show(fcSingleton<fcGameText>.Instance.GetText("GT_Item_Sell_UsePosion"), _item, (int count) =>
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UseItemReq(_item.p_uid, count);
					}, fcUIG_CountingBox.fcE_CountingBox_Type.UseItem);
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UseItemReq(_item.p_uid, 1);
				}
				
			}
			else if (_popup_mode == eItemPopupMode.Equip || _popup_mode == eItemPopupMode.Equip_Artifact || _popup_mode == eItemPopupMode.Equip_Avatar || _popup_mode == eItemPopupMode.Inven)
			{
				// Unequipping needs a free inventory slot, except in Inven mode, where that check
				// is skipped. The request carries the player's current deck type.
				if (_item.p_list_type == fcItemManager.eListType.equip)
				{
					if (_popup_mode != eItemPopupMode.Inven && _player_hero.IsInvneFull())
					{
						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_INVEN_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK, null);
						return;
					}
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOffReq(_item.p_uid, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
					ClosePopup();
				}
				else if (_item.p_list_type == fcItemManager.eListType.invne)
				{
					if (_item.IsEquipItem())
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOnReq(_item.p_uid, (byte)_item.p_data.p_item_equip_type, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
					}
					else if (_item.IsArtifactItem())
					{
						// Artifacts and avatars are parked in p_temp_item while the scene may
						// change to their equip screen. The equip request reads them back from
						// there, and the slot is cleared afterwards.
						fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
						if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_HeroInfo_Artifact)
						{
							fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Artifact);
						}
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOnReq(fcSingleton<fcUIManager>.Instance.p_temp_item.p_uid, (byte)fcSingleton<fcUIManager>.Instance.p_temp_item.p_data.p_item_artifact_type, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
						fcSingleton<fcUIManager>.Instance.p_temp_item = null;
					}
					else if (_item.IsAvatarItem())
					{
						fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
						if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_HeroInfo_Avatar)
						{
							fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Avatar); 
						}
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_EquipOnReq(fcSingleton<fcUIManager>.Instance.p_temp_item.p_uid, (byte)fcSingleton<fcUIManager>.Instance.p_temp_item.p_data.p_item_avatar_type, (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type);
						fcSingleton<fcUIManager>.Instance.p_temp_item = null;
					}
					ClosePopup();
				}
				// The equip sound plays for every path in these modes, including an item in
				// neither list.
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Equip_Item, true);
			}

			else if (_popup_mode == eItemPopupMode.Smithing_Dismantle || _popup_mode == eItemPopupMode.Smithing_Reinforce || _popup_mode == eItemPopupMode.Smithing_ExchangeOption
				|| _popup_mode == eItemPopupMode.Smithing_Combination || _popup_mode == eItemPopupMode.Smithing_Artifact_Reinforce || _popup_mode == eItemPopupMode.Smithing_Artifact_RankUp
				|| _popup_mode == eItemPopupMode.Smithing_Artifact_Combination || _popup_mode == eItemPopupMode.Smithing_Artifact_Trans || _popup_mode == eItemPopupMode.Smithing_Artifact_Dismantle
				|| _popup_mode == eItemPopupMode.Smithing_Avatar_Reinforce || _popup_mode == eItemPopupMode.Smithing_Avatar_RankUp
				|| _popup_mode == eItemPopupMode.Smithing_Avatar_Transfer_Option || _popup_mode == eItemPopupMode.Smithing_Avatar_Transfer_Shape)
			{
				// Toggles the item in the smithing UI: a new item is placed there, and one already
				// placed is removed by passing null.
				if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(_item.p_uid) == false)
				{
					fcSingleton<fcUIManager>.Instance.p_smithing_ui.SetSmithingItem(_item);
					ClosePopup();
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_smithing_ui.SetSmithingItem(null);
					ClosePopup();
				}
			}
			else if (_popup_mode == eItemPopupMode.TradeMarket_Sell_Popup)
			{
				// Locked items cannot be registered on the trade market; the error reuses the
				// dismantle error text.
				if(_item.p_is_lock)
                {
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Dismantle", fcE_MESSAGE_BOX_TYPE.OK, null);
					return;
				}
				fcSingleton<fcUIManager>.Instance.p_trademarket_ui.SetSellRegist(_item);
				ClosePopup();
			}
		}
		else if (event_name == _btn_smithing_reinforce.name)
		{
			// Each smithing shortcut uses the same sequence: check the item, store it in
			// p_temp_item, switch to the smithing scene, open the matching view with the item,
			// clear p_temp_item and close the popup. A failed check only shows that operation's
			// error text.
			if (_item.IsCanReinforce())
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Reinforce, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Reinforce", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_dismantle.name)
		{
			if (_item.IsCanDismantle())
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Dismantle, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Dismantle", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_combination.name)
		{
			if (_item.IsCanCombinationItem())
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Combination", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_exchange_option.name)
		{
			if (_item.IsCanExchangeOptionItem())
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.ExchangeOption, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_ExchangeOption", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_reinforce_artifact.name)
		{
			// Artifact reinforce has no single check method here; it needs an artifact that is not
			// yet at max reinforce level.
			if (_item.IsArtifactItem() && !_item.IsArtifactMaxReinforceLevel())
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Reinforce_Artifact, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Reinforce_Artifact", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_combination_artifact.name)
		{
			if (_item.IsCanArtifactCombination(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				// A failed combination with no change item key (_change_item_key at or below 0)
				// shows the rank-up error variant; other failures show the combination error.
				if (_item.p_data._change_item_key <= 0)
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Rankup_Artifact_1", fcE_MESSAGE_BOX_TYPE.OK, null);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Combination_Artifact", fcE_MESSAGE_BOX_TYPE.OK, null);
				}
			}
		}
		else if (event_name == _btn_smithing_rankup_artifact.name)
		{
			if (_item.IsCanArtifactRankUp())
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				if(_item.p_data._change_item_key <= 0)
                {
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Rankup_Artifact_1", fcE_MESSAGE_BOX_TYPE.OK, null);
				}
				else
                {
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Rankup_Artifact", fcE_MESSAGE_BOX_TYPE.OK, null);
				}
			}
		}
		else if (event_name == _btn_smithing_trans_artifact.name)
		{
			if (_item.IsCanArtifactTrans(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Trans_Artifact, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				// A failed transcendence at or above the max transcendence level shows its own
				// message; other failures show the generic one.
				if (_item.p_transcendence_level >= fcSingleton<fcDataManager>.Instance._other_data._max_artifact_transcendence)
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Trans_Artifact_1", fcE_MESSAGE_BOX_TYPE.OK, null);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Trans_Artifact", fcE_MESSAGE_BOX_TYPE.OK, null);
				}
			}
		}
		else if (event_name == _btn_smithing_dismantle_artifact.name)
		{
			if (_item.IsCanArtifactDismantle(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Dismantle_Artifact, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Dismantle_Artifact", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_reinforce_avatar.name)
		{
			if (_item.IsCanAvatarReinforce(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Reinforce_Avatar, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Reinforce_Avatar", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_rankup_avatar.name)
		{
			if (_item.IsCanAvatarRankUp(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Avatar, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Rankup_Avatar", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_transfer_option_avatar.name)
		{
			if (_item.IsCanAvatarTransferOption(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.TransferOption_Avatar, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Transfer_Option_Avatar", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_smithing_transfer_shape_avatar.name)
		{
			if (_item.IsCanAvatarTransferShape(true))
			{
				fcSingleton<fcUIManager>.Instance.p_temp_item = _item;
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.TransferShape_Avatar, fcSingleton<fcUIManager>.Instance.p_temp_item);
				fcSingleton<fcUIManager>.Instance.p_temp_item = null;
				ClosePopup();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Error_Transfer_Shape_Avatar", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if (event_name == _btn_prev.name)
		{
			// While another player's window is open, navigation walks that player's equip,
			// artifact or avatar slots. Otherwise it walks the player's own views for the current
			// mode.
			if (fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null && fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.gameObject.activeSelf)
			{
				fcUIM_ItemSlot prev_slot = null;
				if (_popup_mode == eItemPopupMode.Equip)
				{
					prev_slot = fcSingleton<fcUIManager>.Instance.p_other_player_equip_view.GetPrevItemSlot(_item);
				}
				else if (_popup_mode == eItemPopupMode.Equip_Artifact)
				{
					prev_slot = fcSingleton<fcUIManager>.Instance.p_other_player_artifact_view.GetPrevItemSlot(_item);
				}
				else if (_popup_mode == eItemPopupMode.Equip_Avatar)
				{
					prev_slot = fcSingleton<fcUIManager>.Instance.p_other_player_avatar_view.GetPrevItemSlot(_item);
				}

				if (prev_slot != null && prev_slot.p_item_info != null)
				{
					// Invoking the slot's click callback reopens this popup for that slot's item,
					// so navigation reuses the normal open path.
					prev_slot._on_click_callback(prev_slot);
				}
			}
			else if (_popup_mode == eItemPopupMode.Inven)
			{
				int idx = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemSlotIndex(_item);
				// Index minus one is not bounds-checked; the prev button is hidden at index 0 by
				// UpdatePrevNextBtn.
				fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(idx - 1);
			}
			else if(_popup_mode == eItemPopupMode.Equip)
			{
				fcUIM_ItemSlot prev_slot = fcSingleton<fcUIManager>.Instance.p_equip_view.GetPrevItemSlot(_item);
				if (prev_slot != null && prev_slot.p_item_info != null)
				{
					prev_slot._on_click_callback(prev_slot);
				}
			}
			else if (_popup_mode == eItemPopupMode.Equip_Artifact)
			{
				fcUIM_ItemSlot prev_slot = fcSingleton<fcUIManager>.Instance.p_artifact_view.GetPrevItemSlot(_item);
				if (prev_slot != null && prev_slot.p_item_info != null)
				{
					prev_slot._on_click_callback(prev_slot);
				}
			}
			else if (_popup_mode == eItemPopupMode.Equip_Avatar)
			{
				fcUIM_ItemSlot prev_slot = fcSingleton<fcUIManager>.Instance.p_avatar_view.GetPrevItemSlot(_item);
				if (prev_slot != null && prev_slot.p_item_info != null)
				{
					prev_slot._on_click_callback(prev_slot);
				}
			}
		}
		else if (event_name == _btn_next.name)
		{
			if (fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null && fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.gameObject.activeSelf)
			{
				fcUIM_ItemSlot next_slot = null;
				if (_popup_mode == eItemPopupMode.Equip)
				{
					next_slot = fcSingleton<fcUIManager>.Instance.p_other_player_equip_view.GetNextItemSlot(_item);
				}
				else if (_popup_mode == eItemPopupMode.Equip_Artifact)
				{
					next_slot = fcSingleton<fcUIManager>.Instance.p_other_player_artifact_view.GetNextItemSlot(_item);
				}
				else if (_popup_mode == eItemPopupMode.Equip_Avatar)
				{
					next_slot = fcSingleton<fcUIManager>.Instance.p_other_player_avatar_view.GetNextItemSlot(_item);
				}

				if (next_slot != null && next_slot.p_item_info != null)
				{
					next_slot._on_click_callback(next_slot);
				}
			}
			else if(_popup_mode == eItemPopupMode.Inven)
			{
				int idx = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemSlotIndex(_item);
				// Index plus one is not bounds-checked; the next button is hidden on the last
				// visible item.
				fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(idx + 1);
			}
			else if (_popup_mode == eItemPopupMode.Equip)
			{
				fcUIM_ItemSlot next_slot = fcSingleton<fcUIManager>.Instance.p_equip_view.GetNextItemSlot(_item);
				if (next_slot != null && next_slot.p_item_info != null)
				{
					next_slot._on_click_callback(next_slot);
				}
			}
			else if (_popup_mode == eItemPopupMode.Equip_Artifact)
			{
				fcUIM_ItemSlot next_slot = fcSingleton<fcUIManager>.Instance.p_artifact_view.GetNextItemSlot(_item);
				if (next_slot != null && next_slot.p_item_info != null)
				{
					next_slot._on_click_callback(next_slot);
				}
			}
			else if (_popup_mode == eItemPopupMode.Equip_Avatar)
			{
				fcUIM_ItemSlot next_slot = fcSingleton<fcUIManager>.Instance.p_avatar_view.GetNextItemSlot(_item);
				if (next_slot != null && next_slot.p_item_info != null)
				{
					next_slot._on_click_callback(next_slot);
				}
			}
		}
		else if (event_name == _btn_show_detail_view.name)
		{
			ShowDetailView(true);
		}
		else if (event_name == _btn_close_detail_view.name)
		{
			ShowDetailView(false);
		}
		else if (event_name == _label_optioninfo.gameObject.name && _item != null)
		{
			if (_item.IsEquipItem() || _item.IsAvatarItem())
			{
				string space_text = string.Empty;
				string option_text = string.Empty;
				List<fcDataInfoItemOption> data_option_list = new List<fcDataInfoItemOption>();
				if (_item.p_data._option_group != null)
				{
					_item.p_data._option_group.GetItemOptionList(ref data_option_list);
				}
				foreach (fcDataInfoItemOption iter_option in data_option_list)
				{
					float find_option_value = 0f;
					if (_item.p_options != null && _item.p_option_count > 0)
					{
						option_text = "[777777]";
						for (int i = 0; i < _item.p_option_count; i++)
						{
							if (_item.p_options[i].p_data_itemoption._key == iter_option._key)
							{
								// The value is rounded to one decimal. 37.46 becomes 37.5, and
								// with a max of 50 the color is looked up for 75 percent.
								find_option_value = float.Parse(_item.p_options[i].p_value.ToString("F1"));
								option_text = fcSingleton<fcDataManager>.Instance._other_data.GetOptionColor((find_option_value / _item.p_options[i].p_data_itemoption._max_value) * 100.0f);
								break;
							}
						}
					}

					// Avatar option text scales with the reinforce level; other items pass 0.
					space_text = space_text + "\n" + option_text + iter_option.ToGameText_Option(true, _item.IsAvatarItem() ? _item.p_reinforce_level : 0);

					if (find_option_value > 0f)
					{
						space_text += "  (" + find_option_value.ToString("F1") + "%)";
					}
				}
				// No tooltip appears when the option group yields no entries.
				if (!string.IsNullOrEmpty(space_text))
				{
					fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(space_text, _item.p_item_name);
				}
			}
		}
	}

	//-------------------------------------------------------------------------------------

	void _EnterMission()
    {
		if(_find_enter_mission == null)
        {
			return;
        }

		// 인벤토리 공간 체크
		if (_find_enter_mission._is_check_inventory)
		{
			if (!fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot())
			{
				return;
			}
		}

		fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = _find_enter_mission;
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(_find_enter_mission._key);
	}

	/// <summary>
	/// Closes the compare popup first, through its own ClosePopup, then drops all item references
	/// and hides this popup. The Unity object test treats a destroyed compare popup as absent.
	/// </summary>
	public void ClosePopup()
	{
		if (_popup_compare)
			_popup_compare.ClosePopup();

		_item = null;
		_item_compare = null;
		_popup_compare = null;

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs the action button logic as if it had been clicked, using the current item and mode.
	/// </summary>
	public void Action()
    {
		Event_Click(_btn_action.name);
	}

	/// <summary>
	/// Lets other code trigger any of this popup's buttons by GameObject name through the same
	/// dispatch as a real click.
	/// </summary>
	public void EventClickByButtonName(string name)
    {
		Event_Click(name);
    }

	/// <summary>
	/// Redraws the current item after its data changes, keeping the same compare item. Sync popups
	/// only redraw their text, so their buttons stay hidden.
	/// </summary>
	public void ReflashIteminfo()
	{
		if (_item != null)
		{
			SetupItemInfo(_item_compare);

			if (!_is_sync_popup)
			{
				UpdateButton();
				UpdateActionButton();
				UpdateSmithingButton();
			}
		}
	}
}
