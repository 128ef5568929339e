/*
 * Decodes a charge-activity reply: after the header it reads tmp1 as Int64, a result byte, then
 * four ints for activity_type, activity, activity_purchase_count and next_activity_update_second.
 */
using System;
using System.CodeDom;

public class fcPacket_ChargeActivityAck : fcPacketBase
{
    public fcPacket_ChargeActivityAck()
	{
		this.type = PacketType.CMSG_CHARGE_ACTIVITY_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (Int64)Deserialize(ref byteStream, tmp1);
        result = (byte)Deserialize(ref byteStream, result);
        activity_type = (int)Deserialize(ref byteStream, activity_type);
        activity = (int)Deserialize(ref byteStream, activity);
        activity_purchase_count = (int)Deserialize(ref byteStream, activity_purchase_count);
        next_activity_update_second = (int)Deserialize(ref byteStream, next_activity_update_second);
    }

    public Int64 tmp1;
    /// <summary>
    /// These fields start at zero and are replaced only when ByteToPacket runs, so reading them
    /// earlier yields zeros.
    /// </summary>
    public byte result = 0;
    public int activity_type = 0;
    public int activity = 0;
    public int activity_purchase_count = 0;
    public int next_activity_update_second = 0;
};
