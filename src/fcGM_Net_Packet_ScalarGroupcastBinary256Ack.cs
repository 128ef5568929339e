/*
 * Posts a guild chat system line when a guild groupcast reports that the guild introduction or
 * notice has changed. The binary payload is never read; only the cast type picks the text key, and
 * the shared fcGameText text is then time-stamped and posted if it is non-empty.
 */
using UnityEngine;
using System;

public class fcGM_Net_Packet_ScalarGroupcastBinary256Ack : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_ScalarGroupcastBinary256Ack()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_ScalarGroupcastBinary256Ack _packetStruct = new fcPacket_ScalarGroupcastBinary256Ack();
        _packetStruct.ByteToPacket(pData);

        fcE_COMMUNITY_GROUP_TYPE eGroupType = fcPacketHandler_Community.GetGroupType(_packetStruct.group_type);
        fcE_COMMUNITY_CAST_TYPE eCastType = (fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type;

        // Runs before the switch so that the non-empty check below sees only text set for this
        // message.
        fcGameText.Reset();

        switch (eGroupType)
        {
            //길드 소개수정
            case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
                {
                    // Only these two cast types set text. Any other guild cast leaves the shared
                    // text as Reset left it, so no chat line follows.
                    if (eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_INTRODUCTION ||
                       eCastType == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_NOTICE)
                    {
                        //[id] key 명은 길드 소개글(공지글)을 수정 하였습니다.
                        fcGameText.SetText("GT_Guild_System_Message_" + eCastType);
                    }
                }
                break;
        }

        //길드 채팅창에 메시지 보내기
        if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcGameText.p_temp_text != string.Empty)
        {
            // The time stamp, for example [09 : 30], is appended after the message and the line is
            // added as a guild system chat entry.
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
