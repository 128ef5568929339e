/*===============================================================
* Summary		: 길드 검색 요청 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.25
* Modify		: 2015.10.25
* ===============================================================*/

using UnityEngine;

// 길드 검색 요청 응답 매시지
public class fcGM_Packet_SearchGuildAck : fcGameMessage
{
	
	// 생성자
	public fcGM_Packet_SearchGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        fcPacket_SearchGuildAck ack = new fcPacket_SearchGuildAck();
        ack.ByteToPacket( pData );
        
		// Zero matches shows a message and leaves the current list unchanged.
		if( ack.guild_count == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Error_Message_10", fcE_MESSAGE_BOX_TYPE.OK );
		}
		else
		{
			// The parsed reply is handed over whole; the scroll view reads its entries.
			fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_scroll.AddSearchItemList( ack );
		}
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		return false;
	}
}
