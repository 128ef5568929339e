/*
 * Handles a confirmed sale of several items by queueing one RemoveItemAck per uid. Each carries
 * the item's whole current stack count, so each sold item is removed in full.
 */
using UnityEngine;

public class fcGM_Packet_SellItemMultiAck : fcGameMessage
{
    private ulong[] _sell_item_list;

    public fcGM_Packet_SellItemMultiAck()
    {
    }

    public fcGM_Packet_SellItemMultiAck(ulong[] item_list)
    {
        _sell_item_list = item_list;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_SellItemMultiAck packet = new fcPacket_SellItemMultiAck();
        packet.ByteToPacket(pData);

        _sell_item_list = new ulong[packet.item_cnt];
        for (int i = 0; i < packet.item_cnt; i++)
        {
            _sell_item_list[i] = packet.item_no[i];
        }
    }

    public override bool Update()
    {
        foreach(ulong item_uid in _sell_item_list)
        {
            fcItemInfo info = fcPlayerInfo.Instance.FindItem(item_uid);
            // Uids that can no longer be found are skipped.
            if (info != null)
            {
                fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_RemoveItemAck(item_uid, info._stack_count));
            }
        }
        return false;
    }
}
