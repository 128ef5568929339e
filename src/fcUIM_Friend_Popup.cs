using System;
using UnityEngine;

/// <summary>
/// Menu popup for one row of the friend screen: player info, whisper, and by the row's list: for a
/// friend delete, for a received request accept / refuse, for a sent request cancel, for any other
/// player a friend request. The game friend part closes it when it closes.
/// </summary>
public class fcUIM_Friend_Popup : MonoBehaviour
{
    const string _btn_info = "Btn_Info";
    const string _btn_whisper = "Btn_Whisper";
    const string _btn_friend = "Btn_Friend";
    const string _btn_delete = "Btn_Delete";
    const string _btn_accept = "Btn_Accept";
    const string _btn_refuse = "Btn_Refuse";
    const string _btn_cancel = "Btn_Cancel";
    const string _btn_bg = "TouchCollider";

    ulong _player_no;
    string _name = string.Empty;

    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_whisper, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_friend, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_delete, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_accept, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_refuse, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_bg, fcE_SOUND_TYPE.Button);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_info, "GT_Guild_InfoView", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_whisper, "GT_Chat_Tap_Whisper", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_friend, "GT_Friend_FriendRequest", true);
    }

    public void AddData(BuddyInfo data)
    {
        _SetData(data.player_no, fcNetManager.ConvertString(data.name));
    }

    public void AddData(RecommendBuddyInfo data)
    {
        _SetData(data.buddy_player_no, fcNetManager.ConvertString(data.name));
    }

    void _SetData(ulong player_no, string name)
    {
        _player_no = player_no;
        _name = name;

        bool is_friend = fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.ContainsKey(player_no);
        bool is_received = !is_friend && fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.ContainsKey(name);
        bool is_requested = !is_friend && !is_received && fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.ContainsKey(name);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "NickName_Label", _name, false);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _btn_delete, is_friend);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _btn_accept, is_received);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _btn_refuse, is_received);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _btn_cancel, is_requested);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _btn_friend, !is_friend && !is_received && !is_requested);

        fcUIM_Friend friend_ui = fcSingleton<fcUIManager>.Instance.p_friend_ui;
        if (friend_ui != null && friend_ui.p_part_gamefriend != null)
            friend_ui.p_part_gamefriend.p_select_popup = this;
    }

    public void Close()
    {
        fcUIM_Friend friend_ui = fcSingleton<fcUIManager>.Instance.p_friend_ui;
        if (friend_ui != null && friend_ui.p_part_gamefriend != null)
            friend_ui.p_part_gamefriend.p_select_popup = null;

        Destroy(this.gameObject);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_info)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_player_no, 0ul, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.InfoPopup);
        }
        else if (strName == _btn_whisper)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.SetUserWhisper(_name);
        }
        else if (strName == _btn_friend)
        {
            fcUIM_Friend.RequestFriend(_name);
        }
        else if (strName == _btn_delete)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_DeleteBuddyReq(_player_no);
        }
        else if (strName == _btn_accept)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_AcceptBuddyReq(_player_no);
        }
        else if (strName == _btn_refuse)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RefuseBuddyReq(_player_no);
        }
        else if (strName == _btn_cancel)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_CancelBuddyRequestReq(_player_no);
        }

        Close();
    }
}
