/*
 * Guided artifact reinforce walkthrough. Each Step method finds one UI object and focuses it under
 * a name. Event_Click receives that name when it is tapped, performs the real action on the game
 * UI, and schedules the next step. The order runs: message, hero button, the support box in the
 * inventory, opening it, three reward confirmations, a Grade C artifact, the artifact and
 * reinforce buttons, a second Grade C artifact, and process. Check_Result then watches for the
 * result popup to show and close before the closing message. A step that finds no matching slot
 * ends the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class fcUITutorial_Smithing_Artifact_Reinforce : fcUITutorial
{
	const string _hero_info_btn = "Btn_Hero";

	/// <summary>
	/// Joined with a slot index to name an inventory slot object, so index 3 gives "item index:3".
	/// </summary>
	const string _item_string = "item index:";
	const string _item_box = "Item_Box";
	const string _btn_open_box = "Btn_Action_1";
	const string _item_1 = "Item_1";
	const string _item_2 = "Item_2";
	const string _btn_open_ok_1 = "Btn_Open_Ok_1";
	const string _btn_open_ok_2 = "Btn_Open_Ok_2";
	const string _btn_open_ok_3 = "Btn_Open_Ok_3";
	const string _btn_artifact = "Btn_Artifact";
	const string _btn_reinforce_artifact = "Btn_Reinforce_Artifact";
	const string _btn_process = "Btn_Process";

	/// <summary>
	/// Slot found by the latest search in Step3, Step6 or Step9. The click branch that follows
	/// passes it to the inventory slot callback.
	/// </summary>
	int _item_index;
	/// <summary>
	/// First phase of Check_Result: the result popup has been seen open.
	/// </summary>
	bool _show_result;
	/// <summary>
	/// Second phase: the popup has closed and the final message has been queued, so it is added
	/// only once.
	/// </summary>
	bool _ok_result;

	void Awake()
	{
		SetStartFunc(S_Talkbox, null);
	}

	void Event_Click(string name)
	{
		if (name == _hero_info_btn)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene();
			fcSingleton<fcUIManager>.Instance.ShowInven();
			_go_step.SetActive(false);
			NextStep(Step3, null, 1f);
		}
		else if (name == _item_box)
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
			NextStep(Step4, null, 0.5f);
		}
		else if (name == _btn_open_box)
		{
			fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.Action();
			// The reward popup is confirmed three times (Step5_1 to Step5_3). Each OK is focused
			// under its own name, so each tap reaches its own branch and hides the popup again.
			NextStep(Step5_1, null, 0.5f);
		}
		else if (name == _btn_open_ok_1)
		{
			fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(true);
			NextStep(Step5_2, null, 0.5f);
		}
		else if (name == _btn_open_ok_2)
		{
			fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(true);
			NextStep(Step5_3, null, 0.5f);
		}
		else if (name == _btn_open_ok_3)
		{
			fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide(true);
			NextStep(Step6, null, 0.5f);
		}
		else if (name == _item_1)
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
			NextStep(Step7, null, 0.5f);
		}
		else if (name == _btn_artifact)
		{
			fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.EventClickByButtonName(_btn_artifact);
			NextStep(Step8, null, 0.5f);
		}
		else if (name == _btn_reinforce_artifact)
		{
			fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.EventClickByButtonName(_btn_reinforce_artifact);
			NextStep(Step9, null, 1f);
		}
		else if (name == _item_2)
		{
			fcSingleton<fcUIManager>.Instance.p_inven_view.Call_SlotCallback(_item_index);
			NextStep(Step10, null, 1f);
		}
		else if (name == _btn_process)
		{
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_view_artifact_reinforce.Process_Reinforce();
			// Check_Result goes along with Step11. Like _Update in the mana tutorial, it is
			// written as a repeated check that advances only when its flags change.
			NextStep(Step11, Check_Result, 0.5f);
		}
	}

	void S_Talkbox()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();

		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_7_1", ()=>
		{
			NextStep(Step2, null);
		});
	}

	void Step2()
	{
		GameObject No1 = null;
		// The hero button is searched under the stage UI root while the stage UI is current,
		// otherwise under the main UI root.
		if ( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage) {
			No1 = FindUI(null, "UIM_Stage");
		}else {
			No1 = FindUI(null, "UIM_Main");
		}

		No1 = FindUI(No1, _hero_info_btn);
		FocusUI(No1, _hero_info_btn, true);
	}

	void Step3()
	{
		// Finds a usable inventory slot holding the artifact support box. A negative index means
		// none was found, so the tutorial ends.
		_item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex ((ListItem item) => 
		{
			fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
			if (slot != null && slot.p_item_info != null && slot.p_item_info.IsUseItem() && (slot.p_item_info.p_key == fcSingleton<fcDataManager>.Instance._other_data._artifact_support_box_key))
				return true;
			return false;
		});

		if (_item_index < 0)
		{
			EndTutorialReq();
			return;
		}

		string box_key = _item_string + _item_index.ToString ();
		GameObject No1 = FindUI(null, "ScrollView_Inven");
		No1 = FindUI(No1, box_key);
		FocusUI(No1, _item_box, true);
	}

	void Step4()
	{
		GameObject No1 = FindUI(null, "UIM_Popup_ItemInfo");
		No1 = FindUI(No1, "Btn_Action_Long");
		FocusUI(No1, _btn_open_box, true);
	}

	void Step5_1()
	{
		GameObject No1 = FindUI(null, "UIG_RewardPopup");
		No1 = FindUI(No1, "Btn_OK");
		FocusUI(No1, _btn_open_ok_1, true);
	}

	void Step5_2()
	{
		GameObject No1 = FindUI(null, "UIG_RewardPopup");
		No1 = FindUI(No1, "Btn_OK");
		FocusUI(No1, _btn_open_ok_2, true);
	}

	void Step5_3()
	{
		GameObject No1 = FindUI(null, "UIG_RewardPopup");
		No1 = FindUI(No1, "Btn_OK");
		FocusUI(No1, _btn_open_ok_3, true);
	}

	void Step6()
	{
		// Searches for a slot holding a Grade C artifact to act as the reinforce target.
		_item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex ((ListItem item) => 
		{
			fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
			if (slot != null && slot.p_item_info != null && slot.p_item_info.p_data.p_item_type == fcE_ITEM_TYPE.Artifact && slot.p_item_info.p_data.p_item_grade == fcE_ITEM_GRADE.Grade_C)
				return true;
			return false;
		});

		if (_item_index < 0)
		{
			EndTutorialReq();
			return;
		}

		string box_key = _item_string + _item_index.ToString ();
		GameObject No1 = FindUI(null, "ScrollView_Inven");
		No1 = FindUI(No1, box_key);
		FocusUI(No1, _item_1, true);
	}

	void Step7()
	{
		GameObject No1 = FindUI(null, "UIM_Popup_ItemInfo");
		No1 = FindUI(No1, _btn_artifact);
		FocusUI(No1, _btn_artifact, true);
	}

	void Step8()
	{
		GameObject No1 = FindUI(null, "UIM_Popup_ItemInfo");
		No1 = FindUI(No1, _btn_artifact);
		// The reinforce button is looked up inside the artifact button's object.
		No1 = FindUI(No1, _btn_reinforce_artifact);
		FocusUI(No1, _btn_reinforce_artifact, true);
	}

	void Step9()
	{
		_item_index = fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemIndex ((ListItem item) => 
		{
			fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
			// Also requires the slot's item uid to differ from the current reinforce target, so
			// the material is a second artifact.
			if (slot != null && slot.p_item_info != null && slot.p_item_info.p_data.p_item_type == fcE_ITEM_TYPE.Artifact && slot.p_item_info.p_data.p_item_grade == fcE_ITEM_GRADE.Grade_C &&
				    fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_view_artifact_reinforce.p_item_taget_uid != slot.p_item_info.p_uid)
				return true;
			return false;
		});

		if (_item_index < 0)
		{
			EndTutorialReq();
			return;
		}

		string box_key = _item_string + _item_index.ToString ();
		GameObject No1 = FindUI(null, "ScrollView_Inven");
		No1 = FindUI(No1, box_key);
		FocusUI(No1, _item_2, true);
	}

	void Step10()
	{
		GameObject No1 = FindUI(null, "UIM_HeroInfo_View_Smithing_Artifact_Reinforce");
		No1 = FindUI(No1, _btn_process);
		FocusUI(No1, _btn_process, true);
	}

	void Step11()
	{
		// Hides the full background while the reinforce result plays.
		p_full_bg.SetActive(false);
	}

	void Check_Result()
	{
		// Two phases: first wait for the result popup to show, then for it to hide. Only then is
		// the closing message added, and it ends the tutorial.
		if (_show_result == false)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.p_show)
				_show_result = true;
		}
		else if (_ok_result == false)
		{
			if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.p_show == false)
			{
				_ok_result = true;
				AddMessage("GT_Tutorial_7_2", () =>
				{
					EndTutorialReq();
				});
			}
		}
	}
}
