/*
 * Decodes a party member battle notice: after the header it reads tmp1, battle_player_no and the
 * battle flag, which stays false until ByteToPacket runs.
 */
using System;
using System.CodeDom;

public class fcPacket_NotifyPartyPlayerBattleAck : fcPacketBase
{
    public fcPacket_NotifyPartyPlayerBattleAck()
    {
        this.type = PacketType.CMSG_NOTIFY_PARTY_PLAYER_BATTLE_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        battle_player_no = (UInt64)Deserialize(ref byteStream, battle_player_no);
        battle = (bool)Deserialize(ref byteStream, battle);
    }

    public UInt64 tmp1;
    public UInt64 battle_player_no;
    public bool battle = false;
};
