/*
 * Shows one of three scroll lists at a time; Awake tags each list with the kind it shows, so each
 * one can fill itself from the player's own data. SetSubTab first rebuilds the chosen list from
 * data the player already holds and only then sends that tab's request, and it remembers the tab
 * so ChangePart can reopen it. Event_Click recognises tab buttons by comparing the clicked name
 * with each enum value's ToString, the same names used when the clicks are registered.
 */
using System;
using UnityEngine;

/// <summary>
/// Friend request part of the friend screen, with three tabs named after fcE_Friend_SubPart:
/// recommended players (with a name search and a refresh), received requests and sent requests.
/// Opening a tab asks the community server for its list and shows what is known already.
/// </summary>
public class fcUIM_Friend_Notify : fcUIPart
{
    const string _btn_search = "Btn_Search";
    const string _btn_refresh = "Btn_Refresh";

    /// <summary>
    /// Starts on the recommended tab, so the first ChangePart opens that one.
    /// </summary>
    fcE_Friend_SubPart _now_subTab = fcE_Friend_SubPart.Tab_RecommendFriend;
    fcUIM_Friend_NotifyScrollView _recommend_scrollview;
    fcUIM_Friend_NotifyScrollView _receive_scrollview;
    fcUIM_Friend_NotifyScrollView _request_scrollview;
    UIInput _search_input;

    public fcE_Friend_SubPart p_now_subTab { get { return _now_subTab; } }
    public fcUIM_Friend_NotifyScrollView p_recommend_scrollview { get { return _recommend_scrollview; } }
    public fcUIM_Friend_NotifyScrollView p_receive_scrollview { get { return _receive_scrollview; } }
    public fcUIM_Friend_NotifyScrollView p_request_scrollview { get { return _request_scrollview; } }

    void Awake()
    {
        fcGameObject.FindComponent<fcUIM_Friend_NotifyScrollView>(this.gameObject, "RecommendFriend_ScrollView", ref _recommend_scrollview, Define.ContainInactive);
        fcGameObject.FindComponent<fcUIM_Friend_NotifyScrollView>(this.gameObject, "ReceiveList_ScrollView", ref _receive_scrollview, Define.ContainInactive);
        fcGameObject.FindComponent<fcUIM_Friend_NotifyScrollView>(this.gameObject, "RequestList_ScrollView", ref _request_scrollview, Define.ContainInactive);
        fcGameObject.FindComponent<UIInput>(this.gameObject, "Search_Input", ref _search_input, Define.ContainInactive);

        if (_recommend_scrollview != null) _recommend_scrollview.p_list_type = fcE_Friend_SubPart.Tab_RecommendFriend;
        if (_receive_scrollview != null) _receive_scrollview.p_list_type = fcE_Friend_SubPart.Tab_ReceiveList;
        if (_request_scrollview != null) _request_scrollview.p_list_type = fcE_Friend_SubPart.Tab_RequestList;

        // Registers one button per enum value, named after the value; Event_Click finds tabs by
        // the same names.
        foreach (fcE_Friend_SubPart tab in Enum.GetValues(typeof(fcE_Friend_SubPart)))
            fcUIEventButton.EventClick(this.gameObject, tab.ToString(), fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_search, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_refresh, fcE_SOUND_TYPE.Button);
    }

    override public void ChangePart()
    {
        // Reopens the stored tab, which reloads its list and sends its request again.
        SetSubTab(_now_subTab);
    }

    public void SetSubTab(fcE_Friend_SubPart tab)
    {
        _now_subTab = tab;

        // Only the list matching the tab stays active; the other two are hidden.
        if (_recommend_scrollview != null) _recommend_scrollview.gameObject.SetActive(tab == fcE_Friend_SubPart.Tab_RecommendFriend);
        if (_receive_scrollview != null) _receive_scrollview.gameObject.SetActive(tab == fcE_Friend_SubPart.Tab_ReceiveList);
        if (_request_scrollview != null) _request_scrollview.gameObject.SetActive(tab == fcE_Friend_SubPart.Tab_RequestList);

        fcPacketHandler_Community community = fcSingleton<fcNetManager>.Instance.m_packetHandler_Community;
        // Any value that is neither recommended nor received falls into the else branch and loads
        // the sent-request list.
        if (tab == fcE_Friend_SubPart.Tab_RecommendFriend)
        {
            // The rows come from data already held and are built before the request goes out.
            if (_recommend_scrollview != null) _recommend_scrollview.AddItemList();
            community.Packet_RecommendBuddyListReq();
        }
        else if (tab == fcE_Friend_SubPart.Tab_ReceiveList)
        {
            if (_receive_scrollview != null) _receive_scrollview.AddItemList();
            community.Packet_GetBuddyReceiveListReq();
        }
        else
        {
            if (_request_scrollview != null) _request_scrollview.AddItemList();
            community.Packet_GetBuddyRequestListReq();
        }
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_search)
        {
            // A null or empty search box sends nothing.
            if (_search_input != null && string.IsNullOrEmpty(_search_input.value) == false)
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_SearchBuddyReq(_search_input.value);
            return;
        }

        if (strName == _btn_refresh)
        {
            // Refresh only sends the request; it neither rebuilds the rows nor changes the tab.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RecommendBuddyListReq();
            return;
        }

        // A clicked name that matches no enum value is ignored.
        foreach (fcE_Friend_SubPart tab in Enum.GetValues(typeof(fcE_Friend_SubPart)))
        {
            if (strName == tab.ToString())
            {
                SetSubTab(tab);
                return;
            }
        }
    }
}
