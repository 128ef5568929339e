/*
 * Decodes a connection flag reply that holds only tmp1 and connected, so it names no player,
 * unlike the notify variant that adds connected_player_no.
 */
using System;
using System.CodeDom;

public class fcPacket_PartyPlayerConnectedAck : fcPacketBase
{
    public fcPacket_PartyPlayerConnectedAck()
    {
        this.type = PacketType.CMSG_PARTY_PLAYER_CONNECTED_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        connected = (bool)Deserialize(ref byteStream, connected);
    }

    public UInt64 tmp1;
    public bool connected = false;
};
