/*
 * Rebuilds the player's whole buff list from a server list. SetData clears p_buff_list, then adds
 * each of the first buff_count entries by buff_key; Update does nothing.
 */
using UnityEngine;

/**
 * @brief buff 정보 목록 응답
 * @ref fcPacket_BuffListAck
*/
public class fcGM_Packet_BuffListAck : fcGameMessage
{
    //------------------------------------------------------------------------
    /// 생성자
    public fcGM_Packet_BuffListAck()
    {
    }
    //------------------------------------------------------------------------
    /** 게임 메세지에 데이터 설정
     * @param pData 데이터 바이트 배열 포인터
    */
    public override void SetData(byte[] pData)
    {
        fcPacket_BuffListAck packet = new fcPacket_BuffListAck();
        packet.ByteToPacket(pData);

        
        // Clearing first makes the list mirror this packet instead of merging it with older buffs.
        fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Clear();
        for (int i = 0; i < packet.buff_count; ++i)
        {
            BuffInfo add_item = packet.buff_list[i];
            // When entries share a key the first one wins and later ones are skipped, so keys 7,
            // 7, 9 leave two buffs.
            if (fcSingleton<fcPlayerInfo>.Instance.p_buff_list.ContainsKey(add_item.buff_key) == true)
            {
                continue;
            }

            fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Add(add_item.buff_key, add_item);
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        return false;
    }
    //------------------------------------------------------------------------
}
