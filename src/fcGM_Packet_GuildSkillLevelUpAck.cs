/*===============================================================
* Summary		: 길드 스킬 레벨업 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.12.03
* Modify		: 2015.12.03
* ===============================================================*/

using UnityEngine;
using System.Collections.Generic;


// 길드 스킬 레벨업 응답 매시지
public class fcGM_Packet_GuildSkillLevelUpAck : fcGameMessage
{
	
	// 생성자
	public fcGM_Packet_GuildSkillLevelUpAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        // All player state changes here on receipt; Update only refreshes the guild skill UI.
        fcPacket_GuildSkillLevelUpAck ack = new fcPacket_GuildSkillLevelUpAck();
        ack.ByteToPacket( pData );


        // An unknown skill key gives null, and then neither the skill list nor the guild points
        // change.
        fcDataInfoGuildSkill data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildSkill>((int)ack.skill_key, fcE_DATAINFO_TYPE.GuildSkill);

        if (data != null)
        {
            // The list is keyed by skill type, so the old entry is removed first and Add then
            // inserts the upgraded one.
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.ContainsKey(data._type))
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.Remove(data._type);
            }

            fcPlayerGuildSkillInfo info = new fcPlayerGuildSkillInfo();
            info._data = data;
            // The server's returned level is stored as the skill's point value.
            info._point = ack.ret_level;
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.Add(data._type, info);

            // Guild points are overwritten with the server's remaining value after the upgrade.
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point = (int)ack.ret_point;

        }                
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		// Labels are refreshed only in the main scene with UI type 58 and part 45 showing.
		if( fcE_GAMESCENE_TYPE.MainScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType && fcSingleton<fcUIManager>.Instance.m_iCurUIType == 58 
			&& fcSingleton<fcUIManager>.Instance.m_iCurPart == 45  )
		{
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_skill.UpDateLabel();
			// No skill may be selected, in which case only the labels update.
			if( fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_skill.p_select_item != null )
			{
				fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_skill.p_select_item.SetSkill();
			}
		}
		
		return false;
	}
}
