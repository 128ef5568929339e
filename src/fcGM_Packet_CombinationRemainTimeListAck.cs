/*
 * Fills the player's table of remaining time per combination key from a list that can arrive over
 * several packets. The packet flagged start clears the table, and each packet then adds its own
 * entries. Update does nothing.
 */
using UnityEngine;

/**
 * @brief 예약된 조합set 시간 list
 * @ref fcPacket_CombinationRemainTimeListAck
*/
public class fcGM_Packet_CombinationRemainTimeListAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_CombinationRemainTimeListAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_CombinationRemainTimeListAck packet = new fcPacket_CombinationRemainTimeListAck();
        packet.ByteToPacket(pData);
        // Only the start packet clears the table; later packets append to what is already there.
        if (packet.start == true)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.Clear();
        }

        for (int i = 0; i < packet.combination_info_cnt; ++i)
        {
            // Null slots in the list are skipped instead of being read.
            if (packet.combination_info_list[i] == null)
            {
                continue;
            }

            // A key already in the table keeps its first time, so a repeat of that key in a later
            // packet does not overwrite it.
            if (fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.ContainsKey(packet.combination_info_list[i].combination_key) == false)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.Add(packet.combination_info_list[i].combination_key, packet.combination_info_list[i].remain_time);
            }
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        return false;
    }
}
