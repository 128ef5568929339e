//-------------------------------------------------------------------------------
//	설명	: 데스매치
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Leads the player into a death match mission picked for the hero's level. After the talk box
/// selects stage 400 and focuses the PVP button, Event_Click opens the mission list. Mission_Click
/// then focuses the item returned by GetMapKeyByHeroLevelOne for DeathMatch and the current hero
/// level. Clicking it passes that same mission to SetMissionInfo and opens the death match stage
/// view, and a message leads to focusing its enter button. The final click calls Click_Enter on the
/// death match UI and requests the end.
/// </summary>
public class fcUITutorial_Levelup_DeathMatch : fcUITutorial
{
	//-----------------------------------------------
	const string _btn_deathmatch = "PVP";
	const string _btn_mission = "MissionItem_1";
	const string _btn_start_mission = "Btn_Enter";

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc( S_Talkbox );
	}

	//------------------------------------------
	void Event_Click( string name )
	{
		if( name == _btn_deathmatch )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2); // 미션 선택창
			NextStep(Mission_Click, 0.5f);
		}
		else if( name == _btn_mission )
		{
			// The mission is looked up again from the hero level, so it matches the item focused
			// in Mission_Click only while the level is unchanged.
			fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo( fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne( fcE_SUB_MISSION_TYPE.DeathMatch , fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level ) );
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 8);
			NextStep(ConfirmUI_OK, 0.2f);
		}
		else if( name == _btn_start_mission )
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_deathmatch.Click_Enter();
			EndTutorialReq(null);
		}
	}

	//-----------------------------------------------
	void S_Talkbox()
	{
		// 대화창이 열려 있으면 대화창을 닫는다.
		if( fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active )
		{
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
		}

		p_full_bg.SetActive(true);

		AddMessage( "GT_Tutorial_35_1" , delegate ()
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 400;
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1); // 일반/최고단계 선택창
			NextStep( Stage_Click, 0.5f );
		} );
	}

	//-----------------------------------------------
	// 데스매치 버튼 포커싱
	void Stage_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, _btn_deathmatch );
		FocusUI( ui , _btn_deathmatch , true );
	}

	//-----------------------------------------------
	// 미션 버튼 포커싱
	void Mission_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, "SV_Mission" );
		ui = FindUI( ui, "Grid" );
		// Whatever the mission's name, the focus key is MissionItem_1, so the click arrives in the
		// _btn_mission branch.
		fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne( fcE_SUB_MISSION_TYPE.DeathMatch , fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level );
		ui = GetMissionItemObject( ui , mission_info.p_name );

		FocusUI( ui , _btn_mission , true );	
	}

	//-----------------------------------------------
	// 미션 선택 팝업
	void ConfirmUI_OK()
	{
		AddMessage( "GT_Tutorial_35_2" , delegate ()
		{
			NextStep( Start_Mission , 0.3f );
		} );
	}
	
	//-----------------------------------------------
	// 미션 시작버튼 포커싱
	void Start_Mission()
	{
		// The start button here is Btn_Enter inside UIM_Stage_DeathMatch rather than an OK button
		// in UI_Confirm.
		GameObject ui = FindUI( null, "UIM_Stage_DeathMatch" );
		ui = FindUI( ui, _btn_start_mission );
		FocusUI( ui , _btn_start_mission , true );
	}
}
