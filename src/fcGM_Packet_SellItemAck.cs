/*
 * Turns a confirmed sale into a RemoveItemAck for the same uid and count, queued on the message
 * manager, so the removal and its UI refreshes run as a separate message.
 */
using UnityEngine;

public class fcGM_Packet_SellItemAck : fcGameMessage
{
    private ulong _sell_item_uid;
    private uint _remove_count;
    public fcGM_Packet_SellItemAck()
    {
    }
    
    public fcGM_Packet_SellItemAck(ulong uid, uint remove_count)
    {
        _sell_item_uid = uid;
        _remove_count = remove_count;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_SellItemAck packet = new fcPacket_SellItemAck();
        packet.ByteToPacket(pData);

        _sell_item_uid = packet.item_no;
        _remove_count = (uint)packet.remove_count;
    }

    public override bool Update()
    {
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_RemoveItemAck(_sell_item_uid, _remove_count));
        return false;
    }
}
