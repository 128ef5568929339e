/*
 * Walks the player through opening a usable item box and then equipping three items, one focused
 * button at a time. Awake registers S_Talkbox. Each StepN finds a target by UI path and calls
 * FocusUI with a name that Event_Click later receives. That click runs the real UI action and
 * schedules the next step with a delay. _item_index is shared: it names the inventory slot to
 * focus and is also passed to Call_SlotCallback on the click. When no matching item is found, the
 * tutorial ends early through EndTutorialReq.
 */
using System;
using UnityEngine;

public class fcUITutorial_Equip_Item : fcUITutorial
{
	private const string _hero_info_btn			= "Btn_Hero";

    private const string _Btn_Exit			    = "Btn_Exit";

    /// <summary>
    /// The prefix plus an inventory index gives a slot's object name; index 4 gives "item index:4".
    /// </summary>
    private const string _item_string			= "item index:";

    private const string _item_box			    = "Item_Box";
    private const string _item_1			    = "Item_1";
    private const string _item_2			    = "Item_2";
    private const string _item_3			    = "Item_3";

    private const string _btn_open_box		    = "Btn_Action_Long";
    private const string _btn_equip_1		    = "Btn_Action_1";
    private const string _btn_equip_2		    = "Btn_Action_2";
    private const string _btn_equip_3		    = "Btn_Action_3";

    /// <summary>
    /// These are focus names only; Steps 5 to 7 find the object named Btn_OK, or Btn_Check, in the
    /// reward popup.
    /// </summary>
    private const string _btn_open_ok_1		    = "Btn_Open_Ok_1";
    private const string _btn_open_ok_2		    = "Btn_Open_Ok_2";
    private const string _btn_open_ok_3		    = "Btn_Open_Ok_3";

    /// <summary>
    /// Set by Step3, Step8, Step10 and Step12. A negative value means no slot matched.
    /// </summary>
    private int _item_index = 0;

	void Awake()
	{
        SetStartFunc(S_Talkbox);
	}

