/*
 * Shows a message, then highlights the player-info button and next the flag-change button, and
 * closes with a second message. Awake passes only S_Talkbox to SetStartFunc, so there is no
 * polling callback. Step1 and Step2 each focus one button. Event_Click performs the matching
 * main-screen action and schedules Step2 or Step3, and Step3 ends the tutorial when its message is
 * dismissed.
 */
using UnityEngine;

[fcTutorial(136, "UIM_Main", 0, 0)]
[fcTutorial(137, "UIM_Main", 0, 0)]
[fcTutorial(138, "UI_Local_Change", 0, 0)]
public class fcUITutorial_Local_Change : fcUITutorial
{
	private const string btn_playerinfo 	= "CharacterInfo";
	private const string btn_flag_change 	= "Btn_PlayerFlagChange";
	
	/// <summary>
	/// MonoBehaviour
	/// </summary>
	
	#region MonoBehaviour
	void Awake()
	{
		SetStartFunc(S_Talkbox);
	}
	#endregion
	
	/// <summary>
	/// Tutoral Event.
	/// </summary>
	
	#region Tutorial Event
	void Event_Click(string name)
	{
		if (name == btn_playerinfo)
		{
			fcUIManager.Instance.p_main_ui.OnClick_Playerinfo();
						
			NextStep(Step2, null, 0.3f);
		}
		else if(name == btn_flag_change)
		{
			fcUIManager.Instance.p_main_ui.OnClick_Playerinfo();
			
			// Player info is opened again before the flag-change window is shown. Step3 follows
			// 0.3 s later.
			fcUIManager.Instance.p_main_ui.p_flag_change_window.Show();
			
			NextStep(Step3, null, 0.3f);
		}
	}
	#endregion
	
	#region Tutorial_Function
	void S_Talkbox ()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
		
		AddMessage("GT_Tutorial_28_1", delegate(){
			NextStep(Step1, null, 0.5f);
		} );
	}
	
	void Step1 ()
	{
		GameObject anchor = FindUI(null, "UIM_Main");
		anchor = FindUI(anchor, btn_playerinfo);
		
		// The search on the next line runs inside the highlight object that FocusUI returns.
		anchor = FocusUI(anchor, btn_playerinfo, true);

		anchor = FindUI(anchor, "Btn_PlayerInfo");
		// The Btn_PlayerInfo child of that highlight is hidden.
		anchor.SetActive(false);
	}
	
	void Step2 ()
	{
		GameObject anchor = FindUI(null, "UIM_Main");
		anchor = FindUI(anchor, btn_flag_change);

		FocusUI(anchor, btn_flag_change, true);
	}
	
	void Step3 ()
	{
		AddMessage("GT_Tutorial_28_2", delegate(){
			EndTutorialReq(null);
		} );
	}
	#endregion
}
