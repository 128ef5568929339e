/*
 * Handles the reply to a string group join, all inside SetData. On success for a chat channel
 * group, it records the previous channel and stores the new channel name in player info. If chat
 * UI exists, it also posts a system line naming the channel and closes the channel picker. A
 * max_count result shows the full-channel box. Any other result shows a failure box with the
 * result's name, and success for other group types does nothing.
 */
using System;
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_RegisterToStringGroupAck
// 스트링 그룹 등록에 대한 응답
//==========================================================================
public class fcGM_Net_Packet_RegisterToStringGroupAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_RegisterToStringGroupAck kPacket = new fcPacket_RegisterToStringGroupAck();
		kPacket.ByteToPacket(pData);
		
		fcPacket_RegisterToStringGroupAck.result_type result = (fcPacket_RegisterToStringGroupAck.result_type)kPacket.result;
		switch ( result )
		{
		// 성공
		case fcPacket_RegisterToStringGroupAck.result_type.success:	
			{
				fcE_COMMUNITY_GROUP_TYPE group_type = fcPacketHandler_Community.GetGroupType(kPacket.group_type);
				
				switch ( group_type )
				{
				case fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_CHANNEL:
					// 채팅창에 선택 채널 서버로 보냄
					if ( fcSingleton<fcUIManager>.Instance.p_chat != null && fcSingleton<fcUIManager>.Instance.p_chat.p_chat_all.CheckChannelName(fcSingleton<fcPlayerInfo>.Instance.p_chat_channel) == false)
					{
						fcSingleton<fcPlayerInfo>.Instance.p_chat_prev_channel = fcSingleton<fcPlayerInfo>.Instance.p_chat_channel;
					}
					
					string new_channel = fcNetManager.ConvertString(kPacket.group);
					fcSingleton<fcPlayerInfo>.Instance.p_chat_channel = new_channel;
					
					if (fcSingleton<fcUIManager>.Instance.p_chat != null)
					{
						// "{name} 채널에 입장되었습니다."
		               	string error = fcSingleton<fcGameText>.Instance.GetText("GT_Enter_Chat_Channel");
						// The raw channel string is mapped to a display name before it fills
						// {name}.
						string name = fcSingleton<fcDataManager>.Instance._other_data.ConvertChannelToName(new_channel);
		               	error = error.Replace("{name}", name);
		               	
		               	fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.System, error, string.Empty, 0);
		               	
		               	// 채널 UI 닫기
	                	fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
					}
					break;
				}
			}
			break;
		
		//Max Count
		case fcPacket_RegisterToStringGroupAck.result_type.max_count:
			
			((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText( "GT_Full_Channel",
				fcE_MESSAGE_BOX_TYPE.OK  );
			break;
		
		//알수 없음
		default:
			{
				// "{name} 채널 입장에 실패했습니다. ({error})"
				string error = fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Regist_String_Group");
				// ToString gives the enum member name, or the bare number for an unnamed value, so
				// an undefined code 7 shows as "7".
				error = error.Replace("{error}", result.ToString());
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(error,
					fcE_MESSAGE_BOX_TYPE.OK);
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
