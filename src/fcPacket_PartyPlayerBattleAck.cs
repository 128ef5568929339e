/*
 * Decodes a battle flag reply that holds only tmp1 and battle; unlike the notify variant it
 * carries no player number.
 */
using System;
using System.CodeDom;

public class fcPacket_PartyPlayerBattleAck : fcPacketBase
{
    public fcPacket_PartyPlayerBattleAck()
    {
        this.type = PacketType.CMSG_PARTY_PLAYER_BATTLE_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        battle = (bool)Deserialize(ref byteStream, battle);
    }

    public UInt64 tmp1;
    public bool battle = false;
};
