/*
 * Decodes an item deck update reply by reading tmp1 and then the deck_type byte after the header.
 */
using System;
using System.CodeDom;

public class fcPacket_UpdateItemDeckAck : fcPacketBase
{
    public fcPacket_UpdateItemDeckAck()
    {
        this.type = PacketType.CMSG_UPDATE_ITEM_DECK_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        deck_type = (byte)Deserialize(ref byteStream, deck_type);
    }

    public UInt64 tmp1;
    public byte deck_type;
};
