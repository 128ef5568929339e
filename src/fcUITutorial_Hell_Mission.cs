//-------------------------------------------------------------------------------
//	설명	: 지옥 모드 튜토리얼
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Walks the player from a talk box to starting the first mission of stage 1 on VeryHard
/// difficulty. S_Talkbox opens the sequence, and each later step either focuses one button or shows
/// a message. Event_Click answers a click by switching the stage UI and passing the next focus step
/// to NextStep with a short delay. Each focus call uses the same constant string that Event_Click
/// compares against, so the branches run in order: stage, mission, difficulty, then the start
/// button. The last click presses OK on the confirm popup and requests the end of the tutorial.
/// </summary>
public class fcUITutorial_Hell_Mission : fcUITutorial
{
	//-----------------------------------------------
	const string btn_stage1 = "Enter_Stage1";
	const string btn_mission = "MissionItem";
	const string btn_hell = "Btn_VeryHard";
	const string _btn_start_mission = "OKButton";

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc(S_Talkbox);
	}

	//------------------------------------------
	void Event_Click( string name )
	{
		if( name == btn_stage1 )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2); // 일반 던전(1스테이지) 선택창
			NextStep(Mission_Click, 0.5f);
		}
		else if( name == btn_mission )
		{
			// If stage 1 has no missions, mission[0] throws. This first entry is also the one
			// Mission_Click finds and focuses, so the stored selection matches the highlighted
			// item.
			fcDataInfoMission[] mission = fcSingleton<fcDataManager>.Instance.GetNormalMissionStageList( 1 ); //스테이지 리스트
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = mission[0]; // 스테이지1
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
			NextStep(Difficulty_Click, 0.3f);
		}
		else if( name == btn_hell )
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_Normal_Mission.ChangeDifficulty( fcE_MISSION_DIFFICULTY_TYPE.VeryHard );
			NextStep(ConfirmUI_OK, 0.3f);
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

		AddMessage( "GT_Tutorial_32_1" , delegate ()
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 1;
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1); // 일반/최고단계 선택창
			NextStep( Stage_Click, 0.5f );
		} );
	}

	//-----------------------------------------------
	// 스테이지1 버튼 포커싱
	void Stage_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, btn_stage1 );
		// The parent is read before ui is replaced by the FocusUI result, so its scale can be
		// copied onto the focused object afterwards.
		Transform tm = ui.transform.parent;
		ui = FocusUI( ui , btn_stage1 , true );
		ui.transform.localScale = tm.localScale; // FocusUI 에서 스케일을 Vector3.one 으로 만들기 때문에 던전영역 스케일에 맞게 수정한다.
	}

	//-----------------------------------------------
	// 미션 버튼 포커싱
	void Mission_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, "SV_Mission" );

		// When CheckMission( 1, 1 ) is false, the step returns without focusing any mission item.
		if( !CheckMission( 1 , 1 ) ) return;
		
		// The mission items are searched by the mission's name under the first child of
		// SV_Mission.
		ui = ui.transform.GetChild(0).gameObject;
		fcDataInfoMission[] d = fcSingleton<fcDataManager>.Instance.GetNormalMissionStageList(1);
		ui = GetMissionItemObject( ui , d[0].p_name );

		FocusUI( ui , btn_mission , true );	
	}

	//-----------------------------------------------
	// 지옥 버튼 포커싱
	void Difficulty_Click()
	{
		GameObject ui = FindUI( null, "UI_Stage_Normal" );
		ui = FindUI( ui, btn_hell );
		FocusUI( ui , btn_hell , true );			
	}

	//-----------------------------------------------
	// 미션 선택 팝업
	void ConfirmUI_OK()
	{
		AddMessage( "GT_Tutorial_32_2" , delegate ()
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
