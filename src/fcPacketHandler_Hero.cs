/*
 * Builds hero request packets and turns incoming hero packet types into message objects. Each
 * request copies its hero keys and numbers into a new packet, narrowing int keys to each field's
 * width, and sends the bytes through fcNetManager. FindPaketMessage sets _hide_indicator to true
 * for the create, list, change, delete, set-leader and restore acks. It leaves the flag false for
 * AddHeroAck and the two level-and-exp updates, and returns null for any other type.
 */
using UnityEngine;

public class fcPacketHandler_Hero : fcPacketHandler
{
    public fcPacketHandler_Hero()
    {

    }

    public override fcGameMessage FindPaketMessage(fcPacketType eType)
    {
        fcGameMessage pMessage = null;
        bool indicator = false;
        switch( eType )
        {
            case fcPacketType.Packet_CreateHeroAck: pMessage = new fcGM_Packet_CreateHeroAck(); indicator = true; break;
            case fcPacketType.Packet_GetHeroListAck: pMessage = new fcGM_Packet_GetHeroListAck(); indicator = true; break;
            // AddHeroAck and the two level-and-exp updates on the next lines leave indicator
            // false.
            case fcPacketType.Packet_AddHeroAck: pMessage = new fcGM_Packet_AddHeroAck(); break;
            case fcPacketType.Packet_ChangeHeroAck: pMessage = new fcGM_Packet_ChangeHeroAck(); indicator = true; break;
            case fcPacketType.Packet_DeleteHeroAck: pMessage = new fcGM_Packet_DeleteHeroAck(); indicator = true; break;            
            case fcPacketType.Packet_UpdateHeroLevelAndExpAck: pMessage = new fcGM_Packet_UpdateHeroLevelAndExpAck(); break;
            case fcPacketType.Packet_UpdatePlayerLevelAndExpAck: pMessage = new fcGM_Packet_UpdatePlayerLevelAndExpAck(); break;
            case fcPacketType.Packet_SetLeaderHeroAck: pMessage = new fcGM_Packet_SetLeaderHeroAck(); indicator = true; break;
            case fcPacketType.Packet_RestoreHeroAck: pMessage = new fcGM_Packet_RestoreHeroAck(); indicator = true; break;
        }

        if( pMessage != null )
        {
            pMessage._hide_indicator = indicator;
        }

        return pMessage;
    }


    public void Packet_CreateHeroReq( int key )
    {
        fcPacket_CreateHeroReq pSendPacket = new fcPacket_CreateHeroReq();

        // The int key is cast to uint, so a negative key wraps in unchecked code: a key of -1
        // becomes 4294967295.
        pSendPacket.hero_key = ( uint )key;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_GetHeroListReq()
    {
        fcPacket_GetHeroListReq pSendPacket = new fcPacket_GetHeroListReq();

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_ChangeHeroReq( int key, ulong no )
    {
        fcPacket_ChangeHeroReq pSendPacket = new fcPacket_ChangeHeroReq();

        // The key is narrowed to ushort, so a value above 65535 wraps: 70000 becomes 4464. The
        // hero number is passed through unchanged.
        pSendPacket.change_hero_key = ( ushort )key;
        pSendPacket.change_hero_no = no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_DeleteHeroReq( ulong no )
    {
        fcPacket_DeleteHeroReq pSendPacket = new fcPacket_DeleteHeroReq();

        // Deleting a hero needs only its ulong number.
        pSendPacket.hero_no = no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_SetLeaderHeroReq( int leader_key, ulong leader_no )
    {
        fcPacket_SetLeaderHeroReq pSendPacket = new fcPacket_SetLeaderHeroReq();

        // The leader key is narrowed to short, so 40000 wraps to -25536. Both the key and the
        // number are sent together.
        pSendPacket.leader_hero_key = ( short )leader_key;
        pSendPacket.leader_hero_no = leader_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_RestoreHeroReq( ulong hero_no )
    {
        fcPacket_RestoreHeroReq pSendPacket = new fcPacket_RestoreHeroReq();

        // Restore takes the same hero number form as delete, but it sends a separate packet type.
        pSendPacket.hero_no = hero_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f);
    }
}
