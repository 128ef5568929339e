/*===============================================================
* Summary		: 길드 옵션 변경 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드 옵션 변경 응답 매시지
public class fcGM_Packet_SetGuildInfoAck : fcGameMessage
{

    fcPacket_SetGuildInfoAck _ack;
	// 생성자
	public fcGM_Packet_SetGuildInfoAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_SetGuildInfoAck ack = new fcPacket_SetGuildInfoAck();
        ack.ByteToPacket( pData );

        _ack = ack;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
        // The result is passed on unchecked; the option panel decides what success or failure
        // shows.
        if (_ack != null)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_optioin.SetSaveData( _ack.result );
        }

		return false;
	}
}
