/*
 * Serializes an artifact transcendence request as header, tmp1, tmp2, main_item_no and
 * material_item_no and returns the stream's data; its field list matches the grade-up request's.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactTranscendenceReq : fcPacketBase
{
    public fcPacket_ArtifactTranscendenceReq()
    {
        this.type = PacketType.CMSG_ARTIFACT_TRANSCENDENCE_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, main_item_no);
        Serialize(ref byteStream, material_item_no);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public UInt64 main_item_no;
    public UInt64 material_item_no;
};
