/*
 * Handles the replies that move the client from authentication through the load balancer to a game
 * server, plus the waiting queue, the move into gameplay and party creation. The credential and
 * gateway handlers do all their work inside SetData, opening follow-up requests or new connections
 * through fcNetManager, and their Update does nothing. The remaining handlers store a value in
 * SetData and act in Update. Failures close the connection and usually show a message box.
 */
using UnityEngine;
using System;


/// <summary>
/// Acts on a credential check inside SetData, choosing the next request by connection type and
/// server type.
/// </summary>
public class fcGM_Net_Packet_CheckCredentialsAck : fcGameMessage
{
    public fcGM_Net_Packet_CheckCredentialsAck()
        : base()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CheckCredentialsAck data = new fcPacket_CheckCredentialsAck();
        data.ByteToPacket(pData);

        // A result of 0 means success, and the branch is chosen by connection type. On the load
        // balancer it requests gateway info. On a community server type it requests the community
        // gateway. Otherwise it registers the player's community groups.
        if ( data.result == 0 )
        {
            if(_net_type == fcE_NET_TYPE.Loadbalance)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.Packet_GetGatewayInfoReq();
            }
            else if(data.server_type == (short)fcE_SERVER_TYPE.Community )
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetCommunityGatewayInfoReq();
            }
            else
            {
                // Both string group registrations are sent, first with false and then with true.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToStringGroupReq(false);
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToStringGroupReq(true);

                if( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no != 0)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD, fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no, true);
                }

                // Registers one friend group per friend account, then one for the player's own
                // account with the flag set. Guild and party groups are registered only when their
                // number is non-zero.
                foreach( var key in fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Values )
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_FRIEND, (long)key.account_no );
                }
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_FRIEND, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no, true);

                if( fcSingleton<fcPartyManager>.Instance.p_party_info._no != 0 )
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY, (long)fcSingleton<fcPartyManager>.Instance.p_party_info._no, true);
                }
            }
            
        }
        else
        {
            // On the load balancer, a failed check closes the connection and shows the error code.
            // Confirming the box logs out through _LogOut. Other connections only close the chat
            // connection.
            if (_net_type == fcE_NET_TYPE.Loadbalance)
            {
                fcSingleton<fcNetManager>.Instance.NetClose();
                // Replace runs before ShowMessage reads fcGameText.p_temp_text, and the two calls
                // are kept in that order.
                fcGameText.Replace("GT_NetError_Auth", "{error}", data.result.ToString());
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, _LogOut );
                
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.NetClose_chat(0);
            }  
        }
    }

    /// <summary>
    /// Ignores which button was pressed and logs out with the player's stored login type.
    /// </summary>
    private void _LogOut(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
    {
        fcSingleton<fcGameManager>.Instance.Logout(fcSingleton<fcPlayerInfo>.Instance.p_login_type);
    }

    public override bool Update()
    {
        return false;
    }
}

public class fcGM_Net_Packet_GetGatewayInfoAck : fcGameMessage
{
    public fcGM_Net_Packet_GetGatewayInfoAck()
        : base()
    {

    }

    /// <summary>
    /// On success, the gameplay number and the community address are stored before the
    /// load-balancer connection is closed. Then a new connection is opened to the game server's ip
    /// and port.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGatewayInfoAck data = new fcPacket_GetGatewayInfoAck();
        data.ByteToPacket(pData);

        if (data.result == 0)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.p_gameplay_no = data.gameplay_no;

            fcSingleton<fcUIManager>.Instance.p_message_box.Close();

            fcSingleton<fcNetManager>.Instance.NetClose();

            fcSingleton<fcPlayerInfo>.Instance.p_community_ip = fcNetManager.ConvertString(data.community_manager_ip);
            fcSingleton<fcPlayerInfo>.Instance.p_community_port = data.community_manager_port;

            string stip = fcNetManager.ConvertString(data.ip);
            // If the connection fails, a failure message is shown and SetData returns without
            // further action.
            if (!fcSingleton<fcNetManager>.Instance.Connect(stip, data.port))
            {
                fcGameText.Replace("GT_Failed_Connect", "{name}", "Game Sever");
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text , fcE_MESSAGE_BOX_TYPE.OK, null);
                
