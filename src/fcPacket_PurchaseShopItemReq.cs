/*
 * Serializes a shop purchase request as header, tmp1, tmp2, then product_type, purchase_count and
 * purchase_value as Int32 values, each zero unless set before PacketToByte.
 */
using System;
using System.CodeDom;

public class fcPacket_PurchaseShopItemReq : fcPacketBase
{
    public fcPacket_PurchaseShopItemReq()
	{
		this.type = PacketType.CMSG_PURCHASE_SHOP_ITEM_REQ;
    }

	public byte[] PacketToByte()
	{
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, product_type);
        Serialize(ref byteStream, purchase_count);
        Serialize(ref byteStream, purchase_value);

        return byteStream.Data;
	}

    public UInt64 tmp1;
    public UInt16 tmp2;
    public Int32 product_type = 0;
    public Int32 purchase_count = 0;
    public Int32 purchase_value = 0;
};
