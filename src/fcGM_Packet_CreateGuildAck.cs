/*===============================================================
* Summary		: 길드 생성 응답 매세지
* Project		: FAIRYCHAOS
* RegDate		: 2015.10.17
* Modify		: 2015.10.17
* ===============================================================*/

using UnityEngine;

// 길드 생성 응답 매시지
public class fcGM_Packet_CreateGuildAck : fcGameMessage
{
    /// <summary>
    /// Holds the server's raw result cast to the packet's enum, so a code with no named member
    /// still reaches the switch in Update and ends in the default branch.
    /// </summary>
    fcPacket_CreateGuildAck.result_type _result;
	/// <summary>
	/// Written into the player's guild info only when the result is success; every other result
	/// ignores it.
	/// </summary>
	long										_guild_no;
    /// <summary>
    /// Seconds still to wait before joining a guild; read only by the join-limit branch.
    /// </summary>
    int                                         _remain_time;
	
	// 생성자
	public fcGM_Packet_CreateGuildAck() : base()	{}

	// 패킷 데이터 설정(패킷 수신했을 때 서버가 보내준 바이트 데이터 )
	public override void SetData( byte[] pData )
    {
        // SetData only decodes and stores; no player info or UI changes until Update runs.
        fcPacket_CreateGuildAck ack = new fcPacket_CreateGuildAck();
        ack.ByteToPacket( pData );

		_result			= (fcPacket_CreateGuildAck.result_type)ack.result;
		_guild_no		= ack.guild_no;
        _remain_time    = ack.join_limit_remain_time_seconds;
	}
		
	// 매세지 업데이트 수행
	// true : 매세지 삭제해도 됨, false : 다시 한번 업데이트되어야 함
	public override bool Update()
	{
		switch( _result )
		{
		// The guild number is stored first because the group registration and SetSceneType below
		// read it back from player info, not from _guild_no.
		case fcPacket_CreateGuildAck.result_type.succsss: // 성공적으로 길드를 생성함
            {
                // 플레이어정보에 길드번호 세팅
				fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no = _guild_no;
                // 길드화면 그리기
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild, 44);
                // 그룹서버에 등록
                // - 길드그룹
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD, fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no, true);
				// 길드화면 그리기
                fcSingleton<fcUIManager>.Instance.p_guild_ui.SetSceneType(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no, false);
			}
			break;		
		case fcPacket_CreateGuildAck.result_type.gameplay_invalid_player:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Request_Error_2", true), fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_CreateGuildAck.result_type.gameplay_player_joined_other_guild_already:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_1", true), fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
		case fcPacket_CreateGuildAck.result_type.gameplay_name_exist_already:
		case fcPacket_CreateGuildAck.result_type.service_name_exist_already:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_2", true), fcE_MESSAGE_BOX_TYPE.OK );
			}
			break;
		case fcPacket_CreateGuildAck.result_type.gameplay_update_gold_faild:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_3", true), fcE_MESSAGE_BOX_TYPE.OK);
			}
			break;
        case fcPacket_CreateGuildAck.result_type.name_filtered:
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Filtered_GuildName", true), fcE_MESSAGE_BOX_TYPE.OK);
            }
            break;
        // The three steps must stay in this order: SetText loads the template into the shared
        // static text, Replace fills "{Time}" with GetTimeString of the remaining seconds, and
        // ShowMessage reads the filled p_temp_text.
        case fcPacket_CreateGuildAck.result_type.gameplay_join_guild_limit_time:
            {
                fcGameText.SetText("GT_Guild_Error_Message_11");
                fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString(_remain_time));
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
            }
            break;
        // Catches every result not listed above, including codes that have no enum member.
        default:
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_4", true), fcE_MESSAGE_BOX_TYPE.OK );
			}
			break;
		}

		// Returns false on every path, whatever the result.
		return false;
	}
}
