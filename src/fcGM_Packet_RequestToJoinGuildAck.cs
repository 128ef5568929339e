/*===============================================================
* Summary		: 길드 가입 신청 응답 매세지
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.17
* Modify		: 2015.10.17
* ===============================================================*/

using UnityEngine;

// 길드 가입 신청 응답 매시지
public class fcGM_Packet_RequestToJoinGuildAck : fcGameMessage
{
    /// <summary>
    /// Raw server result cast to the enum; a value matching no case below shows nothing at all.
    /// </summary>
    fcPacket_RequestToJoinGuildAck.result_type _result;
    /// <summary>
    /// Seconds left before joining is allowed again; read only by the join-limit branch.
    /// </summary>
    int _remain_time;
    /// <summary>
    /// Guild number returned on success; only a positive value is taken as the player's guild.
    /// </summary>
    long _no;
	
	// 생성자
	public fcGM_Packet_RequestToJoinGuildAck() : base()	{}

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        // SetData only decodes and stores; player info and UI change in Update.
        fcPacket_RequestToJoinGuildAck ack = new fcPacket_RequestToJoinGuildAck();
        ack.ByteToPacket( pData );

        _result         = (fcPacket_RequestToJoinGuildAck.result_type)ack.result;
        _remain_time    = ack.join_guild_limit_time_seconds;
        _no             = ack.guild_no;
	}
		
	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		switch( _result )
		{
		// The success message is shown in every success case, even when no guild number came back.
		case fcPacket_RequestToJoinGuildAck.result_type.success:
            {
                // A zero or negative number leaves the player's guild number unchanged and skips
                // the redraw.
                if(0 < _no)
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no = _no;
                    // The guild scene opens only when UI type 59 or 58 is showing; elsewhere the
                    // number is stored without changing the scene, and SetSceneType must follow
                    // the store above since it reads the number back.
                    if(59 == fcSingleton<fcUIManager>.Instance.m_iCurUIType || 58 == fcSingleton<fcUIManager>.Instance.m_iCurUIType)
                    {
                        // 길드화면 그리기
                        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild, 44);
                        // 길드화면 그리기
                        fcSingleton<fcUIManager>.Instance.p_guild_ui.SetSceneType(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no, false);
                    }
                }

                // 길드 메세지 창
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Message_3", fcE_MESSAGE_BOX_TYPE.OK);
            }
			break;		
		// Each failure result maps to its own text key and shows an OK box.
		case fcPacket_RequestToJoinGuildAck.result_type.not_exist_guild:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Request_Error_1", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_RequestToJoinGuildAck.result_type.not_exist_player:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Request_Error_2", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_RequestToJoinGuildAck.result_type.joined_other_guild_already:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Request_Error_3", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_RequestToJoinGuildAck.result_type.requested_to_join_guild_already:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Request_Error_4", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_RequestToJoinGuildAck.result_type.denied_by_guild_condition:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Request_Error_5", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_RequestToJoinGuildAck.result_type.internal_db_error:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guild_Request_Error_6", fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
        case fcPacket_RequestToJoinGuildAck.result_type.join_guild_limit_time:
            {
                // Same order as the guild-creation limit message: SetText loads the template,
                // Replace fills "{Time}" from the remaining seconds, then ShowMessage reads the
                // shared p_temp_text.
                fcGameText.SetText("GT_Guild_Error_Message_11");
                fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString(_remain_time));
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
            }
            break;
		}

		// Returns false on every path, whatever the result.
		return false;
	}
}
