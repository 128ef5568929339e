/*
 * Stores server-wide world-boss standings in the shared fcPlayerInfo world-boss state. SetData
 * overwrites the first world_boss_count per-boss entries and the current and previous total rank
 * and participant counts. Update then refreshes only the rank display, and only while the stage UI
 * is showing the world-boss part and that panel exists.
 */
using UnityEngine;


public class fcGM_Packet_GetWorldBossInfoAck : fcGameMessage
{
    #region public
    public fcGM_Packet_GetWorldBossInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetWorldBossInfoAck packet = new fcPacket_GetWorldBossInfoAck();
        packet.ByteToPacket(pData);

        // Entries beyond world_boss_count keep their earlier values.
        for (int i = 0; i < (int)packet.world_boss_count; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._boss_info[i] = packet.world_boss_info[i];
        }

        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_rank = (int)packet.all_rank;
        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._all_participant = (int)packet.all_participant;

        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._before_all_participant = (int)packet.before_all_participant;
        fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._before_all_rank = (int)packet.before_all_rank;
    }
    public override bool Update()
    {
        if ((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType ==fcE_UI_TYPE.M_Stage &&
            (fcE_UI_PART)fcSingleton<fcUIManager>.Instance.m_iCurPart == fcE_UI_PART.WorldBoss && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss != null)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss.SetRankInfo();
        }

        return false;
    }
    #endregion public
}
