/*===============================================================
* Summary		: 길드원 리스트 응답
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.23
* Modify		: 2015.10.23
* ===============================================================*/

using UnityEngine;

// 길드원 리스트 응답 매시지
public class fcGM_Packet_GetGuildMemberListAck : fcGameMessage
{
	
	// 생성자
	public fcGM_Packet_GetGuildMemberListAck() : base()	{}
	

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        // The member list arrives in one or more packets: the start flag clears the lists, each
        // packet appends its members, and the end flag refreshes the UI, all done here on receipt
        // rather than in Update.
        fcPacket_GetGuildMemberListAck ack = new fcPacket_GetGuildMemberListAck();
        ack.ByteToPacket( pData );

		if( ack.start )
        {
			// The other-guild list is rebuilt for any guild, while the player's own list is
			// cleared only when the packet is for the player's guild, so browsing another guild
			// leaves the own roster intact.
			fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_member_list.Clear();

            // 길드화면이면
            if (ack.guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
            {
			    fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list.Clear();
            }            
		}

		// Loops to guild_member_count rather than the array length.
		for( int i=0; i<ack.guild_member_count; i++ )
		{
			fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_member_list.Add( ack.guild_member_infos[i] );

            // 길드화면이면
            if (ack.guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list.Add( ack.guild_member_infos[i] );
            }


			// 현재 자신의 등급
			if( ack.guild_member_infos[i].player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no )
			{
				// The player's grade is taken from whichever listed member carries the local
				// player number.
				fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade = (fcE_GUILD_MEMBER_GRADE)ack.guild_member_infos[i].grade;
			}
		}

        // UI refresh waits for the last packet so the views are built once from the complete list.
        if (ack.end)
        {
            //길드화면이면
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == ack.guild_no)
            {
                // Only for the player's own guild while UI type 56 is showing.
                if(56 == fcSingleton<fcUIManager>.Instance.m_iCurUIType)
                {
                    fcSingleton<fcUIManager>.Instance.p_main_ui.GuildCheck();
                }
            }

            // UI type 58 is rebuilt after the last packet regardless of which guild was listed.
            if (58 == fcSingleton<fcUIManager>.Instance.m_iCurUIType)
            {
                // 스크롤뷰
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_scrollview.AddGuildMemberList();
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.SetMemberCount();
            }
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
