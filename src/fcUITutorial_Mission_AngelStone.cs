/*
 * Steers the player into entry [1] of the normal mission list for stage 1 and through the skill
 * window. It then polls the battle and ends the tutorial when the battle is cleared. Awake chooses
 * the entry point from the current UI type: on the main or mission-detail screen it starts with
 * S_Talkbox, and otherwise it hides the background and only polls Check_Battle_Clear. From the
 * main screen the path is start button, stage 1, mission, confirm, then skill OK. From the
 * mission-detail screen, S_Talkbox jumps straight to Mission_Click. _is_finish keeps the battle
 * check from requesting the end twice.
 */
using UnityEngine;

[fcTutorial(129, "UIM_Stage", 2, 2)]
[fcTutorial(75, "UIM_Stage", 3, 0)]
[fcTutorial(131, "UIG_SelectSkill", 0, 0)]
[fcTutorial(72, "UIM_Stage", 1, 0)]
[fcTutorial(130, "UI_Confirm", 0, 0)]
[fcTutorial(67, "UIM_Main", 0, 0)]
[fcTutorial(132, "UI_Mission_Details", 0, 0)]
public class fcUITutorial_Mission_AngelStone : fcUITutorial
{			
	#region member variable
	private const string	btn_start 		= "StartButton";
	private const string	btn_stage1 		= "Enter_Stage1";
	private const string	btn_mission 	= "MissionItem";

    private const string btn_Start_Sector = "4";
	private const string	btn_start_mission 	= "OKButton";
	private const string 	btn_skil_equip_ok 	= "Btn_OK";

	/// <summary>
	/// Set after EndTutorialReq has been called, so every later poll of Check_Battle_Clear returns
	/// immediately.
	/// </summary>
	private bool	_is_finish;
		#endregion
	
	#region MonoBehaviour
	void Awake()
	{
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main
		 || fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_StageNomalMissionDetail)
			SetStartFunc(S_Talkbox);
		else
		{
			p_full_bg.SetActive(false);
			SetStartFunc(null, Check_Battle_Clear);
		}
	}
	#endregion

	void Event_Click(string name)
	{
		if (name == btn_start)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 1;
			
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
			NextStep(Stage_Click, null, 0.6f);
		}
		else if (name == btn_stage1)
		{	
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
			NextStep(Mission_Click, null, 0.5f);
		}
		else if(name == btn_mission)
		{
			fcDataInfoMission[] missionlist = fcDataManager.Instance.GetNormalMissionStageList(1);
			// Entry [1] must be the same item that Mission_Click highlighted. Both read
			// GetNormalMissionStageList(1).
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = missionlist[1];
			
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
			NextStep(S_ConfirmUI_OK, null, 0.2f);
		}		
		else if(name == btn_start_mission)
		{
			// StartBattleReq is passed to the skill window as its callback and starts the normal
			// mission battle when the window invokes it.
			fcUIManager.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, StartBattleReq);
			NextStep(S_Equip_OK_Button, null, 0.5f);
		}
		else if(name == btn_skil_equip_ok)
		{
			fcUIManager.Instance.p_select_skill.p_equip_ui.Event_Click(btn_skil_equip_ok);

			p_full_bg.SetActive(false);
			// From here only the update callback is scheduled, with a 5 s delay, and it is polled
			// for the battle result.
			NextStep(null, Check_Battle_Clear, 5f);
			_show_skip_button = false;
		}
	}
	
	#region Tutorial_Function
	void S_Talkbox ()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
		
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_6", delegate(){
			p_full_bg.SetActive(true);
			
			if (fcUIManager.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_StageNomalMissionDetail)
			{
				// _step is set to 2 before jumping to Mission_Click, which bypasses the
				// start-button and stage-1 steps.
				_step = 2;
				NextStep(Mission_Click, null, 0.5f);
			}
			else
			{
				GameObject anchor = FindUI(null, "UIM_Main");
				anchor = FindUI(anchor, btn_start);
				FocusUI(anchor, btn_start, true);
			}
		} );
	}
	
	void Stage_Click ()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, btn_stage1);
		Transform parent = anchor.transform.parent;
		
		anchor = FocusUI(anchor, btn_stage1, true);
		// The highlight takes the original button's parent scale, so it shows at the same size as
		// the scaled stage button.
		anchor.transform.localScale = parent.localScale;
	}
	
	void Mission_Click()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, "SV_Mission");
		
		// If CheckMission(1, 2) fails, the method returns before anything is focused.
		if (CheckMission(1, 2) == false) return;
		
		anchor = anchor.transform.GetChild(0).gameObject;
		fcDataInfoMission[] missionlist = fcDataManager.Instance.GetNormalMissionStageList(1);
		anchor = GetMissionItemObject(anchor, missionlist[1].p_name);
		
		FocusUI(anchor, btn_mission, true);
	}
	
	void S_ConfirmUI_OK()
	{
		GameObject anchor = FindUI(null, "UI_Confirm");
		anchor = FindUI(anchor, btn_start_mission);
		
		FocusUI(anchor, btn_start_mission, true);
	}
	
	void StartBattleReq()
	{
		fcUIManager.Instance.p_stage_ui.p_Normal_Mission.StartBattle(false, 0);
	}
	
	void S_Equip_OK_Button()
	{
		GameObject anchor = FindUI(null, "UIG_SelectSkill");
		anchor = FindUI(anchor, "UI_SelectSkill");
		
		anchor = FindUI(anchor, btn_skil_equip_ok);
		FocusUI(anchor, btn_skil_equip_ok, true);
	}
	
	void Check_Battle_Clear()
	{
		if (_is_finish) return;
		
		// The background is switched off on every poll while the battle runs.
		if (p_full_bg.gameObject.activeSelf) 
			p_full_bg.SetActive(false);

		if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameClear)
		{
			EndTutorialReq(null);
			_is_finish = true;
		}
	}
	#endregion
}
