/*===============================================================
* Summary		: 가입신청 거절 응답 
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.24
* Modify		: 2015.10.24
* ===============================================================*/

using UnityEngine;

// 가입신청 거절 응답 매시지
public class fcGM_Packet_RejectRequestToJoinGuildAck : fcGameMessage
{
	ulong	_player_no;
	int		_result;

	// 생성자
	public fcGM_Packet_RejectRequestToJoinGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_RejectRequestToJoinGuildAck ack = new fcPacket_RejectRequestToJoinGuildAck();
        ack.ByteToPacket( pData );

		_player_no	= ack.reject_player_no;
		_result		= ack.result;
	}
	
	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Only success removes the applicant; failure shows nothing.
		if( _result == 0 )
		{
            // 스크롤뷰에서 삭제
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.DeleteItem( _player_no );
		}

		return false;
	}
}
