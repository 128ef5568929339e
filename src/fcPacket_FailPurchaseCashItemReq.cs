/*
 * Serializes a purchase failure notice that carries no data beyond the header, tmp1 and an Int16
 * tmp2.
 */
using System;
using System.CodeDom;

public class fcPacket_FailPurchaseCashItemReq : fcPacketBase
{
	public fcPacket_FailPurchaseCashItemReq()
	{
		this.type = PacketType.CMSG_FAIL_PURCHASE_CASH_ITEM_REQ;
	}

	public byte[] PacketToByte()
	{
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);

        return byteStream.Data;
	}

    public UInt64 tmp1;
    public Int16 tmp2;
};
