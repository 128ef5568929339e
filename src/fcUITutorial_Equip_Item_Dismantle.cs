/*
 * Walks the player through opening a dismantle box, dismantling an item, auto-reinforcing an equip
 * item and equipping it, one highlighted control at a time. Each StepN method finds a UI object
 * and focuses it with a tag. When the player presses that control, Event_Click receives the tag,
 * runs the matching UI action itself and schedules the next step through NextStep. Inventory steps
 * store the matched slot index in _item_index, and the following Event_Click branch hands it to
 * Call_SlotCallback, so each search must run before its click. The smithing result popup is
 * watched twice through _show_result and _ok_result: once after dismantling and once after
 * reinforcing.
 */
using System;
using UnityEngine;

public class fcUITutorial_Equip_Item_Dismantle : fcUITutorial
{
    /// <summary>
    /// Tags passed to FocusUI and matched in Event_Click. Several differ from the name of the
    /// object they are put on; for example, _btn_open_box is set on the object found as
    /// Btn_Action_Long.
    /// </summary>
    const string _hero_info_btn = "Btn_Hero";
    /// <summary>
    /// Prefix of an inventory slot object name: index 4 gives "item index:4".
    /// </summary>
    const string _item_string = "item index:";
    const string _item_box = "Item_Box";
    const string _item_1 = "Item_1";
    const string _item_2 = "Item_2";
    const string _item_3 = "Item_3";
    const string _btn_smithing = "Btn_Smithing";
    const string _btn_dismantle = "Btn_Dismantle";
    const string _btn_process = "Btn_Process";
    const string _btn_smithing_tab = "Btn_Smithing_Tab";
    const string _btn_reinforce = "Btn_Reinforce";
    const string _btn_open_box = "Btn_Action_1";
    const string _btn_action = "Btn_Action_2";
    const string _btn_action_equip = "Btn_Action_3";
    const string _btn_auto_reinforce = "Btn_AutoReinforce";
    const string _btn_equip_tab = "Btn_Equip_tab";
    const string _btn_open_ok_1 = "Btn_Open_Ok_1";
    const string _btn_open_ok_2 = "Btn_Open_Ok_2";
    const string _btn_open_ok_3 = "Btn_Open_Ok_3";
    const string _btn_open_ok_4 = "Btn_Open_Ok_4";

    /// <summary>
    /// Slot index from the latest GetItemIndex search. A value below zero means no slot matched,
    /// and the searching step then ends the tutorial instead of focusing a slot.
    /// </summary>
    int _item_index;

    /// <summary>
    /// Becomes true once the smithing result popup has been seen open; _ok_result becomes true once
    /// it has been seen closed again. Together they order the two phases of Check_Result and
    /// Check_Reinfore_Result.
    /// </summary>
    bool _show_result;
    bool _ok_result;

