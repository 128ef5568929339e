/*
 * Serializes an artifact grade-up request as header, tmp1, tmp2, main_item_no and
 * material_item_no, returning the stream's data; the fields must be set before PacketToByte is
 * called.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactGradeUpReq : fcPacketBase
{
    public fcPacket_ArtifactGradeUpReq()
    {
        this.type = PacketType.CMSG_ARTIFACT_GRADEUP_REQ;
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
