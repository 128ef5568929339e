//-------------------------------------------------------------------------------
//	설명	: 레이드
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Announces the raid content and walks the player into the first raid mission. StartOpenContents
/// hides the full background, sets _update and shows the open-contents popup for Raid.
/// CheckOpenContents does nothing until that popup is closed, then restores the background and
/// moves to S_Talkbox. The talk box selects stage 100 and focuses the Raid button, whose click
/// opens the mission list with the item for mission index 1 of Raid focused. Clicking it stores
/// that mission as the selection, a message follows, and the final OK click confirms and requests
/// the end.
/// </summary>
public class fcUITutorial_Levelup_Raid : fcUITutorial
{
	//-----------------------------------------------
	const string _btn_raid = "Raid";
	const string _btn_mission = "MissionItem";
	const string _btn_start_mission = "OKButton";
	bool _update;

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc( StartOpenContents , CheckOpenContents );
	}

	//------------------------------------------
	void Event_Click( string name )
	{
		if( name == _btn_raid )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2); // 미션 선택창
			NextStep(Mission_Click, 0.5f);
		}
		else if( name == _btn_mission )
		{
			// Uses the same index-1 raid mission as Mission_Click, so the stored selection is the
			// focused item.
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = fcSingleton<fcDataManager>.Instance.GetMissionByIndex(fcE_SUB_MISSION_TYPE.Raid, 1);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
			NextStep(ConfirmUI_OK, 0.2f);
		}
		else if( name == _btn_start_mission )
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Click_OK();
			EndTutorialReq(null);
		}
	}

	//-----------------------------------------------
	void StartOpenContents()
	{
		p_full_bg.SetActive(false);

		_update = true;
		fcSingleton<fcUIManager>.Instance.p_open_contents.Show( fcE_OpenContents_Type.Raid ); 
	}

	//-----------------------------------------------
	void CheckOpenContents()
	{
		if( ! _update ) return;

		// Returning while the popup is shown holds the flow until the player closes it.
		if( fcSingleton<fcUIManager>.Instance.p_open_contents.p_is_show ) return;
		p_full_bg.SetActive(true);

		NextStep( S_Talkbox, 0.3f );
		// _update is cleared after scheduling S_Talkbox, so later calls return at the first check.
		_update = false;
	}

	//-----------------------------------------------
	void S_Talkbox()
	{
		// 대화창이 열려 있으면 대화창을 닫는다.
		if( fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active )
		{
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
		}

		AddMessage( "GT_Tutorial_29_1" , delegate ()
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 100;
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1); // 일반/최고단계 선택창
			NextStep( Stage_Click, 0.5f );
		} );
	}

	//-----------------------------------------------
	// 레이드 버튼 포커싱
	void Stage_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, _btn_raid );
		FocusUI( ui , _btn_raid , true );
	}

	//-----------------------------------------------
	// 미션 버튼 포커싱
	void Mission_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, "SV_Mission" );
		// Raid mission items are looked up by name inside the Grid of SV_Mission.
		ui = FindUI( ui, "Grid" );
		fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance.GetMissionByIndex(fcE_SUB_MISSION_TYPE.Raid, 1);
		ui = GetMissionItemObject( ui , mission_info.p_name );

		FocusUI( ui , _btn_mission , true );	
	}

	//-----------------------------------------------
	// 미션 선택 팝업
	void ConfirmUI_OK()
	{
		AddMessage( "GT_Tutorial_29_2" , delegate ()
		{
			NextStep( Start_Mission , 0.3f );
		} );
	}
	
	//-----------------------------------------------
	// 미션 시작버튼 포커싱
	void Start_Mission()
	{
		GameObject ui = FindUI( null, "UI_Confirm" );
		ui = FindUI( ui, _btn_start_mission );
		FocusUI( ui , _btn_start_mission , true );
	}
}
