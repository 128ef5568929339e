/*
 * Equips an inventory item into the slot the server confirmed. The item takes the slot as its
 * position and is added to the hero, then the hero is reinitialised and the inventory drops one
 * unit of it.
 */
using UnityEngine;

public class fcGM_Packet_EquipOnAck : fcGameMessage
{
    private ulong _equip_item_uid;
    private byte _equip_slot;

    public fcGM_Packet_EquipOnAck()
    {
    }
    public fcGM_Packet_EquipOnAck(ulong uid, byte slot)
    {
        _equip_item_uid = uid;
        _equip_slot = slot;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_EquipOnAck packet = new fcPacket_EquipOnAck();
        packet.ByteToPacket(pData);

        _equip_item_uid = packet.item_no;
        _equip_slot = packet.slot;
    }

    public override bool Update()
    {
        fcItemInfo info = fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(_equip_item_uid);
        
        if(info != null)
        {
            // Position is set before EquipItem, so the hero receives the item with its slot filled
            // in; a nonzero position is also how ItemListAck tells equipped items apart.
            info.p_position = _equip_slot;
            info._show_equip_effect = true;
            fcPlayerInfo.Instance.m_PlayerHero.EquipItem(info);
            
            fcPlayerInfo.Instance.m_PlayerHero.Init(null);
            
            // Removed from the inventory only after equipping, with a count of 1.
            fcPlayerInfo.Instance.p_inven_item_manamger.RemoveItem(info, 1);
            fcUIManager.Instance.HeroViewEquip(info.p_data, true);
            fcUIManager.Instance.UpdateItemSlot();
        }

        return false;
    }
}
