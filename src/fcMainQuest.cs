/*
 * Drives one main quest through its dialogue and state. SetData binds the quest data together with
 * its mission's stage, mission index and type, and ChangeScene is the entry point: on the main
 * screen it plays the start or end talk, and in battle it plays the battle talk. Each talk is a
 * chain of talk-box callbacks that advances _index one line at a time. After the last line it
 * moves p_state forward and reports it through ChangeStateReq. Start talk leads to Ready_Battle,
 * battle talk to Running, and end talk to Complete.
 */
using System;

public class fcMainQuest
{
    private fcDataInfoMainQuest _data;//데이터
    /// <summary>
    /// Position in whichever talk list is playing; reset to 0 before each dialogue begins.
    /// </summary>
    protected int _index;//현재 스텝
    public int _stage;
    public int _mission_index;
    public fcE_MISSION_TYPE _mission_type;
    private string _desc = string.Empty;
    private fcE_MAIN_QUEST_STATE _state = fcE_MAIN_QUEST_STATE.Ready;

    public fcDataInfoMainQuest p_data
    {
        get { return _data; }
    }

    public string p_desc
    {
        get { return _desc; }
    }

    public fcE_MAIN_QUEST_STATE p_state
    {
        get { return _state; }
        set { _state = value; }
    }

    /// <summary>
    /// Returns without changes when data or its mission entry is missing, so the quest keeps any
    /// earlier binding; otherwise the state is reset to Ready.
    /// </summary>
    public void SetData(fcDataInfoMainQuest data)
    {
        if (data == null)
            return;
        
        fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(data._mission_key, fcE_DATAINFO_TYPE.Mission);
        if (mission_data == null)
            return;

        _stage = mission_data._stage_level;
        _mission_index = mission_data._mission_index;
        _mission_type = mission_data._mission_type;
        _data = data;
        p_state = fcE_MAIN_QUEST_STATE.Ready;

    }

    public virtual void ChangeScene()
    {
        if (_data == null)
            return;

        // Only the main UI of the main scene and the battle UI of the battle scene trigger
        // anything; other screens leave the quest untouched.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            MainUpdate(); 
        }
        else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.B_Battle)
        {
            BattleUpdate();
        }
    }

    /// <summary>
    /// 메인 퀘스트 시작 가능한지 체크
    /// </summary>
    public virtual bool CheckStart(fcE_MAIN_QUEST_STATE state = fcE_MAIN_QUEST_STATE.Ready)
    {
        // All must hold: Ready state, the configured tutorial finished, GetEnableStage() not above
        // this quest's stage, and GetEnableMission for this stage not above this mission index.
        bool start_check = p_state == fcE_MAIN_QUEST_STATE.Ready;
        //튜토리얼 완료
        start_check = start_check && fcSingleton<fcTutorialManager>.Instance.IsComplete(fcSingleton<fcDataManager>.Instance._other_data._end_tutorial_key_of_mainquest_start);
        //스테이지 개방 체크
        start_check = start_check && fcSingleton<fcBattleRecordManager>.Instance.GetEnableStage() <= _stage;
        start_check = start_check && !(fcSingleton<fcBattleRecordManager>.Instance.GetEnableMission(_stage) > _mission_index);
        return start_check;
    }

    /// <summary>
    /// True only in Ready_Battle while the selected mission has this quest's stage and mission
    /// index and the battle UI reports under 10 seconds of normal play, so the battle talk can only
    /// begin near the start of the matching fight.
    /// </summary>
    public virtual bool CheckBattle()
    {

        //스테이지 미션 맞는지 체크
        if (p_state == fcE_MAIN_QUEST_STATE.Ready_Battle && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && _stage == fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stage_level && _mission_index == fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index && fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_normal_play_time < 10.0f)
        {
                return true;
        }

        return false;
    }

    public bool CheckEnd()
    {
        // Relies on enum order: End and any state declared after it count as ended.
        if (p_state >= fcE_MAIN_QUEST_STATE.End)
            return true;
        
        return false;
    }

    private bool MainUpdate()
    {
        // Start is tested before end, so a quest passing both plays its start talk.
        if (CheckStart())
        {
            _index = 0;
            MainTalkBox();
            return true;
        }

        if (CheckEnd())
        {
            _index = 0;
            EndTalkBox();
            return true;
        }
        return false;
    }

    private bool BattleUpdate()
    {
        if (CheckBattle())
        {
            _index = 0;
            // The battle is stopped and the start UI halted before the talk appears; BattleTalkBox
            // undoes both after its last line.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq(fcE_BATTLE_SPEED_TYPE.Stop);
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.StopStartUI();
            }
            BattleTalkBox();
            return true;
        }

        return false;
    }

    protected virtual void MainTalkBox()
    {
        if (_index < _data._start_talk.Count)
        {
            // Passes itself as the talk box callback, so each shown line calls back here for the
            // next; with three lines the calls see _index 0, 1, 2 and the fourth call moves to
            // Ready_Battle. An empty list changes state at once.
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData(_data._start_talk[_index++], MainTalkBox, true, false, 20);
        }
        else
        {
            p_state = fcE_MAIN_QUEST_STATE.Ready_Battle;
            ChangeStateReq();
        }
    }

    protected void BattleTalkBox()
    {
        if (_index < _data._battle_talk.Count)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData(_data._battle_talk[_index++], BattleTalkBox, true, false, 20);
        }
        else
        {
            // State is set and reported first, then battle speed goes back to Init and the start
            // UI replays.
            p_state = fcE_MAIN_QUEST_STATE.Running;
            ChangeStateReq();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq(fcE_BATTLE_SPEED_TYPE.Init);
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.PlayStartUI();
            }
        }
    }

    private void EndTalkBox()
    {
        if (_index < _data._end_talk.Count)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData(_data._end_talk[_index++], EndTalkBox, true, false, 20);
        }
        else
        {
            p_state = fcE_MAIN_QUEST_STATE.Complete;
            ChangeStateReq();
        }
    }

    public virtual string GetSubTitle()
    {
        return fcSingleton<fcGameText>.Instance.GetText(p_data._sub_title, true);
    }

    public virtual string GetDesc()
    {
        fcGameText.SetText(_data._simple_desc);
        return fcGameText.p_temp_text;
    }

    protected void ChangeStateReq()
    {
        // Reports key and state to the manager first; with Complete the manager drops this quest
        // and moves on to key + 1. Then the key and the day of the month (1 to 31) are saved under
        // the player's option-key prefix, which IsOneOpenQuest compares against.
        fcSingleton<fcMainQuestManager>.Instance.CompleteQuest(p_data._key, (int)p_state);

        DateTime time = System.DateTime.Now;
        fcGameConfig.Set(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "SaveMainQuest", _data._key);
        fcGameConfig.Set(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "SaveMainQuestTime", time.Day);
    }

}
