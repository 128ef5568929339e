/*
 * Handles the community gateway reply. It parses the packet and closes any existing chat
 * connection. On result 0 it connects the chat link to the packet's ip and port, and if that
 * connect fails it shows an OK message box naming "Community Server". Update does nothing and
 * returns false.
 */
using System;

//==========================================================================
// Class fcGM_Net_GetCommunityGatewayInfoAck
// 커뮤니티 게이트웨이 정보 응답
//==========================================================================
public class fcGM_Net_GetCommunityGatewayInfoAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_GetCommunityGatewayInfoAck kPacket = new fcPacket_GetCommunityGatewayInfoAck();
		kPacket.ByteToPacket(pData);
		
		// 기존 채팅 연결 종료
		fcSingleton<fcNetManager>.Instance.NetClose_chat(0);
		
		// Only result 0 is handled, so any other value leaves chat disconnected and shows no
		// message.
		switch( kPacket.result )
		{
		case 0:	
			{
				string 	ip = fcNetManager.ConvertString(kPacket.ip);
				int		port = kPacket.port ;
				
				// 연결
				if (fcSingleton<fcNetManager>.Instance.Connect_chat(ip,port) == false)
				{
					// ui 에러 메세지
					string error = fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Connect");
					error = error.Replace("{name}", "Community Server");
					
					// UI에 표시
					((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(
						error, fcE_MESSAGE_BOX_TYPE.OK  );
				}
			}
			break;
		}
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		return false;
	}
	#endregion GameMessage --------------------------
}
