/*
 * Shows a message, returns to the main screen, highlights the player-skill button and, once it is
 * pressed, opens the skill screen. It ends after a closing message. S_Talkbox is the only start
 * callback.
 */
using UnityEngine;

[fcTutorial(139, "UIM_Main", 0, 0)]
[fcTutorial(140, "UIM_Main", 0, 0)]
public class fcUITutorial_Make_Skill : fcUITutorial
{
	private const string _btn_playerskill		= "Btn_PlayerSkill";
	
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
		if (name == _btn_playerskill)
		{
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_PlayerSkill, 0);
			
			NextStep(EndTutorial, null, 0.3f);
		}
	}

	#endregion
	
	#region Tutorial_Function
	void S_Talkbox ()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();

		// The background is turned off for the opening message, and nothing in this class turns it
		// back on.
		p_full_bg.SetActive(false);
		
		AddMessage("GT_Tutorial_10_1", delegate(){
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
			// The focus step runs 0.6 s after the main-screen change is requested.
			NextStep(FocusingPlayerSkill, null, 0.6f);
		});
	}
	
	void FocusingPlayerSkill ()
	{
		GameObject anchor = FindUI(null, "UIM_Main");
		anchor = FindUI(anchor, _btn_playerskill);
		
		FocusUI(anchor, _btn_playerskill, true);
	}
	
	void EndTutorial ()
	{	
		// The closing message uses the same key as the opening one. Dismissing it requests the end
		// of the tutorial.
		AddMessage("GT_Tutorial_10_1", delegate(){
			EndTutorialReq(null);
		} );
	}
	#endregion
}
