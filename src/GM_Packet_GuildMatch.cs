/*
 * Turns guild war server replies into client state and UI changes. Each class decodes its packet
 * in SetData, then Update refreshes the guild match panel and main menu button. The none, queued,
 * matched and battle info replies write the match phase flags, continent key, opponent and
 * deadlines into the shared guild info held by the player info singleton, then switch the panel to
 * its request, wait or enter view. Request and cancel replies keep their result in fields until
 * Update, which applies a success or shows an error box. Notifications update tower, kill score
 * and result displays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 길드전 내 길드 없음. 입장 못함
public class fcGM_Packet_GetGuildWarInfoNoneAck : fcGameMessage
{
    #region Constructors (1)
    public fcGM_Packet_GetGuildWarInfoNoneAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Clears the guild's match state for the no-match case; nothing from the decoded packet is
    /// read, only the parse happens.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildWarInfoNoneAck ack = new fcPacket_GetGuildWarInfoNoneAck();
        ack.ByteToPacket(pData);

        // 대륙정보
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            // The continent key is cleared only in the main scene, so this reply in another scene
            // keeps the old continent, while both flags below are cleared in every scene.
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key = 0;
        }
        // 입장가능여부
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_start = false;
        // 배틀존안에 있는지 여부
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_battlezone = false;
    }

    /// <summary>
    /// Runs after SetData, so the panel and button it refreshes already see the cleared flags.
    /// </summary>
    public override bool Update()
    {
        // 현재 길드대회화면 표시중이면 UI 재설정
        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.gameObject.activeSelf == true)
        {
            // The panel is switched to the request view only while it is active in the main scene;
            // a hidden panel is not touched here.
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.SetUI(fcE_GuildMatch_UI_Type.request);
        }

        // The main menu guild match button is refreshed only when the current UI type is the main
        // UI in the main scene.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            fcSingleton<fcUIManager>.Instance.p_main_ui.SetGuildMatchBtn();
        }

        // Every Update in this file returns false.
        return false;
    }
    #endregion Override Methods
}

// 길드전 길드 신청되었지만 매칭 전
public class fcGM_Packet_GetGuildWarInfoQueuedAck : fcGameMessage
{
    #region Fields (1)
    /// <summary>
    /// Continent key kept from SetData until Update, because it is written to player info only
    /// inside Update's visible-panel branch.
    /// </summary>
    private int _continent_no;
    #endregion Fields

    #region Constructors (1)
    public fcGM_Packet_GetGuildWarInfoQueuedAck() { }
    #endregion Constructors

    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildWarInfoQueuedAck ack = new fcPacket_GetGuildWarInfoQueuedAck();
        ack.ByteToPacket(pData);

        // 입장가능여부
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_start = false;
        // 배틀존안에 있는지 여부
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_battlezone = false;

        // Unlike the none reply, SetData does not write the continent; Update applies it.
        _continent_no = ack.continent_key;
    }

    /// <summary>
    /// The stored continent reaches player info only when the guild match panel is active in the
    /// main scene, so in every other case the previous continent key stays.
    /// </summary>
    public override bool Update()
    {
        // 현재 길드대회화면 표시중이면 UI 재설정
        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.gameObject.activeSelf == true)
        {
            // 대륙정보
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key = _continent_no;

            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.SetUI(fcE_GuildMatch_UI_Type.request);
        }

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            fcSingleton<fcUIManager>.Instance.p_main_ui.SetGuildMatchBtn();
        }

        return false;
    }
    #endregion Override Methods
}

// 길드전 매칭 됨
public class fcGM_Packet_GetGuildWarInfoMatchedAck : fcGameMessage
{
    #region Constructors (1)
    public fcGM_Packet_GetGuildWarInfoMatchedAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Marks the match as made and derives three deadlines from the server clock, the remaining
    /// seconds and configured minute values.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildWarInfoMatchedAck ack = new fcPacket_GetGuildWarInfoMatchedAck();
        ack.ByteToPacket(pData);

        // 길드전 매칭됨
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_start = true;
        // Both flags are true in this phase; the battle reply sets the battle zone flag back to
        // false.
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_battlezone = true;
        // 대륙정보
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key = ack.continent_key;

        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._enemy_guild_info = ack.opponent;

        // Both start at UtcNow but are overwritten below before any use.
        DateTime curdate = DateTime.UtcNow;
        DateTime enddate = DateTime.UtcNow;
        // An hour of day looked up by world number and time key; it is used only when time_key is
        // nonzero, as the hour of the rebuilt date.
        int time = fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchTime(fcSingleton<fcPlayerInfo>.Instance.p_world_no, ack.time_key);// 대기시작 시간
        // 현재 global 타임존 체크
        TimeSpan ts_cur = DateTime.Now - DateTime.Now.ToUniversalTime();
        // Device offset from UTC in whole seconds, for example 32400 on a +9 hour device and 0 on
        // a UTC device.
        int time_zone = (int)ts_cur.TotalSeconds;

        // The countdown target is server now plus the remaining seconds, for example 13:00 plus
        // 3600 gives 14:00.
        curdate = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
        curdate = curdate.AddSeconds(ack.remain_time_seconds);
        // Matching time is the target minus the configured wait minutes; with 30 minutes, 14:00
        // gives 13:30.
        enddate = curdate.AddSeconds(-(fcSingleton<fcDataManager>.Instance._other_data._guildmatch_wait_time * 60));

        // With a nonzero time key the target is replaced by the looked-up hour: with hour 8, a
        // 14:00 target becomes 08:00 the next day and a 06:30 target becomes 08:00 the same day.
        // enddate keeps its value from the remaining seconds.
        if (ack.time_key != 0)
        {
            int hour = curdate.Hour;
            // Minutes and seconds are dropped, so the target falls on a whole hour.
            curdate = new DateTime(curdate.Year, curdate.Month, curdate.Day, time, 0, 0, 0);

            // 08:00 짜리이고 남은시간이 14:00 경과 이면 다음날로 보내줌
            curdate = curdate.AddDays((hour < time) ? 0 : 1);
        }

        // 서버 타임존 보정(서버 Offset - 유저 Offset)
        curdate = curdate.AddSeconds(-(fcSingleton<fcPlayerInfo>.Instance.p_server_utc));
        // 유저 타임존 보정(현재 유저 시간 적용)
        curdate = curdate.AddSeconds(time_zone);

        // 서버 타임존 보정(서버 Offset - 유저 Offset)
        enddate = enddate.AddSeconds(-(fcSingleton<fcPlayerInfo>.Instance.p_server_utc));
        // 유저 타임존 보정(현재 유저 시간 적용)
        enddate = enddate.AddSeconds(time_zone);

        // Both dates were shifted by minus the server offset plus the device offset, so with a
        // server offset of 32400 and a device offset of 0, 14:00 became 05:00.
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_wait_time = curdate;
        // Battle zone end is the wait time minus the configured minutes; 08:00 with 10 gives
        // 07:50. Only this reply sets it.
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time = curdate.AddSeconds(-(fcSingleton<fcDataManager>.Instance._other_data._guildmatch_battlezone_end_time * 60));
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_matching_time = enddate;

        // Buff entries are merged by guild number: null entries are skipped, a listed guild's
        // entry is replaced, and guilds missing from the reply keep their older entries.
        foreach (GuildWarBuffInfo item in ack.buff_info)
        {
            if (item == null)
                continue;

            // Removing first lets Add succeed, since Dictionary.Add throws ArgumentException on a
            // key that is already present.
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info.ContainsKey(item.guild_no) == true)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info.Remove(item.guild_no);
            }
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info.Add(item.guild_no, item);
        }
    }

    /// <summary>
    /// Switches a visible panel to the wait view, matching the phase set in SetData.
    /// </summary>
    public override bool Update()
    {
        // 현재 길드대회화면 표시중이면 UI 재설정
        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.gameObject.activeSelf == true)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.SetUI(fcE_GuildMatch_UI_Type.wait);
        }

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            fcSingleton<fcUIManager>.Instance.p_main_ui.SetGuildMatchBtn();
        }

        return false;
    }
    #endregion Override Methods
}

// 길드전 입장 가능
public class fcGM_Packet_GetGuildWarInfoBattleAck : fcGameMessage
{

    #region Constructors (1)
    public fcGM_Packet_GetGuildWarInfoBattleAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Marks the entry phase and derives the wait and matching times from how long ago the phase
    /// began.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildWarInfoBattleAck ack = new fcPacket_GetGuildWarInfoBattleAck();
        ack.ByteToPacket(pData);

        // 길드전 매칭됨
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_start = true;
        // In this phase the match is started but the player is not in the battle zone.
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_battlezone = false;
        // 대륙정보
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key = ack.continent_key;

        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._enemy_guild_info = ack.opponent;

        // 상대방과 정보 비교해서 타임넘버 틀리면 다시 커넥션
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._time_no = ack.time_key;

        DateTime curdate = DateTime.UtcNow;
        DateTime enddate = DateTime.UtcNow;
        // Same world and time key hour lookup as the matched reply, used only when time_key is
        // nonzero.
        int time = fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchTime(fcSingleton<fcPlayerInfo>.Instance.p_world_no, ack.time_key);// 대기시작 시간
        // 현재 global 타임존 체크
        TimeSpan ts_cur = DateTime.Now - DateTime.Now.ToUniversalTime();
        int time_zone = (int)ts_cur.TotalSeconds;

        // Here seconds are subtracted: server now 08:20 minus 1200 past seconds gives 08:00.
        curdate = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
        curdate = curdate.AddSeconds(-ack.past_time_seconds);
        // With a 30 minute wait, 08:00 gives a matching time of 07:30.
        enddate = curdate.AddSeconds(-(fcSingleton<fcDataManager>.Instance._other_data._guildmatch_wait_time * 60));

        // Same hour rebuild and next-day rule as the matched reply, applied to the backdated time.
        if (ack.time_key != 0)
        {
            int hour = curdate.Hour;
            curdate = new DateTime(curdate.Year, curdate.Month, curdate.Day, time, 0, 0, 0);

            // 08:00 짜리이고 남은시간이 14:00 경과 이면 다음날로 보내줌
            curdate = curdate.AddDays((hour < time) ? 0 : 1);
        }
        // 서버 타임존 보정(서버 Offset - 유저 Offset)
        curdate = curdate.AddSeconds(-(fcSingleton<fcPlayerInfo>.Instance.p_server_utc));
        // 유저 타임존 보정(현재 유저 시간 적용)
        curdate = curdate.AddSeconds(time_zone);

        // 서버 타임존 보정(서버 Offset - 유저 Offset)
        enddate = enddate.AddSeconds(-(fcSingleton<fcPlayerInfo>.Instance.p_server_utc));
        // 유저 타임존 보정(현재 유저 시간 적용)
        enddate = enddate.AddSeconds(time_zone);

        // Unlike the matched reply, the battle zone end time is not written, so it keeps its
        // previous value.
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_wait_time = curdate;
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_matching_time = enddate;

        // Battle entries are merged by guild number the same way as buff entries, replacing an
        // existing entry for the same guild.
        foreach (GuildWarBattleInfo item in ack.battle_info)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battle_info.ContainsKey(item.guild_no) == true)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battle_info.Remove(item.guild_no);
            }
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battle_info.Add(item.guild_no, item);
        }
    }

    public override bool Update()
    {
        // 현재 길드대회화면 표시중이면 UI 재설정
        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.gameObject.activeSelf == true)
        {
            // Switches a visible panel to the enter view.
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.SetUI(fcE_GuildMatch_UI_Type.enter);
        }

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
        {
            fcSingleton<fcUIManager>.Instance.p_main_ui.SetGuildMatchBtn();
        }

        return false;
    }
    #endregion Override Methods
}

// 길드전 신청 응답
public class fcGM_Packet_RequestGuildWarAck : fcGameMessage
{
    #region Fields (3)
    private int _result;
    private int _continent_key;
    private int _guild_point;
    #endregion Fields

    #region Constructors (1)
    public fcGM_Packet_RequestGuildWarAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Only stores the reply; player state changes wait for Update.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_RequestGuildWarAck ack = new fcPacket_RequestGuildWarAck();
        ack.ByteToPacket(pData);

        _result = ack.result;
        // The packet's continent field is named content_key.
        _continent_key = ack.content_key;
        _guild_point = ack.result_guild_point;
    }

    public override bool Update()
    {
        // A result of 0 is success; -1 or any positive value shows the first error text with the
        // code inserted; any other negative value shows the second error text.
        if (_result == 0)
        {
            // On success the continent key and the guild's point total are taken from the reply.
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key = _continent_key;
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point = _guild_point;

            // Unlike the info replies, this refresh does not check whether the panel is active,
            // only that it exists in the main scene.
            if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null)
            {
                fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_request_game.UpdateUILabel();
                fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_request_game.p_scr.UpdateUI();
            }
        }
        else if (_result == -1 || _result > 0)
        {
            // SetText and Replace work on the shared fcGameText.p_temp_text, so they must run in
            // this order before it is shown.
            fcGameText.SetText("GT_GuildMatch_Request_Error_1");
            fcGameText.Replace("{Value}", _result.ToString());

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_GuildMatch_Request_Error_2", fcE_MESSAGE_BOX_TYPE.OK);
        }

        return false;
    }
    #endregion Override Methods
}

// 길드전 신청 취소 응답
public class fcGM_Packet_CancelGuildWarAck : fcGameMessage
{
    #region Fields (3)
    private int _result;
    private int _continent_key;
    private int _guild_point;
    #endregion Fields

    #region Constructors (1)
    public fcGM_Packet_CancelGuildWarAck() { }
    #endregion Constructors

    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_CancelGuildWarAck ack = new fcPacket_CancelGuildWarAck();
        ack.ByteToPacket(pData);

        _result = ack.result;
        // The continent key is always 0 here, whatever the packet holds, so a successful cancel
        // clears the guild's continent.
        _continent_key = 0; // ← 0으로 들어 올거임
        _guild_point = ack.result_guild_point;
    }

    /// <summary>
    /// Same result branching as the request reply, with the cancel error texts.
    /// </summary>
    public override bool Update()
    {
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key = _continent_key;
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point = _guild_point;

            if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null)
            {
                fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_request_game.UpdateUILabel();
                fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_request_game.p_scr.UpdateUI();
            }
        }
        else if (_result == -1 || _result > 0)
        {
            fcGameText.SetText("GT_GuildMatch_Request_Cencel_Error_1");
            fcGameText.Replace("{Value}", _result.ToString());

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_GuildMatch_Request_Cencel_Error_2", fcE_MESSAGE_BOX_TYPE.OK);
        }

        return false;
    }
    #endregion Override Methods
}

// 길드전 길드원 정보 응답
public class fcGM_Packet_GetGuildWarMembersAck : fcGameMessage
{
    #region Constructors (1)
    public fcGM_Packet_GetGuildWarMembersAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// The member list goes straight to the panel in SetData, whenever the panel exists, with no
    /// scene or visibility check; Update does nothing.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildWarMembersAck ack = new fcPacket_GetGuildWarMembersAck();
        ack.ByteToPacket(pData);

        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.SetGuildMemberList(ack);
        }
    }

    public override bool Update()
    {
        return false;
    }
    #endregion Override Methods
}

// 길드전 거점 시설 생성됨
public class fcGM_Packet_NotifyGuildWarTowerCreatedAck : fcGameMessage
{
    #region Fields (2)
    /// <summary>
    /// Tower number, used as the dictionary key.
    /// </summary>
    private int _no;
    /// <summary>
    /// Battle unit id stored for that tower and passed to the tower view.
    /// </summary>
    private int _battle_uid;
    #endregion Fields

    #region Constructors (1)
    public fcGM_Packet_NotifyGuildWarTowerCreatedAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Records the tower in guild info in every scene, replacing any earlier entry for the same
    /// tower number.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_NotifyGuildWarTowerCreatedAck ack = new fcPacket_NotifyGuildWarTowerCreatedAck();
        ack.ByteToPacket(pData);

        _no = ack.tower_no;
        _battle_uid = ack.tower_battle_uid;

        if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.ContainsKey(_no))
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.Remove(_no);

        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.Add(_no, _battle_uid);
    }

    /// <summary>
    /// The tower view is refreshed only in the battle scene with an active battle UI that has a
    /// tower view; otherwise the tower stays only in the dictionary.
    /// </summary>
    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
            return false;

        if (fcSingleton<fcUIManager>.Instance.p_battle_ui == null)
            return false;

        if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui_active == false)
            return false;

        if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info == null)
            return false;

        // The view receives the battle unit id, not the tower number.
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info.SetTowerInfo(_battle_uid);

        return false;
    }
    #endregion Override Methods
}

// 길드전 KO 패배 알림
public class fcGM_Packet_NotifyGuildWarFinishedAck : fcGameMessage
{
    #region Fields (1)
    private int _key;
    #endregion Fields

    #region Constructors (1)
    public fcGM_Packet_NotifyGuildWarFinishedAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Sets the inherited _delay_time to 1.0f and keeps the continent key for Update.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_NotifyGuildWarFinishedAck ack = new fcPacket_NotifyGuildWarFinishedAck();
        ack.ByteToPacket(pData);

        _delay_time = 1.0f;
        _key = ack.continent_key;
    }

    public override bool Update()
    {
        // Unlike the other battle notifications, it checks neither the scene nor null, so the
        // battle UI and its result view are expected to be present when it runs.
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_deathmatch_result.Show(_key);

        return false;
    }
    #endregion Override Methods
}

// 길드전 입장 가능한 길드원 정보 응답
public class fcGM_Packet_GetGuildWarInfoBattleMembersAck : fcGameMessage
{
    #region Constructors (1)
    public fcGM_Packet_GetGuildWarInfoBattleMembersAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Member list is passed on only while the panel is active in the main scene; in any other case
    /// the decoded list is dropped.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildWarInfoBattleMembersAck ack = new fcPacket_GetGuildWarInfoBattleMembersAck();
        ack.ByteToPacket(pData);

        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.gameObject.activeSelf == true)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_enter_game.SetMeemberList(ack);
        }
    }

    public override bool Update()
    {
        return false;
    }
    #endregion Override Methods
}

// 길드전 킬 포인트 알림
public class fcGM_Packet_NotifyGuildWarKillPointAck : fcGameMessage
{
    #region Constructors (1)
    public fcGM_Packet_NotifyGuildWarKillPointAck() { }
    #endregion Constructors

    #region Override Methods (2)

    /// <summary>
    /// Applies kill points only in the battle scene with a battle UI; outside it the packet is
    /// decoded and ignored.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_NotifyGuildWarKillPointAck ack = new fcPacket_NotifyGuildWarKillPointAck();
        ack.ByteToPacket(pData);

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
        {
            // A packet for the player's own guild updates the own score; any other guild number
            // goes to the enemy score.
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == ack.guild_no)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_guildmatch_hero_kill = ack.kill_point;
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_guildmatch_hero_kill_enemy = ack.kill_point;
            }

            // Refreshes the team score display after either score changes.
            fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateTeamKillScroe();
        }
    }

    public override bool Update()
    {
        return false;
    }
    #endregion Override Methods
}
