/*===============================================================
* Summary		: 가입신청중 응답 매세지
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 가입신청중 응답 매시지
public class fcGM_Packet_AcceptRequestToJoinGuildAck : fcGameMessage
{
	/// <summary>
	/// Raw result code, compared against plain integers in Update.
	/// </summary>
	int		_result;
	ulong	_accept_player_no;
	
	// 생성자
	public fcGM_Packet_AcceptRequestToJoinGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_AcceptRequestToJoinGuildAck ack = new fcPacket_AcceptRequestToJoinGuildAck();
        ack.ByteToPacket( pData );

		_result				= ack.result;
		_accept_player_no	= ack.accept_player_no;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{

		switch( _result )
		{
		// Zero is success: the accepted applicant leaves the pending request list.
		case 0:
			{
				// 가입신청 스크롤뷰에서 해당 멤버 삭제한다
				fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.DeleteItem( _accept_player_no );
			}
			break;		
		// Codes 1 and 2 share one error text.
		case 1:
		case 2:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Error_Message_1", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case 3:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Error_Message_6", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		}

		return false;
	}
}
