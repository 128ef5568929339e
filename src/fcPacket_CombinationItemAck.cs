/*
 * Decodes an item combination reply by reading the header, tmp1 and old_item_no, then letting a
 * new ItemProperty read the rest of the shared stream.
 */
using System;
using System.CodeDom;

public class fcPacket_CombinationItemAck : fcPacketBase
{
    public fcPacket_CombinationItemAck()
    {
        this.type = PacketType.CMSG_ITEM_COMBINATION_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        old_item_no = (UInt64)Deserialize(ref byteStream, old_item_no);
        // This has to come after old_item_no is read, because the item's data sits later in the
        // stream.
        item = new ItemProperty();
        item.Deserialize(ref byteStream);
    }

    public UInt64 tmp1;
    public UInt64 old_item_no;
    public ItemProperty item = new ItemProperty();
};
