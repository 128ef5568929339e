/// <summary>
/// Raid variant of the main quest: it starts in Ready only on stage 100 and above, with none of the
/// tutorial or record checks. From ChangeScene it plays only the start talk on the main screen. Its
/// texts fill "{name}" with the boss name looked up as "GT_Stage_boss_" plus the stage, e.g.
/// "GT_Stage_boss_101".
/// </summary>
public class fcMainQuest_Raid : fcMainQuest
{
    public override void ChangeScene()
    {
        if (p_data == null)
            return;

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main && CheckStart())
        {
            _index = 0;
            MainTalkBox();
        }
    }

    public override bool CheckStart(fcE_MAIN_QUEST_STATE state = fcE_MAIN_QUEST_STATE.Ready)
    {
        bool start_check = p_state == fcE_MAIN_QUEST_STATE.Ready;

        //레이드 체크
        start_check = start_check && !(_stage < 100);

        return start_check;
    }

    protected override void MainTalkBox()
    {
        if (_index < p_data._start_talk.Count)
        {
            fcGameText.SetText(p_data._start_talk[_index++]);
            // Each line is copied into the shared text buffer and "{name}" replaced before the
            // buffer goes to the talk box, which calls back here for the next line.
            string stage_boss = fcSingleton<fcGameText>.Instance.GetText("GT_Stage_boss_" + _stage, true);
            fcGameText.Replace("{name}", stage_boss);
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData(fcGameText.p_temp_text, MainTalkBox,false,false,0);
        }
        else
        {
            p_state = fcE_MAIN_QUEST_STATE.Ready_Battle;
            ChangeStateReq();
        }
    }

    public override string GetSubTitle()
    {
        string stage_boss = fcSingleton<fcGameText>.Instance.GetText("GT_Stage_boss_" + _stage, true);
        fcGameText.Replace(p_data._sub_title, "{name}", stage_boss);
        return fcGameText.p_temp_text;
    }

    public override string GetDesc()
    {
        string stage_boss = fcSingleton<fcGameText>.Instance.GetText("GT_Stage_boss_" + _stage, true);
        fcGameText.Replace(p_data._simple_desc, "{name}", stage_boss);
        return fcGameText.p_temp_text;
    }
}
