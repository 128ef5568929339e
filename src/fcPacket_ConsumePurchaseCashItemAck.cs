/*
 * Decodes the reply to a cash item consume request. After the header it reads tmp1, a result byte,
 * world_no as Int16, then store_type and product_type as ints. result is stored as a raw byte
 * whose values are named by result_type, so comparing the two needs a cast.
 */
using System;
using System.CodeDom;

public class fcPacket_ConsumePurchaseCashItemAck : fcPacketBase
{
    /// <summary>
    /// Names the codes carried in the result byte: zero is success and the failure codes run from 1
    /// to 13.
    /// </summary>
    public enum result_type
    {
        success							        = 0,

        invalid_app_id                          = 1,
        invalid_token                           = 2,
        incorrect_world_no                      = 3,
        invalid_payload                         = 4,
        cancelled_token                         = 5,
        different_product_id                    = 6,
        consumed_token                          = 7,
        used_payload                            = 8,
        expired_payload                         = 9,
        db_error                                = 10,
        consume_error                           = 11,
        exception                               = 12,
        receipt_not_yet                         = 13,
    }

    public fcPacket_ConsumePurchaseCashItemAck()
    {
        this.type = PacketType.CMSG_CONSUME_PURCHASE_CASH_ITEM_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        result = (byte)Deserialize(ref byteStream, result);
        world_no = (Int16)Deserialize(ref byteStream, world_no);
        store_type = (int)Deserialize(ref byteStream, store_type);
        product_type = (int)Deserialize(ref byteStream, product_type);
    }

    public UInt64 tmp1;
    /// <summary>
    /// Starts as success, so an instance that has not been decoded reads as a successful result.
    /// </summary>
    public byte result = (byte)result_type.success;
    public Int16 world_no = 0;
    public int store_type = 0;
    public int product_type = 0;
};
