/*
 * Decodes a costume grade-up reply: the header, tmp1 and the auto_combination flag are read first,
 * then a new ItemProperty stored in new_item_no reads its data from the same stream.
 */
using System;
using System.CodeDom;

public class fcPacket_CostumeGradeUpAck : fcPacketBase
{
    public fcPacket_CostumeGradeUpAck()
    {
        this.type = PacketType.CMSG_COSTUME_GRADE_UP_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        auto_combination = (bool)Deserialize(ref byteStream, auto_combination);
        new_item_no = new ItemProperty();
        new_item_no.Deserialize(ref byteStream);
    }

    public UInt64 tmp1;
    public bool auto_combination;
    public ItemProperty new_item_no = new ItemProperty();
};
