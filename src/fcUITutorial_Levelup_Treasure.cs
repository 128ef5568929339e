/*
 * Walks the player from an unlock popup through the stage screen to the first Treasure mission and
 * its confirm button, and ends the tutorial once that button is pressed. Awake registers
 * StartOpenContents and CheckOpenContents. CheckOpenContents is written to be polled until the
 * popup closes, and then NextStep chains S_Talkbox, Stage_Click, Mission_Click, ConfirmUI_OK and
 * Start_Mission. Each step highlights one control with FocusUI. Event_Click matches the clicked
 * name against the constants, does the real screen change and schedules the next step, so each
 * constant must equal the name passed to its FocusUI call.
 */
using UnityEngine;

[fcTutorial(111, "UIM_Stage", 2, 2)]
[fcTutorial(112, "UI_Skill_Levelup", 0, 0)]
[fcTutorial(113, "UI_Skill_Levelup", 0, 0)]
[fcTutorial(116, "UI_Skill_Evolution_Confirm", 0, 0)]
[fcTutorial(117, "UIG_SelectSkill", 0, 0)]
[fcTutorial(118, "UIM_Stage", 13, 0)]
[fcTutorial(119, "UI_Confirm", 0, 0)]
public class fcUITutorial_Levelup_Treasure : fcUITutorial
{
	#region member variable
	private const string btn_treasure 	= "Goblin";
	private const string _btn_mission 	= "MissionItem";
	private const string _btn_start_mission 	= "OKButton";
	
	/// <summary>
	/// True only while the unlock popup is being watched. It is cleared on the first poll that
	/// finds the popup closed, so S_Talkbox is scheduled once rather than on every later poll.
	/// </summary>
	private bool _update;
	#endregion

	/// <summary>
	/// MonoBehaviour
	/// </summary>
	
	#region MonoBehaviour
	void Awake()
	{
		SetStartFunc(StartOpenContents, CheckOpenContents);
	}
	#endregion

	/// <summary>
	/// Tutoral Event.
	/// </summary>
	
	#region Tutorial Event
	void Event_Click(string name)
	{
		if (name == btn_treasure)
		{
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
						
			// The stage screen change is requested first, and the mission list is searched 0.5 s
			// later.
			NextStep(Mission_Click, null, 0.5f);
		}
		else if(name == _btn_mission)
		{
			// 토벌전의 첫번째미션.
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = fcDataManager.Instance.GetMissionByIndex( fcE_SUB_MISSION_TYPE.Treasure, 1 );
			
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 13);
			
			NextStep(ConfirmUI_OK, null, 0.2f);
		}		
		else if(name == _btn_start_mission)
		{
			// The confirm handler is called from here because the press arrives through
			// Event_Click. After it, the tutorial ends and no further step is scheduled.
			fcUIManager.Instance.p_stage_ui.p_confirm.Click_OK();
			
			EndTutorialReq(null);
		}
	}

	#endregion

	#region Tutorial_Function
	void StartOpenContents()
	{
		p_full_bg.SetActive(false);
		_update = true;
		
		fcUIManager.Instance.p_open_contents.Show(fcE_OpenContents_Type.Treasure, 0);
	}
	
	void CheckOpenContents()
	{
		if (_update == false) return;
		
		// While the popup still reports it is shown, the background stays off and nothing is
		// scheduled.
		if (fcUIManager.Instance.p_open_contents.p_is_show == true)
		{
			return;
		}
		
		p_full_bg.SetActive(true);

		NextStep(S_Talkbox, null, 0.3f);

		_update = false;
	}
	
	void S_Talkbox ()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();

		AddMessage("GT_Tutorial_33_1", delegate(){
				fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 900;
				
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
				
				NextStep(Stage_Click, null, 0.5f);
			} );
	}
	
	void Stage_Click ()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, btn_treasure);
		
		FocusUI(anchor, btn_treasure, true);
	}
	
	void Mission_Click()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, "SV_Mission");
		anchor = FindUI(anchor, "Grid");

		// This is the same Treasure mission, index 1, that Event_Click stores as the selected
		// mission, so the highlighted item and the confirmed mission agree.
		fcDataInfoMission mission = fcDataManager.Instance.GetMissionByIndex(fcE_SUB_MISSION_TYPE.Treasure, 1);
		anchor = GetMissionItemObject(anchor, mission.p_name);
		
		FocusUI(anchor, _btn_mission, true);
	}
	
	void ConfirmUI_OK()
	{
		AddMessage("GT_Tutorial_33_2", delegate(){
			NextStep(Start_Mission, null, 0.3f);
		} );
	}
	
	void Start_Mission()
	{
		GameObject anchor = FindUI(null, "UI_Confirm");
		anchor = FindUI(anchor, _btn_start_mission);
		
		FocusUI(anchor, _btn_start_mission, true);
	}
	#endregion
}
