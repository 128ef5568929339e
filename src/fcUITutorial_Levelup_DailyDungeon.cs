//-------------------------------------------------------------------------------
//	설명	: 일일던전
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Announces the daily dungeon unlock with an open-contents popup, then points to its button.
/// StartOpenContents shows the popup and sets _update. CheckOpenContents waits until the popup is
/// closed, restores the full background and moves to S_Talkbox. The talk box selects stage 300 and
/// focuses the daily dungeon button; clicking it opens the mission selection, and End_Talkbox shows
/// the last message before requesting the end.
/// </summary>
public class fcUITutorial_Levelup_DailyDungeon : fcUITutorial
{
	//-----------------------------------------------
	const string btn_dailydungeon = "DailyDungeon";
	bool _update;

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc( StartOpenContents , CheckOpenContents );
	}

	//------------------------------------------
	void Event_Click( string name )
	{
		if( name == btn_dailydungeon )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2); // 미션 선택창
			NextStep(End_Talkbox, 0.5f);
		}
	}

	//-----------------------------------------------
	void StartOpenContents()
	{
		p_full_bg.SetActive(false);

		_update = true;
		fcSingleton<fcUIManager>.Instance.p_open_contents.Show( fcE_OpenContents_Type.DailyDungeon ); 
	}

	//-----------------------------------------------
	void CheckOpenContents()
	{
		// Nothing happens until StartOpenContents has set _update and the popup has closed.
		if( ! _update ) return;

		if( fcSingleton<fcUIManager>.Instance.p_open_contents.p_is_show ) return;
		p_full_bg.SetActive(true);

		NextStep( S_Talkbox, 0.3f );
		// Clearing the flag after NextStep makes later calls return at the first check, so
		// S_Talkbox is scheduled once.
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

		AddMessage( "GT_Tutorial_30_1" , delegate ()
		{
			fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 300;
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1); // 일반/최고단계 선택창
			NextStep( Stage_Click, 0.5f );
		} );
	}

	//-----------------------------------------------
	// 일일던전 버튼 포커싱
	void Stage_Click()
	{
		GameObject ui = FindUI( null, "UIM_Stage" );
		ui = FindUI( ui, btn_dailydungeon );
		FocusUI( ui , btn_dailydungeon , true );
	}

	//-----------------------------------------------
	void End_Talkbox()
	{
		AddMessage( "GT_Tutorial_30_2" , delegate ()
		{
			EndTutorialReq(null);
		} );
	}
}
