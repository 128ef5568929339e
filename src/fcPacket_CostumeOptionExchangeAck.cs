/*
 * Decodes a costume option exchange reply: after the header it reads tmp1, main_item_no and
 * material_item_no as UInt64 values, the same item fields the request carries.
 */
using System;
using System.CodeDom;

public class fcPacket_CostumeOptionExchangeAck : fcPacketBase
{
    public fcPacket_CostumeOptionExchangeAck()
    {
        this.type = PacketType.CMSG_COSTUME_OPTION_EXCHANGE_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        main_item_no = (UInt64)Deserialize(ref byteStream, main_item_no);
        material_item_no = (UInt64)Deserialize(ref byteStream, material_item_no);
    }

    public UInt64 tmp1;
    public UInt64 main_item_no;
    public UInt64 material_item_no;
};
