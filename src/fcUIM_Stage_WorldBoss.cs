/*
 * Drives the world boss main screen. Awake wires six named buttons to Event_Click and caches child
 * objects. ChangePart sends a world boss info request, then fills the labels from the player info
 * as it currently stands, and Event_Click routes each button to ranking, shop, reward, tip or
 * battle start. Boss details come from the selected mission and from per-boss arrays indexed by
 * stage level modulo 200. Once the rank reward has been taken, _SetTime turns the reward button's
 * label into a countdown, and ClosePart zeroes the shared remaining-seconds value that _SetTime
 * writes.
 */
using System;
using UnityEngine;

//==================================================================================================================
// 월드보스 메인화면
//==================================================================================================================
public class fcUIM_Stage_WorldBoss : fcUIPart
{
    // 버튼
    const string _btn_enter = "Btn_Enter";
    const string _btn_rank = "Btn_Ranking";
    const string _btn_get_reward = "Btn_GetReward";
    const string _btn_reward_info = "Btn_RewardInfo";
    const string _btn_shop = "Btn_Shop";
    const string _btn_tip = "Btn_Tip";

    /// <summary>
    /// _left_ui is only used to reach the "Ani" tween. _go_get_reward is a marker that SetBossInfo
    /// and SetReward toggle to show whether the rank reward can still be claimed.
    /// </summary>
    GameObject _left_ui = null;
    GameObject _go_get_reward = null;

    /// <summary>
    /// Played forward in OnEnable and in reverse in CloseSceneMove, so it must be found in Awake
    /// before the first enable.
    /// </summary>
    fcUITween _tp = null;

    /// <summary>
    /// Created on the first reward-info click only, so it stays null until then; OnBack, ChangePart
    /// and ClosePart all check for null before touching it.
    /// </summary>
    fcUIM_WorldBoss_RewardWindow _reward_window = null;
    GameObject _backBG = null;

    UITexture _worldboss_tex = null;

    /// <summary>
    /// Hidden in Awake and shown again only by SetEvent when the reward event is running.
    /// </summary>
    GameObject _worldboss_reward_event = null;

    void Awake() 
    {
        // Each registration carries the button's child name, which Event_Click receives as
        // strName. The constants must therefore match both the child object names and the
        // comparisons in Event_Click.
        fcUIEventButton.EventClick(this.gameObject, _btn_enter, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_rank, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_get_reward, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_reward_info, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_shop, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_tip, fcE_SOUND_TYPE.Button);
        
        _left_ui = fcGameObject.FindChild(this.gameObject, "UI_Left");
        _go_get_reward = fcGameObject.FindChild(this.gameObject, "Is_GetReward");
        _backBG = fcGameObject.FindChild(this.gameObject, "BlackBG");

        // The tween sits under UI_Left's "Ani" child, while _CreateObject looks up an "Ani" child
        // of this object instead.
        fcGameObject.FindComponent<fcUITween> (_left_ui, "Ani", ref _tp, true);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "WorldBossIcon", ref _worldboss_tex, false);

