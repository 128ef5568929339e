/*
 * Serializes an item state change request: header, tmp1, tmp2, item_no, then the is_lock and
 * is_tradable flags, both false unless set.
 */
using System;
using System.CodeDom;

public class fcPacket_UpdateStateItemReq : fcPacketBase
{
    public fcPacket_UpdateStateItemReq()
    {
        this.type = PacketType.CMSG_UPDATE_STATE_ITEM_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, item_no);
        Serialize(ref byteStream, is_lock);
        Serialize(ref byteStream, is_tradable);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public UInt64 item_no;
    public bool is_lock;
    public bool is_tradable;
};