    void Awake()
    {
        // S_Talkbox is registered as the first step; the later steps follow from NextStep calls.
        SetStartFunc(S_Talkbox);
    }
    /// <summary>
    /// Each branch performs the real action of the pressed control and then queues the next step.
    /// The third NextStep argument is the delay before that step, and it is 1 rather than 0.5 after
    /// opening the inventory and the dismantle view.
    /// </summary>
    void Event_Click(string name)
    {
        if (name == _hero_info_btn)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
            fcSingleton<fcUIManager>.Instance.ShowInven();
            // Hides the step object while the inventory opens; Step3 then searches the inventory
            // for the box.
            _go_step.SetActive(false);
            NextStep(Step3, null, 1);
        }
        else if (name == _item_box)
        {
            // Opens the slot that Step3 found, so _item_index must still hold that index.
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step4, null, 0.5f);
        }
        else if (name == _btn_open_box)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
            NextStep(Step5, null, 0.5f);
        }
        else if (name == _btn_open_ok_1)
        {
            // Each of the four reward popup OK presses has its own tag. This lets the same Btn_OK
            // object move the tutorial on one press at a time, from Step6_1 through Step6_4.
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide();
            NextStep(Step6_1, null, 0.5f);
        }
        else if (name == _btn_open_ok_2)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide();
            NextStep(Step6_2, null, 0.5f);
        }
        else if (name == _btn_open_ok_3)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide();
            NextStep(Step6_3, null, 0.5f);
        }
        else if (name == _btn_open_ok_4)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide();
            NextStep(Step6_4, null, 0.5f);
        }
        else if (name == _item_1)
        {
            // Same slot call as for the box, but _item_index now holds the dismantle target found
            // by Step6_4.
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step7, null, 0.5f);

        }
        else if (name == _btn_smithing)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.EventClickByButtonName(_btn_smithing);
            NextStep(Step8, null, 0.5f);
        }
        else if (name == _btn_dismantle)
        {
            // The dismantle view is opened through the popup's button handler, so the same path as
            // a real button press is used.
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.EventClickByButtonName(_btn_dismantle);
            NextStep(Step9, null, 1);
        }
        else if (name == _btn_process)
        {
            // Starts the dismantle. Check_Result is handed to NextStep alongside Step10 to follow
            // the result popup.
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_view_dismantle.Process();
            NextStep(Step10, Check_Result, 0.5f);
        }
        else if (name == _btn_smithing_tab)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
            NextStep(Step11, null, 0.5f);
        }
        else if (name == _btn_reinforce)
        {
            // Switches the smithing UI to its reinforce view before Step12 searches the inventory
            // for an item to reinforce.
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Reinforce);
            NextStep(Step12, null, 0.5f);
        }
        else if (name == _item_2)
        {
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step13, null, 0.5f);

        }
        else if (name == _btn_action)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
            NextStep(Step14, null, 0.5f);

        }
        else if (name == _btn_auto_reinforce)
        {
            // Passes true to Process_Reinforce for the auto reinforce. Step15 resets the result
            // flags that Check_Reinfore_Result then reuses.
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_view_reinforce.Process_Reinforce(true);
            NextStep(Step15, Check_Reinfore_Result, 0.5f);

        }
        else if (name == _btn_equip_tab)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Equip);
            NextStep(Step16, null, 0.5f);
        }
        else if (name == _item_3)
        {
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step17, null, 0.5f);

        }
        else if (name == _btn_action_equip)
        {
            // Equips the item found by Step16 and closes with the final message.
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
            NextStep(EndTutorial, null, 1);

        }
    }
    // 진행 스크립트
    void S_Talkbox()
    {
        // Checks p_chat for null before reading p_is_active, and closes the chat only when it is
        // open.
        if (fcSingleton<fcUIManager>.Instance.p_chat != null ? fcSingleton<fcUIManager>.Instance.p_chat.p_is_active : false)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }
        // Hides the full background while the opening message is shown.
        p_full_bg.SetActive(false);
        AddMessage("GT_Tutorial_23_1", () => { NextStep(Step2); });
    }
    void Step2()
    {
        GameObject main = null;
        // When the current UI type value is 57, the hero button is looked up under UIM_Stage;
        // otherwise it is looked up under UIM_Main.
        if ((int)fcSingleton<fcUIManager>.Instance.m_iCurUIType == 57)
            main = FindUI(null, "UIM_Stage");
        else
            main = FindUI(null, "UIM_Main");
        GameObject obj = FindUI(main, _hero_info_btn);
        FocusUI(obj.gameObject, _hero_info_btn);
    }
    void Step3()
    {
        // Finds the slot of a usable item whose key equals the data manager's dismantle box key.
        // Slots without an fcUIM_ItemSlot component or without item info never match.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(item =>
        {
            fcUIM_ItemSlot itemslot = item.Target.GetComponent<fcUIM_ItemSlot>();
            if (itemslot != null)
                if (itemslot.p_item_info != null && itemslot.p_item_info.IsUseItem() && itemslot.p_item_info.p_key == fcSingleton<fcDataManager>.Instance._other_data._dismantle_box_key)
                    return true;
            return false;
        });
        // With no box in the inventory there is nothing to open, so the tutorial ends at once.
        if (_item_index < 0)
        {
            EndTutorialReq();
        }
        else
        {
            string name = _item_string + _item_index.ToString();
            GameObject main = FindUI(null, "ScrollView_Inven");
            GameObject obj = FindUI(main, name);
            FocusUI(obj.gameObject, _item_box);
        }
    }
    void Step4()
    {
        // The focus is put on Btn_Action_Long but tagged as _btn_open_box, so the click runs the
        // item popup's Action, which opens the box.
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        GameObject obj = FindUI(main, "Btn_Action_Long");
        FocusUI(obj.gameObject, _btn_open_box);
    }
    void Step5()
    {
        GameObject main = FindUI(null, "UIG_RewardPopup");
        GameObject obj = FindUI(main, "Btn_OK");
        FocusUI(obj.gameObject, _btn_open_ok_1);
    }
    void Step6_1()
    {
        GameObject main = FindUI(null, "UIG_RewardPopup");
        GameObject obj = FindUI(main, "Btn_OK");
        FocusUI(obj.gameObject, _btn_open_ok_2);
    }
    void Step6_2()
    {
        GameObject main = FindUI(null, "UIG_RewardPopup");
        GameObject obj = FindUI(main, "Btn_OK");
        FocusUI(obj.gameObject, _btn_open_ok_3);
    }
    void Step6_3()
    {
        GameObject main = FindUI(null, "UIG_RewardPopup");
        GameObject obj = FindUI(main, "Btn_OK");
        FocusUI(obj.gameObject, _btn_open_ok_4);
    }
    void Step6_4()
    {
        // Looks for any slot whose item key is in the dismantle item key list. Unlike Step3, it
        // does not require a usable item.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(item =>
        {
            fcUIM_ItemSlot itemslot = item.Target.GetComponent<fcUIM_ItemSlot>();
            if (itemslot != null)
                if (itemslot.p_item_info != null && fcSingleton<fcDataManager>.Instance._other_data.p_dismantle_item_key_list.Contains(itemslot.p_item_info.p_key))
                    return true;
            return false;
        });
        if (_item_index < 0)
        {
            EndTutorialReq();
        }
        else
        {
            string name = _item_string + _item_index.ToString();
            GameObject main = FindUI(null, "ScrollView_Inven");
            GameObject obj = FindUI(main, name);
            FocusUI(obj.gameObject, _item_1);
        }
    }
    void Step7()
    {
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        GameObject obj = FindUI(main, _btn_smithing);
        FocusUI(obj.gameObject, _btn_smithing);
    }
    void Step8()
    {
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        GameObject obj = FindUI(main, _btn_smithing);
        // The dismantle button is searched for beneath the smithing button object, not directly
        // under the popup.
        obj = FindUI(obj, _btn_dismantle);
        FocusUI(obj.gameObject, _btn_dismantle);
    }
    void Step9()
    {
        GameObject main = FindUI(null, "UIM_HeroInfo_View_Smithing_Dismantle");
        GameObject obj = FindUI(main, _btn_process);
        FocusUI(obj.gameObject, _btn_process);
    }
    void Step10()
    {
        // Only hides the full background. Progress from here depends on Check_Result seeing the
        // result popup open and then close.
        p_full_bg.SetActive(false);
    }
    /// <summary>
    /// Two-phase watcher. The first phase waits for p_show to become true, and the second waits for
    /// it to turn false again before the next message is shown. Checking for the closed state alone
    /// would succeed before the popup had appeared at all. Once _ok_result is set, both branches
    /// are skipped, so the message is added only once.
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
                AddMessage("GT_Tutorial_23_2", () =>
                {
                    GameObject main = FindUI(null, "UIM_HeroInfo_View_Base");
                    GameObject obj = FindUI(main, _btn_smithing);
                    // Focuses the smithing button on the base view but tags it _btn_smithing_tab,
                    // whose click switches to the smithing scene.
                    FocusUI(obj.gameObject, _btn_smithing_tab);
                });
            }
        }
    }
    void Step11()
    {
        GameObject main = FindUI(null, "UIM_HeroInfo_View_Base");
        GameObject obj = FindUI(main, "Tab_Equip");
        // The reinforce button is searched for inside Tab_Equip rather than directly under the
        // base view.
        obj = FindUI(obj, _btn_reinforce);
        FocusUI(obj.gameObject, _btn_reinforce);
    }
    void Step12()
    {
        // Picks an equip item with grade value 0 that can still be reinforced. With a maximum of
        // 10, levels 0 to 9 match and level 10 does not.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(item =>
        {
            fcUIM_ItemSlot itemslot = item.Target.GetComponent<fcUIM_ItemSlot>();
            if (itemslot != null)
                if (itemslot.p_item_info != null)
                    if (itemslot.p_item_info.p_data.p_item_type == fcE_ITEM_TYPE.Equip)
                        if ((int)itemslot.p_item_info.p_data.p_item_grade == 0 && itemslot.p_item_info.p_reinforce_level < fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce)
                            return true;
            return false;
        });
        if (_item_index < 0)
        {
            // Ends through the final message rather than through a direct EndTutorialReq.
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
    void Step13()
    {
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        GameObject obj = FindUI(main, "Btn_Action_Long");
        FocusUI(obj.gameObject, _btn_action);
    }
    void Step14()
    {
        // The auto reinforce button is looked up in the smithing scene, which the previous Action
        // click has brought up.
        GameObject main = FindUI(null, "UIM_HeroInfo_Scene_Smithing");
        GameObject obj = FindUI(main, _btn_auto_reinforce);
        FocusUI(obj.gameObject, _btn_auto_reinforce);
    }
    void Step15()
    {
        p_full_bg.SetActive(false);
        // Check_Result left both flags true. Clearing them lets Check_Reinfore_Result run its two
        // phases from the start.
        _show_result = false;
        _ok_result = false;
    }
    /// <summary>
    /// Same two-phase wait as Check_Result. Once the result popup closes, it focuses the Btn_Equip
    /// object, tagged as the equip tab, without showing a message.
    /// </summary>
    void Check_Reinfore_Result()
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
                GameObject main = FindUI(null, "UIM_HeroInfo_View_Base");
                GameObject obj = FindUI(main, "Btn_Equip");
                FocusUI(obj.gameObject, _btn_equip_tab);
            }
        }
    }
    void Step16()
    {
        // Counterpart of Step12's filter: a grade-0 equip item whose reinforce level equals the
        // maximum. With a maximum of 10, only level 10 matches.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(item =>
        {
            fcUIM_ItemSlot itemslot = item.Target.GetComponent<fcUIM_ItemSlot>();
            if (itemslot != null)
                if (itemslot.p_item_info != null)
                    if (itemslot.p_item_info.p_data.p_item_type == fcE_ITEM_TYPE.Equip)
                        if ((int)itemslot.p_item_info.p_data.p_item_grade == 0 && itemslot.p_item_info.p_reinforce_level == fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce)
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
            FocusUI(obj.gameObject, _item_3);
        }
    }
    void Step17()
    {
        GameObject main = FindUI(null, "UIM_Popup_ItemInfo");
        // Focuses the popup's plain Btn_Action. Its click runs Action and then the final message.
        GameObject obj = FindUI(main, "Btn_Action");
        FocusUI(obj.gameObject, _btn_action_equip);
    }
    void EndTutorial()
    {
        // The tutorial end is requested only after the closing message's callback runs.
        AddMessage("GT_Tutorial_23_3", () => { EndTutorialReq(); });
    }
}
