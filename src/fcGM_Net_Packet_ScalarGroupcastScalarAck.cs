/*
 * Reacts to groupcasts whose payload is a single scalar value, for the guild and party groups.
 * Guild casts are ignored unless the player's guild number is above zero. They then flag new join
 * requests, re-request guild war info and show a top message on war events, or post win and loss
 * lines to guild chat. A party cast about an obtained item looks up the item by the scalar and
 * announces it in party chat and as a notification. Unlike the binary groupcast handlers, this
 * handler never calls Reset.
 */
using UnityEngine;
using System;

public class fcGM_Net_Packet_ScalarGroupcastScalarAck : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_ScalarGroupcastScalarAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_ScalarGroupcastScalarAck _packetStruct = new fcPacket_ScalarGroupcastScalarAck();
        _packetStruct.ByteToPacket(pData);

        fcE_COMMUNITY_GROUP_TYPE eGroupType = fcPacketHandler_Community.GetGroupType(_packetStruct.group_type);
        fcE_COMMUNITY_CAST_TYPE eCastType = (fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type;

        switch (eGroupType)
        {
            //길드 정보창 새로보는 경우, 길드마스터가 길드 가입한 사람 승인시 길드원만 받음
            case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
                {
                    //자기 길드가 있을 때만!!
                    if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no <= 0)
                    {
                        // A guild number of zero or less counts as no guild, so the whole message
                        // is dropped before any cast type is examined.
                        return;
                    }
                
                    //길드마스터가 승인 안한 인원이 추가 되었다면
                    if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_REQUEST_TO_JOIN_GUILD)
                    {
	                    // The flag is stored whatever screen is open.
	                    fcSingleton<fcPlayerInfo>.Instance.p_guild_info._new_guild_request = true;

						// GuildCheck runs only when the main scene's main UI is current.
						if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
							fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
						{
							//받은 신청서 L마크 ui처리
							fcSingleton<fcUIManager>.Instance.p_main_ui.GuildCheck();
						}
                    }
                    //길드매치에 매칭되었을때
                    else if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_WAR_MATCHED)
                    {
                        //길드원 데이터 갱신
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_GetGuildWarInfoReq();

                        //1. 상대 길드와 매칭되었습니다. (2016-08-20 11:30:00 부터 60분동안 진행됩니다.) (ScalarGroupcastScalarAck)
                        ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_top_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_Message_Matched"), fcE_MESSAGE_BOX_TYPE.NONE, null);
                    }
                    //길드매치가 시작할 때
                    else if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_WAR_BATTLE_STARTED)
                    {
                        //길드원 데이터 갱신
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_GetGuildWarInfoReq();

                        //2. 길드전이 시작되었습니다. (ScalarGroupcastScalarAck)
                        ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_top_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_Message_Start"), fcE_MESSAGE_BOX_TYPE.NONE, null);
                    }
                    //길드매치가 끝날때
                    else if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_WAR_BATTLE_FINISHED)
                    {
                        //길드원 데이터 갱신
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_GetGuildWarInfoReq();
                        //길드 postion UpdateGuildUI
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_GetGuildInfoReq(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no);

                        //3. 길드전이 종료되었습니다. (ScalarGroupcastScalarAck)
                        ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_top_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_Message_End"), fcE_MESSAGE_BOX_TYPE.NONE, null);
                    }
                    //길드가 승리 했을때
                    else if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_GUILD_WAR_WIN_COUNT)
                    {
						//채팅창에 메시지 보내기
						if (fcSingleton<fcUIManager>.Instance.p_chat != null)
						{
							//4. 길드가 승리했습니다. (ScalarGroupcastScalarAck)
							fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_Message_Win"));
							// The channel UI is closed after the win line is added. Without a chat
							// window the win line is not shown at all.
							fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
						}
                    }
                    //길드가 패배 했을때
                    else if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_GUILD_WAR_LOSE_COUNT)
                    {
						//채팅창에 메시지 보내기
						if (fcSingleton<fcUIManager>.Instance.p_chat != null)
						{
							//5. 길드가 패배했습니다. (ScalarGroupcastScalarAck)
							fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_Message_Lose"));
							// As with the win line, the loss line is shown only when a chat window
							// exists.
							fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
						}
                    }
                }
                break;
            // Party casts skip the guild-number check, so they are handled whether or not the
            // player has a guild.
            case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY:
                {
                    if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_HERALD_GET_ITEM)
                    {
                        // The scalar is cast to int and used as the item key. An item lookup that
                        // returns null ends the handler with no message.
                        fcDataInfoItem _itemInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)_packetStruct.scalar, fcE_DATAINFO_TYPE.Item);
                        if (_itemInfo == null)
                            return;

                        // {name} takes the sender's converted name, and {item} below takes the
                        // item's name, both in the shared temporary text.
                        fcGameText.Replace("GT_Party_Herald_Obtain_Legend_Item", "{name}", fcNetManager.ConvertString(_packetStruct.sender_name));
                        fcGameText.Replace("{item}", _itemInfo.p_name);

                        // The same finished text goes both to the party chat and to the notify
                        // display in white for 5 seconds.
                        string _msg = fcGameText.p_temp_text;

                        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Party, _msg);

                        fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(_msg, Color.white, 5.0f, 40);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 실제 로직이 실행 되는 부분
    /// </summary>
    public override bool Update()
    {
        return false;
    }

    #endregion
}
