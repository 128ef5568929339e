/*
 * Builds outgoing guild request packets and turns incoming guild acknowledgement packet types into
 * message objects. Each Packet_...Req method fills a new request packet from its arguments, from a
 * caller-built packet or from the guild list UI. It then converts the packet with PacketToByte and
 * passes the bytes to the fcNetManager singleton, always with true and 10.0f. FindPaketMessage
 * handles the other direction: for each guild ack type it lists, it returns a fresh fcGM_ message
 * with _hide_indicator set to true. It returns null for any other type.
 */
using UnityEngine;

public class fcPacketHandler_Guild : fcPacketHandler
{
    public fcPacketHandler_Guild()
    {

    }

    /// <summary>
    /// A new message object is created on every call, so two received packets never share an
    /// instance. Every case in this switch sets indicator to true. A type that no case matches
    /// leaves pMessage null, and the method returns null without setting a flag.
    /// </summary>
    public override fcGameMessage FindPaketMessage(fcPacketType eType)
    {
        fcGameMessage pMessage = null;
        bool indicator = false;
        switch( eType )
        {
            case fcPacketType.Packet_GetGuildListAck        : pMessage = new fcGM_Packet_GetGuildListAck();         indicator = true; break;

            case fcPacketType.Packet_CreateGuildAck         : pMessage = new fcGM_Packet_CreateGuildAck();          indicator = true; break;
            case fcPacketType.Packet_RequestToJoinGuildAck  : pMessage = new fcGM_Packet_RequestToJoinGuildAck();   indicator = true; break;
            case fcPacketType.Packet_AcceptRequestToJoinGuildAck : pMessage = new fcGM_Packet_AcceptRequestToJoinGuildAck(); indicator = true; break;
            case fcPacketType.Packet_RejectRequestToJoinGuildAck: pMessage = new fcGM_Packet_RejectRequestToJoinGuildAck(); indicator = true; break;
            case fcPacketType.Packet_QuitGuildAck           : pMessage = new fcGM_Packet_QuitGuildAck();            indicator = true; break;
            case fcPacketType.Packet_DeleteGuildAck         : pMessage = new fcGM_Packet_DeleteGuildAck();          indicator = true; break;
            case fcPacketType.Packet_GetGuildMemberListAck  : pMessage = new fcGM_Packet_GetGuildMemberListAck();   indicator = true; break;
            case fcPacketType.Packet_GetGuildInfoAck        : pMessage = new fcGM_Packet_GetGuildInfoAck();         indicator = true; break;
            case fcPacketType.Packet_SetGuildMemberGradeAck : pMessage = new fcGM_Packet_SetGuildMemberGradeAck();  indicator = true; break;
            case fcPacketType.Packet_HandOverGuildMasterAck : pMessage = new fcGM_Packet_HandOverGuildMasterAck();  indicator = true; break;
            case fcPacketType.Packet_SetGuildInfoAck        : pMessage = new fcGM_Packet_SetGuildInfoAck();         indicator = true; break;
            case fcPacketType.Packet_GetRequestsToJoinGuildAck : pMessage = new fcGM_Packet_GetRequestsToJoinGuildAck(); indicator = true; break;
            case fcPacketType.Packet_SetGuildIntroductionAck : pMessage = new fcGM_Packet_SetGuildIntroductionAck();   indicator = true; break;
            case fcPacketType.Packet_SetGuildNoticeAck : pMessage = new fcGM_Packet_SetGuildNoticeAck();    indicator = true; break;
            case fcPacketType.Packet_SearchGuildAck : pMessage = new fcGM_Packet_SearchGuildAck(); indicator = true; break;
            case fcPacketType.Packet_GetNewRequestToJoinGuildAck : pMessage = new fcGM_Packet_GetNewRequestToJoinGuildAck();    indicator = true; break;
            case fcPacketType.Packet_SearchGuildAdvancedAck : pMessage = new fcGM_Packet_SearchGuildAdvancedAck();  indicator = true; break;
            case fcPacketType.Packet_SetGuildNationCodeAck : pMessage = new fcGM_Packet_SetGuildNationCodeAck();    indicator = true; break;
            case fcPacketType.Packet_GuildLevelUpAck        : pMessage = new fcGM_Packet_GuildLevelUpAck();         indicator = true; break;
            case fcPacketType.Packet_GuildSkillListAck      : pMessage = new fcGM_Packet_GuildSkillListAck();       indicator = true; break;
            case fcPacketType.Packet_GuildSkillLevelUpAck   : pMessage = new fcGM_Packet_GuildSkillLevelUpAck();    indicator = true; break;
            case fcPacketType.Packet_TakeOverGuildMasterAck : pMessage = new fcGM_Packet_TakeOverGuildMasterAck();  indicator = true; break;
                
        }

        // The null check keeps unmatched packet types from causing a null dereference when the
        // flag is written.
        if( pMessage != null )
        {
            pMessage._hide_indicator = indicator;
        }

        return pMessage;
    }

