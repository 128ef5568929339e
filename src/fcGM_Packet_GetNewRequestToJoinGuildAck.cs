/*===============================================================
* Summary		: 새로운 가입신청 확인 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.25
* Modify		: 2015.10.25
* ===============================================================*/

using UnityEngine;

// 새로운 가입신청 확인 응답 매시지
public class fcGM_Packet_GetNewRequestToJoinGuildAck : fcGameMessage
{
	bool	_new_request;

	// 생성자
	public fcGM_Packet_GetNewRequestToJoinGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        fcPacket_GetNewRequestToJoinGuildAck ack = new fcPacket_GetNewRequestToJoinGuildAck();
        ack.ByteToPacket( pData );

		_new_request = ack.new_request;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Stored regardless of screen so the flag is correct when the main UI is shown later.
		fcSingleton<fcPlayerInfo>.Instance.p_guild_info._new_guild_request = _new_request;

		// The main UI is refreshed only when the main scene and main UI are both current.
		if( fcE_GAMESCENE_TYPE.MainScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType  
			&& fcSingleton<fcUIManager>.Instance.m_iCurUIType == 56 
			)
		{
            fcSingleton<fcUIManager>.Instance.p_main_ui.GuildCheck();
		}

		return false;
	}
}
