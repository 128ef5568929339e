/*
 * Loads the player's own world-boss records into the shared fcPlayerInfo world-boss state, and
 * refreshes the world-boss screen if it is open. SetData replaces the stored per-boss record
 * wholesale, copies the reward flag and remaining hours, sums every boss's points into a total and
 * reports that total to the platform leaderboard. The dictionary constructor instead writes map
 * keys and max steps into the existing record and resets each per-boss info entry. Update redraws
 * boss and rank info only while the stage UI is on the world-boss part.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcGM_Packet_GetPlayerWorldBossInfoAck : fcGameMessage
{
    #region public
    public fcGM_Packet_GetPlayerWorldBossInfoAck()
    {

    }

    public fcGM_Packet_GetPlayerWorldBossInfoAck(Dictionary<int, int> info)
    {
        foreach (KeyValuePair<int, int> param in info)
        {
            // The slot index is the key minus 3000 plus 1, so a key of 3002 writes to slot 3.
            fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._player_worldboss_info._info[param.Key - 3000 + 1].boss_map_key = (ushort)param.Key;
            fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._player_worldboss_info._info[param.Key - 3000 + 1].max_step = (ushort)param.Value;
        }

        for(fcE_WORLD_BOSS_TYPE i = fcE_WORLD_BOSS_TYPE.WBT_FINTA; i < fcE_WORLD_BOSS_TYPE.WBT_MAX; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._boss_info[(int)i] = new WorldBossInfo();
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerWorldBossInfoAck packet = new fcPacket_GetPlayerWorldBossInfoAck();
        packet.ByteToPacket(pData);

        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._player_worldboss_info = packet.info;
        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._is_get_rank_reward = packet.info.is_rewarded;
        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._worldboss_remain_time = packet.info.reward_time_hour;
        int allPoint = 0;
        for(int i = 0; i < (int)fcE_WORLD_BOSS_TYPE.WBT_MAX; ++i)
        {
            allPoint += (int)packet.info._info[i].point;
        }
        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_point = allPoint;

        // The callback ignores whether the score was accepted.
        Social.ReportScore(allPoint, fcSingleton<fcDataManager>.Instance._other_data._score_googlegameplay, (bool temp) => { return; });
        
    }
    public override bool Update()
    {
        if ((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType == fcE_UI_TYPE.M_Stage &&
            (fcE_UI_PART)fcSingleton<fcUIManager>.Instance.m_iCurPart == fcE_UI_PART.WorldBoss && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss != null)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss.SetBossInfo();
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss.SetRankInfo();
        }

        return false;
    }
    #endregion public
}
