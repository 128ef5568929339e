/*
 * Turns community-server acknowledgement packet types into game-message objects, and builds and
 * sends the matching community requests. Incoming traffic goes through FindPaketMessage, which
 * creates a new message for each listed acknowledgement type and marks some of them with
 * _hide_indicator. Outgoing requests are built by the Packet_*Req methods. Each one fills a
 * packet, often from the shared fcPlayerInfo singleton (world number, account number, player
 * number, name, language), and passes the bytes to fcNetManager. Chat, group and unicast traffic
 * uses Send_chat, the chat-side counterpart of the Connect_chat call in ConnectChat. Buddy,
 * present, ranking and player-info requests use Send instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcPacketHandler_Community : fcPacketHandler
{
    public fcPacketHandler_Community()
    {
    }

	/// <summary>
	/// Factory for this handler's incoming messages: each listed packet type gets a fresh message
	/// instance, and any type not listed returns null. Adding a new acknowledgement means adding a
	/// case here; otherwise this handler yields null for it.
	/// </summary>
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage pPaketMsg	= null;
		// Starts false, and only the cases that assign true below raise it. Those cases are
		// opening a present, most buddy operations, hero skill list, player ranking, and player,
		// guild and hero info.
		bool _hide_indicator = false;

		switch( eType )
		{
		case fcPacketType.Packet_GetCommunityGatewayInfoAck:			pPaketMsg = new fcGM_Net_GetCommunityGatewayInfoAck();			break;
		case fcPacketType.Packet_RegisterToStringGroupAck:				pPaketMsg = new fcGM_Net_Packet_RegisterToStringGroupAck();		break;
		case fcPacketType.Packet_RegisterToScalarGroupAck:				pPaketMsg = new fcGM_Net_Packet_RegisterToScalarGroupAck();		break;
		case fcPacketType.Packet_NotifyRegisteredToStringGroupAck:		pPaketMsg = new fcGM_Net_Packet_NotifyRegisteredToStringGroupAck();		break;
		case fcPacketType.Packet_NotifyRegisteredToScalarGroupAck:		pPaketMsg = new fcGM_Net_Packet_NotifyRegisteredToScalarGroupAck();		break;
		case fcPacketType.Packet_NotifyUnregisteredFromStringGroupAck:	pPaketMsg = new fcGM_Net_Packet_NotifyUnregisteredFromStringGroupAck();		break;
		case fcPacketType.Packet_NotifyUnregisteredFromScalarGroupAck:	pPaketMsg = new fcGM_Net_Packet_NotifyUnregisteredFromScalarGroupAck();		break;
		case fcPacketType.Packet_UnicastStringAck:				pPaketMsg = new fcGM_Net_Packet_UnicastStringAck();					break;
		case fcPacketType.Packet_StringGroupcastStringAck:		pPaketMsg = new fcGM_Net_Packet_StringGroupcastStringAck();					break;
		case fcPacketType.Packet_ScalarGroupcastStringAck:		pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastStringAck();			break;
		case fcPacketType.Packet_BroadcastStringAck:			pPaketMsg = new fcGM_Net_Packet_BroadcastStringAck();				break;
		case fcPacketType.Packet_GetPresentListAck:				pPaketMsg = new fcGM_Net_Packet_GetPresentListAck();				break;
		case fcPacketType.Packet_OpenPresentAck:				pPaketMsg = new fcGM_Net_Packet_OpenPresentAck();							_hide_indicator = true;		break;
		case fcPacketType.Packet_GetNewPresentAck:				pPaketMsg = new fcGM_Net_Packet_GetNewPresentAck();					break;
		case fcPacketType.Packet_ScalarGroupcastBinary64Ack:	pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastBinary64Ack();		break;
		case fcPacketType.Packet_ScalarGroupcastBinary256Ack:	pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastBinary256Ack();		break;
		case fcPacketType.Packet_ScalarGroupcastScalarAck:		pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastScalarAck();			break;
		case fcPacketType.Packet_UnicastScalarAck:				pPaketMsg = new fcGM_Net_Packet_UnicastScalarAck();					break;
		case fcPacketType.Packet_UnicastBinary16Ack:			pPaketMsg = new fcGM_Net_Packet_UnicastBinary16Ack();				break;	
		case fcPacketType.Packet_BuddyListAck:					pPaketMsg = new fcGM_Net_Packet_BuddyListAck();						_hide_indicator = true;				break;
		case fcPacketType.Packet_RequestBuddyAck:				pPaketMsg = new fcGM_Net_Packet_RequestBuddyAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_DeleteBuddyAck:				pPaketMsg = new fcGM_Net_Packet_DeleteBuddyAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_GetBuddyRequestListAck:		pPaketMsg = new fcGM_Net_Packet_GetBuddyRequestListAck();					_hide_indicator = true;				break;
		case fcPacketType.Packet_GetBuddyReceiveListAck:		pPaketMsg = new fcGM_Net_Packet_GetBuddyReceiveListAck();			break;
		case fcPacketType.Packet_AcceptBuddyAck:				pPaketMsg = new fcGM_Net_Packet_AcceptBuddyAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_RefuseBuddyAck:				pPaketMsg = new fcGM_Net_Packet_RefuseBuddyAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_CancelBuddyRequestAck:			pPaketMsg = new fcGM_Net_Packet_CancelBuddyRequestAck();					_hide_indicator = true;				break;
		case fcPacketType.Packet_SearchBuddyAck:				pPaketMsg = new fcGM_Net_Packet_SearchBuddyAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_HelpBuddyAck:					pPaketMsg = new fcGM_Net_Packet_HelpBuddyAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_ReceiveBuddyHelpAck:			pPaketMsg = new fcGM_Net_Packet_ReceiveBuddyHelpAck();						_hide_indicator = true;				break;
		case fcPacketType.Packet_RecommendBuddyListAck:			pPaketMsg = new fcGM_Net_Packet_RecommendBuddyListAck();					_hide_indicator = true;				break;
		case fcPacketType.Packet_AnnounceAck:					pPaketMsg = new fcGM_Net_Packet_AnnounceAck();						break;
		case fcPacketType.Packet_GetHeroSkillListAck:			pPaketMsg = new fcGM_Net_Packet_GetHeroSkillListAck();						_hide_indicator = true;				break;
		case fcPacketType.Packet_GetPlayerRankingAck:			pPaketMsg = new fcGM_Net_Packet_Packet_GetPlayerRankingAck();				_hide_indicator = true;				break;
		case fcPacketType.Packet_BroadcastBinary32Ack:			pPaketMsg = new fcGM_Net_BroadcastBinary32Ack();					break;
		case fcPacketType.Packet_BroadcastBinary64Ack:			pPaketMsg = new fcGM_Net_BroadcastBinary64Ack();					break;
		case fcPacketType.Packet_ScalarGroupcastBinary16Ack:	pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastBinary16Ack();		break;
		case fcPacketType.Packet_ScalarGroupcastBinary32Ack:	pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastBinary32Ack();		break;
		case fcPacketType.Packet_ScalarGroupcastBinary128Ack:	pPaketMsg = new fcGM_Net_Packet_ScalarGroupcastBinary128Ack();		break;
		case fcPacketType.Packet_GetPlayerEndlessScoreAck:		pPaketMsg = new fcGM_Net_Packet_GetPlayerEndlessScoreAck();			break;
		case fcPacketType.Packet_GetPlayerRankingMatchAck:		pPaketMsg = new fcGM_Net_Packet_GetPlayerRankingMatchAck();			break;
		case fcPacketType.Packet_SelectPlayerInfoAck:			pPaketMsg = new fcGM_Net_Packet_SelectPlayerInfoAck();						_hide_indicator = true;				break;
		case fcPacketType.Packet_GetPlayerInfoAck:				pPaketMsg = new fcGM_Net_Packet_GetPlayerInfoAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_GetPlayerGuildInfoAck:			pPaketMsg = new fcGM_Net_Packet_GetPlayerGuildInfoAck();					_hide_indicator = true;				break;
		case fcPacketType.Packet_GetHeroInfoAck:				pPaketMsg = new fcGM_Net_Packet_GetHeroInfoAck();							_hide_indicator = true;				break;
		case fcPacketType.Packet_GetHeroEquipItemListAck:		pPaketMsg = new fcGM_Net_Packet_GetHeroEquipItemListAck();					_hide_indicator = true;				break;
		}

		// The flag is copied only when a message was created, so an unlisted type returns null
		// without a null dereference.
		if( pPaketMsg != null ) pPaketMsg._hide_indicator	= _hide_indicator;

		return pPaketMsg;
	}

    // ------ Send Packet ----------------------------------------
    public static int GetGroupType( fcE_COMMUNITY_GROUP_TYPE type ) { return (int)type; }
    /// <summary>
    /// Reverse of the int overload above, with a plain cast and no range check. An int outside the
    /// enum's defined members becomes an undefined fcE_COMMUNITY_GROUP_TYPE value rather than
    /// throwing.
    /// </summary>
    public static fcE_COMMUNITY_GROUP_TYPE GetGroupType( int groupType ) { return (fcE_COMMUNITY_GROUP_TYPE)groupType; }

    /// <summary>
    /// Opens the chat connection to the community address and port stored in fcPlayerInfo. If
    /// Connect_chat reports failure, it shows an OK message box naming the community manager and
    /// sends nothing.
    /// </summary>
    public void ConnectChat()
    {
        if(!fcSingleton<fcNetManager>.Instance.Connect_chat(fcSingleton<fcPlayerInfo>.Instance.p_community_ip , fcSingleton<fcPlayerInfo>.Instance.p_community_port))
        {
            // The message box on the next line reads fcGameText.p_temp_text right after this
            // Replace call, so the two calls must stay in this order.
            fcGameText.Replace("GT_Failed_Connect", "{name}", "Community manager");
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }
    }

    /// <summary>
    /// Sends an empty request over the chat connection; its reply is handled by the
    /// Packet_GetCommunityGatewayInfoAck case above.
    /// </summary>
    public void Packet_GetCommunityGatewayInfoReq()
    {
        fcPacket_GetCommunityGatewayInfoReq packet = new fcPacket_GetCommunityGatewayInfoReq();
        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Sends the account number (cast to ulong) and the stored auth credentials over the chat
    /// connection.
    /// </summary>
    public void Packet_CheckCredentialsReq()
    {
        fcPacket_CheckCredentialsReq packet = new fcPacket_CheckCredentialsReq();
        packet.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
        packet.credentials = fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Joins one of two string groups. With register_whisper the group is a unicast group named
    /// after the player's own name, with numbering off. Otherwise the group is the normal chat
    /// channel, with numbering on. If the player has no name yet, it sends nothing and resets
    /// connections instead.
    /// </summary>
    public void Packet_RegisterToStringGroupReq(bool register_whisper , bool enable_notification = false )
    {
        fcPacket_RegisterToStringGroupReq packet = new fcPacket_RegisterToStringGroupReq();

        packet.game_id = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;

        packet.world_no = fcSingleton<fcPlayerInfo>.Instance.p_world_no;

        // An empty name aborts registration. The main connection is closed, a load-balance
        // connection is started for the current world number, and then the chat connection is
        // closed, in that order.
        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name.Length == 0)
        {
            fcSingleton<fcNetManager>.Instance.NetClose((int)fcE_NETCLOSE_TYPE.NONE);

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance(fcSingleton<fcPlayerInfo>.Instance.p_world_no);

            fcSingleton<fcNetManager>.Instance.NetClose_chat((int)fcE_NETCLOSE_TYPE.NONE);

            return;
        }

        packet.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;

        // Player names are encoded into 16 slots and group names into 24 throughout this class;
        // receivers, senders and buddy names also use 16.
        fcNetManager.EncodeString(ref packet.name, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, 16);

        if ( register_whisper == true)
        {
            packet.group_type = GetGroupType(fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST);
            // The whisper group's name is the player's own name, the same kind of value other
            // clients place in receiver_name in Packet_UnicastStringReq.
            fcNetManager.EncodeString(ref packet.group, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, 24);
            packet.numbering = false;
        }
        else
        { 
            packet.group_type = GetGroupType(fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_CHANNEL);
            // The game-text key string itself is sent as the group name; it is not looked up or
            // localized here.
            fcNetManager.EncodeString(ref packet.group, "GT_Chat_NormalChannel", 24);
            packet.numbering = true;    
        }

        packet.enable_notification = enable_notification;

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Moves the player to another channel. The channel name is converted first; an empty result
    /// returns without sending. The packet carries the current channel as old_group with move set.
    /// Unlike the other overload, this one does not check for an empty player name.
    /// </summary>
    public void Packet_RegisterToStringGroupReq( string channel , bool isNumbering , bool enable_notification = false )
    {
        string str = fcDataManager.Instance._other_data.ConvertNameToChannel(channel);

        // An empty conversion result stops the move. A null result would throw on .Length instead.
        if (str.Length <= 0) return;

        fcPacket_RegisterToStringGroupReq packet = new fcPacket_RegisterToStringGroupReq();

        packet.game_id = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY; 
        packet.world_no = fcSingleton<fcPlayerInfo>.Instance.p_world_no;
        packet.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;

        fcNetManager.EncodeString(ref packet.name , fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name , 16 );

        packet.group_type = GetGroupType(fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_CHANNEL);

        // The current channel is taken from p_chat_channel and is not updated here, so that value
        // stays the old channel until something else changes it.
        fcNetManager.EncodeString(ref packet.old_group , fcSingleton<fcPlayerInfo>.Instance.p_chat_channel , 24);

        packet.move = true;

        fcNetManager.EncodeString(ref packet.group, str, 24);
        packet.numbering = isNumbering ;
        packet.enable_notification = enable_notification;

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Same registration idea as the string-group requests, but the group is identified by a
    /// number, and the caller chooses the group type.
    /// </summary>
    public void Packet_RegisterToScalarGroupReq( fcE_COMMUNITY_GROUP_TYPE group_type , long group_no , bool enable_notification = false )
    {
        fcPacket_RegisterToScalarGroupReq	packet = new fcPacket_RegisterToScalarGroupReq();
        
        packet.game_id              = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
        packet.world_no             = fcSingleton<fcPlayerInfo>.Instance.p_world_no;
        packet.group_type           = GetGroupType( group_type );
        packet.account_no	        = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
			
        fcNetManager.EncodeString(ref packet.name , fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name , 16 );

		packet.group				= group_no;
        packet.enable_notification  = enable_notification;

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());

    }

    /// <summary>
    /// Sends a chat whisper to a named player. It carries the sender's player number, account
    /// number and name, the receiver's name, a 64-slot message, and the user's language.
    /// </summary>
    public void Packet_UnicastStringReq( string receiverName , string msg )
    {
        fcPacket_UnicastStringReq packet = new fcPacket_UnicastStringReq();

        packet.game_id = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
        packet.world_no = fcSingleton<fcPlayerInfo>.Instance.p_world_no;

        packet.sender_player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
        
        packet.group_type = GetGroupType( fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST );
        packet.sender_account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;

        fcNetManager.EncodeString(ref packet.sender_name, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, 16);
		fcNetManager.EncodeString(ref packet.receiver_name, receiverName, 16);

        packet.cast_type = (byte)fcE_COMMUNITY_CAST_TYPE.CAST_CHAT;

        fcNetManager.EncodeString(ref packet.message, msg, 64);

        // The language is sent as the enum member's name text, produced by ToString.
        fcNetManager.EncodeString(ref packet.language, fcSingleton<fcPlayerInfo>.Instance._user_language.ToString(), 20);

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Sends a chat message to a named channel group. Unlike the unicast request, it sets no sender
    /// account number or sender name, only the sender's player number.
    /// </summary>
    public void Packet_StringGroupcastStringReq(string group , string msg )
    {
        fcPacket_StringGroupcastStringReq packet = new fcPacket_StringGroupcastStringReq();
	
        fcNetManager.EncodeString(ref packet.group, group , 24);
        packet.game_id = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
		packet.world_no			= fcSingleton<fcPlayerInfo>.Instance.p_world_no;
		
		packet.sender_player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;

        packet.group_type = GetGroupType(fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_CHANNEL);

        packet.cast_type = (byte)fcE_COMMUNITY_CAST_TYPE.CAST_CHAT;

        fcNetManager.EncodeString(ref packet.message, msg, 64);

        fcNetManager.EncodeString(ref packet.language, fcSingleton<fcPlayerInfo>.Instance._user_language.ToString(), 20);

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }
    
    /// <summary>
    /// Sends a chat message to a numbered group of the caller's chosen type. The fields match the
    /// string-groupcast request except that the group is a long.
    /// </summary>
    public void Packet_ScalarGroupcastStringReq( string msg , fcE_COMMUNITY_GROUP_TYPE group_type , long group)
    {
        fcPacket_ScalarGroupcastStringReq packet = new fcPacket_ScalarGroupcastStringReq();
		
		packet.group			    = group;
        packet.game_id              = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
		packet.world_no			    = fcSingleton<fcPlayerInfo>.Instance.p_world_no;
		
		packet.sender_player_no	    = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;

		packet.group_type		    = GetGroupType(group_type);

		packet.cast_type		    = (byte)fcE_COMMUNITY_CAST_TYPE.CAST_CHAT;

        fcNetManager.EncodeString(ref packet.message, msg, 64);

        fcNetManager.EncodeString(ref packet.language, fcSingleton<fcPlayerInfo>.Instance._user_language.ToString(), 20);

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Sends a numeric value to a numbered group. The case_type parameter is the cast type written
    /// to the packet. This request identifies the sender by account number, not by player number or
    /// name.
    /// </summary>
    public void Packet_ScalarGroupcastScalarReq( fcE_COMMUNITY_GROUP_TYPE group_type , fcE_COMMUNITY_CAST_TYPE case_type , long group, long scalar)
    {
        fcPacket_ScalarGroupcastScalarReq packet = new fcPacket_ScalarGroupcastScalarReq();

        packet.group = group ;
        packet.game_id = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
        packet.world_no			    = fcSingleton<fcPlayerInfo>.Instance.p_world_no;

        packet.sender_account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
        packet.group_type		    = GetGroupType(group_type);

		packet.cast_type		    = (byte)case_type;
		packet.scalar			    = scalar;

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
   }

    /// <summary>
    /// The present list goes over the main connection, not the chat one. The cursor last_present_no
    /// is passed through unchanged, and Send gets false as its second argument.
    /// </summary>
    public void Packet_GetPresentListReq( ulong last_present_no  )
    {
        fcPacket_GetPresentListReq	packet = new fcPacket_GetPresentListReq();
        packet.last_present_no = last_present_no ;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte() , false );
    }

    /// <summary>
    /// Opening a present uses Send's default second argument; its acknowledgement is one of the
    /// types marked _hide_indicator above.
    /// </summary>
    public void Packet_OpenPresentReq( ulong open_present_no)
    {
        fcPacket_OpenPresentReq packet = new fcPacket_OpenPresentReq();
        packet.present_no = open_present_no ;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// This overload takes the receiver as a char array. Both overloads get the shared sender
    /// fields from _Packet_UnicastScalarEncode and then add only the receiver name.
    /// </summary>
    public void Packet_UnicastScalarReq(char[] receiver_name, fcE_COMMUNITY_CAST_TYPE cast_type , long scalar)
    {
        fcPacket_UnicastScalarReq packet = new fcPacket_UnicastScalarReq();

        packet = _Packet_UnicastScalarEncode(cast_type, scalar);

        fcNetManager.EncodeString(ref packet.receiver_name, receiver_name, 16);

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());

    }
    public void Packet_UnicastScalarReq(string receiver_name, fcE_COMMUNITY_CAST_TYPE cast_type, long scalar)
    {
        fcPacket_UnicastScalarReq packet = new fcPacket_UnicastScalarReq();

        packet = _Packet_UnicastScalarEncode(cast_type, scalar);

        fcNetManager.EncodeString(ref packet.receiver_name, receiver_name, 16);

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }
    /// <summary>
    /// Builds a unicast-scalar packet with every field except receiver_name, which each public
    /// overload fills before sending.
    /// </summary>
    private fcPacket_UnicastScalarReq _Packet_UnicastScalarEncode(fcE_COMMUNITY_CAST_TYPE cast_type, long scalar)
    {
        fcPacket_UnicastScalarReq packet = new fcPacket_UnicastScalarReq();

        packet.game_id              = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
		packet.world_no				= fcSingleton<fcPlayerInfo>.Instance.p_world_no;
        packet.group_type           = GetGroupType(fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST);

		packet.sender_account_no	= (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
        fcNetManager.EncodeString(ref packet.sender_name, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, 16);
        packet.cast_type            = (byte)cast_type;
		packet.scalar               = scalar;

        return packet;
    }
    /// <summary>
    /// Like _Packet_UnicastScalarEncode but for the 16-byte binary unicast. The receiver name and
    /// binary payload are left for the caller to set.
    /// </summary>
    private fcPacket_UnicastBinary16Req _Packet_UnicastBinary16Encode(fcE_COMMUNITY_CAST_TYPE cast_type)
    {
        fcPacket_UnicastBinary16Req packet = new fcPacket_UnicastBinary16Req();

        packet.game_id              = (byte)fcE_NETWORK_GAME_ID.GAME_VICTORY;
		packet.world_no				= fcSingleton<fcPlayerInfo>.Instance.p_world_no;
        packet.group_type           = GetGroupType(fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST);

		packet.sender_account_no	= (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
        fcNetManager.EncodeString(ref packet.sender_name, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, 16);
        packet.cast_type            = (byte)cast_type;

        return packet;
    }

    /// <summary>
    /// Sends death-match settings to one player as a binary unicast. The map key comes from scalar
    /// and the mode from scalar2, both truncated to int. For example, scalar 3 and scalar2 1 give
    /// map_key 3 and mode 1, while a long of 4294967297 truncates to the int 1.
    /// </summary>
    public void Packet_UnicastBinary16_Death_Match_Req(string receiver_name , fcE_COMMUNITY_CAST_TYPE cast_type , long scalar , long scalar2 )
    {
        fcPacket_UnicastBinary16Req packet = _Packet_UnicastBinary16Encode(cast_type);

        fcNetManager.EncodeString(ref packet.receiver_name, receiver_name, 16);

        fcDeathMatchInfo pInfo = new fcDeathMatchInfo();

        var pS = new fcByteStream();

        pInfo.map_key = (int)scalar;
        pInfo.mode = (int)scalar2;

        pInfo.Serialize(ref pS);

        // The payload length is fixed at 8 whatever Serialize wrote, so a change to
        // fcDeathMatchInfo's serialized size has to be reflected here.
        packet.binary_length = 8;
        // Copies the whole serialized stream into the start of the packet's binary buffer.
        pS.Data.CopyTo(packet.binary, 0);

        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Sends the packet with its default field values, since nothing is set before PacketToByte.
    /// </summary>
    public void Packet_ScalarGroupcastBinary16Req()
    {
        fcPacket_ScalarGroupcastBinary16Req packet = new fcPacket_ScalarGroupcastBinary16Req();
        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Like the 16-byte variant, this sends a default-valued packet.
    /// </summary>
    public void Packet_ScalarGroupcastBinary32Req()
    {
        fcPacket_ScalarGroupcastBinary32Req packet = new fcPacket_ScalarGroupcastBinary32Req();
        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }
    /// <summary>
    /// This also sends a default-valued packet.
    /// </summary>
    public void Packet_ScalarGroupcastBinary128Req()
    {
        fcPacket_ScalarGroupcastBinary128Req packet = new fcPacket_ScalarGroupcastBinary128Req();
        fcSingleton<fcNetManager>.Instance.Send_chat(packet.PacketToByte());
    }

    /// <summary>
    /// Buddy requests from here on go over the main connection with Send, not Send_chat.
    /// </summary>
    public void Packet_BuddyListReq()
    {
        fcPacket_BuddyListReq packet = new fcPacket_BuddyListReq();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());

    }
    /// <summary>
    /// Asks to add a buddy by name, encoded into 16 slots.
    /// </summary>
    public void Packet_RequestBuddyReq( string name )
    {
        fcPacket_RequestBuddyReq packet = new fcPacket_RequestBuddyReq();
        fcNetManager.EncodeString(ref packet.buddy_name , name , 16 );
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Removes a buddy identified by player number.
    /// </summary>
    public void Packet_DeleteBuddyReq( ulong friend_player_no )
    {
        fcPacket_DeleteBuddyReq packet = new fcPacket_DeleteBuddyReq();
        packet.buddy_player_no = friend_player_no ;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }
    /// <summary>
    /// Fetches the requests this player has sent; its acknowledgement hides the indicator.
    /// </summary>
    public void Packet_GetBuddyRequestListReq( )
    {
        fcPacket_GetBuddyRequestListReq packet = new fcPacket_GetBuddyRequestListReq();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }
    /// <summary>
    /// Fetches recommended buddies with no parameters.
    /// </summary>
    public void Packet_RecommendBuddyListReq( )
    {
        fcPacket_RecommendBuddyListReq packet = new fcPacket_RecommendBuddyListReq();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Fetches received buddy requests, passing false to Send as the list and ranking queries do.
    /// </summary>
    public void Packet_GetBuddyReceiveListReq()
    {
        fcPacket_GetBuddyReceiveListReq packet = new fcPacket_GetBuddyReceiveListReq();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false );
    }

    /// <summary>
    /// Accepts the buddy request from the given player number.
    /// </summary>
    public void Packet_AcceptBuddyReq( ulong friend_player_no )
    {
        fcPacket_AcceptBuddyReq packet = new fcPacket_AcceptBuddyReq();
        packet.buddy_player_no = friend_player_no ;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Refuses the buddy request from the given player number.
    /// </summary>
    public void Packet_RefuseBuddyReq( ulong friend_player_no )
    {
        fcPacket_RefuseBuddyReq packet = new fcPacket_RefuseBuddyReq();
        packet.buddy_player_no = friend_player_no ;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Withdraws a buddy request this player sent to the given player number.
    /// </summary>
    public void Packet_CancelBuddyRequestReq( ulong friend_player_no )
    {
        fcPacket_CancelBuddyRequestReq packet = new fcPacket_CancelBuddyRequestReq();
        packet.buddy_player_no = friend_player_no ;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Searches buddies by name, with the same 16-slot encoding as Packet_RequestBuddyReq.
    /// </summary>
    public void Packet_SearchBuddyReq( string name )
    {
        fcPacket_SearchBuddyReq packet = new fcPacket_SearchBuddyReq();
        fcNetManager.EncodeString(ref packet.buddy_name, name, 16);
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Sends help to the buddy with the given player number.
    /// </summary>
    public void Packet_HelpBuddyReq( ulong friend_player_no )
    {
        fcPacket_HelpBuddyReq packet = new fcPacket_HelpBuddyReq();
        packet.buddy_player_no = friend_player_no;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Collects buddy help, but first checks the cap on the client side. The current BuddyPoint
    /// count plus get_point must not exceed _max_friend_point, or an error box is shown and nothing
    /// is sent. For example, 950 + 100 = 1050 against a cap of 1000 is blocked, while exactly
    /// reaching the cap is allowed. The get_point value is used only for this check and is not
    /// sent.
    /// </summary>
    public void Packet_ReceiveBuddyHelpReq( ulong friend_player_no , int get_point , bool is_all = false)
    {
        long total_point = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint) + get_point;

        if (total_point > fcDataManager.Instance._other_data._max_friend_point)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Get_FriendPoint_Error", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }
        fcPacket_ReceiveBuddyHelpReq packet = new fcPacket_ReceiveBuddyHelpReq();
        packet.buddy_player_no = friend_player_no;
        // The boolean is sent as a byte: 1 for all, 0 otherwise.
        packet.is_all = is_all == true ? (byte)1 : (byte)0;

        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Sends an empty buddy-reward request over the main connection.
    /// </summary>
    public void Packet_BuddyRewardReq()
    {

        fcPacket_BuddyRewardReq packet = new fcPacket_BuddyRewardReq();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Requests another player's hero or player info through a select-player-info packet. It
    /// records the caller's own player number, sends info_type as a byte and type as an int, and
    /// defaults the hero number to 0.
    /// </summary>
    public void Packet_GetHeroInfoReq( ulong player_no, ulong hero_no = 0 , fcE_HERO_INFO_TYPE type = fcE_HERO_INFO_TYPE.Normal , fcE_PLAYER_INFO_TYPE info_type = fcE_PLAYER_INFO_TYPE.InfoPopup)
    {
		fcPacket_SelectPlayerinfoReq packet = new fcPacket_SelectPlayerinfoReq();

        packet.caller_player_no	= fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
        packet.info_case		= (byte)info_type;
        packet.deck_info_type   = (int)type;
		packet.receiver_hero_no = hero_no;
        packet.receiver_player_no = player_no;
		
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte());
    }

    /// <summary>
    /// Requests a hero's skills together with the owning player's number, passing false to Send.
    /// </summary>
    public void Packet_GetHeroSkillListReq( ulong hero_no , ulong player_no )
    {
		fcPacket_GetHeroSkillListReq packet = new fcPacket_GetHeroSkillListReq();
	    packet.hero_no			    = hero_no;
        packet.owner_player_no      = player_no;
		
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte() , false );
    }

    /// <summary>
    /// Requests a player's ranking by player number, passing false to Send.
    /// </summary>
    public void Packet_GetPlayerRankingReq(ulong player_no)
    {
		fcPacket_GetPlayerRankingReq packet = new fcPacket_GetPlayerRankingReq();

		packet.ranking_player_no	= player_no;
		fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false);
    }

    /// <summary>
    /// Requests the ranking-match data for a player, in the same pattern as
    /// Packet_GetPlayerRankingReq.
    /// </summary>
    public void Packet_GetPlayerRankingMatchReq(ulong player_no )
    {
		fcPacket_GetPlayerRankingMatchReq packet = new fcPacket_GetPlayerRankingMatchReq();

		packet.ranking_player_no	= player_no;
		fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false);
    }

    /// <summary>
    /// Requests a player's endless-mode score by player number, again passing false to Send.
    /// </summary>
    public void Packet_GetPlayerEndlessScoreReq(ulong player_no)
    {
        fcPacket_GetPlayerEndlessScoreReq packet = new fcPacket_GetPlayerEndlessScoreReq();

        packet.score_player_no =	player_no;
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false);
    }
}
