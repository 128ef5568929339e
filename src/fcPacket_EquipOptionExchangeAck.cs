/*
 * Decodes an equipment option exchange reply: after the header and tmp1, two fresh ItemProperty
 * objects read the main item and then the material item from the same stream.
 */
using System;
using System.CodeDom;

public class fcPacket_EquipOptionExchangeAck : fcPacketBase
{
    public fcPacket_EquipOptionExchangeAck()
    {
        this.type = PacketType.CMSG_EQUIP_OPTION_EXCHANGE_ACK;
    }
	public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        main_item = new ItemProperty();
        main_item.Deserialize(ref byteStream);
        // Order matters here: the material item's data follows the main item's data in the stream.
        material_item = new ItemProperty();
        material_item.Deserialize(ref byteStream);
    }

    public UInt64 tmp1;
    public ItemProperty main_item = new ItemProperty();
    public ItemProperty material_item = new ItemProperty();
};
