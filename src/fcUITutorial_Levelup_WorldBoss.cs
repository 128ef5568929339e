/*
 * Leads the player from an unlock popup to the first WorldBoss mission and its enter button, and
 * ends the tutorial once the button is pressed. Awake registers StartOpenContents and a polling
 * check, CheckOpenContents, which waits for the popup to close. NextStep then chains S_Talkbox,
 * Stage_Click, Mission_Click, ConfirmUI_OK and Start_Mission. Event_Click dispatches on the
 * clicked name: it changes screens, stores the selected mission or calls Click_Enter, and then
 * schedules the next step. The constants must match the names given to FocusUI for each click to
 * be recognised.
 */
using UnityEngine;

[fcTutorial(101, "UIM_Stage", 2, 1)]
[fcTutorial(102, "UI_Skill_Levelup", 0, 0)]
[fcTutorial(103, "UI_Skill_Levelup", 0, 0)]
[fcTutorial(106, "UI_Skill_Evolution_Confirm", 0, 0)]
[fcTutorial(107, "UIG_SelectSkill", 0, 0)]
[fcTutorial(108, "UIM_Stage", 5, 0)]
[fcTutorial(109, "UI_Confirm", 0, 0)]
public class fcUITutorial_Levelup_WorldBoss : fcUITutorial
{
	#region member variable
	private const string btn_worldboss 	= "WorldBoss";
	private const string _btn_mission 	= "MissionItem_1";
	private const string _btn_start_mission 	= "Btn_Enter";
	
	/// <summary>
	/// Guards the polling check. It is set in StartOpenContents and cleared once S_Talkbox has been
	/// scheduled, so later polls return at once.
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
		if (name == btn_worldboss)
		{
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
						
			NextStep(Mission_Click, null, 0.5f);
		}
		else if(name == _btn_mission)
		{
			// Index 1 here must match the mission that Mission_Click highlighted, so that screen 5
			// opens for the same WorldBoss mission.
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = fcDataManager.Instance.GetMissionByIndex( fcE_SUB_MISSION_TYPE.WorldBoss, 1 );
			
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 5);
			
			NextStep(ConfirmUI_OK, null, 0.2f);
		}		
		else if(name == _btn_start_mission)
		{
			// Pressing enter ends the tutorial straight after the world boss screen's enter
			// handler runs.
			fcUIManager.Instance.p_stage_ui.p_world_boss.Click_Enter();
			
			EndTutorialReq(null);
		}
	}

	#endregion
	
	#region Tutorial_Function
	void StartOpenContents()
	{
		p_full_bg.SetActive(false);
		_update = true;
		
		fcUIManager.Instance.p_open_contents.Show(fcE_OpenContents_Type.WorldBoss, 0);
	}
	
	void CheckOpenContents()
	{
		if (_update == false) return;
		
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

		AddMessage("GT_Tutorial_18_1", delegate(){
				fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 200;
				
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
				
				NextStep(Stage_Click, null, 0.5f);
			} );
	}
	
	void Stage_Click ()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, btn_worldboss);
		
		FocusUI(anchor, btn_worldboss, true);
	}
	
	void Mission_Click()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, "SV_Mission");
		anchor = FindUI(anchor, "Grid");

		fcDataInfoMission mission = fcDataManager.Instance.GetMissionByIndex(fcE_SUB_MISSION_TYPE.WorldBoss, 1);
		anchor = GetMissionItemObject(anchor, mission.p_name);
		// FocusUI returns the highlight object, and the search below runs inside that object, not
		// inside the original mission item.
		anchor = FocusUI(anchor, _btn_mission, true);

		// The WorldBossStepLabel child of the highlight is switched on, so the step label stays
		// visible on the focused item.
		anchor = FindUI(anchor, "WorldBossStepLabel");
		anchor.SetActive(true);
	}
	
	void ConfirmUI_OK()
	{
		AddMessage("GT_Tutorial_18_2", delegate(){
			NextStep(Start_Mission, null, 0.3f);
		} );
	}
	
	void Start_Mission()
	{
		// The enter button is searched under UIM_Stage_WorldBoss, the panel opened by the screen 5
		// change in Event_Click.
		GameObject anchor = FindUI(null, "UIM_Stage_WorldBoss");
		anchor = FindUI(anchor, _btn_start_mission);
		
		FocusUI(anchor, _btn_start_mission, true);
	}
	#endregion
}
