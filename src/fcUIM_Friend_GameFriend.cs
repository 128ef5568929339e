/*
 * Runs the game-friend tab of the friend screen. It registers the tab's buttons, fills its fixed
 * labels, and sends each click to a server request, the reward window or a re-sort of the scroll
 * view. After each rebuild the scroll view calls back into UpdateUILabel and SetAllPointBtn, which
 * refresh the counts and the shared all-point button. SetAllPointBtn sets _is_receive, and
 * _is_receive decides which request that button sends. ChangePart only asks the server for the
 * buddy list, and ClosePart closes the reward window and any popup handed in through
 * p_select_popup.
 */
using System;
using UnityEngine;

public class fcUIM_Friend_GameFriend : fcUIPart
{
    /// <summary>
    /// Names of child objects under this part. Awake registers clicks on them and Event_Click
    /// compares the clicked name against them, so a renamed child needs its constant changed to
    /// match.
    /// </summary>
    const string _btn_reward = "Btn_Reward";
    const string _btn_go_recommend = "Btn_GoRecommendTab";
    const string _btn_all_point = "Btn_AllPoint";
    const string _btn_noraml = "Btn_Noraml";
    const string _btn_level = "Btn_Level";
    const string _btn_logintime = "Btn_LoginTime";

    #region Parameters
    /// <summary>
    /// Event_Click keeps the reward window here when it creates one, so that ClosePart can close it
    /// later.
    /// </summary>
    public fcUIM_Friend_RewardWindow p_reward
    {
        get
        {
            return _reward;
        }
        set
        {
            _reward = value;
        }
    }
    public fcUIM_Friend_GameFriendScrollView p_gamefriend_scrollview
    {
        get
        {
            return _gamefriend_scrollview;
        }
        set
        {
            _gamefriend_scrollview = value;
        }
    }

    /// <summary>
    /// Write-only: ClosePart is the only code here that reads the popup, and it calls Close on it
    /// if one was set.
    /// </summary>
    public fcUIM_Friend_Popup p_select_popup
    {
        set
        {
            _select_popup = value;
        }
    }
    #endregion

    fcUIM_Friend_RewardWindow _reward;
    fcUIM_Friend_GameFriendScrollView _gamefriend_scrollview;

    /// <summary>
    /// Kept from EventClick's return value so that SetAllPointBtn can show or hide the all-point
    /// button without looking it up again.
    /// </summary>
    GameObject _go_all_point;
    bool _is_receive;

    fcUIM_Friend_Popup _select_popup;

