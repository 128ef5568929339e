/*===============================================================
* Summary		: 길드 탈퇴 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드 탈퇴 응답 매시지
public class fcGM_Packet_QuitGuildAck : fcGameMessage
{
	int		_result;
	ulong	_player_no;
	
	// 생성자
	public fcGM_Packet_QuitGuildAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        fcPacket_QuitGuildAck ack = new fcPacket_QuitGuildAck();
        ack.ByteToPacket( pData );

		_result				= ack.result;
		_player_no			= ack.quit_player_no;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Only result zero is handled; any other quit result is ignored without a message.
		switch( _result )
		{
		case 0:
			{
				// 자신이면 초기화
				if( _player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no )
				{
					// 길드데이터 초기화
					fcSingleton<fcPlayerInfo>.Instance.p_guild_info.Clear();

                    // 버프 초기화
                    fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init(null);

					// 메인화면 그리기
					fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
				}
				// 다른사람이면, 멤버 리스트에서 삭제한다
				else
				{
                    fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_scrollview.QuitMember(_player_no);
				}
            }
            break;
		}

		return false;
	}
}
