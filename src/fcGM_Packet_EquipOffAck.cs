/*
 * Moves an item from the hero's equipment back to the inventory once the server confirms the
 * unequip.
 */
using UnityEngine;

public class fcGM_Packet_EquipOffAck : fcGameMessage
{
    private ulong _equip_item_uid;

    public fcGM_Packet_EquipOffAck()
    {
    }
    public fcGM_Packet_EquipOffAck(ulong uid)
    {
        _equip_item_uid = uid;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_EquipOffAck packet = new fcPacket_EquipOffAck();
        packet.ByteToPacket(pData);

        _equip_item_uid = packet.item_no;
    }

    public override bool Update()
    {
        // An unknown uid is ignored and no UI is refreshed.
        fcItemInfo info = fcPlayerInfo.Instance.p_hero_equip_manamger.FindItem(_equip_item_uid);
        if (info != null)
        {
            // Hero stats are rebuilt only when UnEquipItem returns true.
            if (fcPlayerInfo.Instance.m_PlayerHero.UnEquipItem(info))
            {
                fcPlayerInfo.Instance.m_PlayerHero.Init(null);
            }

            // Position 0 marks an inventory item; ItemListAck files position-0 items into the
            // inventory by the same rule.
            info.p_position = 0;
            fcPlayerInfo.Instance.p_inven_item_manamger.AddItem(info);
            fcUIManager.Instance.HeroViewEquip(info.p_data, false);
            fcUIManager.Instance.UpdateItemSlot();
        }
        return false;
    }
}
