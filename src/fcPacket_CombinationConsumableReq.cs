/*
 * Serializes a consumable combination request as header, tmp1, tmp2, combination_key and
 * combination_count, both written as int, and returns the accumulated bytes.
 */
using System;
using System.CodeDom;

public class fcPacket_CombinationConsumableReq : fcPacketBase
{
    public fcPacket_CombinationConsumableReq()
    {
        this.type = PacketType.CMSG_COMBINATION_CONSUMABLE_REQ;
    }
    public byte[] PacketToByte()
    {
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, tmp1);
        Serialize(ref byteStream, tmp2);
        Serialize(ref byteStream, combination_key);
        Serialize(ref byteStream, combination_count);

        return byteStream.Data;
    }

    public UInt64 tmp1;
    public UInt16 tmp2;
    public int combination_key;
    public int combination_count;
};
