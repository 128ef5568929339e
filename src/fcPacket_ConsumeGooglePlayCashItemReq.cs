/*
 * Serializes a Google Play cash item consume request: header, tmp1, tmp2, credentials,
 * product_type, then the token and order_id buffers, payload, price as a float and the currency
 * buffer.
 */
using System;
using System.CodeDom;

public class fcPacket_ConsumeGooglePlayCashItemReq : fcPacketBase
{
    public fcPacket_ConsumeGooglePlayCashItemReq()
	{
		this.type = PacketType.CMSG_CONSUME_GOOGLE_PLAY_CASH_ITEM_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();

        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, credentials);
        Serialize(ref byteStream, product_type);
        Serialize(ref byteStream, token);
        Serialize(ref byteStream, order_id);
        Serialize(ref byteStream, payload);
        Serialize(ref byteStream, price);
        Serialize(ref byteStream, currency);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public Int32 credentials = 0;
    public Int32 product_type = 0;
    /// <summary>
    /// The three char arrays are sized once at construction and start filled with '\0'; their
    /// contents are written at the points PacketToByte shows, between and after the numeric fields.
    /// </summary>
    public char[] token = new char[1025];
    public char[] order_id = new char[51];
    public Int32 payload = 0;
    public float price = 0;
    public char[] currency = new char[4];
};
