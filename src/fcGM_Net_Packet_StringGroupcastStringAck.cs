/*
 * Posts a string group broadcast to the All chat tab as the sender name, the chat emoticon and the
 * message, unless the sender's name is on the block list. Everything happens in SetData, and
 * Update returns false.
 */
using System;
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_StringGroupcastStringAck
// Client에게 보낸 하나의 스트링에 대한 응답
//==========================================================================
public class fcGM_Net_Packet_StringGroupcastStringAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_StringGroupcastStringAck kPacket = new fcPacket_StringGroupcastStringAck();
		kPacket.ByteToPacket(pData);
		
		string sender = fcNetManager.ConvertString( kPacket.sender_name );
		string recv = sender + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Chat);
		recv += fcNetManager.ConvertString( kPacket.message );
		ulong sender_no = kPacket.sender_player_no;
		
		// The block check uses the decoded name string, and sender_no is only passed on to
		// AddChat.
		if ( !fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(sender) )
		{
			// 채팅창에 그멥을 찍음
			fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, recv, sender, sender_no);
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
