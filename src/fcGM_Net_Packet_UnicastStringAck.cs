/*
 * Shows whisper results. The fields are filled either by SetData from a packet or by the
 * constructor that builds a successful whisper locally, and Update then uses them. A
 * not_connected_account result shows a message box, and any other result becomes a chat line. When
 * the sender name equals the player's own name, the line is a sent whisper addressed to
 * p_send_whisper. Otherwise it is a received whisper, and blocked senders are filtered out.
 */
using System;
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_UnicastStringAck
// Client에게 보낸 한대 한대의 귓속말 수신
//==========================================================================
public class fcGM_Net_Packet_UnicastStringAck : fcGameMessage
{	
	private fcPacket_UnicastStringAck.result_type 		_result;
	private ulong										_sender_no;
	private string										_sender_name = string.Empty;
	private string										_message = string.Empty;
	
	// Constructor
	public fcGM_Net_Packet_UnicastStringAck() { }
	/// <summary>
	/// Lets code create a whisper message without a packet, and sender_no is 0 when omitted.
	/// </summary>
	public fcGM_Net_Packet_UnicastStringAck( string sender, string msg, ulong sender_no = 0)
	{
		_result = fcPacket_UnicastStringAck.result_type.success;
		_sender_name = sender;
		_message = msg;
		_sender_no = sender_no;
	}
	
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_UnicastStringAck kPacket = new fcPacket_UnicastStringAck();
		kPacket.ByteToPacket(pData);
		
		_result = (fcPacket_UnicastStringAck.result_type)kPacket.result;
		_sender_name = fcNetManager.ConvertString(kPacket.sender_name);
		_message = fcNetManager.ConvertString(kPacket.message);
		_sender_no = kPacket.sender_player_no;
	}

	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// 채팅에 띄우기
		if ( _result == fcPacket_UnicastStringAck.result_type.not_connected_account )
		{
			((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText( "GT_Not_Connect_Player",
				fcE_MESSAGE_BOX_TYPE.OK) ;
		}
		else
		{
			string msg = string.Empty;
			fcE_CHAT_TYPE chat_type = fcE_CHAT_TYPE.Whisper;
			
			//보낸사람이 나라면 누구에게로 보낸 귓말
			if ( fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name == _sender_name )
			{
				fcSingleton<fcUIManager>.Instance.p_chat.p_chat_whisper.SetUserName( _sender_name );
				
				// This overload loads the template by key and fills {name} into the shared
				// p_temp_text, which is read on the next line.
				fcGameText.Replace( "GT_Chat_Whisper_Send", "{name}", fcSingleton<fcUIManager>.Instance.p_chat.p_send_whisper);
				msg = fcGameText.p_temp_text + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Chat_Whisper_To);
				chat_type = fcE_CHAT_TYPE.Whisper_To;
			}
			else //누군가로 부터 온 귓말
			{
				fcGameText.Replace("GT_Chat_Whisper_Receive", "{name}", _sender_name);
				msg = fcGameText.p_temp_text + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Chat_Whisper_From);
				chat_type = fcE_CHAT_TYPE.Whisper_From;
			}
			
			// 메시지 스트링 추가
			msg += _message;
			
			// The block list is checked against _sender_name, which in the sent branch is the
			// player's own name.
			if ( !fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(_sender_name) )
			{
				fcSingleton<fcUIManager>.Instance.p_chat.AddChat(chat_type, msg, _sender_name, _sender_no);
			}
		}
		return false;
	}
	#endregion GameMessage --------------------------
}
