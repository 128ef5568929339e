/*
 * Points the player at the friend screen's reward button after an intro message. Pressing it only
 * advances the tutorial, which closes with a second message.
 */
using UnityEngine;

public class fcUITutorial_Friend_Gamble : fcUITutorial
{
    const string _btn_reward = "Btn_Reward";

    void Awake()
    {
        SetStartFunc(S_Talkbox);
    }
    void Event_Click(string name)
    {
        if (name == _btn_reward)
        {
            // No UI action is run here; the click just queues EndTutorial after the delay.
            NextStep(EndTutorial, null, 0.3f);
        }
    }
    // 진행 스크립트
    void S_Talkbox()
    {
        if (fcSingleton<fcUIManager>.Instance.p_chat != null ? fcSingleton<fcUIManager>.Instance.p_chat.p_is_active : false)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }
        p_full_bg.SetActive(false);
        AddMessage("GT_Tutorial_26_1", () => { NextStep(Step1, null, 0.3f); });
    }
    void Step1()
    {
        GameObject main = FindUI(null, "UIM_Friend");
        GameObject obj = FindUI(main, _btn_reward);
        FocusUI(obj.gameObject, _btn_reward);
    }
    void EndTutorial()
    {
        AddMessage("GT_Tutorial_26_2", () => { EndTutorialReq(); });
    }
}