    #region Event
    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_reward, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_go_recommend, fcE_SOUND_TYPE.Button);
        // Only this button's object is kept, because only this button is toggled later.
        _go_all_point = fcUIEventButton.EventClick(this.gameObject, _btn_all_point, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_noraml, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_level, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_logintime, fcE_SOUND_TYPE.Button);

        // The scroll view is found by child name. Event_Click's sort buttons and SetAllPointBtn
        // both call into it, so both depend on this lookup succeeding.
        fcGameObject.FindComponent<fcUIM_Friend_GameFriendScrollView>(this.gameObject, "GameFriend_ScrollView", ref _gamefriend_scrollview, false);

        ResetUILabel();
    }

    /// <summary>
    /// Sets only title text. Info_Label and Reward_Label get bare titles here, and UpdateUILabel
    /// later rewrites both with live counts appended.
    /// </summary>
    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_reward, "GT_Friend_UseFriendPoint");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_all_point, "GT_AllReceive");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_noraml, "GT_Sort_Normal");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_level, "GT_Sort_Level");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_logintime, "GT_Sort_LoginTime");

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Info_Label", "GT_Friend_ListCount");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Reward_Label", "GT_Friend_FriendPoint");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GoRecommend_Label", "GT_Friend_NotList");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_go_recommend, "GT_Friend_RecommendList");
    }
    #endregion

    public override void ChangePart()
    {
        // Only sends the request. Nothing in this method rebuilds the list.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_BuddyListReq();
    }

    public override void ClosePart()
    {
        // The reward window is closed only while its object is active, so a window that is already
        // hidden is not closed a second time.
        if (null != _reward &&
            _reward.gameObject.activeSelf == true)
            _reward.Close();

        if (null != _select_popup)
            _select_popup.Close();
    }

    /// <summary>
    /// Returning false leaves back handling to the caller.
    /// </summary>
    public override bool OnBack()
    {
        return false;
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_reward)
        {
            // While the MatchGameMode content flag is on, the reward window is never opened and a
            // message box is shown instead.
            if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2");
                return;
            }

            // The window is parented under this part and stored in _reward, so ClosePart can find
            // it.
            _reward = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Friend_RewardWindow>(this.gameObject.transform, "UIM_Friend_RewardWindow");
            _reward.SetData();
        }
        else if (strName == _btn_go_recommend)
        {
            // Switches to the friend screen with argument 20. This is the button shown inside
            // RecommendWindow when the list is empty.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Friend, 20);
        }
        else if (strName == _btn_all_point)
        {
            // _is_receive is set by SetAllPointBtn with the label: true under "GT_AllReceive" (a
            // receive-all request), false under "GT_AllSend" (help sent to all).
            if (_is_receive == true)
            {
                // The total is the number of friends with stamina waiting, multiplied by the
                // per-friend help point. For example, three such friends at 10 points each send
                // 30.
                int point = 0;
                foreach (var item in fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Values)
                {
                    if (item.can_get_stamina > 0)
                        point += fcSingleton<fcDataManager>.Instance._other_data._friend_help_point;                   
                }
                // Unlike a single row's Receive button, which passes one friend's player_no and
                // false, this sends 0 and true together with the summed points.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_ReceiveBuddyHelpReq(0, point, true);
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_HelpBuddyReq(0);
            }
        }
        else if (strName == _btn_noraml)
        {
            // AddItemList returns without rebuilding if the list is already in Normal order, so
            // repeated taps on this button do nothing.
            _gamefriend_scrollview.AddItemList(fcE_SORT_TYPE.Normal);
        }
        else if (strName == _btn_level)
        {
            // Each tap on Level or LoginTime rebuilds the list and reverses that sort direction.
            _gamefriend_scrollview.AddItemList(fcE_SORT_TYPE.Level);
        }
        else if (strName == _btn_logintime)
        {
            _gamefriend_scrollview.AddItemList(fcE_SORT_TYPE.LoginTime);
        }
    }
    #region Update UI
    public void UpdateUILabel()
    {
        // Produces text of the form "<title> 12 / 30": the current friend count over
        // _friend_maximum.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Info_Label", fcSingleton<fcGameText>.Instance.GetText("GT_Friend_ListCount") + " " + fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Count + " / " + fcSingleton<fcDataManager>.Instance._other_data._friend_maximum);
        // Current BuddyPoint count, formatted by GetNumberComma, shown against _max_friend_point.
        var now_cummint = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Reward_Label", fcSingleton<fcGameText>.Instance.GetText("GT_Friend_FriendPoint") + " " + now_cummint + " / " + fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._max_friend_point));

        // RecommendWindow appears only when the player has no friends at all.
        if (fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Count <= 0)
            fcGameObject.FindChild(this.gameObject, "RecommendWindow").SetActive(true);
        else
            fcGameObject.FindChild(this.gameObject, "RecommendWindow").SetActive(false);
    }

    /// <summary>
    /// The send state wins over the receive state. If any row can still send, the button shows
    /// "GT_AllSend"; otherwise, if any row has points waiting, it shows "GT_AllReceive" and sets
    /// _is_receive. If neither holds, the button is hidden.
    /// </summary>
    public void SetAllPointBtn()
    {
        _go_all_point.SetActive(true);
        _is_receive = false;

        // CheckReceive and CheckSend read the scroll view's current rows. This method must
        // therefore run after the rows are built, which AddItemList and the per-row updates
        // ensure.
        var receive = _gamefriend_scrollview.CheckReceive();
        if (receive == true)
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_all_point, "GT_AllSend");
        else if (_gamefriend_scrollview.CheckSend() == true)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_all_point, "GT_AllReceive");
            _is_receive = true;
        }
        else
        {
            _go_all_point.SetActive(false);
        }       
    }
    #endregion
    
	/// <summary>
	/// Takes the same path as the reward button, including the MatchGameMode block.
	/// </summary>
	public void OnClick_Gameble()
	{
		Event_Click(_btn_reward);
	}
}
