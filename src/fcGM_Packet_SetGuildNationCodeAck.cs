/*===============================================================
* Summary		: 나라 변경 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.12.03
* Modify		: 2015.12.03
* ===============================================================*/

using UnityEngine;


// 나라 변경 응답
public class fcGM_Packet_SetGuildNationCodeAck : fcGameMessage
{
	int			_result;
	uint		_nation;


	// 생성자
	public fcGM_Packet_SetGuildNationCodeAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
	{
        fcPacket_SetGuildNationCodeAck ack = new fcPacket_SetGuildNationCodeAck();
        ack.ByteToPacket( pData );

		_result = ack.result;
		_nation = ack.nation_code;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Only success updates the model and UI; failure is silent.
		if( _result == 0 )
		{
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.nation_code = _nation;
            // The unsigned code is cast to int for the UI; values above int.MaxValue would turn
            // negative.
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.SetNation( (int)_nation );
		}

		return false;
	}
}
