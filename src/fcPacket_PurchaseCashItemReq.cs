/*
 * Serializes a cash item purchase request: header, tmp1, tmp2, credentials, provider, the
 * account_id buffer, store_type, product_type and receive_player_no.
 */
using System;
using System.CodeDom;

public class fcPacket_PurchaseCashItemReq : fcPacketBase
{
    public fcPacket_PurchaseCashItemReq()
	{
		this.type = PacketType.CMSG_PURCHASE_CASH_ITEM_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();

        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, credentials);
        Serialize(ref byteStream, provider);
        Serialize(ref byteStream, account_id);
        Serialize(ref byteStream, store_type);
        Serialize(ref byteStream, product_type);
        Serialize(ref byteStream, receive_player_no);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public Int32 credentials = 0;
    public Int32 provider = 0;
    /// <summary>
    /// A fixed-size buffer holding '\0' in each slot until the caller writes the account id into
    /// it.
    /// </summary>
    public char[] account_id = new char[34];
    public Int32 store_type = 0;
    public Int32 product_type = 0;
    /// <summary>
    /// Written last; like the other numeric fields, it is sent as zero unless it is set.
    /// </summary>
    public UInt64 receive_player_no = 0;
};
