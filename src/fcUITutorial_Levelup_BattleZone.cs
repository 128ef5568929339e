//-------------------------------------------------------------------------------
//	설명	: 격전지
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Leads the player into a battle zone mission suited to the hero's level. The talk box selects
/// stage 400 and focuses the PVP button. Its click opens the mission list, where Mission_Click
/// focuses the item GetMapKeyByHeroLevelOne returns for BattleZone and the current hero level.
/// Clicking that item stores the same mission through SetMissionInfo and opens the confirm view; a
/// message follows, and then the start button is focused. The last click presses OK on the confirm
/// popup and requests the end.
/// </summary>
public class fcUITutorial_Levelup_BattleZone : fcUITutorial
{
	//-----------------------------------------------
	const string _btn_battlezone = "PVP";
	const string _btn_mission = "MissionItem_1";
	const string _btn_start_mission = "OKButton";

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc( S_Talkbox );
	}

	//------------------------------------------
	void Event_Click( string name )
	{
		if( name == _btn_battlezone )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2); // 미션 선택창
			NextStep(Mission_Click, 0.5f);
		}
		else if( name == _btn_mission )
		{
			// The mission is looked up again from the hero level rather than kept from
			// Mission_Click, so both match only while the level is unchanged.
			fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo( fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne( fcE_SUB_MISSION_TYPE.BattleZone , fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level ) );
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 4);
			NextStep(ConfirmUI_OK, 0.2f);
		}
		else if( name == _btn_start_mission )
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Click_OK();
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

		AddMessage( "GT_Tutorial_16_1" , delegate ()
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 400;
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1); // 일반/최고단계 선택창
			NextStep( Stage_Click, 0.5f );
		} );
	}

	//-----------------------------------------------
	// 격전지 버튼 포커싱
	void Stage_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, _btn_battlezone );
		FocusUI( ui , _btn_battlezone , true );
	}

	//-----------------------------------------------
	// 미션 버튼 포커싱
	void Mission_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, "SV_Mission" );
		ui = FindUI( ui, "Grid" );
		fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne( fcE_SUB_MISSION_TYPE.BattleZone , fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level );
		// GetMissionItemObject finds the entry under Grid by the mission's name, but the focus key
		// stays MissionItem_1 so the click reaches the _btn_mission branch.
		ui = GetMissionItemObject( ui , mission_info.p_name );

		FocusUI( ui , _btn_mission , true );	
	}

	//-----------------------------------------------
	// 미션 선택 팝업
	void ConfirmUI_OK()
	{
		AddMessage( "GT_Tutorial_16_2" , delegate ()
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