    //===================================================
    void Event_Click(string name)
    {
        if (name == _hero_info_btn)
        {
            // Reserves a scene with the UI manager, opens the inventory, hides the step object and
            // schedules Step3 one second later.
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
            fcSingleton<fcUIManager>.Instance.ShowInven();
            _go_step.SetActive(false);

            NextStep(Step3, null, 1.0f);
        }
        else if (name == _item_box)
        {
            // Opens the slot found in Step3. Step4 then focuses the open button on the item info
            // popup.
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step4, null, 0.5f);
        }
        else if (name == _btn_open_box)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
            NextStep(Step5, null, 0.8f);
        }
        else if (name == _btn_open_ok_1)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(true);
            NextStep(Step6, null, 0.5f);
        }
        else if (name == _btn_open_ok_2)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(true);

            NextStep(Step7, null, 0.5f);
        }
        else if (name == _btn_open_ok_3)
        {
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(true);
            NextStep(Step8, null, 0.5f);
        }
        else if (name == _item_1)
        {
            // Item clicks use the index stored by the step before them, so each slot click must
            // follow its search step.
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);

            NextStep(Step9, null, 0.5f);
        }
        else if (name == _btn_equip_1)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();

            NextStep(Step10, null, 0.5f);
        }
        else if (name == _item_2)
        {
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);

            NextStep(Step11, null, 0.5f);
        }
        else if (name == _btn_equip_2)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();

            NextStep(Step12, null, 0.5f);
        }
        else if (name == _item_3)
        {
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);

            NextStep(Step13, null, 0.5f);
        }
        else if (name == _btn_equip_3)
        {
            // The last equip action is passed to EndTutorialReq_Delay instead of being called
            // directly, and the exit button is focused next.
            EndTutorialReq_Delay(
                () =>
                {
                    fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
                }
            );

            NextStep(S_CloseBtn, null, 0.5f);
        }
        else if (name == _Btn_Exit)
        {
            // Ends the tutorial by key and then returns to the previous scene.
            fcSingleton<fcTutorialManager>.Instance.EndTutorial(p_key);
            fcSingleton<fcUIManager>.Instance.MovePrevScene();
        }
    }

    void S_Talkbox()
    {
        // Closes the chat window first if it exists and is active.
        if (fcSingleton<fcUIManager>.Instance.p_chat != null &&
            fcSingleton<fcUIManager>.Instance.p_chat.p_is_active == true)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }

        _go_step.SetActive(false);
        p_full_bg.SetActive(true);

        AddMessage("GT_Tutorial_5",
                () =>
                {
                    NextStep(Step2);
                }
            );
    }


    void Step2()
    {
        GameObject targetUI = null;
        // When m_iCurUIType is 57 the hero button is looked up under UIM_Stage; otherwise it is
        // looked up under UIM_Main.
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 57)
        {
            targetUI = FindUI(null, "UIM_Stage");
        }
        else
        {
            targetUI = FindUI(null, "UIM_Main");
        }

        targetUI = FindUI(targetUI, _hero_info_btn);
        FocusUI(targetUI, _hero_info_btn);
    }

    void Step3()
    {
        // Matches the first slot whose item info reports IsUseItem.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(
           item =>
           {
               fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
               if (slot != null && slot.p_item_info != null && slot.p_item_info.IsUseItem() == true)
               {
                   return true;
               }

               return false;
           }
        );

        // With no usable item, the tutorial ends here and nothing is focused.
        if (_item_index < 0)
        {
            EndTutorialReq();
            return;
        }
        String item_name = _item_string + _item_index;

        GameObject targetUI = FindUI(null, "ScrollView_Inven");
        targetUI = FindUI(targetUI, item_name);

        // forcus
        FocusUI(targetUI, _item_box);
    }

    void Step4()
    {
        GameObject targetUI = FindUI(null, "UIM_Popup_ItemInfo");
        targetUI = FindUI(targetUI, _btn_open_box);

        FocusUI(targetUI, _btn_open_box);
    }

    void Step5()
    {
        GameObject reward_ui = FindUI(null, "UIG_RewardPopup");
        GameObject targetUI = FindUI(reward_ui, "Btn_OK");

        FocusUI(targetUI, _btn_open_ok_1);
    }
    void Step6()
    {
        GameObject reward_ui = FindUI(null, "UIG_RewardPopup");
        GameObject targetUI = FindUI(reward_ui, "Btn_OK");

        FocusUI(targetUI, _btn_open_ok_2);
    }

    void Step7()
    {
        GameObject reward_ui = FindUI(null, "UIG_RewardPopup");
        GameObject targetUI = FindUI(reward_ui, "Btn_OK");

        // If Btn_OK is inactive in the reward popup, Btn_Check is focused instead.
        if (targetUI.activeSelf == false)
        {
            targetUI = FindUI(reward_ui, "Btn_Check");
        }

        FocusUI(targetUI, _btn_open_ok_3);
    }

    void Step8()
    {
        // Steps 8, 10 and 12 run the same search; FindEquipItem skips items the hero's equip
        // manager already holds, so a later search can find a different item once an earlier one
        // has been equipped.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(FindEquipItem);
        if (_item_index < 0)
        {
            EndTutorialReq();
            return;
        }
        String item_name = _item_string + _item_index;

        GameObject targetUI = FindUI(null, "ScrollView_Inven");
        targetUI = FindUI(targetUI, item_name);

        // forcus
        FocusUI(targetUI, _item_1);
    }

    void Step9()
    {
        GameObject targetUI = FindUI(null, "UIM_Popup_ItemInfo");
        targetUI = FindUI(targetUI, "Btn_Action");

        FocusUI(targetUI, _btn_equip_1);
    }

    void Step10()
    {
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(FindEquipItem);
        if (_item_index < 0)
        {
            EndTutorialReq();
            return;
        }
        String item_name = _item_string + _item_index;

        GameObject targetUI = FindUI(null, "ScrollView_Inven");
        targetUI = FindUI(targetUI, item_name);

        // forcus
        FocusUI(targetUI, _item_2);
    }

    void Step11()
    {
        GameObject targetUI = FindUI(null, "UIM_Popup_ItemInfo");
        targetUI = FindUI(targetUI, "Btn_Action");

        FocusUI(targetUI, _btn_equip_2);
    }

    void Step12()
    {
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex(FindEquipItem);
        if (_item_index < 0)
        {
            EndTutorialReq();
            return;
        }
        String item_name = _item_string + _item_index;

        GameObject targetUI = FindUI(null, "ScrollView_Inven");
        targetUI = FindUI(targetUI, item_name);

        // forcus
        FocusUI(targetUI, _item_3);
    }

    void Step13()
    {
        GameObject targetUI = FindUI(null, "UIM_Popup_ItemInfo");
        targetUI = FindUI(targetUI, "Btn_Action");

        FocusUI(targetUI, _btn_equip_3);
    }

    void S_CloseBtn()
    {        
        GameObject targetUI = FindUI(null,    "UIM_TitleBar");
        targetUI = FindUI(targetUI,         _Btn_Exit);

        FocusUI(targetUI, _Btn_Exit);
    }

    /// <summary>
    /// Accepts a slot only if it holds an equip item whose key the hero's equip manager cannot
    /// find.
    /// </summary>
    bool FindEquipItem(ListItem item)
    {
        fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
        if (slot != null && slot.p_item_info != null && slot.p_item_info.IsEquipItem() == true)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_equip_manager.FindItem(slot.p_item_info.p_key) == null)
            {
                return true;
            }
        }

        return false;
    }
    //================================
}
