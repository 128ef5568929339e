/*
 * Shows a chat string broadcast to a scalar group, and drops packets whose cast_type is not 1.
 * Guild messages become a guild chat line with the guild emoticon and a time stamp. Party and
 * battle team messages become a party chat line plus a speech bubble over the sender. In both
 * cases, senders on the block list are filtered out, and other group types are ignored.
 */
using System;
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_ScalarGroupcastStringAck
// Client에게 보낸 하나의 스트링에 대한 응답
//==========================================================================
public class fcGM_Net_Packet_ScalarGroupcastStringAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_ScalarGroupcastStringAck kPacket = new fcPacket_ScalarGroupcastStringAck();
		kPacket.ByteToPacket(pData);
		
		
		if (kPacket.cast_type != 1)
		{
			// 패킷 에러
			return;
		}
		
		string sender = fcNetManager.ConvertString( kPacket.sender_name );
		string msg = fcNetManager.ConvertString( kPacket.message );
		
		// recv starts as the sender name, and the emoticon and message are appended to it. For
		// sender "A" saying "hi" in a guild at 14:05, it becomes "A" + emoticon + "hi" + "[14 :
		// 05]".
		string recv = sender;
		
		ulong sender_no = kPacket.sender_player_no;
		
		fcE_COMMUNITY_GROUP_TYPE group_type = fcPacketHandler_Community.GetGroupType(kPacket.group_type);
		
		switch ( group_type )
		{
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
			// 길드 채팅창에 메세지 표시
			string system_time =  System.DateTime.Now.ToString("[HH : mm]");
			recv += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Chat_Guild) + msg + system_time;
			if ( !fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(sender) )
			{
				fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild, recv, sender, sender_no);
			}
			break;
		// 스칼라 파티, 스칼라 팀 (채팅, 버블)
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY:
		case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_BATTLE_TEAM:
			if ( fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(sender) == false )
			{
				recv += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Chat_Party) + msg;
				fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Party, recv, sender, sender_no);
				fcSingleton<fcUIManager>.Instance.p_chat.AddBubble(sender, msg);
			}
			break;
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
