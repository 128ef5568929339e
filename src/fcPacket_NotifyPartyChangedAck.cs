/*
 * Decodes a party change notice that carries tmp1 followed by the old and new party numbers, each
 * read as UInt64 in that order after the header.
 */
using System;
using System.CodeDom;

public class fcPacket_NotifyPartyChangedAck : fcPacketBase
{
    public fcPacket_NotifyPartyChangedAck()
	{
		this.type = PacketType.CMSG_NOTIFY_PARTY_CHANGED_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        old_party_no = (UInt64)Deserialize(ref byteStream, old_party_no);
        new_party_no = (UInt64)Deserialize(ref byteStream, new_party_no);
    }

    public UInt64 tmp1;
    public UInt64 old_party_no;
    public UInt64 new_party_no;
};
