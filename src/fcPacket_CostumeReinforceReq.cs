/*
 * Serializes a costume reinforce request as header, tmp1, tmp2, main_item_no and material_item_no,
 * in that order, and returns the accumulated byte array.
 */
using System;
using System.CodeDom;

public class fcPacket_CostumeReinforceReq : fcPacketBase
{
    public fcPacket_CostumeReinforceReq()
    {
        this.type = PacketType.CMSG_COSTUME_REINFORCE_REQ;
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
}
