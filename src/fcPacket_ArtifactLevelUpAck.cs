/*
 * Decodes an artifact level-up reply: after the header it reads tmp1 and item_no as UInt64,
 * ret_level as UInt16 and ret_exp as UInt32, so the widths and order must match the sender.
 */
using System;
using System.CodeDom;

public class fcPacket_ArtifactLevelUpAck : fcPacketBase
{
    public fcPacket_ArtifactLevelUpAck()
    {
        this.type = PacketType.CMSG_ARTIFACT_LEVEL_UP_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        item_no = (UInt64)Deserialize(ref byteStream, item_no);
        ret_level = (UInt16)Deserialize(ref byteStream, ret_level);
        ret_exp = (UInt32)Deserialize(ref byteStream, ret_exp);
    }

    public UInt64 tmp1;
    public UInt64 item_no;
    public UInt16 ret_level;
    public UInt32 ret_exp;
};
