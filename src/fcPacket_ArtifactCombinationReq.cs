/*
 * Builds the artifact combination request bytes: the header is written first, then tmp1, tmp2,
 * first_item_no and second_item_no, and the stream's data is returned.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactCombinationReq : fcPacketBase
{
    public fcPacket_ArtifactCombinationReq()
    {
        this.type = PacketType.CMSG_ARTIFACT_COMBINATION_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        // The order of these calls sets the byte layout, so reordering them changes what the
        // receiver reads.
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, first_item_no);
        Serialize(ref byteStream, second_item_no);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public UInt64 first_item_no;
    public UInt64 second_item_no;
};
