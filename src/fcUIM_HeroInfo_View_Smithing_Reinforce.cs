/*
 * Drives the smithing screen's equipment-reinforce panel: the player picks an equipment item, the
 * panel shows its reinforce count, stat gain, material and gold cost, and sends a reinforce
 * request for one step or for as many steps as can be paid for. SelectItem stores the target, and
 * UpdateInfo either clears the panel or calls ResetInfoData. ResetInfoData fills the _need_* cost
 * fields, applies any discount event and shows the repeat count from GetAbleMaxCount.
 * Process_Reinforce reads those same cost fields after IsCanProcessReinforce checks them, so costs
 * must be refreshed after any selection change before a request is sent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_Smithing_Reinforce : MonoBehaviour
{
    // smithing
    fcItemInfo _item_taget;
    GameObject _go_btn_process;
    GameObject _go_btn_auto_reinforce;
    GameObject _go_btn_reprocess;
    GameObject _go_metarial_available;
    fcUIM_ItemSlot _item_slot;
    UITexture _icon_meterial;
    UILabel _label_reinforce_count;
    UILabel _label_meterial;
    UILabel _label_meterial_count;
    UILabel _label_reinforce_value;
    UILabel _label_reinforce_range;
    UILabel _label_process_price;
    UILabel _label_auto_reinforce_price;
    /// <summary>
    /// Per-step gold cost after any discount, plus the material key and count. ResetInfoData fills
    /// these and the no-target branch of UpdateInfo zeroes them.
    /// </summary>
    int _need_price;
    int _need_material_key;
    int _need_material_cnt;
    /// <summary>
    /// Cache behind p_material_info; UpdateInfo nulls it so the next read fetches the owned stack
    /// again.
    /// </summary>
    fcItemInfo _material_info;
    GameObject _reinforce_sale_label;
    /// <summary>
    /// Discount percent from the reinforcement discount event, e.g. 15 for a 15% price cut; 0 means
    /// no discount.
    /// </summary>
    int _reinforce_sale_value = 0;

    string _str_btn_close = "Btn_Close";
    string _str_btn_process = "Btn_Process";
    string _str_btn_auto_reinforce = "Btn_AutoReinforce";
    string _str_btn_Icon = "Icon_Item";
    string _str_btn_tip = "Btn_Tip";
    string _str_btn_icon_metarial = "Icon_Meterial";

    /// <summary>
    /// Returns 0 when no item is selected.
    /// </summary>
    public ulong p_item_taget_uid
    {
        get 
        {
            if (_item_taget != null)
                return _item_taget.p_uid;
            
            return 0;
        }
    }

    /// <summary>
    /// Returns the player's owned stack of the needed material, or null when no material is needed
    /// (key 0) or none is owned. It looks the item up again only when the cache is empty or holds a
    /// different key.
    /// </summary>
    fcItemInfo p_material_info
    {
        get 
        {
            if (_need_material_key == 0)
            {
                _material_info = null;
            }
            else if (_material_info == null || _material_info.p_key != _need_material_key)
            {
                _material_info = fcSingleton<fcPlayerInfo>.Instance.FindItemByKey(_need_material_key);
            }
            return _material_info;
        }
    }

    void Awake()
    {
        // Creates the item slot widget at runtime and reparents it under the Item_Background
        // child.
        var smithing_slot = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");

        _reinforce_sale_label = fcGameObject.FindChild(gameObject, "ReinforceSaleLabel");
        if (smithing_slot)
        {
            _item_slot = smithing_slot.GetComponent<fcUIM_ItemSlot>();
            _item_slot.ReplaceTransform(fcGameObject.FindChild(gameObject, "Item_Background").transform);
            // Clicking the slot toggles the result popup: it opens for this item unless the popup
            // already shows the same item key, in which case it closes.
            _item_slot._on_click_callback = delegate(fcUIM_ItemSlot slot)
            {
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

        // Each FindComponent fills the referenced field from the child with that name.
        fcGameObject.FindComponent(gameObject, "Icon_Meterial", ref _icon_meterial);
        fcGameObject.FindComponent(gameObject, "Label_ReinforceCount", ref _label_reinforce_count);
        fcGameObject.FindComponent(gameObject, "Label_Meterial", ref _label_meterial);
        fcGameObject.FindComponent(gameObject, "Label_MeterialCount", ref _label_meterial_count);
        fcGameObject.FindComponent(gameObject, "Label_ReinforceValue", ref _label_reinforce_value);
        fcGameObject.FindComponent(gameObject, "Label_ReinforceRange", ref _label_reinforce_range);
        fcGameObject.FindComponent(gameObject, "Label_Process_Price", ref _label_process_price);
        fcGameObject.FindComponent(gameObject, "Label_AutoReinforce_Price", ref _label_auto_reinforce_price);

        // Registers the buttons so clicks arrive in Event_Click by child name. Only the process
        // and auto buttons are kept, so their enabled colour can be toggled later.
        fcUIEventButton.EventClick(gameObject, _str_btn_close);
        _go_btn_process = fcUIEventButton.EventClick(gameObject, _str_btn_process);
        _go_btn_auto_reinforce = fcUIEventButton.EventClick(gameObject, _str_btn_auto_reinforce);
        fcUIEventButton.EventClick(gameObject, _str_btn_tip);
        fcUIEventButton.EventClick(gameObject, _str_btn_icon_metarial);

        _go_metarial_available = fcGameObject.FindChild(gameObject, "Available");
        ResetUILabel();
    }

    /// <summary>
    /// Unity runs this after Awake, so the labels are already bound here; the stat lines start
    /// blank until a target is shown.
    /// </summary>
    void OnEnable()
    {
        _label_reinforce_value.text = string.Empty;
        _label_reinforce_range.text = string.Empty;
    }

    void OnDisable()
    {
        // Closing the panel drops the selection, so reopening starts with nothing chosen.
        _item_taget = null;
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_About", "GT_ITEM_REINFORCE_ABOUT");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "GT_ITEM_REINFORCE_TITLE");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Reset", "GT_ITEM_REINFORCE_SELECTRESET");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process", "GT_ITEM_SMITHING_REINFORCE");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Reinforce_Process", "GT_ITEM_SMITHING_REINFORCE");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_AutoReinforce", "GT_Skill_Reinforce_Max_Level");
    }

    /// <summary>
    /// Toggles the target. Picking the current item again deselects it, null clears it, and a
    /// non-equipment item is ignored while the current target is kept. Calls while the panel is
    /// hidden do nothing.
    /// </summary>
    public void SelectItem(fcItemInfo send_item)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if(send_item != null && send_item.p_data.p_item_type != fcE_ITEM_TYPE.Equip)
        {
            return;
        }

        if (_item_taget == send_item)
        {
            _item_taget = null;
        }
        else
        {
            if(send_item != null)
            {
                send_item._show_equip_effect = true;
            }

            _item_taget = send_item;
        }

        UpdateInfo();
    }

    /// <summary>
    /// Rebuilds the whole panel from _item_taget: it shows costs and enables the buttons when an
    /// item is selected, and otherwise disables the buttons and zeroes the cost fields.
    /// </summary>
    void UpdateInfo()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Drops a target the player no longer owns, so later costs and requests never use an item
        // missing from the inventory.
        if (_item_taget != null && fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_taget.p_uid) == null)
        {
            _item_taget = null;
        }

        _label_reinforce_value.text = string.Empty;
        _label_reinforce_range.text = string.Empty;

        _go_metarial_available.SetActive(false);

        _material_info = null;

        if (_item_taget != null)
        {
            _item_slot.SetItem(_item_taget, false);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

            ResetInfoData();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, false);
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_auto_reinforce, false);

            _item_slot.SetItem(null, false);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

            _label_reinforce_count.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_REINFORCE_SELECT");
            _label_process_price.text = "0";
            _label_auto_reinforce_price.text = "0";
            _icon_meterial.mainTexture = null;
            _label_meterial.text = string.Empty;
            _label_meterial_count.text = string.Empty;

            _need_price = 0;
            _need_material_key = 0;
            _need_material_cnt = 0;
        }

        _SetEvent();

        UpdateMaker();
    }

    /// <summary>
    /// Clears all inventory highlights, then marks only the current target in red.
    /// </summary>
    public void UpdateMaker()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Reset
        fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

        if (_item_taget != null)
        {
            // 선택표시
            fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget, Color.red);
        }
    }

    public void UpdateView()
    {
        UpdateInfo();
    }

    /// <summary>
    /// Dispatches by button name. Close leaves the smithing view and returns at once.
    /// </summary>
    void Event_Click(string event_name)
    {
        if (event_name == _str_btn_close)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None);

            return;
        }
        else if (event_name == _str_btn_process)
        {
            Process_Reinforce(false);
        }
        else if(event_name == _str_btn_auto_reinforce)
        {
            // Auto reinforce first asks for confirmation; only OK continues, and any other answer
            // sends nothing.
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Check_Item_Auto_Reinforce", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) 
            {
                if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    return;

                Process_Reinforce(true);
            });            
        }
        else if(event_name == _str_btn_Icon)
        {
            SelectItem(null);
        }
        else if(event_name == _str_btn_tip)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Reinforce"), string.Empty);
        }

        // This is a separate check rather than another else-if, so it runs whatever the earlier
        // branches did. It opens a popup for a fresh item built from the needed material key.
        if (event_name == _str_btn_icon_metarial)
        {
            var item_info = new fcItemInfo(_need_material_key);

            if (item_info != null)
            {
                fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowMaterialPopup(item_info, null, true);
            }
        }
    }

    /// <summary>
    /// Checks in a fixed order: selection, item type, reinforce cap, material stock, then gold.
    /// Only the first failing check shows its message, and only when show_message is true.
    /// </summary>
    bool IsCanProcessReinforce(bool show_message = false)
    {
        if (_item_taget == null)
        {
            if(show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }

        if (_item_taget.p_data.p_item_type != fcE_ITEM_TYPE.Equip)
        {
            if(show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);
            
            return false;
        }

        // At or above the global cap (_max_item_reinforce) no further step is allowed. For
        // example, with a cap of 15, level 15 fails here.
        if (_item_taget.p_reinforce_level >= fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce)
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_REINFORCE_LIMIT", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }

        if (p_material_info == null || p_material_info._stack_count < _need_material_cnt)
        {
            if (show_message)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_REINFORCE_ITEM", fcE_MESSAGE_BOX_TYPE.OK);

            return false;
        }

        // When gold runs short, OK records the current UI type and part with SetReservationScene,
        // then switches to the shop's gold section.
        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < _need_price)
        {
            if (show_message)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) 
                {
                    
                    if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                            return;

                    fcSingleton<fcUIManager>.Instance.SetReservationScene(fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);

                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
                });
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sends a single-step request, or with is_auto_max the count from GetAbleMaxCount. The request
    /// carries the per-step price from the last ResetInfoData.
    /// </summary>
    public void Process_Reinforce(bool is_auto_max = false)
    {
        if (!IsCanProcessReinforce(true))
            return;

        // While the result panel is already open no new request is sent. This check comes after
        // validation, so error messages can still appear.
        if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.gameObject.activeSelf)
            return;

        fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Reinforce(_item_taget);

        int max_count = 1;

        if (is_auto_max)
        {
            max_count = GetAbleMaxCount();
        }

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_ReinforceReq(_item_taget.p_uid, _need_price, max_count);
    }

    /// <summary>
    /// Counts consecutive steps that stay within the reinforce cap, gold and material stock.
    /// Example: level 7, cap 10, price 100, gold 250, stack 5 and need 2 give 1 (8≤10, 100≤250,
    /// 5≥2), then 2 (9≤10, 200≤250, 5≥4). The third step fails because 300&gt;250, so the result is
    /// 2.
    /// </summary>
    int GetAbleMaxCount()
    {
        int count = 0;

        while (_item_taget.p_reinforce_level + (count + 1) <= fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce &&
            _need_price * (count + 1) <= fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold &&
            p_material_info != null && p_material_info._stack_count >= _need_material_cnt * (count + 1))
        {
            ++count;
        }

        return count;
    }

    void OnTweenAlpahaFinished_Close()
    {
        gameObject.SetActive(false);
    }

    // Button Event
    public void Process()
    {
        Event_Click(_str_btn_process);
    }

    /// <summary>
    /// Refreshes the discount only while the process button is active. The value is zeroed first
    /// because GetEvent fills it by ref; the badge shows when GetEvent returns true and reads like
    /// "15%".
    /// </summary>
    void _SetEvent()
    {
        if (_go_btn_process.activeSelf)
        {
            _reinforce_sale_value = 0;
            _reinforce_sale_label.SetActive(fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.ReinforcementDiscount, ref _reinforce_sale_value));
            if (_reinforce_sale_value != 0)
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(_reinforce_sale_label, "Label", _reinforce_sale_value + "%", false);
            }
        }
    }

    /// <summary>
    /// Waits one frame before setting the top pivot, repositioning the grid and resetting the
    /// scroll view.
    /// </summary>
    IEnumerator ItemPivot(UIScrollView scroll_view, UIGrid grid)
    {
        yield return null;

        scroll_view.contentPivot = UIWidget.Pivot.Top;

        if (grid != null)
            grid.Reposition();

        scroll_view.ResetPosition();

        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_reprocess, true, false);
    }

    /// <summary>
    /// Requires a non-null _item_taget. The remaining-count text replaces {cur_value} with cap
    /// minus level, e.g. cap 15 and level 4 show 11, and {max_value} with the cap.
    /// </summary>
    void ResetInfoData()
    {
        int max_reinforce = fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce;

        _label_reinforce_count.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_REINFORCE_COUNT");
        _label_reinforce_count.text = _label_reinforce_count.text.Replace("{cur_value}", (max_reinforce - _item_taget.p_reinforce_level).ToString());
        _label_reinforce_count.text = _label_reinforce_count.text.Replace("{max_value}", max_reinforce.ToString());

        // Stat lines are shown only for items with an ability type; otherwise they stay as
        // UpdateInfo cleared them. The bracketed hex prefixes are NGUI colour markup.
        if (_item_taget.p_data._ability_type > fcE_CHARACTER_STAT_TYPE.None)
        {
            _label_reinforce_value.text = string.Format("{0}: {1}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_taget.p_data._ability_type.ToString()), _item_taget.p_ability_reinforce.ToString());
            _label_reinforce_count.text = "[ff0000]" + _label_reinforce_count.text;

            _label_reinforce_range.text = string.Format("[ffff00]{0}{1}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_REINFORCE_VALUE"), _item_taget.p_data.p_add_reinforce_value);
        }


        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true);
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_auto_reinforce, true);

        _SetEvent();
        // Fills the material key, material count and base gold price for this item by ref,
        // overwriting the previous values.
        fcSingleton<fcDataManager>.Instance._other_data.GetReinforceCost(_item_taget.p_data, ref _need_material_key, ref _need_material_cnt, ref _need_price);
        // The discount uses _reinforce_sale_value as refreshed by the _SetEvent call just above.
        if(_reinforce_sale_value != 0)
        {
            // The discount is truncated to an int before it is subtracted. Example: 999 at 15%
            // gives 149.85, truncated to 149, so the price is 850.
            _need_price = _need_price - (int)((_reinforce_sale_value / 100.0f) * _need_price);
        }

        // The price turns red when the player's gold cannot cover one step.
        _label_process_price.text = _need_price > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold ? "[ff0000]" + fcSingleton<fcGameText>.Instance.GetNumberComma(_need_price) : fcSingleton<fcGameText>.Instance.GetNumberComma(_need_price);

        // 최대강화가능
        int max_count = GetAbleMaxCount();
        // The auto price is the per-step price times the affordable count, e.g. 850 × 2 = 1700.
        // The button label then gains "(+2)".
        _label_auto_reinforce_price.text = _need_price > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold ? "[ff0000]" + fcSingleton<fcGameText>.Instance.GetNumberComma(_need_price * max_count) : fcSingleton<fcGameText>.Instance.GetNumberComma(_need_price * max_count);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_AutoReinforce", fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Max_Level") + " (+" + max_count + ")", false);

        fcDataInfoItem material_item = null;

        if (p_material_info != null)
        {
            material_item = p_material_info.p_data;
        }
        else
        {
            // When no stack is owned, the material's name and icon come from the item data table
            // instead.
            material_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_need_material_key, fcE_DATAINFO_TYPE.Item);
        }

        fcSingleton<fcUIManager>.Instance.CreateTexture(_icon_meterial, material_item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

        _label_meterial.text = material_item.p_name;

        // A missing or short stack greys the icon and shows owned/needed in red, with an owned
        // count of 0 when there is no stack.
        if (p_material_info == null || p_material_info._stack_count < _need_material_cnt)
        {
            _icon_meterial.color = Color.gray;
            _label_meterial_count.text = string.Format("[ff0000]{0}/{1}", p_material_info == null ? 0 : p_material_info._stack_count, _need_material_cnt);
        }
        else
        {
            _icon_meterial.color = Color.white;
            _label_meterial_count.text = string.Format("[ffffff]{0}/{1}", p_material_info._stack_count, _need_material_cnt);
        }

        // 제련수급정보
        var list = fcSingleton<fcDataManager>.Instance.GetCombineAlchemyListByResultItemKey(material_item._key);
        // Shows the Available marker when any alchemy recipe that produces this material can
        // currently be made at least once.
        for (int i = 0; i < list.Count; ++i)
        {
            if (fcUIM_HeroInfo_View_Smithing_Alchemy.GetMaxCount(list[i]) > 0)
            {
                _go_metarial_available.SetActive(true);
                break;
            }
        }
    }
}