                return;
            }
        }
        else if (data.result == 2)
        {
            // Result 2 shows the gateway-full message. Any other non-zero result closes the
            // connection with a warning box.
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_GateWay_Full", fcE_MESSAGE_BOX_TYPE.NONE, null);
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.NetClose((int)fcE_NET_TEXT_TYPE.eNTT_WARNING_MSG_BOX);
        }
    }

    public override bool Update()
    {
        return false;
    }
}

/// <summary>
/// Shows the player's position in the server waiting queue.
/// </summary>
public class fcGM_Net_Packet_WaitingInfoAck : fcGameMessage
{
    int _waiting_no;
    public fcGM_Net_Packet_WaitingInfoAck()
        : base()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_WaitingInfoAck data = new fcPacket_WaitingInfoAck();
        data.ByteToPacket(pData);
        _waiting_no = data.order;
    }

    public override bool Update()
    {
        // Any open box is closed first, so each new reply replaces the previous queue message.
        fcSingleton<fcUIManager>.Instance.p_message_box.Close();
        fcGameText.Replace("GT_Full_Server", "{n}", _waiting_no.ToString());
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.NONE, null);

        return false;
    }
}

public class fcGM_Packet_MoveToGameplayAck : fcGameMessage
{
    int _result;

    public fcGM_Packet_MoveToGameplayAck()
        : base()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_MoveToGameplayAck data = new fcPacket_MoveToGameplayAck();
        data.ByteToPacket(pData);

        _result = data.result;
    }

    public override bool Update()
    {
        if (_result == 0)
        {
            // On success, the move flag is set before basic player info is requested. Any non-zero
            // result closes the connection.
            fcSingleton<fcNetManager>.Instance.p_is_move_to_server = true;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetPlayerBasicInfoReq();
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.NetClose((int)(fcE_NET_TEXT_TYPE)21);
        }

        return false;
    }
}

/// <summary>
/// Base handler for a party-creation reply. No SetData is shown here, so _result and _party_no stay
/// at their defaults unless a derived class sets them. ReqToAddPlayer is an empty virtual hook.
/// </summary>
public class fcGM_Packet_CreatePartyAck : fcGameMessage
{
    protected char[] invite_name;
    protected int _result;
    protected ulong _party_no;
    public fcGM_Packet_CreatePartyAck()
        : base()
    {

    }

    protected virtual void ReqToAddPlayer()
    {
    }

    public override bool Update()
    {
        // The first pending invite name is captured before the branches, so that it can be removed
        // from the list at the end.
        if (fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Count > 0)
        {
            invite_name = fcSingleton<fcPartyManager>.Instance.p_party_invite_name[0];
        }

        // Result 0 stores the party number and registers the party group. It then either stops
        // through _SinglePlayer or asks to add the invited player.
        if (_result == 0)
        {
            fcSingleton<fcPartyManager>.Instance.p_party_info._no = _party_no;
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY, (long)_party_no, true);

            if (_SinglePlayer() == true)
            {
                return false;
            }
            ReqToAddPlayer();
        }
        // 파티가 존재하면 
        else if (_result == 1)
        {
            // Result 1 stores the existing party number without registering the group again. It
            // asks to add a player only if the party number is non-zero and invites are pending.
            fcSingleton<fcPartyManager>.Instance.p_party_info._no = _party_no;
            if (_SinglePlayer() == true)
            {
                return false;
            }

            if (fcSingleton<fcPartyManager>.Instance.p_party_info._no != 0 && fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Count > 0)
            {
                ReqToAddPlayer();
            }
        }

        if (fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Count > 0)  // ReqToAddPlayer() 에서 Remove 를 할수도 있기 때문에 체크 해줌.
        {
            if (fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Contains(invite_name))
            {
                fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Remove(invite_name);
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true whenever no invite is pending, which makes Update return before adding a player
    /// or removing the invite. For example, with no invites, party 5 and a raid mission, it sends a
    /// raid player search and returns true. With party number 0 it only shows a message.
    /// </summary>
    private bool _SinglePlayer()
    {
        if (fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Count == 0)
        {
            if (fcSingleton<fcPartyManager>.Instance.p_party_info._no <= 0)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_9", true), fcE_MESSAGE_BOX_TYPE.OK, null);
                return true;
            }

            // 파티 매칭 시작
            if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
            {
                // Raid missions start a raid player search, and any other mission type starts a
                // death-match player search.
                if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_FindRaidPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission);
                }
                else
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_FindDeathMatchPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission);
                }               

            }
            return true;

        }
        return false;
    }
}
