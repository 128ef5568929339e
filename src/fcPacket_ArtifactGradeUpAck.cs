/*
 * Decodes an artifact grade-up reply: after the header, tmp1, old_item_no and main_item_no are
 * read in that order, each cast back to UInt64 and stored in its field.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactGradeUpAck : fcPacketBase
{
    public fcPacket_ArtifactGradeUpAck()
    {
        this.type = PacketType.CMSG_ARTIFACT_GRADEUP_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        old_item_no = (UInt64)Deserialize(ref byteStream, old_item_no);
        main_item_no = (UInt64)Deserialize(ref byteStream, main_item_no);
    }

    public UInt64 tmp1;
    public UInt64 old_item_no;
    public UInt64 main_item_no;
};
