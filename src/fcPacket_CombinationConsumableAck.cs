/*
 * Decodes a consumable combination reply: the header, tmp1, new_item_key and add_item_cnt come
 * first, then a fresh CombinationInfo reads its own part of the same stream.
 */
using System;
using System.CodeDom;

public class fcPacket_CombinationConsumableAck : fcPacketBase
{
    public fcPacket_CombinationConsumableAck()
    {
        this.type = PacketType.CMSG_COMBINATION_CONSUMABLE_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        new_item_key = (int)Deserialize(ref byteStream, new_item_key);
        add_item_cnt = (int)Deserialize(ref byteStream, add_item_cnt);
        // The new instance replaces the one made at construction, so data from an earlier decode
        // is not carried into this one.
        combination_info = new CombinationInfo();
        combination_info.Deserialize(ref byteStream);
    }

    public UInt64 tmp1;
    public int new_item_key;
    public int add_item_cnt;
    public CombinationInfo combination_info = new CombinationInfo();
};
