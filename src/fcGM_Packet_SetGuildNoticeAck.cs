/*===============================================================
* Summary		: 길드 공지사항 응답 
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.24
* Modify		: 2015.10.24
* ===============================================================*/

using UnityEngine;

// 길드 공지사항 응답 매시지
public class fcGM_Packet_SetGuildNoticeAck : fcGameMessage
{
	int		_result;
	/// <summary>
	/// The array is replaced by the reply's array in SetData.
	/// </summary>
	char[]	_notice = new char[101];

	// 생성자
	public fcGM_Packet_SetGuildNoticeAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_SetGuildNoticeAck ack = new fcPacket_SetGuildNoticeAck();
        ack.ByteToPacket( pData );

		_result			= ack.result;
		_notice			= ack.notice;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		if( _result == 0 )
		{
			// 길드 정보 공지사항 변경
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_guild_info.notice = _notice;
			// 라벨 변경
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.SetChangeLabel( true, _notice );
		}
		else
		{
			// Any non-zero result shows the same error as the introduction handler.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Error_Message_9", fcE_MESSAGE_BOX_TYPE.CANCEL );
		}
		
		return false;
	}
}
