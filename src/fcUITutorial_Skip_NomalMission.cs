/*
 * Points the player to the skip-ticket button on the confirm popup and ends after it is used.
 * IsRun lets the tutorial run only when a mission is selected, that mission is normal with a
 * recorded clear grade, and the player owns at least one skip item. Start_Talk hides the step
 * object and the background before the message, and Step1 then focuses the button.
 */
using UnityEngine;

[fcTutorial(213, "UIM_Stage", 2, 1)]
[fcTutorial(214, "UIM_Stage", 3, 0)]
[fcTutorial(215, "UI_Confirm", 0, 0)]
[fcTutorial(216, "UIG_Popup_Skip_Mission_Reward", 0, 0)]
[fcTutorial(217, "UIM_Main", 0, 0)]
public class fcUITutorial_Skip_NomalMission : fcUITutorial
{
	#region member variable
	private const string btn_skip_ticket	= "Btn_SkipTicket";
	#endregion
	
	#region MonoBehaviour
	void Awake()
	{
		SetStartFunc(Start_Talk);
	}
	#endregion

	void Event_Click(string name)
	{
		if (btn_skip_ticket == name)
		{
			// UseMissionSkip is called only when the stage UI has a skip component. EndTutorial is
			// scheduled either way.
			if (fcUIManager.Instance.p_stage_ui.p_skip != null)
				fcUIManager.Instance.p_stage_ui.p_skip.UseMissionSkip(false);
			
			NextStep(EndTutorial, null, 0.5f);
		}
	}
	
	public override bool IsRun( int tutorial_key )
	{
		// With no selected mission, none of the checks below can read mission data, so the
		// tutorial does not run.
		if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data == null) return false;
		
		// 일반미션
		if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.Normal
		 || fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key) == fcE_MISSION_CLEAR_GRADE.None)
			return false;
		
		// 스킵권
		if (fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip) < 1) return false;
		
		// An example: a cleared normal mission and a skip count of 1 pass every check and reach
		// here. A count of 0 returns false one line earlier.
		return true;
	}
	
	void Start_Talk ()
	{
		_go_step.SetActive(false);
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_15", delegate(){
			NextStep(Step1, null, 0.5f);
		} );
	}
	
	#region Tutorial_Function
	void Step1()
	{
		GameObject anchor = FindUI(null, "UI_Confirm");
		anchor = FindUI(anchor, btn_skip_ticket);
		
		FocusUI(anchor, btn_skip_ticket, true);
	}
	
	void EndTutorial()
	{
		EndTutorialReq(null);
	}
	#endregion
}
