/*
 * Decodes an artifact transcendence reply: after the header it reads tmp1 and main_item_no as
 * UInt64, then main_trans_value as UInt16, overwriting each field in that order.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactTranscendenceAck : fcPacketBase
{
    public fcPacket_ArtifactTranscendenceAck()
    {
        this.type = PacketType.CMSG_ARTIFACT_TRANSCENDENCE_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        main_item_no = (UInt64)Deserialize(ref byteStream, main_item_no);
        main_trans_value = (UInt16)Deserialize(ref byteStream, main_trans_value);
    }

    public UInt64 tmp1;
    public UInt64 main_item_no;
    public UInt16 main_trans_value;
};
