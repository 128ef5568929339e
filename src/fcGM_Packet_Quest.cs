/*
 * Loads per-mission battle records into the battle record manager, either from a local dictionary
 * or from server replies that may span several packets. A start flag clears the manager and stores
 * the refresh day, and later packets append records. The end flag triggers main quest
 * initialisation once every record is present. A separate message updates one mission's clear
 * grade and reinitialises quests.
 */
using UnityEngine;

public class fcGM_Packet_GetPlayerBattleRecordAck : fcGameMessage
{
    public fcGM_Packet_GetPlayerBattleRecordAck()
    {
    }

    /// <summary>
    /// Rebuilds the manager from the dictionary. A null dictionary leaves the manager empty and
    /// skips quest initialisation.
    /// </summary>
    public fcGM_Packet_GetPlayerBattleRecordAck(System.Collections.Generic.Dictionary<int, fcBattleRecordInfo> info_list)
    {
        fcSingleton<fcBattleRecordManager>.Instance.Init();

        if(info_list != null)
        {
            foreach (fcBattleRecordInfo record_info in info_list.Values)
            {
                fcSingleton<fcBattleRecordManager>.Instance.AddBattleRecord(
                    record_info._data_mission._key, 
                    record_info._grade, 
                    record_info._play_count,
                    record_info._init_count);
            }
            fcSingleton<fcMainQuestManager>.Instance.SetInitData();
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerBattleRecordAck resPacket = new fcPacket_GetPlayerBattleRecordAck();
        resPacket.ByteToPacket(pData); 

        // Only the first packet of a sequence clears the manager. Later packets add to what is
        // already there.
        if(resPacket.start)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_battle_record_refresh_day = resPacket.refresh_day;
            fcSingleton<fcBattleRecordManager>.Instance.Init();
        }

        for(int i = 0 ; i < resPacket.record_count; i++)
        {
            // Null record slots are skipped and the remaining slots are still read.
            if(resPacket.record_info[i] == null) continue;

            fcSingleton<fcBattleRecordManager>.Instance.AddBattleRecord(
                resPacket.record_info[i].mission_key, 
                (fcE_MISSION_CLEAR_GRADE)resPacket.record_info[i].grade,  
                resPacket.record_info[i].play_count,
                resPacket.record_info[i].init_count);
        }

        // Quest setup waits for the last packet so that it sees the full record set.
        if(resPacket.end)
        {
            fcSingleton<fcMainQuestManager>.Instance.SetInitData();
        }
    }

    public override bool Update()
    {
        return false;
    }
}

public class fcGM_Packet_UpdatePlayerBattleRecordGradeAck : fcGameMessage
{
    int _mission_key;
    fcE_MISSION_CLEAR_GRADE _grade;

    public fcGM_Packet_UpdatePlayerBattleRecordGradeAck()
    {
    }

    public fcGM_Packet_UpdatePlayerBattleRecordGradeAck(int mission_key, fcE_MISSION_CLEAR_GRADE grade)
    {
        _mission_key = mission_key;
        _grade = grade;
        // This call runs at construction, before Update applies the grade, and Update calls it
        // again afterwards.
        fcSingleton<fcMainQuestManager>.Instance.SetInitData(true);
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_UpdatePlayerBattleRecordGradeAck resPacket = new fcPacket_UpdatePlayerBattleRecordGradeAck();
        resPacket.ByteToPacket(pData);

        _mission_key = resPacket.mission_key;
        _grade = (fcE_MISSION_CLEAR_GRADE)resPacket.grade;
    }

    public override bool Update()
    {
        // The grade is written first so that the quest reinitialisation that follows reads the new
        // grade.
        fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordGrade(_mission_key, _grade);
        fcSingleton<fcMainQuestManager>.Instance.SetInitData(true);
        return false;
    }
}
