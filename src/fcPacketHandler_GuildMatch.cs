/*
 * Builds guild war request packets and turns incoming guild war packet types into message objects.
 * Most requests take guild_no from the guild info held by the fcPlayerInfo singleton, so that info
 * must be loaded before they are sent. In FindPaketMessage, the seven info, request, cancel and
 * member acks get _hide_indicator set to true. The tower-created, finished, battle-members and
 * kill-point messages keep it false, and any other type yields null.
 */
using UnityEngine;

public class fcPacketHandler_GuildMatch : fcPacketHandler
{
    public fcPacketHandler_GuildMatch()
    {

    }

    public override fcGameMessage FindPaketMessage(fcPacketType eType)
    {
        fcGameMessage pMessage = null;
        bool indicator = false;
        switch( eType )
        {
            case fcPacketType.Packet_GetGuildWarInfoNoneAck: pMessage = new fcGM_Packet_GetGuildWarInfoNoneAck(); indicator = true; break;
            case fcPacketType.Packet_GetGuildWarInfoQueuedAck: pMessage = new fcGM_Packet_GetGuildWarInfoQueuedAck(); indicator = true; break;
            case fcPacketType.Packet_GetGuildWarInfoMatchedAck: pMessage = new fcGM_Packet_GetGuildWarInfoMatchedAck(); indicator = true; break;
            case fcPacketType.Packet_GetGuildWarInfoBattleAck: pMessage = new fcGM_Packet_GetGuildWarInfoBattleAck(); indicator = true; break;
            case fcPacketType.Packet_RequestGuildWarAck: pMessage = new fcGM_Packet_RequestGuildWarAck(); indicator = true; break;
            case fcPacketType.Packet_CancelGuildWarAck: pMessage = new fcGM_Packet_CancelGuildWarAck(); indicator = true; break;
            case fcPacketType.Packet_GetGuildWarMembersAck: pMessage = new fcGM_Packet_GetGuildWarMembersAck(); indicator = true; break;

            // These four cases never set indicator, so their messages are created with
            // _hide_indicator false.
            case fcPacketType.Packet_NotifyGuildWarTowerCreatedAck: pMessage = new fcGM_Packet_NotifyGuildWarTowerCreatedAck(); break;
            case fcPacketType.Packet_NotifyGuildWarFinishedAck: pMessage = new fcGM_Packet_NotifyGuildWarFinishedAck(); break;
            case fcPacketType.Packet_GetGuildWarInfoBattleMembersAck: pMessage = new fcGM_Packet_GetGuildWarInfoBattleMembersAck(); break;
            case fcPacketType.Packet_NotifyGuildWarKillPointAck: pMessage = new fcGM_Packet_NotifyGuildWarKillPointAck(); break;
        }

        if( pMessage != null )
        {
            pMessage._hide_indicator = indicator;
        }

        return pMessage;     
    }

    public void Packet_GetGuildWarInfoReq()
    {
        fcPacket_GetGuildWarInfoReq pSendPacket = new fcPacket_GetGuildWarInfoReq();

        // The guild number comes from the local player's stored guild info, not from an argument.
        pSendPacket.guild_no = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    /// <summary>
    /// Only the continent and time keys come from the caller. The time argument is stored in
    /// time_key, and guild_no again comes from player info.
    /// </summary>
    public void Packet_RequestGuildWarReq( int continent_key, int time )
    {
        fcPacket_RequestGuildWarReq pSendPacket = new fcPacket_RequestGuildWarReq();

        pSendPacket.guild_no = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no;

        pSendPacket.continent_key = continent_key;

        pSendPacket.time_key = time;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f );
    }

    public void Packet_CancelGuildWarReq()
    {
        fcPacket_CancelGuildWarReq pSendPacket = new fcPacket_CancelGuildWarReq();

        // Cancelling identifies the guild only by the number stored in player info.
        pSendPacket.guild_no = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true, 10.0f );
    }

    /// <summary>
    /// This overload fills account_no and guild_no from player info before sending the enter
    /// request.
    /// </summary>
    public void Packet_EnterGuildWarReq(int battle_room_no)
    {
        fcPacket_EnterGuildWarReq pSendPacket = new fcPacket_EnterGuildWarReq();

        // The account number is cast to ulong to match the packet field.
        pSendPacket.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
        pSendPacket.guild_no = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true , 10.0f );
    }

    public void Packet_GetGuildWarMembersReq()
    {
        fcPacket_GetGuildWarMembersReq pSendPacket = new fcPacket_GetGuildWarMembersReq();

        // The member request is filled the same way as the info request, using the stored guild
        // number.
        pSendPacket.guild_no = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }

    /// <summary>
    /// This overload sends the enter packet with no fields set, unlike the overload above, which
    /// fills the account and guild numbers.
    /// </summary>
    public void Packet_EnterGuildWarReq()
    {
        fcPacket_EnterGuildWarReq pSendPacket = new fcPacket_EnterGuildWarReq();
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }
}
