/*
 * Turns a binary scalar group broadcast into a guild system chat line. SetData resets the shared
 * fcGameText buffer. Only a guild group with cast type CAST_SET_GUILD_JOIN_INFO loads a template,
 * whose key is the prefix plus the cast type's name. The line is posted with a time stamp only
 * when the buffer is non-empty and chat UI exists.
 */
using UnityEngine;
using System;

//==========================================================================
// Class fcGM_Net_Packet_ScalarGroupcastBinary16Ack
// 스칼라 그룹 바이너리 데이터 수신
//==========================================================================
public class fcGM_Net_Packet_ScalarGroupcastBinary16Ack : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
		
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_ScalarGroupcastBinary16Ack kPacket = new fcPacket_ScalarGroupcastBinary16Ack();
		kPacket.ByteToPacket(pData);
		
		fcE_COMMUNITY_GROUP_TYPE group_type = fcPacketHandler_Community.GetGroupType(kPacket.group_type);
		fcE_COMMUNITY_CAST_TYPE cast_type = (fcE_COMMUNITY_CAST_TYPE)kPacket.cast_type;
		
		// The reset makes the empty check below reliable, since otherwise text left over from an
		// earlier message could be posted again.
		fcGameText.Reset();
		
		switch ( group_type )
		{
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
			{
				// 길드 가입 정보 설정
				if ( cast_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_JOIN_INFO )
				{
					fcGameText.SetText( "GT_Guild_System_Message_" + cast_type );
				}
			}
			break;
		}
		// 시스템 메시지일 시 길드 채팅창에 시스템 메시지로 필터링 되어 출력
		if ( fcSingleton<fcUIManager>.Instance.p_chat != null && fcGameText.p_temp_text != string.Empty)
		{
			fcGameText.Append( System.DateTime.Now.ToString("[HH : mm]"));
			fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcGameText.p_temp_text, string.Empty, 0 );
			fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
		}
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		return false;
	}
	#endregion GameMessage --------------------------
}
