/*
 * Turns a received artifact combination reply into fields by wrapping the bytes in a stream,
 * consuming the header, then reading tmp1 and new_item_no.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactCombinationAck : fcPacketBase
{
    public fcPacket_ArtifactCombinationAck()
    {
        this.type = PacketType.CMSG_ARTIFACT_COMBINATION_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        new_item_no = (UInt64)Deserialize(ref byteStream, new_item_no);
    }

    public UInt64 tmp1;
    public UInt64 new_item_no;
};
