/*
 * Handles login-related packets. FindPaketMessage maps three packet types to message objects and
 * flags the login and player-list replies with _hide_indicator. Packet_PlayerLoginReq gathers
 * credentials, versions and identifiers from singletons into one login request. The player-list
 * and keep-alive methods send requests with no fields set.
 */
using UnityEngine;

public class fcPacketHandler_Auth : fcPacketHandler
{
    public fcPacketHandler_Auth()
    {
    }

    public override fcGameMessage FindPaketMessage(fcPacketType eType)
    {
        fcGameMessage packet = null;
        // Stays false for Packet_AuthorizeReq; unlisted types return null.
        bool hide_indicator = false;

        switch (eType)
        {
            case fcPacketType.Packet_AuthorizeReq:
                packet = new fcGM_Net_AuthorizeReq();
                break;
            case fcPacketType.Packet_PlayerLoginAck:
                packet = new fcGM_Net_PlayerLoginAck();
                hide_indicator = true;
                break;
            case fcPacketType.Packet_GetPlayerListAck:
                packet = new fcGM_Net_GetPlayerListAck();
                hide_indicator = true;
                break;
        }
        if (packet != null)
        {
            packet._hide_indicator = hide_indicator;
        }
        return packet;
    }

    public void Packet_PlayerLoginReq()
    {
		fcPacket_PlayerLoginReq login_req = new fcPacket_PlayerLoginReq();

        login_req.publisher_type = 0;
		login_req.credentials = (uint)fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
		// The client version is a constant in the code rather than read from data.
		login_req.client_version = 35u;
		login_req.service_type = (uint)fcSingleton<fcDataManager>.Instance.p_service_type;
		login_req.data_version = fcSingleton<fcDataManager>.Instance._data_version;
        // Read from the load-balance handler at call time, so whatever value it holds at that
        // moment is sent.
        login_req.gameplay_no = fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.p_gameplay_no;
        // m_account_no is cast to UInt64 for the packet field.
        login_req.account_no = (System.UInt64)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		fcSingleton<fcNetManager>.Instance.Send(login_req.PacketToByte(), true, 10);

    }

    public void Packet_GetPlayerListReq()
    {
        fcPacket_GetPlayerListReq req = new fcPacket_GetPlayerListReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), true, 10);
    }

    public void Packet_KeepAliveReq()
    {
        // Nothing is sent while disconnected. When connected, the request goes out with false,
        // unlike the other two requests in this class.
        if (fcSingleton<fcNetManager>.Instance.IsConnected())
        {
            fcPacket_KeepAliveReq req = new fcPacket_KeepAliveReq();
            fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false, 10);
        }
    }
}
