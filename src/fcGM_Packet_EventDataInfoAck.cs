/*
 * Decodes an attendance info reply and stores its received-today flag, attendance count and table
 * key into one of three groups of player attendance fields. It picks the group by scanning the
 * attendance table data for the entry whose key matches the reply. SetData must run before Update,
 * because Update branches on the category that SetData found. Update then refreshes the reward
 * window only when it exists.
 */
using UnityEngine;

public class fcGM_Packet_EventDataInfoAck : fcGameMessage
{
    /// <summary>
    /// Attendance category of the table entry that matched the reply key. It selects which player
    /// fields SetData writes and which reward UI part Update redraws.
    /// </summary>
    fcE_ATTENDANCE_STATE_TYPE _type;

    public fcGM_Packet_EventDataInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_EventDataInfoAck resPacket = new fcPacket_EventDataInfoAck();
        resPacket.ByteToPacket(pData);

        // A linear scan over every attendance table entry that stops at the first key match. If no
        // entry matches, _type keeps the value it already held.
        foreach(fcDataInfoBase pInfo in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Attendance].Values)
        {
            fcDataInfoAttendance info = (fcDataInfoAttendance)pInfo;
            if(info._table_key != resPacket.attendance_key) continue;

            _type = info._type;
            break;
        }

        if(_type == fcE_ATTENDANCE_STATE_TYPE.Nomal)
        {
            // Any today_received above zero counts as received, so 1 gives true and 0 gives false.
            // Each branch writes the same three reply values into its own set of fields.
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._is_attendance = (resPacket.today_received > 0)?true:false;
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._attendance_count = resPacket.attendance_count;
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._table_key = resPacket.attendance_key;
        }
        else if(_type == fcE_ATTENDANCE_STATE_TYPE.New)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance = (resPacket.today_received > 0)?true:false;
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_attendance_count = resPacket.attendance_count;
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_table_key = resPacket.attendance_key;
        }
        else if(_type == fcE_ATTENDANCE_STATE_TYPE.Event)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_is_attendance = (resPacket.today_received > 0)?true:false;
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_attendance_count = resPacket.attendance_count;
            fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_tabel_key = resPacket.attendance_key;
        }
    }

    public override bool Update()
    {
        // Player data was already stored in SetData, so a closed reward window only skips the
        // redraw.
        if(fcSingleton<fcUIManager>.Instance.p_reward_ui != null)
        {
            if(_type == fcE_ATTENDANCE_STATE_TYPE.Nomal)
            {
                fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_monthly.GetAttendanceUI();
            }
            else if(_type == fcE_ATTENDANCE_STATE_TYPE.New)
            {
                // Reads back the new-attendance key that SetData just stored.
                fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_new.p_scr.SetData(fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_table_key, fcE_ATTENDANCE_STATE_TYPE.New);
            }

            fcSingleton<fcUIManager>.Instance.p_reward_ui.UpdateGetUI();
        }
        return false;
    }
}
