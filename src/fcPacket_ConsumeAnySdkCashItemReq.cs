/*
 * Serializes a cash item consume request for the Any SDK path: header, tmp1, tmp2, four Int32
 * values, tid as Int64 and then receive_player_no, in that order.
 */
using System;
using System.CodeDom;

public class fcPacket_ConsumeAnySdkCashItemReq : fcPacketBase
{
    public fcPacket_ConsumeAnySdkCashItemReq()
	{
		this.type = PacketType.CMSG_CONSUME_ANY_SDK_CASH_ITEM_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        // Each of these numeric fields defaults to zero, so any field left unset is sent as zero.
        Serialize(ref byteStream, credentials);
        Serialize(ref byteStream, store_type);
        Serialize(ref byteStream, product_type);
        Serialize(ref byteStream, payload);
        Serialize(ref byteStream, tid);
        Serialize(ref byteStream, receive_player_no);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public Int16 tmp2;
    public Int32 credentials = 0;
    public Int32 store_type = 0;
    public Int32 product_type = 0;
    public Int32 payload = 0;
    public Int64 tid = 0;

    public UInt64 receive_player_no = 0;
};
