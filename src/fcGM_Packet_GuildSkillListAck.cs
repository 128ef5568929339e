/*===============================================================
* Summary		: 길드 스킬 리스트 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.12.03
* Modify		: 2015.12.03
* ===============================================================*/

using UnityEngine;
using System.Collections.Generic;


// 길드 스킬 리스트 응답 매시지
public class fcGM_Packet_GuildSkillListAck : fcGameMessage
{
	
	// 생성자
	public fcGM_Packet_GuildSkillListAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        // The skill list can span several packets: start clears the target list, each packet adds
        // entries, and end runs the hero Init.
        fcPacket_GuildSkillListAck ack = new fcPacket_GuildSkillListAck();
        ack.ByteToPacket( pData );

		if( ack.start )
        {
            // The target list is chosen by comparing the packet's guild number with the player's,
            // so another guild's skills never overwrite the player's own.
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == ack.guild_no)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.Clear();
            }
            else
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_skill_list.Clear();
            }
            
		}

		// Loops to skill_count rather than the array length.
		for( int i=0; i<ack.skill_count; i++ )
		{
			GuildSkillInfo info = ack.skill_infos[i];
			fcDataInfoGuildSkill data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildSkill>( info.skill_key, fcE_DATAINFO_TYPE.GuildSkill );
			// Skills whose key has no data entry are skipped silently.
			if( data == null )
			{
				continue;
			}

			fcPlayerGuildSkillInfo _info 	= new fcPlayerGuildSkillInfo();
			_info._data                     = data;
			// The skill level from the packet is kept as the point value.
			_info._point 					= info.skill_level;		

            // The same guild check routes each entry into the matching list.
            if (ack.guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
            {
                // Removing first lets a skill type that appears again replace its earlier entry
                // instead of colliding with it on Add.
                if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.ContainsKey(data._type))
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.Remove(data._type);
                }
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.Add(data._type, _info);
            }
            else
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_skill_list.ContainsKey(data._type))
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_skill_list.Remove(data._type);
                }
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_skill_list.Add(data._type, _info);
            }           
		}  

        // Runs once after the last packet, whichever list was filled.
        if (ack.end)
        {
            // 버프 초기화
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init(null);
        }
	}

	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		
		// Nothing to do here, since SetData already applied the list.
		return false;
	}
}
