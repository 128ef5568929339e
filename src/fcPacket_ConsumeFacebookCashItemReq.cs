/*
 * Serializes a Facebook cash item consume request. The write order differs from the declaration
 * order: user_id and request_id go out before payment_id, so the byte layout follows PacketToByte
 * and not the field list.
 */
using System;
using System.CodeDom;

public class fcPacket_ConsumeFacebookCashItemReq : fcPacketBase
{
    public fcPacket_ConsumeFacebookCashItemReq()
	{
		this.type = PacketType.CMSG_CONSUME_FACEBOOK_CASH_ITEM_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();

        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, credentials);
        Serialize(ref byteStream, product_type);
        Serialize(ref byteStream, payload);
        Serialize(ref byteStream, user_id);
        Serialize(ref byteStream, request_id);
        Serialize(ref byteStream, payment_id);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public Int32 credentials = 0;
    public Int32 product_type = 0;
    public Int32 payload = 0;

    /// <summary>
    /// A fixed-size buffer whose slots hold '\0' until the caller writes the payment id.
    /// </summary>
    public char[] payment_id = new char[21];
    public Int64 user_id = 0;
    public Int32 request_id = 0;
};
