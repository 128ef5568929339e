/*
 * Serializes an App Store cash item consume request: header, tmp1, tmp2, credentials,
 * product_type, the receipt_data buffer, payload and then price as a float.
 */
using System;
using System.CodeDom;

public class fcPacket_ConsumeAppStoreCashItemReq : fcPacketBase
{
    public fcPacket_ConsumeAppStoreCashItemReq()
	{
		this.type = PacketType.CMSG_CONSUME_APP_STORE_CASH_ITEM_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();

        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, credentials);
        Serialize(ref byteStream, product_type);
        Serialize(ref byteStream, receipt_data);
        Serialize(ref byteStream, payload);
        Serialize(ref byteStream, price);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public Int32 credentials = 0;
    public Int32 product_type = 0;
    /// <summary>
    /// A fixed-size buffer allocated once per packet that holds '\0' in every slot until the caller
    /// writes the receipt text.
    /// </summary>
    public char[] receipt_data = new char[8001];
    public Int32 payload = 0;
    public float price = 0;
};
