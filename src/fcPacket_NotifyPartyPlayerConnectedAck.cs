/*
 * Decodes a party member connection notice: after the header it reads tmp1, connected_player_no
 * and the connected flag, which defaults to false before decoding.
 */
using System;
using System.CodeDom;

public class fcPacket_NotifyPartyPlayerConnectedAck : fcPacketBase
{
    public fcPacket_NotifyPartyPlayerConnectedAck()
    {
        this.type = PacketType.CMSG_NOTIFY_PARTY_PLAYER_CONNECTED_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        connected_player_no = (UInt64)Deserialize(ref byteStream, connected_player_no);
        connected = (bool)Deserialize(ref byteStream, connected);
    }

    public UInt64 tmp1;
    public UInt64 connected_player_no;
    public bool connected = false;
};