    /// <summary>
    /// The list request carries no fields, so the packet is sent exactly as it was constructed.
    /// </summary>
    public void Packet_GetGuildListReq()
    {
        fcPacket_GetGuildListReq pSendPacket = new fcPacket_GetGuildListReq();

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    /// <summary>
    /// The caller builds the whole create packet, and it is sent as given.
    /// </summary>
    public void Packet_CreateGuildReq(fcPacket_CreateGuildReq GuildInfo)
    {
        fcPacket_CreateGuildReq pSendPacket = new fcPacket_CreateGuildReq();

        // This assignment replaces the freshly built packet with the caller's, so every field must
        // already be filled in GuildInfo. Nothing is copied or defaulted here.
        pSendPacket = GuildInfo;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_RequestToJoinGuildReq(long guild_no, string message = "")
    {
        fcPacket_RequestToJoinGuildReq pSendPacket = new fcPacket_RequestToJoinGuildReq();

        pSendPacket.guild_no = guild_no;
        // The join message goes through EncodeString with a limit of 64 and is written by
        // reference into the packet's message field.
        fcNetManager.EncodeString( ref pSendPacket.message, message , 64 );
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }

    public void Packet_AcceptRequestToJoinGuildReq( ulong Player_no )
    {
        fcPacket_AcceptRequestToJoinGuildReq pSendPacket = new fcPacket_AcceptRequestToJoinGuildReq();

        // Only the number of the player whose request is accepted is sent. Any permission check is
        // not made on this side.
        pSendPacket.accept_player_no = Player_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true , 10.0f );
    }

    public void Packet_QuitGuildReq( ulong Player_no)
    {
        fcPacket_QuitGuildReq pSendPacket = new fcPacket_QuitGuildReq();

        // The player number is copied straight into quit_player_no, and no check is made against
        // the local player here.
        pSendPacket.quit_player_no = Player_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_DeleteGuildReq()
    {
        // The delete request carries no fields, so no guild number is sent with it.
        fcPacket_DeleteGuildReq pSendPacket = new fcPacket_DeleteGuildReq();

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_GetGuildInfoReq(long GuildNum)
    {
        fcPacket_GetGuildInfoReq pSendPacket = new fcPacket_GetGuildInfoReq();

        // The long guild number is copied unchanged into guild_no.
        pSendPacket.guild_no = GuildNum;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    /// <summary>
    /// Only player_no is read from player_info. The grade enum is narrowed to byte, so only enum
    /// values from 0 to 255 reach the packet unchanged.
    /// </summary>
    public void Packet_SetGuildMemberGradeReq(GuildMemberInfo player_info, fcE_GUILD_MEMBER_GRADE change_grade)
    {
        fcPacket_SetGuildMemberGradeReq pSendPacket = new fcPacket_SetGuildMemberGradeReq();

        pSendPacket.grade_player_no = player_info.player_no;
        pSendPacket.grade = (byte)change_grade;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_HandOverGuildMasterReq(ulong player_no)
    {
        fcPacket_HandOverGuildMasterReq pSendPacket = new fcPacket_HandOverGuildMasterReq();

        pSendPacket.new_master_player_no = player_no;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    /// <summary>
    /// As with guild creation, the caller's packet is sent as given.
    /// </summary>
    public void Packet_SetGuildInfoReq(fcPacket_SetGuildInfoReq Data)
    {
        fcPacket_SetGuildInfoReq pSendPacket = new fcPacket_SetGuildInfoReq();

        // The assignment discards the new packet, so Data must hold every field the server needs.
        pSendPacket = Data;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_GetRequestsToJoinGuildReq()
    {
        fcPacket_GetRequestsToJoinGuildReq pSendPacket = new fcPacket_GetRequestsToJoinGuildReq();

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_GetGuildSearchReq(string Word)
    {
        fcPacket_SearchGuildReq pSendPacket = new fcPacket_SearchGuildReq();

        // The search word is encoded with a limit of 16, which is much shorter than the 64 used
        // for join messages.
        fcNetManager.EncodeString(ref pSendPacket.word, Word, 16);

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_SetGuildNoticeReq(string Data)
    {
        fcPacket_SetGuildNoticeReq pSendPacket = new fcPacket_SetGuildNoticeReq();

        // The notice text is encoded into the notice field with a limit of 100.
        fcNetManager.EncodeString(ref pSendPacket.notice, Data, 100);

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_SetGuildIntroductionReq(string Data)
    {
        fcPacket_SetGuildIntroductionReq pSendPacket = new fcPacket_SetGuildIntroductionReq();

        // The introduction uses the same limit of 100 as the notice, but it is written into the
        // introduction field.
        fcNetManager.EncodeString(ref pSendPacket.introduction, Data, 100);

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);

    }


    public void Packet_RejectRequestToJoinGuildReq( ulong Player_no )
    {
        fcPacket_RejectRequestToJoinGuildReq pSendPacket = new fcPacket_RejectRequestToJoinGuildReq();

        // This mirrors the accept request, but the player number goes into reject_player_no
        // instead.
        pSendPacket.reject_player_no = Player_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte(), true , 10.0f );
    }

    /// <summary>
    /// This method takes no arguments. All five search filters are read from the guild list UI held
    /// by fcUIManager, so that UI's search fields must be set before this is called.
    /// </summary>
    public void Packet_SearchGuildAdvancedReq()
    {
        fcPacket_SearchGuildAdvancedReq pSendPacket = new fcPacket_SearchGuildAdvancedReq();


        // Each UI value is cast to the width of its packet field: the flag to uint, both level
        // bounds to short and the join type to byte.
        pSendPacket.nation_code = (uint)fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_flag;
        pSendPacket.acceptable_leader_hero_level_max = (short)fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max;
        pSendPacket.acceptable_leader_hero_level_min = (short)fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min;
        pSendPacket.join_type = (byte)fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_type;
        // last_guild_no is copied from the same UI object as the filters, so it travels with them
        // in one request.
        pSendPacket.last_guild_no = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_last_guild_no;
        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_SetGuildNationCodeReq(int nation_code)
    {
        fcPacket_SetGuildNationCodeReq pSendPacket = new fcPacket_SetGuildNationCodeReq();

        // Only the united flag is set. It is true exactly when nation_code equals the key that
        // GetFlagTypeKey returns for "ALL", and false for any other code. The nation_code value
        // itself is not written into the packet.
        pSendPacket.united = ( nation_code == fcSingleton<fcUIManager>.Instance.GetFlagTypeKey( "ALL" ) ) ? true : false ;

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send(pSendPacket.PacketToByte(), true, 10.0f);
    }

    public void Packet_GuildLevelUpReq()
    {
        fcPacket_GuildLevelUpReq pSendPacket = new fcPacket_GuildLevelUpReq();

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }

    public void Packet_GuildSkillListReq()
    {
        fcPacket_GuildSkillListReq  pSendPacket = new fcPacket_GuildSkillListReq();

        // packet 보내고 응답이 올때까지 loading indicator 보여주기
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }

    public void Packet_GuildSkillLevelUpReq( int key )
    {
        fcPacket_GuildSkillLevelUpReq pSendPacket = new fcPacket_GuildSkillLevelUpReq();

        // The int skill key is copied unchanged into skill_key.
        pSendPacket.skill_key = key;

        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }

    public void Packet_TakeOverGuildMasterReq()
    {
        fcPacket_TakeOverGuildMasterReq pSendPacket = new fcPacket_TakeOverGuildMasterReq();

        // No field is set before the take-over request is sent.
        fcSingleton<fcNetManager>.Instance.Send( pSendPacket.PacketToByte() , true , 10.0f );
    }


}
