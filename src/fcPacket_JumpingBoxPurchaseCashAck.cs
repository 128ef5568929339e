/*
 * Decodes a jumping box cash purchase reply: after the header it reads tmp1, then product_type and
 * level as UInt16 values, so both stay within 0–65535.
 */
using System;
using System.CodeDom;

public class fcPacket_JumpingBoxPurchaseCashAck : fcPacketBase
{
    public fcPacket_JumpingBoxPurchaseCashAck()
    {
        this.type = PacketType.CMSG_ADVENTURE_JUMPING_BOX_PURCHASE_CASH_ACK;
    }
    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        product_type = (UInt16)Deserialize(ref byteStream, product_type);
        level = (UInt16)Deserialize(ref byteStream, level);
    }

    public UInt64 tmp1;
    public UInt16 product_type;
    public UInt16 level;
};
