/*
 * Copies the server's play-time attendance state into the player's attendance info: received and
 * receivable counts, the attendance table key and the accumulated connect time. Update then
 * refreshes whichever view is open in the main scene. That is the reward UI's play-time part for
 * UI type 64, or the main UI's play-time display for UI type 56.
 */
using UnityEngine;

/**
 * @brief 접속시간 업데이트 ack
 * @ref fcPacket_UpdatePlayerTimeAttendAck
*/
public class fcGM_Packet_UpdatePlayerTimeAttendAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_UpdatePlayerTimeAttendAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdatePlayerTimeAttendAck packet = new fcPacket_UpdatePlayerTimeAttendAck();
        packet.ByteToPacket(pData);
        // The packet's received_count goes to _playtime_received_time and its receive_count to
        // _playtime_receive_time, so the two field pairs match by their received and receive
        // stems.
        fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time = packet.received_count;
        fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time = packet.receive_count;
        // The attendance key is narrowed to int.
        fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_table_key = (int)packet.attendance_key;
        fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time = packet.connect_time;
    }

    //------------------------------------------------------------------------
    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 64)
            {
                // The part's data is reset before the reward UI updates its get UI.
                fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_playtime.SetData();
                fcSingleton<fcUIManager>.Instance.p_reward_ui.UpdateGetUI();
            }
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 56)
            {
                fcSingleton<fcUIManager>.Instance.p_main_ui.UpdatePlayTimeUI();
            }
        }
        return false;
    }
}
