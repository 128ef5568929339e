/*
 * Message-only tutorial: on start it closes an open chat window, hides the step marker and full
 * background, and ends the tutorial once message 10 is dismissed.
 */
using UnityEngine;

public class fcUITutorial_Smithing_Artifact_Alchemy : fcUITutorial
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
		AddMessage("GT_Tutorial_10", EndTutorial);
	}

    void EndTutorial()
    {
        EndTutorialReq();
    }
}
