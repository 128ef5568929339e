/*
 * Decodes a party ready notice: tmp1, then the ready_player number and the ready flag, which stays
 * false until ByteToPacket runs.
 */
using System;
using System.CodeDom;

public class fcPacket_NotifyPartyPlayerReadyAck : fcPacketBase
{
    public fcPacket_NotifyPartyPlayerReadyAck()
	{
		this.type = PacketType.CMSG_NOTIFY_PARTY_PLAYER_READY_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        ready_player = (UInt64)Deserialize(ref byteStream, ready_player);
        ready = (bool)Deserialize(ref byteStream, ready);
    }

    public UInt64 tmp1;
    public UInt64 ready_player;
    public bool  ready = false;
};
