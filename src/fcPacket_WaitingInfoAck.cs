/*
 * Decodes a waiting notice whose only body field is order, an Int16 read right after the header.
 */
using System;
using System.CodeDom;

public class fcPacket_WaitingInfoAck : fcPacketBase
{
	public fcPacket_WaitingInfoAck()
	{
		this.type = PacketType.SC_WAITING_INFO_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        order = (Int16)Deserialize(ref byteStream, order);
    }

    public Int16 order;
};
