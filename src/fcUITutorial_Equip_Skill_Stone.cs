/*
 * Shows an introductory message, then opens a reward popup for each of the hero's first four
 * skills. EndTutorial is handed to the popup along with the fourth skill.
 */
using UnityEngine;

public class fcUITutorial_Equip_Skill_Stone : fcUITutorial
{
    const string _BTN_OK = "BTN_OK";

    void Awake()
    {
        SetStartFunc(Step1);
    }
    void Step1()
    {
        if (fcSingleton<fcUIManager>.Instance.p_chat != null ? fcSingleton<fcUIManager>.Instance.p_chat.p_is_active : false)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }
        _go_step.SetActive(false);
        p_full_bg.SetActive(false);
        AddMessage("GT_Tutorial_2", () => { NextStep(ObtainSkill); });
    }
    void ObtainSkill()
    {
        p_full_bg.SetActive(false);

        // i counts skills in list order. Only indices 0 to 3 are shown, and only index 3 passes
        // EndTutorial as the popup callback.
        int i = 0;
        foreach (fcSkill info in fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.p_skill_list.Values)
        {
            if (i < 4)
            {
                if (i == 3)
                {
                    fcSingleton<fcUIManager>.Instance.p_reward_popup.ShowSkill(info, EndTutorial);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.p_reward_popup.ShowSkill(info);
                }
            }
            i++;
        }
    }
    void EndTutorial()
    {
        EndTutorialReq();
    }
}
