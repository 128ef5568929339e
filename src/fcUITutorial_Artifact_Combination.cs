/*
 * Tutorial that leads the player from the hero screen to the smithing scene, then the artifact
 * tab, then the artifact combination view, ending with a closing message. Each step focuses one
 * element with FocusUI. Event_Click, reached through the focus name, performs the real UI change
 * and schedules the next step with NextStep. S_Talkbox, the start function, closes an open chat
 * panel and hides the full background before the first message.
 */
using UnityEngine;

public class fcUITutorial_Artifact_Combination : fcUITutorial {
    private const string _btn_smithing_tab = "Btn_Smithing_Tab";
    private const string _btn_artifact = "Btn_Tab_02";
    private const string _btn_combination = "Btn_Combination_Artifact";

    private void Awake()
    {
        SetStartFunc(S_Talkbox);
    }

    private void Event_Click(string name)
    {
        if (name == _btn_smithing_tab)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing);
            NextStep(Step3, delay: 0.5f);
        }
        else if (name == _btn_artifact)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.SwitchTab(fcUIM_HeroInfo_Scene_Smithing.eSmithingTab.Artifact);
            NextStep(Step4, delay: 0.5f);
        }
        else if (name == _btn_combination)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact);
            // The final message runs one second after the combination view opens.
            NextStep(EndTutorial, delay: 1.0f);
        }
    }

    private void S_Talkbox()
    {
        if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        p_full_bg.SetActive(false);

        AddMessage("GT_Tutorial_25_1", () =>
        {
           NextStep(Step2, delay: 0);
        });
    }
    private void Step2()
    {
        var base_go = FindUI(null, "UIM_HeroInfo_View_Base");
        // The focused object is Btn_Smithing, but it is registered as Btn_Smithing_Tab. The name
        // passed to FocusUI is what Event_Click compares.
        base_go = FindUI(base_go, "Btn_Smithing");

        FocusUI(base_go, _btn_smithing_tab, true);
    }

    private void Step3()
    {
        var base_go = FindUI(null, "UIM_HeroInfo_View_Base");
        base_go = FindUI(base_go, "Tab");
        // Elements are found by walking down from the hero screen base: Tab, then Btn_Tab_02.
        base_go = FindUI(base_go, _btn_artifact);

        FocusUI(base_go, _btn_artifact, true);
    }
    private void Step4()
    {
        var base_go = FindUI(null, "UIM_HeroInfo_View_Base");
        base_go = FindUI(base_go, "Tab_Artifact");
        base_go = FindUI(base_go, _btn_combination);

        FocusUI(base_go, _btn_combination, true);
    }

    private void EndTutorial()
    {
        AddMessage("GT_Tutorial_25_2", () =>
        {
            // The end request is sent only after the closing message, with no callback.
            EndTutorialReq(null);
        });
    }
}
