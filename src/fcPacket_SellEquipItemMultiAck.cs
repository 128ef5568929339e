/*
 * Decodes a multi-item sale reply whose only body field is tmp1, read right after the header.
 */
using System;
using System.CodeDom;

public class fcPacket_SellEquipItemMultiAck : fcPacketBase
{
    public fcPacket_SellEquipItemMultiAck()
    {
        this.type = PacketType.CMSG_SELL_EQUIP_ITEM_MULTI_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
    }

    public UInt64 tmp1;
};