        _worldboss_reward_event = fcGameObject.FindChild(this.gameObject, "WorldbossRewardEvent");
        _worldboss_reward_event.SetActive(false);
    }

    #region Part 클래스 일반화
    void OnEnable()
    {
        // Replays the opening animation every time the part becomes active, not just the first
        // time.
        _tp.Forward(null);
    }

    /// <summary>
    /// Handles back presses in priority order: an open reward window first, then the mission info
    /// panel, then this part itself. Returning true tells the caller the press was consumed, and
    /// false lets it go on to other handlers.
    /// </summary>
    public override bool OnBack()
    {
        if (_reward_window != null && _reward_window.gameObject.activeSelf)
        {
            _reward_window.Close();
            return true;
        }

        if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback())
        {
            return true;
        }

        // Back closes the whole part only when the scene's current part is WorldBoss and this
        // object is visible, and it does so through the stage UI's mission close animation.
        if (p_scene.p_cur_part == (int)fcE_UI_PART.WorldBoss && this.gameObject.activeSelf)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.CloseAni();
            return true;
        }

        return false;
    }

    public override void ChangePart()
    {
        // The request is sent first, but the setters below read whatever player info holds at this
        // moment.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.Packet_GetWorldBossInfoReq();

        // Writes placeholders before the setters run, because SetBossInfo returns early on missing
        // data and would otherwise leave stale values on screen.
        ResetUILabel();

        // The window is hidden directly rather than through Close, so re-entering the part always
        // starts with the reward window shut.
        _backBG.SetActive(true);
        if (_reward_window != null)
        {
            _reward_window.gameObject.SetActive(false);
        }

        SetBossInfo();
        SetRankInfo();
        SetEvent();
    }

    public override void ClosePart()
    {
        if (_reward_window != null && _reward_window.gameObject.activeSelf)
        {
            _reward_window.Close();
        }

        // Zeroed so no countdown carries over; _SetTime recomputes it the next time the part opens
        // or a reward is taken.
        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._remain_time_second = 0;
    }
    #endregion Part 클래스 일반화

    #region 버튼
    void Event_Click(string strName)
    {
        if (strName == _btn_rank)
        {
            // Stores the current UI type and part as the reservation before leaving for the
            // ranking scene, then selects the world boss total tab.
            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking);
            fcSingleton<fcUIManager>.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.WorldBossTotal);
        }
        else if (strName == _btn_get_reward)
        {
            // During ranking calculation time the click does nothing further. This call passes
            // true, whereas SetBossInfo passes false for the same check.
            if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.WorldBossTotal, true))
            {
                return;
            }

            // A reward request is sent only while the local flag says the reward is not yet taken;
            // otherwise a message box is shown.
            if (!fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._is_get_rank_reward)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.Packet_RequestWorldBossRewardReq();
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Get_Message", fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
        else if (strName == _btn_reward_info)
        {
            if (_reward_window == null)
            {
                // The window is parented under this object's "Ani" child by _CreateObject.
                _reward_window = _CreateObject<fcUIM_WorldBoss_RewardWindow>("UIM_WorldBoss_RewardWindow");
            }

            _reward_window.gameObject.SetActive(true);
            _reward_window.SetData();

            // The title bar collider is turned off while the window is open; SetReward makes the
            // same call.
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
        }
        else if (strName == _btn_shop)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
            fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene((fcE_UI_PART)fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.WorldBoss));
        }
        else if (strName == _btn_enter)
        {
            // Entry is refused with a message whenever this content check returns true.
            if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (!fcPlayerInfo.CheckStartSingle(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data))
            {
                return;
            }

            // The battle start request is sent only from the skill-selection callback, using the
            // selected mission's key. Closing the selection without confirming therefore starts
            // nothing.
            fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, () =>
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, false);
            });
        }
        else if (_btn_tip == strName)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_WorldBoss", true), string.Empty);
        }
    }

    /// <summary>
    /// Lets other code run the same entry checks as pressing the enter button.
    /// </summary>
    public void Click_Enter()
    {
        Event_Click(_btn_enter);
    }
    #endregion 버튼

    void ResetUILabel()
    {
        // The shop label key is built from the shop part number, so part 5 gives "GT_ShopName_5".
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_shop, "GT_ShopName_" + fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.WorldBoss), true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_rank, "GT_Ranking", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_enter, "GT_Enter", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_get_reward, "GT_GetReward", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_reward_info, "GT_RewardList", true);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Total_Label", "GT_MyInfo", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "BossInfo_Label", "GT_Boss_Info", true);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Conquest_Label", "GT_Conquest_Point", true);
        // The conquest point count is the player's WorldBossPoint item total, formatted with
        // thousands separators.
        string strConquestPoint = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.WorldBossPoint));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ConquestPoint_Label", strConquestPoint);

        // These placeholders stay visible whenever SetBossInfo or SetRankInfo returns before
        // overwriting them.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "StepClearReward_Value", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Step_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Rank_Label", "-");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", "-");

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "WorldBossRank_Label", "-");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "WorldBossPoint_Label", "-");
    }

    public void SetBossInfo()
    {
        _SetTime();

        // The claim marker shows only when the reward is untaken and it is not ranking calculation
        // time.
        if (!fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._is_get_rank_reward && !fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.WorldBossTotal, false))
        {
            _go_get_reward.SetActive(true);
        }
        else
        {
            _go_get_reward.SetActive(false);
        }

        string strConquestPoint = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.WorldBossPoint));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ConquestPoint_Label", strConquestPoint);

        // 스테이지 데이타 갱신
        fcDataInfoMission pMissionData = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
        // Without a selected mission, only the countdown, marker and conquest points are
        // refreshed.
        if (pMissionData == null)
        {
            return;
        }

        fcSingleton<fcUIManager>.Instance.CreateTexture(_worldboss_tex, pMissionData._boss_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "bossCount_Label", pMissionData._stamina_value.ToString());

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", pMissionData.p_name);

        // The stage level is folded into a boss slot, so level 203 gives index 3. Both per-boss
        // arrays must hold an entry at that index.
        int boss_index               = pMissionData._stage_level % 200;
        WorldBossInfo pWorldBossData = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._boss_info[boss_index];

        PlayerWorldBossDetail pWorldBoss = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._player_worldboss_info._info[boss_index];

        fcGameText.Reset();        
        fcGameText.Append(pMissionData.p_name + " ");
        fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Boss_Info", true));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "BossName_Label", fcGameText.p_temp_text);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "BossInfo_Label", pMissionData._desc);

        // If either per-boss entry is missing, the step, rank and point labels keep their reset
        // placeholders.
        if (pWorldBoss == null || pWorldBossData == null)
        {
            return;
        }

        int max_step    = fcSingleton<fcDataManager>.Instance._other_data.GetWorldbossMaxStep(pMissionData._key);
        // The shown step is capped at the data maximum, so a recorded 12 with a maximum of 10
        // displays 10.
        int player_step = pWorldBoss.max_step >= max_step ? max_step : pWorldBoss.max_step;

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Step_Label", player_step.ToString());

        // "Complete" needs a recorded step strictly above the maximum: 11 against 10 shows it,
        // while 10 against 10 does not.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Complete", pWorldBoss.max_step > max_step);

        fcGameText.Reset();
        fcGameText.Append(player_step.ToString() + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Worldboss_Step_Clear_Info", true));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "StepClearReward_Label", fcGameText.p_temp_text);

        int iRank = (int)pWorldBossData.player_rank;

        // Ranks up to _ranking_persent_value are shown as a place number, and ranks above it are
        // shown as a percentage of participants.
        if (iRank <= fcSingleton<fcDataManager>.Instance._other_data._ranking_persent_value)
        {
            fcGameText.SetText("GT_Th");
            // A rank of zero or below is shown as "-".
            fcGameText.Replace("{Value}", iRank <= 0 ? "-" : fcSingleton<fcGameText>.Instance.GetNumberComma(iRank));
        }
        else
        {
            fcGameText.SetText("GT_Rank");

            // The percentage is rounded up, so rank 150 of 1000 gives 15 while rank 151 gives
            // 15.1, which shows as 16.
            float frank = (float)iRank / (float)pWorldBossData.total_participant * 100;
            fcGameText.Replace("{Value}", Mathf.Ceil(frank).ToString());
        }

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "WorldBossRank_Label", fcGameText.p_temp_text);

        fcGameText.SetText("GT_Point");
        // The point is cast to int, and any value of zero or below is shown as "-".
        fcGameText.Replace("{Value}", (int)pWorldBoss.point <= 0 ? "-" : fcSingleton<fcGameText>.Instance.GetNumberComma((int)pWorldBoss.point));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "WorldBossPoint_Label", fcGameText.p_temp_text);

        // The reward starts as None. The label is written only when the lookup succeeds, keyed by
        // hero character type, mission key and capped step.
        fcRewardData reward_data = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
        if (fcSingleton<fcDataManager>.Instance._other_data.GetWorldBossStepClearReward(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, player_step, ref reward_data))
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "StepClearReward_Value", fcSingleton<fcUIManager>.Instance.SetRewardItemUI(reward_data, fcGameObject.FindChild(this.gameObject, "Reward"), true));
        }
    }

    /// <summary>
    /// Uses the same place-or-percentage formatting as SetBossInfo, but with the overall rank,
    /// point and participant totals instead of one boss's.
    /// </summary>
    public void SetRankInfo()
    {
        int rank = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_rank;
        string point = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_point <= 0 ? "-" : fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_point);
        if (rank <= fcSingleton<fcDataManager>.Instance._other_data._ranking_persent_value)
        {
            fcGameText.SetText("GT_Th");
            fcGameText.Replace("{Value}", rank <= 0 ? "-" : fcSingleton<fcGameText>.Instance.GetNumberComma(rank));
        }
        else
        {
            fcGameText.SetText("GT_Rank");

            // For example, an overall rank of 40 among 200 participants shows 20.
            float frank = (float)rank / (float)fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_participant * 100;
            fcGameText.Replace("{Value}", Mathf.Ceil(frank).ToString());
        }

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Rank_Label", fcGameText.p_temp_text);

        fcGameText.SetText("GT_Point");
        fcGameText.Replace("{Value}", point);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", fcGameText.p_temp_text);
    }

    /// <summary>
    /// Called after a reward is granted. It marks the reward taken locally and hides the marker,
    /// which also lets _SetTime get past its first check and start the countdown.
    /// </summary>
    public void SetReward()
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);

        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._is_get_rank_reward = true;
        _go_get_reward.SetActive(false);

        string strConquestPoint = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.WorldBossPoint));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ConquestPoint_Label", strConquestPoint);

        _SetTime();
    }

    #region 닫기
    /// <summary>
    /// The tween is reversed first; the scene changes to the stage screen only when the close was
    /// not triggered by the mission UI.
    /// </summary>
    void CloseSceneMove(bool close_by_mission = false)
    {
        _tp.Reverse( delegate()
        {
            if (!close_by_mission)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
            }
        });
    }

    /// <summary>
    /// Closes the mission info panel, then plays the closing animation without changing scene.
    /// </summary>
    public void CloseAni()
    {
        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback();
        CloseSceneMove(true);
    }
    #endregion 닫기

    T _CreateObject<T>(string prefab_name) where T : Component
    {
        return fcSingleton<fcUIManager>.Instance.CreateUI<T>(fcGameObject.FindChild(this.gameObject, "Ani").transform, prefab_name, true);
    }

    public void SetEvent()
    {
        int event_reward_value = 0;
        // The event object's visibility follows GetEvent's result, and the label is written only
        // for a non-zero value, so 20 shows "20%".
        _worldboss_reward_event.SetActive(fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.AddWorldBossReward, ref event_reward_value));
        if (event_reward_value != 0)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_worldboss_reward_event, "Label", event_reward_value + "%");
        }
    }

    /// <summary>
    /// Runs only after the reward has been taken and while _worldboss_remain_time is non-zero. That
    /// value is treated as an hour of the day, and the result is the seconds from the server time
    /// until that hour, wrapping past midnight.
    /// </summary>
    void _SetTime()
    {
        if (!fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._is_get_rank_reward)
        {
            return;
        }

        if( fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._worldboss_remain_time == 0 )
        {
            return;
        }

        DateTime cur_time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;

        // Seconds since midnight, so 13:30:00 gives 48600.
        int cur_total_time    = (cur_time.Hour * 60 * 60) + (cur_time.Minute * 60) + cur_time.Second;
        int remain_total_time = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._worldboss_remain_time * 60 * 60;

        // With an hour of 15 (54000), the result is 54000 - 48600 = 5400. With an hour of 5
        // (18000), it wraps to 86400 - 48600 + 18000 = 55800.
        if (remain_total_time >= cur_total_time )
        {
            fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._remain_time_second = (ulong)(remain_total_time - cur_total_time);
        }
        else
        {
            fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._remain_time_second = (ulong)((24 * 60 * 60) - cur_total_time + remain_total_time);
        }

        SetRemainTime(fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._remain_time_second);
    }

    /// <summary>
    /// Second is unsigned, so the first branch runs only at exactly zero and restores the plain
    /// reward label. Any other value shows the countdown text on the button.
    /// </summary>
    public void SetRemainTime(ulong second)
    {
        if (second <= 0 )
        {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_get_reward, "GT_GetReward", true);
        }
        else
        {
            fcGameText.SetText("GT_Remain_Time");
            fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeShortString(second));
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_get_reward, fcGameText.p_temp_text);
        }
    }
}
