/*
 * Drives the artifact reinforcement panel. The player picks one artifact as the target and up to
 * 12 materials, and the panel shows the experience they add, the level they would reach and the
 * gold cost, then sends a level-up request. Slot clicks, inventory picks and the grade buttons go
 * through SelectItem, SelectItem_Meterial or Reinforce_ItemGroup, which edit _item_taget and
 * _lst_items and then refresh the view. UpdateInfo does a full reset that also empties the
 * materials, while UpdateInfo_meterial refreshes only the materials. GetApplyExp and
 * GetCurrentLevel project experience and level from the current materials, and Update animates the
 * experience bar toward the pending change a frame at a time. Awake must run first, because every
 * other method uses the labels, slider and slots it finds or creates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class fcUIM_HeroInfo_View_Smithing_Artifact_Reinforce : MonoBehaviour
{
    #region [ Local Field ]
    
    /// <summary>
    /// Artifact being reinforced, or null when none is selected; SelectItem sets it and UpdateInfo
    /// drops it if the player no longer holds it.
    /// </summary>
    fcItemInfo _item_taget = null;
    /// <summary>
    /// Gives 0 when no target is set, and Process_Reinforce sends this value as is.
    /// </summary>
    public ulong p_item_taget_uid { get { return _item_taget != null ? _item_taget.p_uid : 0; } }
    fcUIM_ItemSlot _item_slot = null;

    /// <summary>
    /// Chosen materials in click order; material slot i shows entry i, and both add paths stop at
    /// _MAX_REINFORCE_METERIAL entries.
    /// </summary>
    List<fcItemInfo> _lst_items = new List<fcItemInfo>();
    
    static readonly int _MAX_REINFORCE_METERIAL = 12;
    /// <summary>
    /// One slot per material, created in Awake and placed on the children Item_Meterial_0 to
    /// Item_Meterial_11.
    /// </summary>
    fcUIM_ItemSlot[] _item_meterial_slot = new fcUIM_ItemSlot[_MAX_REINFORCE_METERIAL];

    GameObject _go_btn_process = null;
    UILabel _label_price = null;

    //아티팩트 강화 정보
    UISlider _slider_artifact_reinforce_exp = null;
    
    /// <summary>
    /// Level and experience shown while the bar animates; UpdateInfo seeds them from the target,
    /// then Update moves them, so they can differ from the item's stored values.
    /// </summary>
    int _current_level = 0;
    int _current_exp = 0;
    /// <summary>
    /// Material experience sum as of the last UpdateInfo_meterial; only its change is queued, e.g.
    /// a sum going from 300 to 500 adds 200 to _apply_exp.
    /// </summary>
    int _total_exp = 0;
    /// <summary>
    /// Experience still to be animated by Update; it goes negative after materials are removed, and
    /// Update steps it back toward 0.
    /// </summary>
    int _apply_exp = 0;

    UILabel _label_current_option = null;
    UILabel _label_tab = null;
    UILabel _label_lv = null;
    UILabel _label_count = null;

    /// <summary>
    /// These names are registered in Awake and compared in Event_Click, so each must match in both
    /// places.
    /// </summary>
    string _str_btn_process = "Btn_Process";
    string _str_btn_tip = "Btn_Tip";
    string _str_btn_common = "Btn_Common";
    string _str_btn_rare = "Btn_Rare";
    string _str_btn_eqic = "Btn_Epic";

    /// <summary>
    /// Discount percent read in _SetEvent, where 0 means no discount; with 20 and a cost of 1000,
    /// the cost becomes 1000 - 200 = 800.
    /// </summary>
    int _reinforce_sale_value = 0;
    GameObject _reinforce_sale_label = null;

    #endregion

    #region [ Unity Life Cycle ]

    /// <summary>
    /// Finds the labels and slider, wires the button clicks, then builds the target slot and twelve
    /// material slots from the UIM_ItemSlot prefab before the first label refresh.
    /// </summary>
    void Awake()
    {
        _reinforce_sale_label = fcGameObject.FindChild(gameObject, "ReinforceSaleLabel");

        _go_btn_process = fcUIEventButton.EventClick(gameObject, _str_btn_process);
        fcGameObject.FindComponent(_go_btn_process, "Label_Price", ref _label_price);
        fcGameObject.FindComponent(gameObject, "Label_Current_Option", ref _label_current_option);
        fcGameObject.FindComponent(gameObject, "Label_Tip", ref _label_tab);
        fcGameObject.FindComponent(gameObject, "Label_Lv", ref _label_lv);
        fcGameObject.FindComponent(gameObject, "Label_Count", ref _label_count);
        fcUIEventButton.EventClick(gameObject, _str_btn_tip);
        fcUIEventButton.EventClick(gameObject, _str_btn_common);
        fcUIEventButton.EventClick(gameObject, _str_btn_rare);
        fcUIEventButton.EventClick(gameObject, _str_btn_eqic);
        fcGameObject.FindComponent(gameObject, "ProgressBar_ReinforceExp", ref _slider_artifact_reinforce_exp);

        _slider_artifact_reinforce_exp._use_label_f1 = true;

        GameObject go_item_slot_prefab = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");
        if (go_item_slot_prefab)
        {
            _item_slot = go_item_slot_prefab.GetComponent<fcUIM_ItemSlot>();
            _item_slot.ReplaceTransform(fcGameObject.FindChild(gameObject, "Item_Slot").transform);
            // Toggles the result popup: it opens for this item unless the popup already holds an
            // item with the same key, in which case it closes.
            _item_slot._on_click_callback = (slot) =>
            {
                if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
                    fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info);
                else
                    fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
            };
        }

        for (int i = 0; i < _MAX_REINFORCE_METERIAL; ++i)
        {
            GameObject go_item_slot_prefab_meterial = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");
            _item_meterial_slot[i] = go_item_slot_prefab_meterial.GetComponent<fcUIM_ItemSlot>();
            _item_meterial_slot[i].ReplaceTransform(fcGameObject.FindChild(gameObject, "Item_Meterial_" + i).transform);
            // A material slot click goes back through SelectItem_Meterial, which removes the item
            // when it is already listed.
            _item_meterial_slot[i]._on_click_callback = (slot) =>
            {
                //아이템 클릭 됨
                SelectItem_Meterial(slot.p_item_info);
            };
        }

        ResetUILabel();
    }

    /// <summary>
    /// Each time the panel is shown, the material list is emptied and SelectItem(null) leaves the
    /// target null, so UpdateInfo draws the empty state.
    /// </summary>
    void OnEnable()
    {
        _lst_items.Clear();
        SelectItem(null);
    }

    /// <summary>
    /// When this object itself is deactivated, activeSelf is already false here, so SelectItem
    /// returns at once and only the material list is cleared.
    /// </summary>
    void OnDisable()
    {
        _lst_items.Clear();
        SelectItem(null);
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "GT_ITEM_REINFORCE_ARTIFACT_TITLE");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process", "GT_ITEM_SMITHING_REINFORCE_ARTIFACT_PROCESS");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Info", "GT_ITEM_SMITHING_REINFORCE_ARTIFACT_INFO");
    }

    /// <summary>
    /// Sets or toggles the target. Non-artifacts are ignored silently and max-level artifacts are
    /// refused with a message. Picking the current target again clears it. Every accepted call ends
    /// in UpdateInfo, which also empties the material list.
    /// </summary>
    public void SelectItem(fcItemInfo send_item)
    {
        if (!gameObject.activeSelf)
            return;

        if (send_item != null && !send_item.IsArtifactItem())
            return;

        if (send_item != null && send_item.IsArtifactMaxReinforceLevel())
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_ARTIFACT_REINFORCE_LIMIT_MESSAGE", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }
        //현재 아이템하고 같으면.
        if (_item_taget == send_item)
            _item_taget = null;
        else
        {
            if (send_item != null)
                send_item._show_equip_effect = true;
            _item_taget = send_item;
        }
        UpdateInfo();
    }

    /// <summary>
    /// Toggles one material. It is ignored when there is no target, when it is the target itself,
    /// when it is null, when its grade compares greater than the target's, or when
    /// IsCanArtifactMaterial_Reinforce is false.
    /// </summary>
    public void SelectItem_Meterial(fcItemInfo send_item)
    {
        if (!gameObject.activeSelf)
            return;

        //현재 아이템하고 클릭된 재료 아이템이 같으면 무시
        if (_item_taget == send_item || _item_taget == null)
            return;

        // A null material, or one of higher grade than the target, is refused.
        if (send_item == null || _item_taget.p_data.p_item_grade < send_item.p_data.p_item_grade)
            return;

        if (send_item == null || !send_item.IsCanArtifactMaterial_Reinforce())
            return;

        //현재 재료 리스트에 있으면, 제거
        if (_lst_items.Contains(send_item))
            _lst_items.Remove(send_item);
        else
        {
            //현재 재료로 리스트가 다 넘치는 지.
            if (_lst_items.Count >= _MAX_REINFORCE_METERIAL)
                return;

            if (_item_taget != null)
            {
                if (_item_taget.IsArtifactMaxReinforceLevel())
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_ARTIFACT_REINFORCE_LIMIT_MESSAGE", fcE_MESSAGE_BOX_TYPE.OK, (confirm_type) =>
                    {
                        SelectItem(null);
                    });
                    return;
                }

                // Refuses additions once the projected level already reaches the cap, e.g. level 3
                // with cap 5, exp_max 100 and 200 material exp projects to 5.
                if (GetCurrentLevel() >= _item_taget.GetArtifactMaxReinforceLevel())
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_ARTIFACT_REINFORCE_LIMIT_MESSAGE", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
            }

            send_item._show_equip_effect = true;
            _lst_items.Add(send_item);
        }

        UpdateInfo_meterial();
    }

    /// <summary>
    /// Refills the material slots, queues the change in material experience for Update, and
    /// refreshes the cost label and the inventory markers. With no target it returns before
    /// touching the slots.
    /// </summary>
    private void UpdateInfo_meterial()
    {
        if (_item_taget == null)
            return;

        for (int i = 0; i < _MAX_REINFORCE_METERIAL; ++i)
        {
            if (i < _lst_items.Count)
                _item_meterial_slot[i].SetItem(_lst_items[i]);
            else
                _item_meterial_slot[i].SetItem(null);
        }

        if (!_item_taget.IsArtifactMaxReinforceLevel())
        {
            int total_exp = GetApplyExp();
            // Only the difference is queued, so calling again with an unchanged list adds 0 to
            // _apply_exp.
            _apply_exp += (total_exp - _total_exp);
            _total_exp = total_exp;

            if (total_exp <= 0)
                _label_tab.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_ARTIFACT_Tip02");

            int exp_max = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
            // The bar is reset to the stored exp fraction only while a change is pending, floored
            // to three decimals: 250 of 700 gives 357.14, then 357, then 0.357.
            if (exp_max > 0 && _apply_exp != 0)
                _slider_artifact_reinforce_exp.value = Mathf.Floor((_item_taget.p_artifact_exp / (float)exp_max) * 1000) * 0.001f;
        }
        else
            _slider_artifact_reinforce_exp.value = 1f;

        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true);

        // Cost is the per-material cost times the material count, minus the truncated discount,
        // e.g. 3 materials at 400 with 10% gives 1200 - 120 = 1080.
        int value = GetMeterial_ReinforceCost(_item_taget.p_data.p_item_grade);
        if (_reinforce_sale_value != 0)
            value -= (int)((_reinforce_sale_value / 100f) * value);

        string need_gold = fcSingleton<fcGameText>.Instance.GetNumberComma(value);
        // The [ff0000] prefix is added only when the player's gold is below the cost.
        _label_price.text = value > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold ? "[ff0000]" + need_gold : need_gold;

        UpdateMaker();
    }

    /// <summary>
    /// Rebuilds the panel from the target. It clears the materials and slots and drops a target the
    /// player no longer holds. It then fills the labels from the target or blanks them, and zeroes
    /// the animation counters so Update has nothing pending.
    /// </summary>
    private void UpdateInfo()
    {
        if (!gameObject.activeSelf)
            return;

        _lst_items.Clear();

        for (int i = 0; i < _MAX_REINFORCE_METERIAL; ++i)
            _item_meterial_slot[i].SetItem(null);

        //2013. 12. 30 아이템이 사라진 경우
        if (_item_taget != null)
        {
            // The target is looked up by uid in the player's items, and a miss clears the
            // selection.
            if (fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_taget.p_uid) == null)
                _item_taget = null;
        }

        if (_item_taget != null)
        {
            _item_slot.SetItem(_item_taget);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

            _current_level = _item_taget.p_reinforce_level;
            _current_exp = (int)_item_taget.p_artifact_exp;

            _apply_exp = 0;
            _total_exp = 0;

            _label_tab.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_ARTIFACT_Tip02");

            // The material list was just cleared, so the count is 0 and this cost is always 0
            // here.
            int value = GetMeterial_ReinforceCost(_item_taget.p_data.p_item_grade);
            if (_reinforce_sale_value != 0)
                value -= (int)((_reinforce_sale_value / 100f) * value);

            string need_gold = fcSingleton<fcGameText>.Instance.GetNumberComma(value);
            _label_price.text = value > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold ? "[ff0000]" + need_gold : need_gold;

            _label_lv.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_LEVEL").Replace("{level}",_item_taget.p_reinforce_level.ToString());
            // The {level} placeholder receives a "current / max" pair, e.g. "3 / 10".
            _label_count.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_LEVEL_MAX").Replace("{level}", string.Format("{0} / {1}", _current_level, _item_taget.GetArtifactMaxReinforceLevel()));
            _label_current_option.text = string.Format("{0}: {1}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_taget.p_data._ability_type), _item_taget.p_ability_reinforce);

            int exp_max = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
            if (_item_taget.IsArtifactMaxReinforceLevel())
                _slider_artifact_reinforce_exp.value = 1f;
            else if (exp_max > 0)
                _slider_artifact_reinforce_exp.value = Mathf.Floor((_item_taget.p_artifact_exp / (float)exp_max) * 1000) * 0.001f;
            else
                _slider_artifact_reinforce_exp.value = 0f;

            // The process button is colored enabled only when the MatchGameMode content flag is on
            // and the target is below max level.
            if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
            {
                if (_item_taget.IsArtifactMaxReinforceLevel())
                    fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);
                else
                    fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true);
            }
            else
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);
        }
        else
        {
            _item_slot.SetItem(null);
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
            _slider_artifact_reinforce_exp.value = 0f;
            _label_price.text = "0";
            _label_current_option.text = string.Empty;
            _label_lv.text = string.Empty;
            _label_count.text = string.Empty;
            _label_tab.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_ARTIFACT_Tip01");

            _current_level = 0;
            _current_exp = 0;
            _total_exp = 0;
            _apply_exp = 0;
        }

        // _SetEvent runs before UpdateMaker so the discount label reflects the current event
        // state.
        _SetEvent();
        UpdateMaker();
    }

    /// <summary>
    /// Clears the inventory markers, then marks the target green and calls DisableMaker for the
    /// equip list. DisableMaker_ArtifactReinforce always runs, even when the target is null, and
    /// each material is marked red. It does nothing when inactive or when there is no inventory
    /// view.
    /// </summary>
    public void UpdateMaker()
    {
        if (!gameObject.activeSelf)
            return;

        if (fcSingleton<fcUIManager>.Instance.p_inven_view != null)
        {
            fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

            if (_item_taget != null)
            {
                fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget, Color.green);
                fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker(fcItemManager.eListType.equip);
            }
            fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_ArtifactReinforce(_item_taget);

            for (int i = 0; i < _lst_items.Count; ++i)
                fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_lst_items[i], Color.red);
        }
    }

    public void UpdateView()
    {
        UpdateInfo();
    }

    #endregion
    
    #region [ Local Function]

    /// <summary>
    /// Maps a clicked button name to its action; the common, rare and epic buttons auto-fill
    /// materials of grade C, B and A.
    /// </summary>
    void Event_Click(string event_name)
    {
        if (event_name == _str_btn_process)
            Process_Reinforce();
        else if (event_name == _str_btn_tip)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Artifact_Reinforce"), "");
        }
        else if (event_name == _str_btn_common)
        {
            Reinforce_ItemGroup(fcE_ITEM_GRADE.Grade_C);
        }
        else if (event_name == _str_btn_rare)
        {
            Reinforce_ItemGroup(fcE_ITEM_GRADE.Grade_B);
        }
        else if (event_name == _str_btn_eqic)
        {
            Reinforce_ItemGroup(fcE_ITEM_GRADE.Grade_A);
        }
    }

    /// <summary>
    /// Checks in order: a target exists, it is an artifact, it is below max level, the materials
    /// add positive exp, and gold covers the discounted cost. The first failure returns false, and
    /// messages appear only when show_message is true.
    /// </summary>
    bool IsCanProcessReinforce(bool show_message = false)
    {
        if (_item_taget == null)
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }
        if (!_item_taget.IsArtifactItem())
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }

        if (_item_taget.IsArtifactMaxReinforceLevel())
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_ARTIFACT_REINFORCE_LIMIT_MESSAGE", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }
        
        if (GetApplyExp() <= 0)
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_MATERIAL", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }

        int value = GetMeterial_ReinforceCost(_item_taget.p_data.p_item_grade);
        if (_reinforce_sale_value != 0)
            value -= (int)((_reinforce_sale_value / 100f) * value);

        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < value)
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (confirm) =>
                {
                    if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.CONFIRM_OK)
                        return;

                    // Records the current UI type and part with SetReservationScene before
                    // switching to the gold shop page.
                    fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
                });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sums a table value looked up by target grade, material grade and material level; null or
    /// non-artifact entries add 0, and a non-empty list requires a target.
    /// </summary>
    int GetApplyExp()
    {
        int exp = 0;

        for (int i = 0; i < _lst_items.Count; ++i)
        {
            if (_lst_items[i] != null && _lst_items[i].IsArtifactItem())
                exp += fcSingleton<fcDataManager>.Instance._other_data.GetArtifactReinforceApplyExp(_item_taget.p_data.p_item_grade, _lst_items[i].p_data.p_item_grade, _lst_items[i].p_reinforce_level);
        }

        return exp;
    }

    /// <summary>
    /// Cost grows linearly with the number of listed materials and is 0 when none are chosen.
    /// </summary>
    int GetMeterial_ReinforceCost(fcE_ITEM_GRADE grade)
    {
        int cost_value = fcSingleton<fcDataManager>.Instance._other_data.GetArtifactReinforceCost(grade);

        return (cost_value * _lst_items.Count);
    }

    /// <summary>
    /// Computes the discounted cost first. With MatchGameMode off, it validates with messages,
    /// stops while the result panel is open, opens it and collects valid material uids. With
    /// MatchGameMode on, those steps are skipped and an empty uid array is sent.
    /// </summary>
    public void Process_Reinforce()
    {
        int value = _item_taget != null ? GetMeterial_ReinforceCost(_item_taget.p_data.p_item_grade) : 0;
        if (_reinforce_sale_value != 0)
            value -= (int)((_reinforce_sale_value / 100f) * value);

        List<ulong> meterial_list = new List<ulong>();

		if(!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
		{
			if (!IsCanProcessReinforce(true))
				return;
			
			// Blocks a second request while the result panel is still shown.
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.gameObject.activeSelf)
				return;

            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Reinforce_Artifact(_item_taget);

            //보낼 아이템 목록 체크
            for (int i = 0; i < _lst_items.Count; ++i)
            {
                if (_lst_items[i] != null && _lst_items[i].IsCanArtifactMaterial_Reinforce())
                    meterial_list.Add(_lst_items[i].p_uid);
            }
		}        

        //서버에 보내고, 결과에 따라 표현.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_ArtifactLevelUpReq(p_item_taget_uid, meterial_list.ToArray(), value);
        // With the list cleared, the sum becomes 0, so _apply_exp gains -_total_exp, e.g. -500,
        // and Update animates the bar back down.
        _lst_items.Clear();
        UpdateInfo_meterial();
    }

    void OnTweenAlpahaFinished_Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Auto-fills materials of one grade in the inventory view's order. It refuses a target whose
    /// grade compares below the requested one and skips the target itself, reinforced items, listed
    /// items and invalid materials.
    /// </summary>
    private void Reinforce_ItemGroup(fcE_ITEM_GRADE grade)
    {
        //무기를 선택하지 않았거나 등급이 선택하는 곳보다 낮다면?
        if (_item_taget == null || _item_taget.p_data.p_item_grade < grade)
            return;

        //선택한 무기가 최대 강화라면?
        if (_item_taget.IsArtifactMaxReinforceLevel())
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_ARTIFACT_REINFORCE_LIMIT_MESSAGE", fcE_MESSAGE_BOX_TYPE.OK, (confirm_type) =>
            {
                SelectItem(null);
            });
            return;
        }

        //String View에서의 등급별 리스트를 뽑아옴.
        List<fcItemInfo> lst_items = new List<fcItemInfo>();
        fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemByGrade(grade, ref lst_items);

        foreach (fcItemInfo info in lst_items)
        {
            //재료가 가득차고, 강화가 완료면 break;
            if (_lst_items.Count >= _MAX_REINFORCE_METERIAL || GetCurrentLevel() >= _item_taget.GetArtifactMaxReinforceLevel())
                break;
            //같은 아이템이거나 강화를 무기라면 continue;
            if (_item_taget.p_uid == info.p_uid || info.p_reinforce_level > 0)
                continue;

            //강화 재료 리스트 안에 아이템이 있다면
            if (_lst_items.Contains(info))
            {
                //현재 재료 리스트(_lst_items)에 있는 아이템이 그룹에서 다시 클릭 된 거라면,
                continue;
            }
            else
            {
                if (!info.IsCanArtifactMaterial_Reinforce())
                    continue;

                info._show_equip_effect = true;
                //리스트에 없다면(강화 재료 리스트에 없는 아이템이라면,) Add
                _lst_items.Add(info);
            }
        }

        UpdateInfo_meterial();
    }

    /// <summary>
    /// Runs only while the process button is active: it resets the discount, asks the event manager
    /// for it, and shows the label only when GetEvent returns true.
    /// </summary>
    void _SetEvent()
    {
        if (_go_btn_process.activeSelf)
        {
            _reinforce_sale_value = 0;
            _reinforce_sale_label.SetActive(fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.ArtifactReinforcementDiscount, ref _reinforce_sale_value));

            if (_reinforce_sale_value != 0)
                fcSingleton<fcUIManager>.Instance.SetUILabel(_reinforce_sale_label, "Label", _reinforce_sale_value + "%", false);
        }
    }

    /// <summary>
    /// Adds material exp to stored exp and removes exp_max per level until the total goes negative
    /// or the cap is reached. Example: level 2, exp 50, materials 230, exp_max 100 and cap 5 give
    /// 280, 180 (level 3), 80 (level 4), then -20, which stops at 4.
    /// </summary>
    int GetCurrentLevel()
    {
        if (_item_taget == null)
            return 0;

        int result_level = _item_taget.p_reinforce_level;

        int exp_max = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
        int current_exp = (int)_item_taget.p_artifact_exp + GetApplyExp();
        while (result_level < _item_taget.GetArtifactMaxReinforceLevel())
        {
            if (exp_max <= 0)
                break;

            current_exp -= exp_max;
            if (current_exp >= 0)
                result_level++;
            else
                break;
        }
        return result_level;
    }

    /// <summary>
    /// Each frame, moves part of the pending exp into _current_exp, rolls the level at exp_max
    /// boundaries, and refreshes the bar, tip, level count and ability preview.
    /// </summary>
    void Update()
    {
        if (_item_taget != null)
        {
            if (_slider_artifact_reinforce_exp != null && _slider_artifact_reinforce_exp.gameObject.activeSelf)
            {
                if (_apply_exp != 0)
                {
                    int abs_apply_exp = Mathf.Abs(_apply_exp);

                    // The step is twice the remaining amount per second, truncated and at least 1,
                    // so it eases out and always ends: 600 pending at 0.016 s gives 19.
                    int time_exp = Mathf.Clamp((int)(abs_apply_exp * Time.deltaTime * 2), 1, abs_apply_exp);
                    if (_apply_exp < 0)
                    {
                        _current_exp -= time_exp;
                        _apply_exp += time_exp;
                    }
                    else if (_apply_exp > 0 && _current_level < _item_taget.GetArtifactMaxReinforceLevel())
                    {
                        _current_exp += time_exp;
                        _apply_exp -= time_exp;
                    }

                    // Going below zero borrows one level and adds exp_max; at most one level
                    // changes per frame.
                    if (_current_exp < 0)
                    {
                        _current_exp = _current_exp + fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
                        _current_level--;
                    }
                    else if (_current_level < _item_taget.GetArtifactMaxReinforceLevel())
                    {
                        int exp_max = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
                        if (_current_exp >= exp_max && exp_max > 0)
                        {
                            _current_exp -= exp_max;
                            _current_level++;
                        }
                    }
                    _label_current_option.text = string.Empty;
                    // At the cap, the level is clamped, the bar is filled and the limit text is
                    // shown.
                    if (_current_level >= _item_taget.GetArtifactMaxReinforceLevel())
                    {
                        _current_level = _item_taget.GetArtifactMaxReinforceLevel();
                        _slider_artifact_reinforce_exp.value = 1f;
                        _label_tab.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ERROR_ARTIFACT_REINFORCE_LIMIT");
                    }
                    else
                    {
                        int exp_max = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
                        if (exp_max > 0)
                            _slider_artifact_reinforce_exp.value = Mathf.Floor((_current_exp / (float)exp_max) * 1000) * 0.001f;

                        if (GetApplyExp() <= 0)
                            _label_tab.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_ARTIFACT_Tip02");
                        else
                            _label_tab.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_ARTIFACT_Tip03");
                    }
                    
                    _label_count.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_LEVEL_MAX").Replace("{level}", string.Format("{0} / {1}", _current_level, _item_taget.GetArtifactMaxReinforceLevel()));
                    _label_current_option.text = string.Empty;
                    // When the shown level exceeds the stored one, the preview adds the base
                    // ability value to GetReinforceValue at the shown level.
                    if (_current_level > _item_taget.p_reinforce_level)
                    {
                        _label_current_option.text += string.Format("{0}: {1} [00FF00]▶ ({2})", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_taget.p_data._ability_type), _item_taget.p_ability_reinforce, _item_taget.p_data._ability_value + _item_taget.p_data.GetReinforceValue(_current_level));
                    }
                    else
                        _label_current_option.text += string.Format("{0}: {1}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_taget.p_data._ability_type), _item_taget.p_ability_reinforce);
                }
            }
        }
    }

    #endregion
}
