/*
 * Drives scene changes and the end of a session. ChangeScene sets the texture quality limit,
 * clears per-scene managers and UI, optionally releases preloaded resources, records the previous
 * and current scene, then loads the new scene by its enum value. GameEnd schedules local push
 * alarms from player and data tables, saves config and clears player info; Quit,
 * GotoLoginSceneByError and both logout methods all go through it. The alarm helpers turn stamina,
 * cooldown and shop reset times into second offsets for fcMessageAlarm.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class fcGameManager : fcSingleton<fcGameManager>
{
    fcE_GAMESCENE_TYPE _prev_game_scene;
    fcE_GAMESCENE_TYPE _currnet_game_scene;

    /// <summary>
    /// Gate for SetAlarm; while false, GameEnd schedules no alarms.
    /// </summary>
    public bool _ready_to_alarm = false;

    // 리소스를 제거하지 않는 옵션
    public bool _not_remove_resource = false;

    public fcE_GAMESCENE_TYPE p_eCurrentGameSceneType
    {
        get { return _currnet_game_scene; }
        set { _currnet_game_scene = value; }
    }
    public fcE_GAMESCENE_TYPE p_ePrevGameSceneType
    {
        get { return _prev_game_scene; }
        set { _prev_game_scene = value; }
    }

    public void ChangeScene(fcE_GAMESCENE_TYPE eGameSceneType)
    {
        // Battle follows the user's quality setting: masterTextureLimit 0, 1 and 2 draw textures
        // at full, half and quarter resolution. Every other scene resets to full; a quality value
        // outside these three leaves the previous limit.
        if (eGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
        {
            if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.High)
                QualitySettings.masterTextureLimit = 0;
            else if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Normal)
                QualitySettings.masterTextureLimit = 1;
            else if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Low)
                QualitySettings.masterTextureLimit = 2;
        }
        else
        {
            QualitySettings.masterTextureLimit = 0;
        }

        fcSingleton<fcSoundManager>.Instance.ChangeScene(eGameSceneType);

        // These managers and the UI are cleared before the new scene loads.
        fcSingleton<fcEffectManager>.Instance.Clear();
        fcSingleton<fcUIManager>.Instance.CloseUI();
        fcSingleton<fcLineRenderer>.Instance.Clear();
        fcSingleton<fcDropitemManager>.Instance.Clear();
        fcSingleton<fcSkillGuideLine>.Instance.Clear();
        // Chat stays open only when moving to the battle or main scene.
        if (eGameSceneType != fcE_GAMESCENE_TYPE.BattleScene && 
            eGameSceneType != fcE_GAMESCENE_TYPE.MainScene 
            && fcSingleton<fcUIManager>.Instance.p_chat != null)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.Close();
        }
        // Resources are kept across only one battle-to-main change: the flag survives that
        // transition and is reset by any other change, which itself still skips clearing.
        // Reloading the same scene touches neither.
        if (_currnet_game_scene != eGameSceneType)
        {
            if (_not_remove_resource == true)
            {
                if (_currnet_game_scene != fcE_GAMESCENE_TYPE.BattleScene || eGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
                {
                    _not_remove_resource = false;
                }
            }
            else
            {
                fcSingleton<fcResourceManager>.Instance.ClearPreload(fcE_Preload_Type.None);
                fcSingleton<fcResourceManager>.Instance.ClearPreload(fcE_Preload_Type.SkillIcon);
                fcSingleton<fcResourceManager>.Instance.ClearAsyncList();
            }
        }

        // Updated before LoadScene, so code run by the new scene reads the new current and
        // previous types.
        _prev_game_scene = _currnet_game_scene;
        _currnet_game_scene = eGameSceneType;

        if (Camera.main != null)
            Camera.main.backgroundColor = Color.black;

        // The enum value is used as the build index, so enum order must match the scenes' build
        // order.
        SceneManager.LoadScene((int)eGameSceneType);
        System.GC.Collect();

        // Alarms are cleared when entering the main scene from any scene other than main or
        // battle, such as login.
        if (eGameSceneType == fcE_GAMESCENE_TYPE.MainScene
            && _prev_game_scene != fcE_GAMESCENE_TYPE.MainScene && _prev_game_scene != fcE_GAMESCENE_TYPE.BattleScene)
        {
            fcMessageAlarm.ClearAlarm();
        }
    }
    public void GameEnd()
    {
        // Alarms are set before fcPlayerInfo is cleared, because SetAlarm reads stamina, cooldown
        // and server time from it.
        SetAlarm();
        fcGameConfig.Save();

        fcSingleton<fcPlayerInfo>.Instance.Clear();
        fcSingleton<fcNetManager>.Instance.NetClose_chat(0);// lobby, battle은 게임 진행 중 상황에 따라 처리
    }
    public void Quit()
    {
        GameEnd();
        Application.Quit();
    }
    public void GotoLoginSceneByError()
    {
        GameEnd();
        fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.LoginScene);
    }
    public void Logout(eLOGIN_TYPE login_type = eLOGIN_TYPE.NONE)
    {
        // Logs out of the SDK first, then runs the shared cleanup.
        fcJalvetixSDK.Logout_JalvetixSDK();
        Logout_withoutSDK(login_type);
    }
    public void Logout_withoutSDK(eLOGIN_TYPE login_type = eLOGIN_TYPE.NONE)
    {
        // Stores the login type, clears base info and saves it through SaveLogin, drops quests,
        // tutorial state and stored credentials, then ends the game and returns to the login
        // scene.
        fcSingleton<fcPlayerInfo>.Instance.p_login_type = login_type;
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.Clear();
        fcSingleton<fcUserConfig>.Instance.SaveLogin();
        fcSingleton<fcQuestManager>.Instance.p_quest_list.Clear();
        
        fcSingleton<fcTutorialManager>.Instance.AllClear();
        fcSingleton<fcAccountConfig>.Instance.DeleteCredentials();

        GameEnd();
        fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.LoginScene);

    }

    public void SetAlarm()
    {
        if (_ready_to_alarm == false)
            return;

        // Earlier alarms are cleared before rescheduling, so each call leaves only the alarms
        // whose options are on.
        fcMessageAlarm.ClearAlarm();

        if (fcSingleton<fcUserConfig>.Instance._option_info._use_message_stock == true)
            SetAlarm_RandomShop();

        if (fcSingleton<fcUserConfig>.Instance._option_info._use_message_stamina_normal == true)
            SetAlarm_RecoveryStamina(fcE_STAMINA_TYPE.Normal);

        if (fcSingleton<fcUserConfig>.Instance._option_info._use_message_stamina_endless_deungeon == true)
            SetAlarm_RecoveryStamina(fcE_STAMINA_TYPE.EndlessDungeon);

        if (fcSingleton<fcUserConfig>.Instance._option_info._use_message_rankingmatch_cooltime == true)
            SetAlarm_RankingMatchCoolTime();
    }

    void SetAlarm_RankingMatchCoolTime() 
    {
        // Compares the stored cooldown end with local DateTime.Now; a cooldown already past
        // schedules nothing.
        TimeSpan diff = fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_remove_cooltime - System.DateTime.Now;
        int sec_time = (int)diff.TotalSeconds;
        if(sec_time > 0)
        {
            fcMessageAlarm.SetAlarm(sec_time,
                fcSingleton<fcGameText>.Instance.GetText("GT_PushMessage_RankingMatchCoolTime", true),
                fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true),
                fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true));
        }
    }
    void SetAlarm_RecoveryStamina(fcE_STAMINA_TYPE stamina_type)
    {
        // A recovery time of 0 or less, or stamina already at maximum, schedules nothing.
        if (fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(stamina_type) <= 0)
            return;

        int recovery_time = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(stamina_type);
        int max_stamina = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(stamina_type);
        int stamina = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)stamina_type];
        int next_stamina_second = fcSingleton<fcPlayerInfo>.Instance.p_base_info._next_stamina_second[(int)stamina_type];
        if(stamina >= max_stamina)
            return;

        // Example: max 100, stamina 90, recovery 300 and next_stamina_second 120 give 10 * 300 +
        // 120 = 3120, then 300 less = 2820 seconds.
        int alarm_time = (max_stamina - stamina) * recovery_time + next_stamina_second;
        alarm_time -= (next_stamina_second > 0) ? recovery_time : 0; // 1초는 숫자로 표기 되어 있어서 알람에서 뺌
        fcMessageAlarm.SetAlarm(alarm_time,
            fcSingleton<fcGameText>.Instance.GetText("GT_PushMessage_Stamina" + stamina_type.ToString(), true),
            fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true),
            fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true));
    }
    void SetAlarm_RandomShop()
    {
        DateTime now_time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;

        foreach (int hour in fcSingleton<fcDataManager>.Instance._other_data.p_random_shop_reset_time)
        {
            // Each reset hour becomes today's server time at that hour; if the current hour is
            // already at or past it, tomorrow's is used. Example: at 14:30, hour 12 gives 21.5
            // hours (77400 s) and hour 18 gives 3.5 hours (12600 s).
            DateTime temp_time = new DateTime(now_time.Year, now_time.Month, now_time.Day, hour, 0, 0);
            TimeSpan diff_time = (now_time.Hour >= hour) ? temp_time.AddDays(1) - now_time : temp_time - now_time;

            fcMessageAlarm.SetAlarm_Repeat((int)diff_time.TotalSeconds,
                fcSingleton<fcGameText>.Instance.GetText("GT_PushMessage_Stock", true),
                fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true),
                fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true));
        }
    }
    void SetAlarm_ReceiveStamina()
    {
        DateTime now_time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;

        foreach (fcOtherData.fcDailyStaminaTime daily_data in fcSingleton<fcDataManager>.Instance._other_data.p_daily_stamina_time)
        {
            if (daily_data == null)
                continue;

            // Same next-occurrence rule as the shop alarm, with _receive_time as the hour; null
            // entries are skipped.
            DateTime temp_time = new DateTime(now_time.Year, now_time.Month, now_time.Day, daily_data._receive_time, 0, 0);
            TimeSpan diff_time = (now_time.Hour >= daily_data._receive_time) ? temp_time.AddDays(1) - now_time : temp_time - now_time;

            // SetText and Replace work on the static text read back as p_temp_text, so the three
            // calls must run in this order. Example: receive time 12 and restrict time 2 show
            // "12:00 ~ 14:00".
            fcGameText.SetText("GT_PushMessage_ReceiveStamina");
            fcGameText.Replace("{Time}", string.Format("{0}:00 ~ {1}:00", temp_time.Hour, temp_time.Hour + daily_data._restrict_time));
            fcMessageAlarm.SetAlarm_Repeat((int)diff_time.TotalSeconds,
                fcGameText.p_temp_text,
                fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true),
                fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone", true));
        }
    }
}
