/*
 * Turns a guild groupcast carrying a serialized payload into a guild chat system line. The group
 * type selects the handling, and the cast type picks which structure to deserialize from the
 * binary field. Each branch fills fcGameText's shared temporary text with SetText and Replace.
 * After the switch, that text, if non-empty and a chat window exists, gets a time stamp appended
 * and is posted as a guild system chat entry. Group or cast types that match no case leave the
 * text as Reset left it.
 */
using UnityEngine;
using System;

public class fcGM_Net_Packet_ScalarGroupcastBinary128Ack : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_ScalarGroupcastBinary128Ack()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_ScalarGroupcastBinary128Ack _packetStruct = new fcPacket_ScalarGroupcastBinary128Ack();
        _packetStruct.ByteToPacket(pData);

        fcE_COMMUNITY_GROUP_TYPE eGroupType = fcPacketHandler_Community.GetGroupType(_packetStruct.group_type);
        
        // This must run before the switch, because the non-empty check below decides whether to
        // post, and it reads shared text that the other groupcast handlers also use.
        fcGameText.Reset();
        
        switch (eGroupType)
        {
            //길드 , 멤버 추가시 멤버들이 받음, 멤버 강제 탈퇴시 멤버들이 받음
            case fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD:
            {
                fcE_COMMUNITY_CAST_TYPE eCastType = (fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type;

                switch (eCastType)
                {
                    //추가 되었을때
                    case fcE_COMMUNITY_CAST_TYPE.CAST_ADD_GUILD_MEMBER:
                        {
                            GuildMemberInfo _info = new GuildMemberInfo();
                            fcByteStream _byteStream = new fcByteStream(_packetStruct.binary);
                            _info.Deserialize(ref _byteStream);
							// The new member is added to the member scroll view only while the
							// guild UI is current and exists. Otherwise only the chat line is
							// produced.
							if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Guild && fcSingleton<fcUIManager>.Instance.p_guild_ui != null)
							{
								//길드 참여하기전에 전체리스트 요청했을때는 현재 상태가 길드 UI가 아니라서 리스트에 추가하지 않아도 됨
								fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_scrollview.AddMember(_info);
							}
                            
                            // The key is built from the enum name; for example,
                            // CAST_ADD_GUILD_MEMBER gives
                            // GT_Guild_System_Message_CAST_ADD_GUILD_MEMBER.
                            fcGameText.SetText("GT_Guild_System_Message_" + eCastType);
                            string _name = fcNetManager.ConvertString(_info.name);
                            int _vipPoint = (int)_info.vip_point;
                            
                            // {Value} becomes the member's converted name, styled by
                            // GetVIPNameColor from the VIP point cast to int.
                            fcGameText.Replace("{Value}", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(_name, _vipPoint));
                        }
                        break;

                    //스탭이 강제 탈퇴 시켰을때
                    case fcE_COMMUNITY_CAST_TYPE.CAST_REMOVE_GUILD_MEMBER_BY_STAFF:
                        {
                            //[스텝명]님이 [name]를 길드에서 탈퇴시켰습니다.

                            SyncGuildMemberStaffName _info = new SyncGuildMemberStaffName();
                            fcByteStream _byteStream = new fcByteStream(_packetStruct.binary);
                            // The payload carries the removed player's number and name together
                            // with the staff member's name.
                            _info.Deserialize(ref _byteStream);

                            //MyInfo탈퇴시
                            if (_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
                            {
                                // When the removed player is the local player, local guild state
                                // is dropped before the chat text is built.
                                fcSingleton<fcPlayerInfo>.Instance.RemoveGuild();
                            }

                            // {Value} takes the removed player's name and {Staff} takes the staff
                            // member's name.
                            fcGameText.SetText("GT_Guild_System_Message_" + eCastType);
                            fcGameText.Replace("{Value}", fcNetManager.ConvertString(_info.player_name));
                            fcGameText.Replace("{Staff}", fcNetManager.ConvertString(_info.staff_name));
                        }
                        break;
                }
            }
                break;
        }

        //길드 채팅창에 메시지 보내기
        if (fcSingleton<fcUIManager>.Instance.p_chat != null && fcGameText.p_temp_text != string.Empty)
        {
            // The format gives, for example, [14 : 05] for 2:05 p.m., since HH is the 24-hour
            // hour. It is appended after the message text.
            fcGameText.Append(DateTime.Now.ToString("[HH : mm]"));
            fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_System, fcGameText.p_temp_text);
            // The channel UI is closed after the line is added.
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
