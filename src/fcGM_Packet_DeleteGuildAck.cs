/*===============================================================
* Summary		: 길드 해체 응답 매세지
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드 해체 응답 매시지
public class fcGM_Packet_DeleteGuildAck : fcGameMessage
{
	// 생성자
	public fcGM_Packet_DeleteGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        fcPacket_DeleteGuildAck ack = new fcPacket_DeleteGuildAck();
        ack.ByteToPacket( pData );
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// 길드 데이터 초기화
		fcSingleton<fcPlayerInfo>.Instance.p_guild_info.Clear();

		// 체인지씬
		fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Main, 0 );
		
		return false;
	}

}
