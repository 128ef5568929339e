/*
 * Decodes an item deck list reply: the header, tmp1 and the start flag come first, then exactly 20
 * ItemDeckListInfo entries read from the same stream, then the end flag.
 */
using System;
using System.CodeDom;

public class fcPakcet_ItemDeckListAck : fcPacketBase
{
    public fcPakcet_ItemDeckListAck()
    {
        this.type = PacketType.CMSG_ITEM_DECK_LIST_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        start = (bool)Deserialize(ref byteStream, start);
        // The bound must stay equal to the array length: a larger bound throws
        // IndexOutOfRangeException, and a smaller one leaves the remaining slots null.
        for (int i = 0; i < 20; i++)
        {
            item_deck_info_list[i] = new ItemDeckListInfo();
            item_deck_info_list[i].Deserialize(ref byteStream);
        }
        end = (bool)Deserialize(ref byteStream, end);
    }
    public UInt64 tmp1;
    public bool start;
    public bool end;
    public ItemDeckListInfo[] item_deck_info_list = new ItemDeckListInfo[20];
};
