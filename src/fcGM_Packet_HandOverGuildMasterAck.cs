/*===============================================================
* Summary		: 길드 마스터 이임 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드 마스터 이임 응답 매시지
public class fcGM_Packet_HandOverGuildMasterAck : fcGameMessage
{
	fcPacket_HandOverGuildMasterAck _ack;

	// 생성자
	public fcGM_Packet_HandOverGuildMasterAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_HandOverGuildMasterAck ack = new fcPacket_HandOverGuildMasterAck();
        ack.ByteToPacket( pData );

		_ack = ack;
	}
		
	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
    {
        // Stays null only if SetData never ran.
        if (_ack == null)
        {
            return false;
        }

		if( _ack.result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Message_11", fcE_MESSAGE_BOX_TYPE.OK );
			// Moves the master mark to the player named in the reply.
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_scrollview.ChangeMaster( _ack.new_master_player_no );
		}

		return false;
	}

}
