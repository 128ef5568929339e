/*
 * Serializes a costume shape exchange request: header, tmp1, tmp2, main_item_no and
 * material_item_no, returned as the stream's data, with the packet type set in the constructor.
 */
using System;
using System.CodeDom;

public class fcPacket_CostumeShapeExchangeReq : fcPacketBase
{
    public fcPacket_CostumeShapeExchangeReq()
    {
        this.type = PacketType.CMSG_COSTUME_SHAPE_EXCAHNGE_REQ;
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
