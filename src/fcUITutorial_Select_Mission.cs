/*
 * Teaches deck building. It leads the player to the first normal mission of stage 1 and then has
 * four skills equipped one at a time before the skill window is closed. Awake clears the normal
 * deck list and starts at S1_Talkbox. Event_Click drives a fixed chain: start button, stage 1,
 * mission, confirm, then an item click and a slot click for each of the four skills, and finally
 * OK. The S_Select_Skill steps and S5 store the highlighted list item in _focus, and each item
 * branch hides that highlight before focusing the matching slot.
 */
using UnityEngine;

[fcTutorial(128, "UIM_Stage", 2, 2)]
[fcTutorial(85, "UIM_Stage", 3, 0)]
[fcTutorial(134, "UIG_SelectSkill", 0, 0)]
[fcTutorial(86, "UIM_Stage", 1, 0)]
[fcTutorial(141, "UIM_Main", 0, 0)]
[fcTutorial(133, "UI_Confirm", 0, 0)]
[fcTutorial(83, "UI_Mission_Details", 0, 0)]
public class fcUITutorial_Select_Mission : fcUITutorial
{
	#region member variable
	private const string btn_start 			= "StartButton";
	private const string btn_stage1 		= "Enter_Stage1";
	private const string btn_mission1 		= "MissionItem";
	private const string btn_select_skill 	= "BTN_SkillSelect";
	private const string btn_skill_1 		= "SkillItem1";
	private const string btn_skill_2 		= "SkillItem2";
	private const string btn_skill_3 		= "SkillItem3";
	private const string btn_skill_4 		= "SkillItem4";
	private const string btn_skill_equip_1 	= "Skill_0";
	private const string btn_skill_equip_2 	= "Skill_1";
	private const string btn_skill_equip_3 	= "Skill_2";
	private const string btn_skill_equip_4	= "Skill_3";
	private const string btn_skil_equip_ok 	= "Btn_OK";
	private const string btn_Start_Sector 	= "4";	
	private const string btn_start_mission 	= "OKButton";
	
	/// <summary>
	/// Holds the highlight of the current skill list item. The item branches of Event_Click call
	/// SetActive on it, so it must be set before any skill item can be clicked.
	/// </summary>
	private GameObject	_focus;
	#endregion
		
	#region MonoBehaviour
	void Awake()
	{
		System.Collections.Generic.List<fcSkillSlotInfo> skill_list = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Normal);
		// The normal deck list is cleared only when it exists and has entries. A null or empty
		// list is left as it is.
		if (skill_list != null && skill_list.Count > 0) skill_list.Clear();
		
