/*
 * Handles the link to the load-balance server: it maps that server's acknowledgement types to game
 * messages and sends the credential and gateway-info requests. ConnectLoadbalance first checks for
 * maintenance, either from a stored maintenance date or through a per-world query whose callback
 * decides, and only then calls _ConnectLoadbalance. That method opens the connection and, on
 * success, records the target world number on the player-info singleton. The two request methods
 * read the account number and credentials from the same singleton.
 */
using UnityEngine;

////////////////////////////////////////////////////////////
/// 로드밸런스 서버와 통신을 위한 핸들러
public class fcPacketHandler_Loadbalance : fcPacketHandler
{
	/// 게임서버로 이동하려는 월드 번호 세팅.
	public short p_gameplay_no
	{
		get;
		set;
	}

	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage pGameMessage = null;
		bool hide_indicator = false;

		switch(eType)
		{
		case fcPacketType.Packet_CheckCredentialsAck:		pGameMessage = new fcGM_Net_Packet_CheckCredentialsAck();	hide_indicator = true;	break;
		case fcPacketType.Packet_GetGatewayInfoAck:		pGameMessage = new fcGM_Net_Packet_GetGatewayInfoAck();	hide_indicator = true;	break;
		// CheckCredentials and GetGatewayInfo set the hide-indicator flag; WaitingInfo and
		// MoveToGameplay leave it false.
		case fcPacketType.Packet_WaitingInfoAck:			pGameMessage = new fcGM_Net_Packet_WaitingInfoAck();		break;
		case fcPacketType.Packet_MoveToGameplayAck:		pGameMessage = new fcGM_Packet_MoveToGameplayAck();		break;
		}

		if( pGameMessage != null )
		{
			pGameMessage._hide_indicator = hide_indicator;
		}

		return pGameMessage;
	}

    /// 로드밸런스 서버와 연결시도
	private void _ConnectLoadbalance( int world_no )
	{
		// A world number of zero or less returns before the loading indicator is shown.
		if( world_no <= 0 ) return;

		// 연결 시도
		fcSingleton<fcUIManager>.Instance.p_loading.Show(true, true, 15f);
		
		// An empty load-balance IP returns here without attempting a connection.
		if( fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_ip.Length <= 0 ) return;

		if( fcSingleton<fcNetManager>.Instance.Connect(fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_ip, fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_port) == false )
		{
			// The GT_Failed_Connect text has its {name} placeholder replaced with Loadbalance
			// before it is shown.
			string buffer = fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Connect", true);
			buffer = buffer.Replace("{name}", "Loadbalance");
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(buffer, fcE_MESSAGE_BOX_TYPE.OK, null);
		}
		else
		{
			//-- 로드밸런스 서버로 접속하기 전에 접속할 월드 번호를 셋팅해줍니다.
			fcSingleton<fcPlayerInfo>.Instance.p_world_no = world_no;

			// The player's name is cleared only on a successful connect.
			fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name = string.Empty;
		}
	}

    public void ConnectLoadbalance(int world_no)
    {
		if(fcVersionInfo.IsSkipMaintenance()) {	// 개발 버전에서는 점검 체크 스킵함.
			_ConnectLoadbalance(world_no);
			return;
		}

		if(fcVersionInfo.s_maintenance_date.Length>0) {
			// The stored date is parsed and moved back by the local UTC offset; for example, with
			// an offset of +9 hours (32400 seconds), a parsed 12:00 becomes 03:00 before it is
			// shown. This path only shows the message and never connects.
			System.DateTime dt_get_version = System.Convert.ToDateTime(fcVersionInfo.s_maintenance_date);
      	    int offsetTime = (int)System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).TotalSeconds ;
			System.DateTime dt_get_maintenance_start = dt_get_version.AddSeconds(-offsetTime);			
			fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.ShowMaintenanceMessage(dt_get_maintenance_start);

		}
		else {
			// Without a stored date the world's maintenance state is queried, and the connect
			// happens only inside the callback once the query answers.
			fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldMaintenance(world_no, 
			
				delegate(bool process, System.DateTime end_time) {
					// While maintenance is active only the end time is shown; no connect is tried.
					if (process) {
						fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.ShowMaintenanceMessage(end_time);
					}
					else {
						_ConnectLoadbalance(world_no);
					}
				} );	
		}
    }


	/// 인증 정보 체크 패킷 보냄.
	public void Packet_CheckCredentialsReq()
	{	
		fcPacket_CheckCredentialsReq kPacket = new fcPacket_CheckCredentialsReq();
		// The account number is cast to ulong for the packet, and the stored auth credentials are
		// sent alongside it.
		kPacket.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		kPacket.credentials = fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
	
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// 게이트웨이 접속 정보를 서버에서 얻어옴.
	public void Packet_GetGatewayInfoReq()
	{
		fcPacket_GetGatewayInfoReq kPacket = new fcPacket_GetGatewayInfoReq();
		kPacket.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		// Only the account number is sent to fetch gateway details.
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
}
