/*
 * One row of the join-request list. SetData must run first: it stores the request and fills the
 * level-and-name line, the message, the elapsed time, the button captions, the frame and the hero
 * icon. Each of the three buttons reaches Event_Click, which sends an accept, reject or hero-info
 * packet keyed by the stored player_no.
 */
using UnityEngine;
using System;

public class fcUIM_Guild_RequestList_Item : MonoBehaviour
{
    const string btn_ok = "Btn_Ok";
    const string btn_no = "Btn_No";
    const string btn_info = "Btn_Info";

    /// <summary>
    /// Null until SetData runs; every branch of Event_Click reads player_no from it.
    /// </summary>
    GuildRequestsToJoin _item_info = null;
    UITexture _frame = null;

    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, btn_ok, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, btn_no, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, btn_info, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Frame", ref _frame);
    }

    void Event_Click(string strName)
    {
        if (strName == btn_ok)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_AcceptRequestToJoinGuildReq(_item_info.player_no);
        }
        else if (strName == btn_no)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_RejectRequestToJoinGuildReq(_item_info.player_no);
        }
        else if (strName == btn_info)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_item_info.player_no, 0);
        }
    }

    public GuildRequestsToJoin p_item_info
    {
        get { return _item_info; }
    }

    public void SetData(GuildRequestsToJoin Data)
    {
        _item_info = Data;
        _SetLabel();
    }

    void _SetLabel()
    {
        fcGameText.SetText("GT_Ago");
        // The nickname line joins level and a VIP-coloured name, e.g. level 35 gives "Lv.35 "
        // followed by the coloured name; vip_point is cast to int first.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "NickName_Label", "Lv." + _item_info.level + " " + fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label", fcNetManager.ConvertString(_item_info.message));
        // SetText, Replace and p_temp_text are used as one sequence on fcGameText: the "GT_Ago"
        // template is loaded first, its {Value} is replaced with the request's elapsed time, and
        // the result is read two lines below.
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetOnePartTimeString(_item_info.request_time_seconds));

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Time_Label", fcGameText.p_temp_text);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, btn_ok, "GT_Guild_ACCEPT");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, btn_no, "GT_Guild_DISABLE");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, btn_info, "GT_OtherPlayer_Info");

        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)_item_info.frame_no);
        _SetIcon();
    }

    void _SetIcon()
    {
        GameObject temp = fcGameObject.FindChild(this.gameObject, "Player_Icon");
        fcSingleton<fcUIManager>.Instance.CreateTexture(temp, fcDataManager.GetHeroIconName(_item_info.leader_hero_key));
    }
}
