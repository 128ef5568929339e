/*
 * Owns the list of main quests and which one is current. ResetQuest rebuilds the list from the
 * MainQuest data table through AddMainQuest. Init sorts it by key and picks the lowest as current,
 * and SetInitData then skips past quests whose missions are already cleared. CompleteQuest takes
 * state reports from quests: it drops quests with lower keys, and on Complete it removes the
 * current one and advances to key + 1. ChangeScene and CheckCurQuest forward to the current quest
 * unless IsOneOpenQuest finds that same quest saved today.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcMainQuestManager : fcSingleton<fcMainQuestManager>
{
    private fcMainQuest _cur_main_quest;
    /// <summary>
    /// Set by SetInitData when asked to update the record; exposed through p_go_main.
    /// </summary>
    private bool _go_main;
    private List<fcMainQuest> _main_quest_list = new List<fcMainQuest>();

    public fcMainQuest p_cur_main_quest
    {
        get { return _cur_main_quest; }
    }

    public bool p_go_main
    {
        get { return _go_main; }
        set { _go_main = value; }
    }

    ///<summary>
    /// 퀘스트 추가
    /// </summary>
    public void AddMainQuest(fcDataInfoMainQuest data)
    {
        // A new quest is created only when no quest with this key is listed, and its class follows
        // the mission type.
        fcMainQuest quest = _main_quest_list.Find(item => item.p_data._key == data._key);
        if (quest == null)
        {
            fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(data._mission_key, fcE_DATAINFO_TYPE.Mission);
            if (mission_data == null)
                return;
            // Mission types other than Normal and Raid get no quest.
            if (mission_data._mission_type == fcE_MISSION_TYPE.Normal)
                quest = new fcMainQuest();
            else if (mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                quest = new fcMainQuest_Raid();
            else
                return;
        }
        quest.SetData(data);
        _main_quest_list.Add(quest);
    }

    /// <summary>
    /// 메인퀘스트 리스트 정렬
    /// </summary>
    public void Init()
    {
        // Ascending by key, e.g. keys 7, 3, 5 become 3, 5, 7; SetInitData relies on this order.
        _main_quest_list.Sort((fcMainQuest x, fcMainQuest y) =>
        {
            if (x.p_data._key > y.p_data._key)
            {
                return 1;
            }
            else if (x.p_data._key < y.p_data._key)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }); 
        // An existing current quest is kept, so calling Init again does not move it back to the
        // lowest key.
        if(_main_quest_list.Count > 0 && _cur_main_quest == null)
            _cur_main_quest = _main_quest_list[0];
    }
    
    /// <summary>
    /// 초기 데이터 셋팅
    /// </summary>
    public void SetInitData(bool update_record = false)
    {
        // Walks the sorted list and keeps the last quest whose mission is cleared, stopping at the
        // first uncleared one. With keys 1, 2, 3 and missions 1 and 2 cleared, quest 2 is
        // completed, quests 1 and 2 are removed and 3 becomes current.
        fcDataInfoMainQuest data = null;
        //최근 클리어 미션이랑 일치한거 찾기
        foreach (fcMainQuest quest in _main_quest_list)
        {
            //이미 클리어 한 미션
            if (fcSingleton<fcBattleRecordManager>.Instance.IsMissionClear(quest.p_data._mission_key))
            {
                data = quest.p_data;
            }
            else
                break;
        }

        //찾은 게 있으면 해당 퀘스트 완료 처리
        if (data != null)
        {
            if(update_record)
                _go_main = true;
            CompleteQuest(data._key, (int)fcE_MAIN_QUEST_STATE.Complete);
        }
    }
    
    /// <summary>
    /// 화면 이동시 체크
    /// </summary>
    public void ChangeScene()
    {
        // Nothing is forwarded while MatchGameMode content is on, or while the current quest was
        // saved today.
        if(!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
        {
            if (_cur_main_quest != null)
            {
                if (IsOneOpenQuest() == false)
                    _cur_main_quest.ChangeScene();
            }
        }
    }

    /// <summary>
    /// Needs _cur_main_quest set, which both callers check first. True only on the main UI when the
    /// saved day of the month equals today's and the saved key equals the current quest's;
    /// ChangeScene and CheckCurQuest then skip the quest.
    /// </summary>
    public bool IsOneOpenQuest()
    {
        //메인 화면에서만 사용된다.
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            System.DateTime time = System.DateTime.Now;
            int savetime = 0;
            if (fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "SaveMainQuestTime", ref savetime)
                && savetime == time.Day)
            {
                int key = 0;
                if (fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "SaveMainQuest", ref key)
                    && key == _cur_main_quest.p_data._key)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 대기 완료된 퀘스트 넘어가기
    /// </summary>
    public void CompleteQuest(int key, int step)
    {
        int next_key = 0;
        List<fcMainQuest> delete_list = new List<fcMainQuest>();
        // Lower keys are marked for removal, and the quest with this key, when present, becomes
        // current.
        foreach (fcMainQuest quest in _main_quest_list)
        {
            if (quest.p_data._key < key)
            {
                delete_list.Add(quest);
            }
            else if (quest.p_data._key == key && _cur_main_quest != quest)
            {
                _cur_main_quest = quest;
            }
        }

        fcE_MAIN_QUEST_STATE state = (fcE_MAIN_QUEST_STATE)step;
        // Complete removes the current quest and targets the next key, e.g. key 5 gives next_key
        // 6; any other state is copied onto the current quest. If no quest has key 6, Find leaves
        // current null.
        if (state == fcE_MAIN_QUEST_STATE.Complete)
        {
            delete_list.Add(_cur_main_quest);
            next_key = _cur_main_quest.p_data._key + 1;
            _cur_main_quest = null;
        }
        else if(_cur_main_quest != null && state != _cur_main_quest.p_state)
        {
            _cur_main_quest.p_state = state;
        }
        foreach (fcMainQuest quest in delete_list)
        {
            _main_quest_list.Remove(quest);
        }

        // ChangeScene runs only after a Complete, so the next quest is checked against the current
        // screen at once.
        if (_main_quest_list.Count > 0)
        {
            if (next_key > 0)
            {
                _cur_main_quest = _main_quest_list.Find(item => item.p_data._key == next_key);
                ChangeScene();
            }
        }
        else
            _cur_main_quest = null;
    }

    /// <summary>
    /// Uses the same scene and UI tests as fcMainQuest.ChangeScene, and the virtual CheckStart, so
    /// raid quests are judged by their own rule.
    /// </summary>
    public bool CheckCurQuest()
    {
        if (_cur_main_quest == null)
            return false;

        if (IsOneOpenQuest())
            return false;

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            return _cur_main_quest.CheckStart() || _cur_main_quest.CheckEnd();
        }
        else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.B_Battle)
        {
            return _cur_main_quest.CheckBattle();
        }

        return false;
    }
    
    public void ResetQuest()
    {
        // Current is nulled before reloading so Init picks the lowest key.
        _cur_main_quest = null;
        _main_quest_list.Clear();

        var list = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.MainQuest];
        foreach (var data in list.Values)
        {
            fcDataInfoMainQuest info = data as fcDataInfoMainQuest;
            AddMainQuest(info);
        }        

        Init();
    }

    /// <summary>
    /// Sets the state directly, with no report or save; unknown keys are ignored.
    /// </summary>
    public void ChangeState(int key, fcE_MAIN_QUEST_STATE state)
    {
        fcMainQuest quest = _main_quest_list.Find(item => item.p_data._key == key);
        if (quest == null)
            return;

        quest.p_state = state;
    }

    public bool IsDone(int key, fcE_MAIN_QUEST_STATE state)
    {
        fcMainQuest quest = _main_quest_list.Find(item => item.p_data._key == key);
        if (quest == null) //기존 유저는 없을 수 있음
            return true;
        // A state at or past the one asked counts as done. Quests that CompleteQuest removed, the
        // completed one and all lower keys, are no longer found and so return true above.
        if(quest.p_state == fcE_MAIN_QUEST_STATE.Complete || quest.p_state >= state)
            return true;
        return false;
    }
}
