/*
 * Decodes a costume reinforce reply: after the header it reads tmp1, a UInt32 result, item_no and
 * a single reinforce byte, so the reinforce value is limited to 0–255.
 */
using System;
using System.CodeDom;

public class fcPacket_CostumeReinforceAck : fcPacketBase
{
    public fcPacket_CostumeReinforceAck()
    {
        this.type = PacketType.CMSG_COSTUME_REINFORCE_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        result = (UInt32)Deserialize(ref byteStream, result);
        item_no = (UInt64)Deserialize(ref byteStream, item_no);
        reinforce = (byte)Deserialize(ref byteStream, reinforce);
    }

    public UInt64 tmp1;
    public UInt32 result;
    public UInt64 item_no;
    public byte reinforce;
};