		SetStartFunc(S1_Talkbox);
	}
	#endregion

	void Event_Click(string name)
	{
		if (name == btn_start)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 1;
			
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
			NextStep(S3_Stage_Click, null, 0.6f);
		}
		else if (name == btn_stage1)
		{	
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
			NextStep(S4_Mission_Click, null, 0.5f);
		}
		else if(name == btn_mission1)
		{
			fcDataInfoMission[] missionlist = fcDataManager.Instance.GetNormalMissionStageList(1);
			// Entry [0] matches the item that S4_Mission_Click highlights through missionlist[0].
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = missionlist[0];
			
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
			NextStep(S12_ConfirmUI_OK, null, 0.2f);
		}		
		else if(name == btn_skill_1)
		{
			// List item index 0 pairs with slot Skill_0. The next three branches repeat this with
			// indexes 1, 2 and 3.
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickItemByIndex(0);
			
			GameObject anchor = FindUI(null, "UIG_SelectSkill");
			anchor = FindUI(anchor, "UI_SelectSkill");
			anchor = FindUI(anchor, btn_skill_equip_1);
			
			_focus.SetActive(false);
			anchor = FocusUI(anchor, btn_skill_equip_1, true);
			
			// The Select child inside the slot highlight is hidden.
			anchor = FindUI(anchor, "Select");
			anchor.SetActive(false);
		}		
		else if(name == btn_skill_equip_1)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickSlotByIndex(0);
			// A zero delay is passed, so the next skill item is scheduled with no wait after the
			// slot is filled.
			NextStep(S_Select_Skill2, null, 0f);
		}
		else if(name == btn_skill_2)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickItemByIndex(1);
			
			GameObject anchor = FindUI(null, "UIG_SelectSkill");
			anchor = FindUI(anchor, "UI_SelectSkill");
			anchor = FindUI(anchor, btn_skill_equip_2);
			
			_focus.SetActive(false);
			anchor = FocusUI(anchor, btn_skill_equip_2, true);
			
			anchor = FindUI(anchor, "Select");
			anchor.SetActive(false);
		}		
		else if(name == btn_skill_equip_2)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickSlotByIndex(1);
			NextStep(S_Select_Skill3, null, 0f);
		}
		else if(name == btn_skill_3)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickItemByIndex(2);
			
			GameObject anchor = FindUI(null, "UIG_SelectSkill");
			anchor = FindUI(anchor, "UI_SelectSkill");
			anchor = FindUI(anchor, btn_skill_equip_3);
			
			_focus.SetActive(false);
			anchor = FocusUI(anchor, btn_skill_equip_3, true);
			
			anchor = FindUI(anchor, "Select");
			anchor.SetActive(false);
		}		
		else if(name == btn_skill_equip_3)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickSlotByIndex(2);
			NextStep(S_Select_Skill4, null, 0f);
		}
		else if(name == btn_skill_4)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickItemByIndex(3);
			
			GameObject anchor = FindUI(null, "UIG_SelectSkill");
			anchor = FindUI(anchor, "UI_SelectSkill");
			anchor = FindUI(anchor, btn_skill_equip_4);
			
			_focus.SetActive(false);
			anchor = FocusUI(anchor, btn_skill_equip_4, true);
			
			anchor = FindUI(anchor, "Select");
			anchor.SetActive(false);
		}		
		else if(name == btn_skill_equip_4)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.ClickSlotByIndex(3);
			// After the fourth slot, the OK button is focused instead of another item.
			NextStep(S9_Equip_OK_Button, null, 0f);
		}
		else if(name == btn_skil_equip_ok)
		{
			// _CloseTutorial is passed to EndTutorialReq and forwards the OK click to the equip
			// window.
			EndTutorialReq(_CloseTutorial);
		}
		else if(name == btn_start_mission)
		{
			// Confirming the mission opens the skill window for the selected mission's deck type,
			// with StartBattleReq as its callback.
			fcUIManager.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, StartBattleReq);
			
			NextStep(S5_Equip_Skill_Button, null, 0f);
		}
	}
	
	#region Tutorial_Function
	void S1_Talkbox ()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
		
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_3_1", delegate(){
			NextStep(S2_Main_StartButton, null, 0f);
		} );
	}
	
	void S2_Main_StartButton ()
	{
		GameObject anchor = FindUI(null, "UIM_Main");
		anchor = FindUI(anchor, btn_start);
		FocusUI(anchor, btn_start, true);
	}

	void S3_Stage_Click ()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, btn_stage1);
		Transform parent = anchor.transform.parent;
		
		anchor = FocusUI(anchor, btn_stage1, true);
		anchor.transform.localScale = parent.localScale;
	}
	
	void S4_Mission_Click()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, "SV_Mission");
		
		// If CheckMission(1, 1) fails, the method returns and no mission item is focused.
		if (CheckMission(1, 1) == false) return;
		
		anchor = anchor.transform.GetChild(0).gameObject;
		
		fcDataInfoMission[] missionlist = fcDataManager.Instance.GetNormalMissionStageList(1);
		anchor = GetMissionItemObject(anchor, missionlist[0].p_name);
		
		FocusUI(anchor, btn_mission1, true);
	}
	
	void S5_Equip_Skill_Button()
	{
		// The message is shown with the background off. When it is dismissed, the background
		// returns and the first skill is highlighted.
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_3_2", delegate(){
			p_full_bg.SetActive(true);
			
			GameObject anchor2 = GameObject.Find("UIG_SelectSkill");
			anchor2 = fcGameObject.FindChild(anchor2, "SV_SkillList");
			anchor2 = anchor2.transform.GetChild(0).gameObject;
			
			// The first child of SV_SkillList's first child is treated as skill 1, and its
			// highlight is kept in _focus.
			_focus = FocusUI(anchor2.transform.GetChild(0).gameObject, btn_skill_1, true);
		} );
	}
	
	void S_Select_Skill2()
	{
		GameObject anchor = FindUI(null, "UIG_SelectSkill");
		anchor = FindUI(anchor, "SV_SkillList");
		anchor = anchor.transform.GetChild(0).gameObject;
		
		// Child 1 of the list container is the second skill. S_Select_Skill3 and S_Select_Skill4
		// use children 2 and 3.
		_focus = FocusUI(anchor.transform.GetChild(1).gameObject, btn_skill_2, true);
	}
	
	void S_Select_Skill3()
	{
		GameObject anchor = FindUI(null, "UIG_SelectSkill");
		anchor = FindUI(anchor, "SV_SkillList");
		anchor = anchor.transform.GetChild(0).gameObject;
		
		_focus = FocusUI(anchor.transform.GetChild(2).gameObject, btn_skill_3, true);
	}
	
	void S_Select_Skill4()
	{
		GameObject anchor = FindUI(null, "UIG_SelectSkill");
		anchor = FindUI(anchor, "SV_SkillList");
		anchor = anchor.transform.GetChild(0).gameObject;
		
		_focus = FocusUI(anchor.transform.GetChild(3).gameObject, btn_skill_4, true);
	}
	
	void S9_Equip_OK_Button()
	{
		GameObject anchor = FindUI(null, "UIG_SelectSkill");
		anchor = FindUI(anchor, "UI_SelectSkill");
		
		anchor = FindUI(anchor, btn_skil_equip_ok);
		FocusUI(anchor, btn_skil_equip_ok, true);
	}
	
	void S12_ConfirmUI_OK()
	{
		GameObject anchor = FindUI(null, "UI_Confirm");
		anchor = FindUI(anchor, btn_start_mission);
		
		FocusUI(anchor, btn_start_mission, true);
	}
	
	void _CloseTutorial ()
	{
		fcUIManager.Instance.p_select_skill.p_equip_ui.Event_Click(btn_skil_equip_ok);
	}
	
	void StartBattleReq()
	{
		// This is the same battle start call that the AngelStone tutorial uses for its normal
		// mission.
		fcUIManager.Instance.p_stage_ui.p_Normal_Mission.StartBattle(false, 0);
	}
	#endregion
}
