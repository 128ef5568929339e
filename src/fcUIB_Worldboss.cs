/*
 * Shows the world boss result panel. SetData picks the clear or the fail path. Each path sets the
 * round step, fills the point labels through SetPoint, moves the point window to a marker object,
 * plays an Animator state and a sound, then starts a two-second timer with _SetTime. Update clears
 * _is_playing once that timer runs out. Clicking the finish button in the battle scene sends the
 * finish-battle request and destroys the panel.
 */
using System;

using UnityEngine;


public class fcUIB_Worldboss : MonoBehaviour
{
    #region Memebers
    const string _btn_finish = "Btn_Finish";

    GameObject _go_clear;
    GameObject _go_start;
    GameObject _go_rewards;
    Animator _ani;
    UISprite _spr_label;
    UILabel _old_label;
    GameObject _go_point_window;

    /// <summary>
    /// Timer state uses DateTime.Now, so it counts wall-clock time and ignores Unity's time scale.
    /// </summary>
    bool _is_playing;
    DateTime _update_time;
    double _update_time_sum;
    #endregion

    void Awake()
    {
        // Hooks the finish button so its clicks reach Event_Click with the button name.
        fcUIEventButton.EventClick(gameObject, _btn_finish, fcE_SOUND_TYPE.Button);

        _go_clear = fcGameObject.FindChild(gameObject, "reward");
        _go_start = fcGameObject.FindChild(gameObject, "RoundStart");
        _go_rewards = fcGameObject.FindChild(gameObject, "Rewards");
        _go_point_window = fcGameObject.FindChild(gameObject, "MyPoint");
        fcGameObject.FindComponent<UISprite>(_go_start, "Round", ref _spr_label);

        fcGameObject.FindComponent<UILabel>(gameObject, "OldPoint_Value_Label", ref _old_label);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_finish, "GT_Faild_Quit", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "NewPoint_Label", "GT_New_Point", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "OldPoint_Label", "GT_Old_Point", true);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_finish)
        {
            // Outside the battle scene the click does nothing and the panel stays.
            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
                Destroy(gameObject);
            }    
        }
    }

    void Update()
    {
        if (!_is_playing)
            return;

        TimeSpan _delta_time = DateTime.Now - _update_time;
        _update_time = DateTime.Now;

        // Seconds add up across frames; once the sum reaches 2.0, for example four frames of 0.5
        // s, the flag clears.
        _update_time_sum += _delta_time.TotalSeconds;
        
        if ( _update_time_sum < 2.0)
        {
            return;
        }

        _is_playing = false;
    }

    public void SetData(bool is_clear)
    {
        if (is_clear)
            _ClearWorldboss();
        else
            _FinishWorldboss();

    }

    void _ClearWorldboss()
    {
        // 조건.
        // 1. 최고 스텝이상에선 보상 출력 x.
        // 2. 최고 스텝 이상 이면, 포인트 창 위로.
        if (_ani == null)
            fcGameObject.FindComponent<Animator>(gameObject, "UIB_Battle_Worldboss", ref _ani);

        _go_clear.SetActive(true);
        _go_start.SetActive(false);

        fcGameText.SetText("GT_Battle_Worldboss_Reward");
        fcGameText.Replace("{Value}", fcSingleton<fcBattleManager>.Instance.p_worldboss_step.ToString());
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_clear, "Worldboss_Clear_Label", fcGameText.p_temp_text, false);

        // Placeholder filled through ref only when the lookup succeeds; on failure the reward
        // block is hidden.
        fcRewardData reward = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
        int mission_index = fcSingleton<fcBattleManager>.Instance._mission_data._key;

        if (fcSingleton<fcDataManager>.Instance._other_data.GetWorldBossStepClearReward(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, mission_index,
                                                                                        fcSingleton<fcBattleManager>.Instance.p_worldboss_step, ref reward))
        {
			_go_rewards.SetActive(true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_clear, "Round_Label", fcSingleton<fcBattleManager>.Instance.p_worldboss_step.ToString(), false);
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Worldboss_Clear_Reward_Label", fcSingleton<fcUIManager>.Instance.SetRewardItemUI(reward, fcGameObject.FindChild(gameObject, "Rewards"), true), false);
        }
        else
			_go_rewards.SetActive(false);

        // The stage level modulo 200 indexes the player's per-mission details, so a stage level of
        // 203 reads entry 3.
        int mission = fcSingleton<fcBattleManager>.Instance._mission_data._stage_level % 200;
        PlayerWorldBossDetail player_worldboss_detail = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._player_worldboss_info._info[mission];
        int max_step_in_mission = fcSingleton<fcDataManager>.Instance._other_data.GetWorldbossMaxStep(mission_index);

        SetPoint();

        // 최고 스텝 이상 이면,
        if (player_worldboss_detail.max_step > max_step_in_mission)
        {
            _go_rewards.SetActive(false);
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Worldboss_Clear_Label", false);
            _go_point_window.transform.localPosition = fcGameObject.FindChild(gameObject, "FinishPos").transform.localPosition;
            if (_ani != null)
            {
                _ani.Play("WorldBossRoundStart");
                _SetTime();
            }
        }
        // 도전 가능하면 
        else
        {
            _go_point_window.transform.localPosition = fcGameObject.FindChild(gameObject, "ClearPos").transform.localPosition;
            if (_ani != null)
            {
                _ani.Play("WorldBossReward_Ani");
                _SetTime();
            }
        }

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.WorldbossClear, true, 1);
    }

    void _FinishWorldboss()
    {
        _go_clear.SetActive(false);
        _go_start.SetActive(true);

        // The fail path reuses the round-start group with its sprite set to "Fail".
        _spr_label.spriteName = "Fail";

        if (_ani == null)
            fcGameObject.FindComponent<Animator>(gameObject, "UIB_Battle_Worldboss", ref _ani);

        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_start, "Round_Label", fcSingleton<fcBattleManager>.Instance.p_worldboss_step.ToString(), false);
        _go_point_window.transform.localPosition = fcGameObject.FindChild(gameObject, "FinishPos").transform.localPosition;

        SetPoint();
        if (_ani != null)
        {
            _ani.Play("WorldBossRoundStart");
            _SetTime();
        }

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.WorldbossFail, true, 1);
    }

    /// <summary>
    /// The old-point label shows the higher of the two scores, formatted by GetNumberComma. It
    /// turns highlight orange when the new score is at least the old: new 1200 and old 900 show
    /// 1,200 highlighted. The new-point label always shows the new score.
    /// </summary>
    void SetPoint()
    {
        // 점수 비교로 구황색 표시
        int new_point = fcSingleton<fcUIManager>.Instance.p_battle_ui.p_worldboss_point;
        int old_point = fcSingleton<fcBattleManager>.Instance.p_worldboss_old_point;
        int score = new_point > old_point ? new_point : old_point;

        fcGameText.SetText("GT_Point");
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(score));
        _old_label.text = fcGameText.p_temp_text;

        if (score == new_point)
        {
            _old_label.color = new Color(1f, 0.72f, 0.22f, 1f);
        }

        fcGameText.SetText("GT_Point");
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(new_point));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "NewPoint_Value_Label", fcGameText.p_temp_text, false);
    }

    /// <summary>
    /// Restarts the timer from zero at the current time and enables Update's countdown.
    /// </summary>
    void _SetTime()
    {
        _update_time_sum = 0;
        _update_time = DateTime.Now;
        _is_playing = true;
    }
}
