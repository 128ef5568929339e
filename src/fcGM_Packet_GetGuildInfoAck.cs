/*===============================================================
* Summary		: 길드 정보 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드 정보 응답 매시지
public class fcGM_Packet_GetGuildInfoAck : fcGameMessage
{
    /// <summary>
    /// The whole reply is kept because Update needs the full guild info.
    /// </summary>
    fcPacket_GetGuildInfoAck _ack;

	// 생성자
	public fcGM_Packet_GetGuildInfoAck() : base(){}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_GetGuildInfoAck ack = new fcPacket_GetGuildInfoAck();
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

		// Result zero is success; any other value sends the player back to the main scene.
		if( _ack.result == 0 )
		{
            // 길드 클릭씬이었으면
            if(58 == fcSingleton<fcUIManager>.Instance.m_iCurUIType)
            {
                // 스크롤뷰에 길드정보 추가
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.AddGuildInfo(_ack.guild_info);
            }

            // 클라 길드 정보에 저장
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == _ack.guild_info.public_info.no)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info.SetData( _ack.guild_info );
            }
            // 타길드정보
            else
            {
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_other_guild_info = _ack.guild_info;
            }

            // 채팅창
            if (fcSingleton<fcUIManager>.Instance.p_chat != null)
            {               
                fcSingleton<fcUIManager>.Instance.p_chat.ResetUILabel();
            }
        }
        // 실패
        else
        {
            // 메인화면씬으로 이동
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
        }

        return false;
	}
}
