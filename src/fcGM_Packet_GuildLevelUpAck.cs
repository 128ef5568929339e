/*===============================================================
* Summary		: 길드 레벨업 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.12.03
* Modify		: 2015.12.03
* ===============================================================*/

using UnityEngine;

// 길드 레벨업 응답
public class fcGM_Packet_GuildLevelUpAck : fcGameMessage
{


	// 생성자
	public fcGM_Packet_GuildLevelUpAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        fcPacket_GuildLevelUpAck ack = new fcPacket_GuildLevelUpAck();
        ack.ByteToPacket( pData );

        // Level and point are narrowed, so server values outside short or int range wrap.
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level = (short)ack.ret_level;
        fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point = (int)ack.ret_point;
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
        // The skill panel is redrawn only on the main scene with the matching UI type and part.
        if(fcE_GAMESCENE_TYPE.MainScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType 
            && fcSingleton<fcUIManager>.Instance.m_iCurUIType == 58
            && fcSingleton<fcUIManager>.Instance.m_iCurPart == 45   )
        {
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_skill.UpDateLabel();
            // Items are rebuilt, not just relabelled, since a new level may change skill
            // availability.
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_skill.CreateItem();
        }
		
		return false;
	}
}
