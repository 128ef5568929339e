/*
 * Shows the guild's pending join requests in a tweened panel. Awake binds the back button and dark
 * background to Event_Click and caches the tween, request scroll view and empty-list label.
 * SetData refreshes the texts, plays the tween forward and sends the request-list packet, while
 * the rows themselves are filled elsewhere through p_scroll. Close plays the tween back and only
 * then hides the panel.
 */
using UnityEngine;
using System;

public class fcUIM_Guild_RequestList : MonoBehaviour
{
    const string _btn_back = "Btn_back";
    const string _bg = "BlackBG";

    fcUIM_Guild_RequestScollView _scroll = null;
    protected fcUITween _ts = null;

    UILabel _label = null;

    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button);
        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "BG", ref _ts, true);
        fcGameObject.FindComponent<fcUIM_Guild_RequestScollView>(this.gameObject, "Request_ScrollView", ref _scroll);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Request_Label", ref _label);
    }

    void _SetLabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_Guild_Request");

        // The "no requests" text is loaded but kept hidden; the request scroll view sets the
        // request list's label active only when its list is empty.
        _label.text = fcSingleton<fcGameText>.Instance.GetText("GT_Guild_NotRequest");
        _label.gameObject.SetActive(false);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_back || _bg == strName)
        {
            Close();
        }
    }

    public void SetData()
    {
        _SetLabel();
        if(_ts != null)
            _ts.Forward();
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_GetRequestsToJoinGuildReq();
    }

    public fcUIM_Guild_RequestScollView p_scroll
    {
        get { return _scroll; }
        set { _scroll = value; }
    }

    public UILabel p_request_label
    {
        get { return _label; }
        set { _label = value; }
    }

    public void Close()
    {
        _ts.Reverse(() =>
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
            this.gameObject.SetActive(false);
        });
    }
}
