/*
 * Introduces the ranking match. An unlock popup comes first, then a message, the stage screen, the
 * ranking-match mission item, the save-deck button and a closing message. CheckOpenContents polls
 * until the popup closes and schedules Start_Talk once. Mission_Click stores the focused item's
 * fcUIM_Mission_Item in _mission_item. Event_Click later calls OnClick on it, so the mission click
 * has to follow Mission_Click.
 */
using UnityEngine;

[fcTutorial(191, "UI_Ranking_Skillselect_Confirm", 0, 0)]

[fcTutorial(187, "UIM_Stage", 1, 0)]
[fcTutorial(188, "UIM_Stage", 2, 0)]
[fcTutorial(189, "UIM_Stage_RankingMatch", 0, 0)]
[fcTutorial(190, "UI_Banner_Notice", 0, 0)]
public class fcUITutorial_RankingMatch : fcUITutorial
{
	#region member variable
	private const string _btn_battlezone 	= "PVP";
	private const string _btn_save_deck 	= "Btn_SaveDeck";
	private const string _btn_mission		= "MissionItem";
	
	/// <summary>
	/// Filled by Mission_Click from the highlighted mission object. It stays null until then.
	/// </summary>
	fcUIM_Mission_Item 	_mission_item;
	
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
		if (_btn_battlezone == name)
		{
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
			NextStep(Mission_Click, null, 0.5f);
		}
		else if(_btn_mission == name)
		{
			// This relies on _mission_item having been set by Mission_Click.
			_mission_item.OnClick();
			NextStep(Step1, null, 0.5f);
		}
		else if(_btn_save_deck == name)
		{
			fcUIManager.Instance.p_stage_ui.p_ranking_match.SaveDeck();
			NextStep(Step2, null, 0.5f);
		}
	}
	#endregion
	
	#region Tutorial_Function
	void StartOpenContents()
	{
		p_full_bg.SetActive(false);
		_update = true;
		
		fcUIManager.Instance.p_open_contents.Show( fcE_OpenContents_Type.BattleZone, 0);
	}
	
	void CheckOpenContents()
	{
		if (_update == false) return;
		
		if (fcUIManager.Instance.p_open_contents.p_is_show == true)
		{
			return;
		}
		
		// Unlike the other open-content tutorials, this check does not turn the background back
		// on, and Start_Talk hides it again.
		NextStep(Start_Talk, null, 0.3f);
		
		_update = false;
	}
	
	void Start_Talk ()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
		
		_go_step.SetActive(false);
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_13_1", delegate(){
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 400;
				
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
				
			NextStep(Stage_Click, null, 0.5f);
		} );
	}
	
	void Stage_Click ()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, _btn_battlezone);
		
		FocusUI(anchor, _btn_battlezone, true);
	}		
	
	void Mission_Click()
	{
		GameObject anchor = FindUI(null, "UIM_Stage");
		anchor = FindUI(anchor, "SV_Mission");

		anchor = anchor.transform.GetChild(0).gameObject;
		// The mission item is looked up by sub-mission type, not by mission name, under the first
		// child of SV_Mission.
		anchor = GetMissionItemObject(anchor, fcE_SUB_MISSION_TYPE.RankingMatch);
		
		_mission_item = anchor.GetComponent<fcUIM_Mission_Item>();
		// If the object has no mission item component, the end of the tutorial is requested.
		if (_mission_item == null) EndTutorialReq(null);
		
		FocusUI(anchor, _btn_mission, true);
	}
	
	void Step1()
	{
		GameObject anchor = FindUI(null, "UIM_Stage_RankingMatch");
		anchor = FindUI(null, _btn_save_deck);
				
		FocusUI(anchor, _btn_save_deck, true);
	}
	
	void Step2()
	{
		AddMessage("GT_Tutorial_13_2", delegate(){
			EndTutorialReq(null);
		} );
	}
	#endregion
}
