/*
 * Tutorial for equipping an artifact. IsRun first decides whether it applies: an already-equipped
 * artifact ends it on the spot, and an artifact in the inventory lets it run. Once running, the
 * steps open the artifact view, find the inventory slot of the first artifact and focus it. They
 * then focus the item info popup's action button and finish with a message. Step2 stores the slot
 * index in _item_index, which Event_Click uses when the focused slot is clicked.
 */
using UnityEngine;
using System;

public class fcUITutorial_Artifact_EquipOn : fcUITutorial
{
    private const string _btn_atifact_view = "Btn_Artifact";

    private const string _item_string = "item index:";
    /// <summary>
    /// Set by Step2 and passed to Call_SlotCallback when the focused slot is clicked.
    /// </summary>
    private int _item_index = 0;

    private const string _item_box = "Item_Box";
    private const string _item_1 = "Item_1";
    private const string _btn_equip_1 = "Btn_Action_1";

    private void Awake()
    {
        SetStartFunc(S_Talkbox);
    }

    /// <summary>
    /// Equipped items are checked first, then the inventory. For example, with an artifact equipped
    /// the result is false even if another artifact is in the inventory.
    /// </summary>
    public override bool IsRun(int tutorial_key)
    {
        bool ret = false;

        //장착되있는 데이터가 있는지 확인
        for(int i=0;i<fcSingleton<fcPlayerInfo>.Instance.p_hero_equip_manamger.p_item_count;++i)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_hero_equip_manamger.p_item_list[i].p_data.p_item_type == 
                        fcE_ITEM_TYPE.Artifact)
            {
                // The tutorial is ended here, with p_key set to this tutorial's key, and false
                // keeps it from running.
                p_key = tutorial_key;

                this.EndTutorialReq(null);
                return false;
            }
        }

        //인벤 확인
        for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_count; ++i)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_list[i].p_data.p_item_type ==
                fcE_ITEM_TYPE.Artifact)
            {
                return true;
            }

        }

        // Reached only when no artifact is equipped or in the inventory, so the result is false.
        return ret;
    }

    private void Event_Click(string name)
    {
        if (name == _btn_atifact_view)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Artifact);
            NextStep(Step2, delay: 0.3f);
        }
        else if (name == _item_1)
        {
            fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
            NextStep(Step3, delay: 0.5f);
        }
        else if (name == _btn_equip_1)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
            NextStep(EndTutorial, delay: 0.5f );
        }
    }

    private void S_Talkbox()
    {
        if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        // Both _go_step and the full background are hidden before the first message.
        _go_step.SetActive(false);
        p_full_bg.SetActive(false);

        AddMessage("GT_Tutorial_27_1", () =>
        {
            NextStep(Step1, delay: 0);
        });
    }

    private void Step1()
    {
        var base_go = FindUI(null, "UIM_HeroInfo_View_Base");
        base_go = FindUI(base_go, _btn_atifact_view);

        FocusUI(base_go, _btn_atifact_view, true);
    }

    private void Step2()
    {
        //artifact 아이템의 순서를 구한다.
        _item_index = fcSingleton<fcUIManager>.Instance.p_inven_view
            .GetItemIndex(item => {
                        var item_ui =  item.Target.GetComponent<fcUIM_ItemSlot>();
                        if( item_ui != null && item_ui.p_item_info != null && 
                    item_ui.p_item_info.p_data.p_item_type == fcE_ITEM_TYPE.Artifact)
                    {
                            return true;
                        }
                        return false;
                    });

        // A negative index means no artifact slot was found, and the tutorial ends instead of
        // focusing.
        if (_item_index < 0)
        {
            this.EndTutorialReq(null);
            return;
        }
        
        // The slot element is named by index; for example, index 3 gives "item index:3". It is
        // searched under ScrollView_Inven and focused as Item_1, so its click reaches Event_Click
        // as _item_1.
        string item_string = _item_string + _item_index.ToString();

        var list_go = FindUI(null, "ScrollView_Inven");

        var temp = FindUI(list_go, item_string);

        FocusUI(temp, _item_1, true);
    }

    private void Step3()
    {
        var popup = FindUI(null, "UIM_Popup_ItemInfo");
        // The popup's Btn_Action is focused as Btn_Action_1, the name Event_Click checks before
        // calling Action.
        var temp = FindUI(popup, "Btn_Action");

        FocusUI(temp, _btn_equip_1, true);
    }

    private void EndTutorial()
    {
        AddMessage("GT_Tutorial_27_2", () =>
        {
            EndTutorialReq(null);
        });
    }
}
