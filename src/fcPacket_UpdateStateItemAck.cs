/*
 * Decodes an item state reply: after the header it reads tmp1, item_no and a single state byte,
 * overwriting the fields in that order.
 */
using System;
using System.CodeDom;

public class fcPacket_UpdateStateItemAck : fcPacketBase
{
    public fcPacket_UpdateStateItemAck()
    {
        this.type = PacketType.CMSG_UPDATE_STATE_ITEM_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        item_no = (UInt64)Deserialize(ref byteStream, item_no);
        state = (byte)Deserialize(ref byteStream, state);
    }

    public UInt64 tmp1;
    public UInt64 item_no;
    public byte state;
};
