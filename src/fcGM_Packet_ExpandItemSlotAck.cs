/*
 * Applies a new slot capacity to one of three stores, picked by expand_type: 1 is the hero's
 * inventory maximum, 2 the warehouse slot size and 3 the base info slot count. The size comes
 * either from the constructor, which adds count to the current value, or from SetData, which takes
 * the server's resulting size. Update writes that size back and refreshes the matching UI. Any
 * other type changes nothing.
 */
using UnityEngine;

/**
 * @brief 아이템 슬롯 확장 응답
 * @ref fcPacket_ExpandItemSlotAck
*/
public class fcGM_Packet_ExpandItemSlotAck : fcGameMessage
{
    /// <summary>
    /// Selects which capacity changes; Update ignores values other than 1, 2 and 3.
    /// </summary>
    private byte expand_type;
    /// <summary>
    /// Holds the absolute new size, not an increment.
    /// </summary>
    private uint expand_size = 0; 

    //------------------------------------------------------------------------
    public fcGM_Packet_ExpandItemSlotAck()
    {
    }
    //------------------------------------------------------------------------
    public fcGM_Packet_ExpandItemSlotAck(byte type, int count)
    {
        expand_type = type;
        if (expand_type == 1)
        {
            // For example, a current maximum of 40 with a count of 10 gives an expand_size of 50.
            expand_size = (uint)(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_info_max_inven + count);
        }
        else if (expand_type == 2)
        {
            expand_size = (uint)(fcSingleton<fcPlayerInfo>.Instance.p_base_info._warehouse_slot_size + count);
        }
        else if (expand_type == 3)
        {
            expand_size = (uint)(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count + count);
        }
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_ExpandItemSlotAck packet = new fcPacket_ExpandItemSlotAck();
        packet.ByteToPacket(pData);
        expand_type = packet.expand_type;
        expand_size = packet.result_expand_size;
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        if (expand_type == 1)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_info_max_inven = expand_size;
            fcSingleton<fcUIManager>.Instance.UpdateItemSlot();            
        }
        else if (expand_type == 2)
        {
            // The warehouse size is stored as a byte, so values above 255 keep only their low 8
            // bits; 300, for example, becomes 44.
            fcSingleton<fcPlayerInfo>.Instance.p_base_info._warehouse_slot_size = (byte)expand_size;
            fcSingleton<fcUIManager>.Instance.UpdateItemSlot();
        }
        else if (expand_type == 3)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count = (int)expand_size;
            // Type 3 resets the hero selection scene instead of refreshing item slots.
            fcSingleton<fcUIManager>.Instance.p_select_hero_ui.ResetScene();
        }
        return false;
    }
    //------------------------------------------------------------------------
}
