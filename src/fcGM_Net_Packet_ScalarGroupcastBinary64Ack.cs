/*
 * Turns guild groupcasts about a member's grade change or a member leaving into guild chat system
 * lines. The cast type chooses which sync structure to deserialize from the binary field. That
 * structure fills the shared fcGameText text, which is then time-stamped and posted if non-empty
 * and a chat window exists.
 */
using UnityEngine;
using System;

public class fcGM_Net_Packet_ScalarGroupcastBinary64Ack : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_ScalarGroupcastBinary64Ack()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_ScalarGroupcastBinary64Ack _packetStruct = new fcPacket_ScalarGroupcastBinary64Ack();
        _packetStruct.ByteToPacket(pData);

        fcE_COMMUNITY_GROUP_TYPE eGroupType = fcPacketHandler_Community.GetGroupType(_packetStruct.group_type);
        fcE_COMMUNITY_CAST_TYPE eCastType = (fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type;

        // This is cleared first so that unmatched group or cast types post nothing in the check
        // after the switch.
        fcGameText.Reset();
        
        switch (eGroupType)
        {
                //길드 멤버 등급조정 받았을때
            case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
            {    
                switch (eCastType)
                {
                    case fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_MEMBER_GRADE:
                        {
                            //이름:길드 등급이 [등급]으로 설정 되었습니다.
						    SyncGuildMemberGrade _info = new SyncGuildMemberGrade();
						    fcByteStream _byteStream = new fcByteStream(_packetStruct.binary);
						    _info.Deserialize(ref _byteStream);

                            fcGameText.SetText("GT_Guild_System_Message_" + eCastType);
                            fcGameText.Replace("{Value}", fcNetManager.ConvertString(_info.player_name));
                            // The grade value is cast to fcE_GUILD_MEMBER_GRADE, and its enum name
                            // is appended to GT_Guild_ to look up the grade text that fills
                            // {Grade}.
                            fcGameText.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_Guild_" + (fcE_GUILD_MEMBER_GRADE)_info.grade));
                        }
                        break;

                    case fcE_COMMUNITY_CAST_TYPE.CAST_REMOVE_GUILD_MEMBER:
                        {
                            //이름님이 길드에서 탈퇴 하였습니다.
						    SyncGuildMember _info = new SyncGuildMember();
						    fcByteStream _byteStream = new fcByteStream(_packetStruct.binary);
						    _info.Deserialize(ref _byteStream);
                        
                            // The text is set before the self check, so the local player's own
                            // departure still produces a chat line.
                            fcGameText.SetText("GT_Guild_System_Message_" + eCastType);
                            fcGameText.Replace("{Value}", fcNetManager.ConvertString(_info.player_name));

                            //MyInfo탈퇴시 
                            if (_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
                            {
                                // The local player leaving also removes the local guild state.
                                fcSingleton<fcPlayerInfo>.Instance.RemoveGuild();
                            }
                        }
                        break;
                }
            }
                break;
        }

        //길드 채팅창에 메시지 보내기
        if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcGameText.p_temp_text != string.Empty)
        {
            // The 24-hour time stamp, for example [23 : 59], is appended before the line goes to
            // the guild chat.
            fcGameText.Append(DateTime.Now.ToString("[HH : mm]"));
            fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcGameText.p_temp_text);
            fcSingleton<fcUIManager>.Instance.p_chat.CloseChannelUI();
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
