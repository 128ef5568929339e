/*===============================================================
* Summary		: 길드 리더 자리 이양 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.12.15
* Modify		: 2015.12.15
* ===============================================================*/

using UnityEngine;


// 길드 리더 자리 이양 응답 매시지
public class fcGM_Packet_TakeOverGuildMasterAck : fcGameMessage
{
	int _result;

	// 생성자
	public fcGM_Packet_TakeOverGuildMasterAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_TakeOverGuildMasterAck ack = new fcPacket_TakeOverGuildMasterAck();
        ack.ByteToPacket( pData );
        
		_result			= ack.result;
	}
		
	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Only success is handled; failure shows nothing.
		if( _result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Message_11", fcE_MESSAGE_BOX_TYPE.OK );
			// The reply has no player number, so the master mark moves to this player.
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_scrollview.ChangeMaster( fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no );
		}

		return false;
	}

}
