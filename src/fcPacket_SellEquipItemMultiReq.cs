/*
 * Serializes a multi-item sale request: header, tmp1, tmp2 and the item_no array, which has ten
 * slots that stay zero unless filled.
 */
using System;
using System.CodeDom;

public class fcPacket_SellEquipItemMultiReq : fcPacketBase
{
    public fcPacket_SellEquipItemMultiReq()
    {
        this.type = PacketType.CMSG_SELL_EQUIP_ITEM_MULTI_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, item_no);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public UInt64[] item_no = new UInt64[10];
}
