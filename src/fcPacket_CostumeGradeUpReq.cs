/*
 * Serializes a costume grade-up request: header, tmp1, tmp2, the original and auto_combination
 * flags, main_item_no and the five-slot material_item_no array.
 */
using System;
using System.CodeDom;

public class fcPacket_CostumeGradeUpReq : fcPacketBase
{
    public fcPacket_CostumeGradeUpReq()
    {
        this.type = PacketType.CMSG_COSTUME_GRADE_UP_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, original);
        Serialize(ref byteStream, auto_combination);
        Serialize(ref byteStream, main_item_no);
        Serialize(ref byteStream, material_item_no);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public bool original;
    public bool auto_combination;
    public UInt64 main_item_no;
    /// <summary>
    /// Five slots allocated at construction, each zero until the caller sets it.
    /// </summary>
    public UInt64[] material_item_no = new UInt64[5];
};
