/*===============================================================
* Summary		: 가입 신청자 리스트 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 가입 신청자 리스트 응답 매시지
public class fcGM_Packet_GetRequestsToJoinGuildAck : fcGameMessage
{
	
	// 생성자
	public fcGM_Packet_GetRequestsToJoinGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        fcPacket_GetRequestsToJoinGuildAck ack = new fcPacket_GetRequestsToJoinGuildAck();
        ack.ByteToPacket( pData );

        // 길드가입신청 스크롤뷰에 추가
        if (58 == fcSingleton<fcUIManager>.Instance.m_iCurUIType && 44 == fcSingleton<fcUIManager>.Instance.m_iCurPart)
        {
            if( ack.start )
		    {
			    // First chunk clears the list so later chunks append.
			    fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.p_item_list.Clear();
		    }

		    for( int i=0; i<ack.request_count; i++ )
		    {
			    // Keyed by player number, so the same applicant twice in one reply would make Add
			    // throw.
			    fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.p_item_list.Add( ack.requests[i].player_no, ack.requests[i] );
		    }

		    if( ack.end )
		    {
			    // Items are built once, after the last chunk.
			    fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.CreateItem();
		    }
        }
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{

		return false;
	}
}
