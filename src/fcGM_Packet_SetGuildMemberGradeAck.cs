/*===============================================================
* Summary		: 길드 계급 변경 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드 계급 변경 응답 매시지
public class fcGM_Packet_SetGuildMemberGradeAck : fcGameMessage
{
	fcPacket_SetGuildMemberGradeAck	_ack;
	// 생성자
	public fcGM_Packet_SetGuildMemberGradeAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_SetGuildMemberGradeAck ack = new fcPacket_SetGuildMemberGradeAck();
        ack.ByteToPacket( pData );

		_ack = ack;
	}
		
	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Only success is handled; failure results show nothing.
		if( _ack.result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Message_11", fcE_MESSAGE_BOX_TYPE.OK );
			// The whole reply is passed so the scroll view can take the member and new grade from
			// it.
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_scrollview.ChangeGrade( _ack );
		}

		return false;
	}

}
