/*
 * Serializes an artifact level-up request: header, tmp1, tmp2, item_no, the material_item_no array
 * and request_consume, in that order.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactLevelUpReq : fcPacketBase
{
    public fcPacket_ArtifactLevelUpReq()
    {
        this.type = PacketType.CMSG_ARTIFACT_LEVEL_UP_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, item_no);
        Serialize(ref byteStream, material_item_no);
        Serialize(ref byteStream, request_consume);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public UInt64 item_no;
    /// <summary>
    /// Allocated with 12 slots, each zero until the caller fills it.
    /// </summary>
    public UInt64[] material_item_no = new UInt64[12];
    public int request_consume;
};
