/*
 * Guides the player through combining a fully reinforced equip item, using the item popup's
 * smithing and combination views. Step2 first searches the equipped slots and keeps any match in
 * _equip_slot. Failing that, Step2_1 searches the inventory and keeps a slot index in _item_index.
 * Either choice leads Event_Click to Step3, and the popup buttons are then focused in order until
 * the combination runs. Check_Result then waits for the result popup to open and close before the
 * closing message.
 */
using System;
using UnityEngine;

public class fcUITutorial_Equip_Item_GradeUp : fcUITutorial
{
    const string _item_string = "item index:";
    const string _item_1 = "Item_1";
    const string _item_2 = "Item_2";
    const string _btn_action = "Btn_Action_Long";
    const string _btn_smithing = "Btn_Smithing";
    const string _btn_combination = "Btn_Combination";
    const string _btn_process = "Btn_Process";

    int _item_index;
    /// <summary>
    /// Equipped slot chosen by Step2. Its click event is triggered when the _item_1 tag is pressed.
    /// </summary>
    fcUIM_ItemSlot _equip_slot;

    bool _show_result;
    bool _ok_result;

    void Awake()
    {
        SetStartFunc(S_Talkbox);
    }
    void Event_Click(string name)
    {
        if (name == _item_1)
        {
            _equip_slot.CilickEvent();
            NextStep(Step3, null, 0.3f);
        }
        if (name == _item_2)
        {
            // Opens the inventory slot stored by Step2_1.
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step3, null, 0.3f);

        }
        else if (name == _btn_smithing)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.EventClickByButtonName(_btn_smithing);
            NextStep(Step4, null, 0.5f);
        }
        else if (name == _btn_combination)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.EventClickByButtonName(_btn_combination);
            NextStep(Step5, null, 1);
        }
        else if (name == _btn_process)
        {
            // Starts the combination, with Check_Result following the result popup.
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_view_combination.Process_Combination();
            NextStep(Step6, Check_Result, 0.5f);
        }
    }
    // 진행 스크립트
    void S_Talkbox()
    {
        if (fcSingleton<fcUIManager>.Instance.p_chat != null ? fcSingleton<fcUIManager>.Instance.p_chat.p_is_active : false)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }
        p_full_bg.SetActive(false);
        AddMessage("GT_Tutorial_24_1", () => { NextStep(Step2); });
    }
    void Step2()
    {
        GameObject slot = null;
        // Enum.GetValues yields every equip type. None and Count are skipped, and the loop stops
        // at the first slot whose item is at or above the maximum reinforce level and has grade
        // value 0.
        foreach (fcE_ITEM_EQUIP_TYPE iter in Enum.GetValues(typeof(fcE_ITEM_EQUIP_TYPE)))
        {
            if (iter == fcE_ITEM_EQUIP_TYPE.None || iter == fcE_ITEM_EQUIP_TYPE.Count)
                continue;
            fcUIM_ItemSlot equip = fcSingleton<fcUIManager>.Instance.p_equip_view.GetEquipItemSlot(iter);
            if (equip != null)
            {
                if (equip.p_item_info != null)
                    if (equip.p_item_info.p_reinforce_level >= fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce && (int)equip.p_item_info.p_data.p_item_grade == 0)
                    {
                        _equip_slot = equip;
                        slot = equip.gameObject;
                        break;
                    }
            }
        }
        // When no equipped item qualifies, the inventory is searched instead.
        if (slot == null)
        {
            Step2_1();
        }
        else
        {
            FocusUI(slot.gameObject, _item_1);
        }
    }
    void Step2_1()
    {
        // Inventory fallback: an equip item at or above the maximum reinforce level whose combine
        // group key is non-zero. Unlike Step2, the grade is not checked here.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(item =>
        {
            fcUIM_ItemSlot itemslot = item.Target.GetComponent<fcUIM_ItemSlot>();
            if (itemslot != null)
                if (itemslot.p_item_info != null)
                    if (itemslot.p_item_info.p_data.p_item_type == fcE_ITEM_TYPE.Equip)
                        if (itemslot.p_item_info.p_reinforce_level >= fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce && 0 != itemslot.p_item_info.p_data._item_combine_group_key)
                            return true;
            return false;
        });
        if (_item_index < 0)
        {
            EndTutorial();
        }
        else
        {
            string name = _item_string + _item_index.ToString();
            GameObject main = FindUI(null, "ScrollView_Inven");
            GameObject obj = FindUI(main, name);
            FocusUI(obj.gameObject, _item_2);
        }
    }
    void Step3()
    {
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        GameObject obj = FindUI(main, _btn_smithing);
        FocusUI(obj.gameObject, _btn_smithing);
    }
    void Step4()
    {
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        GameObject obj = FindUI(main, _btn_smithing);
        // The combination button is searched for beneath the smithing button object.
        obj = FindUI(obj, _btn_combination);
        FocusUI(obj.gameObject, _btn_combination);
    }
    void Step5()
    {
        GameObject main = FindUI(null, "UIM_HeroInfo_View_Smithing_Combination");
        GameObject obj = FindUI(main, _btn_process);
        FocusUI(obj.gameObject, _btn_process);
    }
    void Step6()
    {
        p_full_bg.SetActive(false);
    }
    /// <summary>
    /// Two-phase wait. The result popup must first be seen open and then closed, and only then is
    /// the last message queued, once.
    /// </summary>
    void Check_Result()
    {
        if (!_show_result)
        {
            if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.p_show)
            {
                _show_result = true;
            }
        }
        else if (!_ok_result)
        {
            if (!fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.p_show)
            {
                _ok_result = true;
                AddMessage("GT_Tutorial_24_2", () => { EndTutorialReq(); });
            }
        }
    }
    void EndTutorial()
    {
    }
}
