/*
 * Serializes an item deck update request as header, tmp1, tmp2, hero_no and a single deck_type
 * byte, and returns the stream's data.
 */
using System;
using System.CodeDom;

public class fcPacket_UpdateItemDeckReq : fcPacketBase
{
    public fcPacket_UpdateItemDeckReq()
    {
        this.type = PacketType.CMSG_UPDATE_ITEM_DECK_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, hero_no);
        Serialize(ref byteStream, deck_type);
        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public UInt64 hero_no;
    public byte deck_type;
};
