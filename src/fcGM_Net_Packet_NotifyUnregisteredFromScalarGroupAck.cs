/*
 * Reacts to a notice that an account left a scalar community group. SetData stores the group type
 * and the account number. For a guild group, Update skips the case when the player has no guild or
 * the account is the player's own. Otherwise it finds the member, sets their logout_time_seconds
 * and, if chat UI exists, posts a timestamped guild logout line. For a friend group, it clears the
 * matching buddy's is_login. Other types are ignored.
 */
using System;
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_NotifyUnregisteredFromScalarGroupAck
// 스칼라 그룹 등록 해제 알림
//==========================================================================
public class fcGM_Net_Packet_NotifyUnregisteredFromScalarGroupAck : fcGameMessage
{	
	private ulong _account_no;
	/// <summary>
	/// The default is a type Update does not handle, so nothing happens unless SetData has set a
	/// scalar group type.
	/// </summary>
	private fcE_COMMUNITY_GROUP_TYPE _group_type = fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST;
	
	#region GameMessage: Method ---------------------------------------------------
		
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_NotifyUnregisteredFromScalarGroupAck kPacket = new fcPacket_NotifyUnregisteredFromScalarGroupAck();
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
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
			{
				//길드에 가입되어 있지 않다면
				if ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == 0 )
				{
					return false;
				}
				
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
					
					// The template is loaded before the name lookup. That order is fine as long as
					// SetText precedes the Replace and Append calls on the shared buffer.
					fcGameText.SetText("GT_Guild_System_Message_LogoutMember");
					string user_name = fcNetManager.ConvertString(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].name);
					
					int szVip = (int)fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].vip_point;
	
					string user_vip = fcSingleton<fcUIManager>.Instance.GetVIPNameColor(user_name, szVip);
					fcGameText.Replace("{Value}", user_vip);
					// A logged-out member gets logout_time_seconds 3600, while the join notice
					// resets this field to 0.
					fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list[i].logout_time_seconds = 3600;
					
					if ( fcSingleton<fcUIManager>.Instance.p_chat != null )
					{
						fcGameText.Append(System.DateTime.Now.ToString("[HH : mm]"));
						fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcGameText.p_temp_text, string.Empty, 0);
						fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
					}
					
					break;
				}
				break;
			}
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_FRIEND:
			{
				//친구라면 CommunityUI의 친구 탭에서 로그인 상태를 갱신
				foreach(BuddyInfo buddy in fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Values)
				{
					if (buddy.account_no != _account_no)
					{
						continue;
					}
					
					buddy.is_login = 0;
					// last_logout_time is set to 0 here, just as in the join notice, so only
					// is_login tells the two states apart.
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
