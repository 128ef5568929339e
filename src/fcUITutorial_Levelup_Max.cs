//-------------------------------------------------------------------------------
//	설명	: 최고 레벨 튜토리얼
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Shows the max-level message, returns to the main screen and focuses the player skill button.
/// S_Talkbox closes any open chat and hides the full background. After the first message, it
/// switches to the main scene and focuses the button with a 0.6 delay. Clicking the button opens
/// the player skill scene, and EndTutorial shows the closing message before requesting the end.
/// </summary>
public class fcUITutorial_Levelup_Max : fcUITutorial
{
	//-----------------------------------------------
	const string _btn_playerskill = "Btn_PlayerSkill";

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc( S_Talkbox );
	}

	//-----------------------------------------------
	void Event_Click( string name )
	{
		if( name == _btn_playerskill )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_PlayerSkill);
			NextStep(EndTutorial, 0.3f);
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

		p_full_bg.SetActive(false);

		AddMessage( "GT_Tutorial_19_1" , delegate ()
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Main );
			NextStep( FocusingPlayerSkill , 0.6f );
		} );
	}

	//------------------------------------------
	void FocusingPlayerSkill()
	{
		// The button is searched under UIM_Main, which is why the main scene is opened before this
		// step.
		GameObject ui = FindUI( null, "UIM_Main" );
		ui = FindUI( ui, _btn_playerskill );		
		FocusUI( ui , _btn_playerskill , true );
	}

	//------------------------------------------
	void EndTutorial()
	{
		AddMessage( "GT_Tutorial_19_2" , delegate ()
		{
			EndTutorialReq(null);
		} );
	}
}
