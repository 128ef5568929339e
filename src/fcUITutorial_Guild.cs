/*
 * Tours the guild list screen, opening and closing the detailed search window and then the guild
 * creation window. A message is shown before each close button is focused. The guild list object
 * is cached in Awake, and the later lookups search under it. Players who already belong to a guild
 * skip the tutorial through IsRun.
 */
using UnityEngine;

public class fcUITutorial_Guild : fcUITutorial
{
    const string _btn_high_search = "Btn_HighSearch";
    const string _btn_create = "Btn_Create";
    const string _btn_high_search_exit = "Btn_HighSearch_Exit";
    const string _btn_create_exit = "Btn_Create_Exit";

    /// <summary>
    /// Cached in Awake. If it is null because no guild list UI was found, Start_Talk ends the
    /// tutorial.
    /// </summary>
    GameObject _go_guild_scene;

    void Awake()
    {
        _go_guild_scene = FindUI(null, "UIM_Guild_GuildList");
        SetStartFunc(Start_Talk);
    }
    /// <summary>
    /// A non-zero guild number counts as already being in a guild. In that case the key is stored
    /// before EndTutorialReq is called, and false is returned.
    /// </summary>
    public override bool IsRun(int tutorial_key)
    {
        // 길드가 있는지 확인하고 있으면 튜토리얼 종료
        if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no != 0)
        {
            p_key = tutorial_key;
            EndTutorialReq();
            return false;
        }
        return true;
    }
    void Event_Click(string name)
    {
        if (_btn_high_search == name)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.ClickHighSearch();
            NextStep(Step2, null, 0.5f);
        }
        else if (_btn_high_search_exit == name)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_window.Close();
            NextStep(Step3, null, 0.5f);
        }
        else if (_btn_create == name)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.ClickCreate();
            NextStep(Step4, null, 0.5f);
        }
        else if (_btn_create_exit == name)
        {
            // Closing the creation window is the last step and ends the tutorial directly.
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_create_window.Close();
            EndTutorialReq();
        }
    }
    // 진행 스크립트
    void Start_Talk()
    {
        if (_go_guild_scene == null)
        {
            EndTutorialReq();
            return;
        }
        _go_step.SetActive(false);
        p_full_bg.SetActive(false);
        AddMessage("GT_Tutorial_12_1", () => { NextStep(Step1, null, 0.5f); });
    }
    void Step1()
    {
        GameObject obj = FindUI(_go_guild_scene, _btn_high_search);
        FocusUI(obj.gameObject, _btn_high_search);
    }
    void Step2()
    {
        AddMessage("GT_Tutorial_12_2", () =>
        {
            GameObject main = FindUI(_go_guild_scene, "SearchWindow");
            GameObject obj = FindUI(main, "Btn_Exit");
            FocusUI(obj.gameObject, _btn_high_search_exit);
        });
    }
    void Step3()
    {
        GameObject obj = FindUI(_go_guild_scene, _btn_create);
        FocusUI(obj.gameObject, _btn_create);
    }
    void Step4()
    {
        AddMessage("GT_Tutorial_12_3", () =>
        {
            GameObject main = FindUI(_go_guild_scene, "CreateWindow");
            GameObject obj = FindUI(main, "Btn_Exit");
            FocusUI(obj.gameObject, _btn_create_exit);
        });
    }
}
