/*
 * Leads the player from the stage map into stage 1's mission list, switches its first normal
 * mission to hard difficulty and confirms the start. After each click, Event_Click performs the
 * scene change or UI call itself and schedules the next focus step through NextStep. The stage
 * scene is reopened with the arguments 1, 2 and 3 at successive steps.
 */
using UnityEngine;

public class fcUITutorial_Hard_Mission : fcUITutorial
{
    const string btn_stage1 = "Enter_Stage1";
    const string btn_mission = "MissionItem";
    const string btn_hard = "Btn_Hard";
    const string _btn_start_mission = "OKButton";

    void Awake()
    {
        SetStartFunc(S_Talkbox);
    }
    void Event_Click(string name)
    {
        if (name == btn_stage1)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
            NextStep(Mission_Click, null, 0.5f);
        }
        else if(name == btn_mission)
        {
            fcDataInfoMission[] datas = fcSingleton<fcDataManager>.Instance.GetNormalMissionStageList(1);
            // The selected mission is the first entry of stage 1's normal mission list, the same
            // entry that Mission_Click focuses.
            fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = datas[0];
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
            NextStep(Difficulty_Click, null, 0.3f);
        }
        else if (name == btn_hard)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_Normal_Mission.ChangeDifficulty(fcE_MISSION_DIFFICULTY_TYPE.Hard);
            NextStep(ConfirmUI_OK, null, 0.3f);
        }
        else if (name == _btn_start_mission)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Click_OK();
            EndTutorialReq();
        }
    }
    // 진행 스크립트
    void S_Talkbox()
    {
        if (fcSingleton<fcUIManager>.Instance.p_chat != null ? fcSingleton<fcUIManager>.Instance.p_chat.p_is_active : false)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
        }
        p_full_bg.SetActive(true);
        AddMessage("GT_Tutorial_22_1", () => {
            // Selects stage 1 before opening the stage scene, where Stage_Click then focuses
            // Enter_Stage1.
            fcSingleton<fcPlayerInfo>.Instance.p_select_stage = 1;
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
            NextStep(Stage_Click, null, 0.5f);
        });
    }
    void Stage_Click()
    {
        GameObject main = FindUI(null, "UIM_Stage");
        GameObject obj = FindUI(main, btn_stage1);
        // The parent's scale is read before FocusUI and copied onto the object that FocusUI
        // returns.
        var parent = obj.transform.parent;
        obj = FocusUI(obj.gameObject, btn_stage1);
        obj.transform.localScale = parent.localScale;
    }
    void Mission_Click()
    {
        GameObject main = FindUI(null, "UIM_Stage");
        GameObject obj = FindUI(main, "SV_Mission");

        // If CheckMission(1, 1) fails, the step returns without focusing anything.
        if (!CheckMission(1, 1))
            return;
        
        // The mission item is looked up in the first child of SV_Mission, using the name of stage
        // 1's first normal mission.
        var mission = obj.transform.GetChild(0).gameObject;

        fcDataInfoMission[] datas = fcSingleton<fcDataManager>.Instance.GetNormalMissionStageList(1);
        var item = GetMissionItemObject(mission, datas[0].p_name);

        FocusUI(item.gameObject, btn_mission);
    }
    void Difficulty_Click()
    {
        GameObject main = FindUI(null, "UI_Stage_Normal");
        GameObject obj = FindUI(main, btn_hard);

        FocusUI(obj.gameObject, btn_hard);
    }
    void ConfirmUI_OK()
    {
        // The confirm button is focused only after this message's callback runs.
        AddMessage("GT_Tutorial_22_2", () => { NextStep(Start_Mission, null, 0.3f); });

    }
    void Start_Mission()
    {
        GameObject main = FindUI(null, "UI_Confirm");
        GameObject obj = FindUI(main, _btn_start_mission);

        FocusUI(obj.gameObject, _btn_start_mission);

    }
}
