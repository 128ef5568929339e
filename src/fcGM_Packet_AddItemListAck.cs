/*
 * Unpacks a batch of added items and queues one AddItemAck per entry, all sharing the packet's
 * single reason. Its own Update does nothing further.
 */
using UnityEngine;

public class fcGM_Packet_AddItemListAck : fcGameMessage
{
    public fcGM_Packet_AddItemListAck()
    {
    }
    public override void SetData(byte[] pData)
    {
        fcPacket_AddItemListAck packet = new fcPacket_AddItemListAck();
        packet.ByteToPacket(pData);

        int item_cnt = packet.info_count;

        for (int i = 0; i < item_cnt; i++)
        {
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_AddItemAck(packet.info_list[i], (fcE_CHANGE_ITEM_REASON)packet.reason));
        }
    }

    public override bool Update()
    {
        return false;
    }
}
