/*
 * Decodes the reply to a cash item purchase: after the header it reads tmp1, a result byte, then
 * store_type, product_type and payload as ints; only result has an explicit default.
 */
using System;
using System.CodeDom;

public class fcPacket_PurchaseCashItemAck : fcPacketBase
{
    public fcPacket_PurchaseCashItemAck()
    {
        this.type = PacketType.CMSG_PURCHASE_CASH_ITEM_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        result = (byte)Deserialize(ref byteStream, result);
        store_type = (int)Deserialize(ref byteStream, store_type);
        product_type = (int)Deserialize(ref byteStream, product_type);
        payload = (int)Deserialize(ref byteStream, payload);
    }

    public UInt64 tmp1;
    public byte result = 0;
    public int store_type;
    public int product_type;
    public int payload;
};
