/*
 * Moves one item between the inventory and the warehouse. A hero number of 0 takes it from the
 * inventory into the warehouse. Any other number takes it from the warehouse into the inventory
 * and assigns it to that hero.
 */
using UnityEngine;

public class fcGM_Packet_MoveItemPositionAck : fcGameMessage
{
    private ulong _uid;
    private ulong _hero_no;
    public fcGM_Packet_MoveItemPositionAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_MoveItemPositionAck packet = new fcPacket_MoveItemPositionAck();
        packet.ByteToPacket(pData);

        _uid = packet.item_no;
        _hero_no = packet.hero_no;
    }

    public override bool Update()
    {
        fcItemInfo info = null;
        if (_hero_no == 0)
        {
            info = fcPlayerInfo.Instance.p_inven_item_manamger.RemoveItem(_uid);
        }
        else
        {
            info = fcPlayerInfo.Instance.p_warehouse_item_manamger.RemoveItem(_uid);
        }

        // If the source list does not hold the uid, nothing moves and no UI refresh happens.
        if (info == null)
            return false;

        // The hero id is set before re-adding, which keeps warehouse items at a hero uid of 0.
        info.SetHeroID(_hero_no);

        if (_hero_no == 0)
        {
            fcPlayerInfo.Instance.p_warehouse_item_manamger.AddItem(info);
        }
        else
        {
            fcPlayerInfo.Instance.p_inven_item_manamger.AddItem(info);
        }

        fcUIManager.Instance.UpdateItemSlot();
        
        return false;
    }
}
