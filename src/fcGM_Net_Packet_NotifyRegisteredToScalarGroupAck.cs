/*
 * Reacts to a notice that an account joined a scalar community group. SetData stores only the
 * group type and the account number, and Update acts on them. For a guild group, Update finds the
 * matching guild member, clears their logout_time_seconds and, if chat UI exists, posts a
 * timestamped guild system login line. For a friend group, it flags the matching buddy as logged
 * in. Other group types are ignored.
 */
using System;


//==========================================================================
// Class fcGM_Net_Packet_NotifyRegisteredToScalarGroupAck
// 스칼라 그룹 등록 알림
//==========================================================================
public class fcGM_Net_Packet_NotifyRegisteredToScalarGroupAck : fcGameMessage
{
	private ulong _account_no;
	/// <summary>
	/// The default is a type that neither case in Update handles, so an instance updated before
	/// SetData does nothing.
	/// </summary>
	private fcE_COMMUNITY_GROUP_TYPE _group_type = fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST;
	
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_NotifyRegisteredToScalarGroupAck kPacket = new fcPacket_NotifyRegisteredToScalarGroupAck();
		kPacket.ByteToPacket(pData);
		
		//기본 필드
		_group_type = fcPacketHandler_Community.GetGroupType(kPacket.group_type);
		
		_account_no = kPacket.account_no;
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		switch( _group_type )
		{
		//길드는 그룹에 누가 Join 되면 System 메시지를 받아온다.
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
			{
				//길드에 가입되어 있지 않다면
				if ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == 0 )
				{
					return false;
				}
				
				// The player's own account is skipped, so the player is never announced to
				// themselves. The cast to long lets the value be compared with m_account_no.
				if ( (long)_account_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no )
				{
					return false;
				}
				
				//어떤 길드원의 Uid인지 검색해서 시스템 메시지 구성
				for ( int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list.Count; i++ )
				{
					if ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].account_no != _account_no )
					{
						continue;
					}
					
					string user_name = fcNetManager.ConvertString(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].name);
					int szVip = (int)fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].vip_point;
	
					// SetText loads the template into the shared fcGameText buffer. Replace and
					// Append below edit that same buffer, and p_temp_text is what reaches the
					// chat, so these calls must stay in this order.
					fcGameText.SetText("GT_Guild_System_Message_LoginMember");
					string user_vip = fcSingleton<fcUIManager>.Instance.GetVIPNameColor(user_name, szVip);
					fcGameText.Replace("{Value}", user_vip);
					fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].logout_time_seconds = 0;
					
					if (fcSingleton<fcUIManager>.Instance.p_chat != null )
					{
						fcGameText.Append( System.DateTime.Now.ToString("[HH : mm]"));
						fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcGameText.p_temp_text, string.Empty, 0);
						fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
					}
					
					// The loop stops at the first matching member, and an account not in the list
					// produces no message.
					break;
				}
			break;
			}
		
		//친구라면 CommunityUI의 친구 탭에서 로그인 상태를 갱신
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_FRIEND:
			{
				foreach(BuddyInfo buddy in fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Values)
				{
					if (buddy.account_no != _account_no)
					{
						continue;
					}
					
					buddy.is_login = 1;
					buddy.last_logout_time = 0;
					break;
				}
			break;
			}
		}
		return false;
	}
	#endregion GameMessage --------------------------
}
