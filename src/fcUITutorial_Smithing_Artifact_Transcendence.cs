/*
 * Message-only tutorial: closes an active chat window, hides the step marker and full background,
 * shows message 9, and asks for the tutorial to end once it is dismissed.
 */
using UnityEngine;

public class fcUITutorial_Smithing_Artifact_Transcendence : fcUITutorial
{
    void Awake()
    {
        SetStartFunc(Start_Talk, null);
    }

    void Event_Click(string name)
    {
    }

	void Start_Talk()
	{
		if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
			fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();

		_go_step.SetActive(false);
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_9", EndTutorial);
	}

    void EndTutorial()
    {
        EndTutorialReq();
    }
}
