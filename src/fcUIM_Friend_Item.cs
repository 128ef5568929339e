/*
 * Displays one row of the friend screen, used both for game friends (SetData with BuddyInfo) and
 * for recommended players (SetData with RecommendBuddyInfo). Awake caches child objects and hides
 * every optional section; each SetData overload then shows its own section and fills name, level,
 * guild, icon, frame and flag. For game friends, SendStamina chooses which one of Send, Receive or
 * the blind is shown, and GetPoint plays a "+points" tween. When the tween finishes, _MoveLabelOff
 * shows the blind. Clicks become community packets, a friend request or a detail popup.
 */
using System;
using UnityEngine;

public class fcUIM_Friend_Item : MonoBehaviour
{
    const string _btn_receive = "Btn_Receive";
    const string _btn_send = "Btn_Send";
    const string _btn_request = "Btn_FriendRequest";
    const string _btn_popup = "BG";

    /// <summary>
    /// The four guild symbol textures, filled from children Icon_01 to Icon_04 and handed as a set
    /// to SetGuildIcon.
    /// </summary>
    UITexture[] _icon = new UITexture[4];

    TweenAlpha _alpha_move_label;
    TweenPosition _position_move_label;

    BuddyInfo _item_data;
    RecommendBuddyInfo _recommend_data;

    /// <summary>
    /// The raw name of a game friend, as characters. It is converted to a string for display, and
    /// the scroll view's DeleteItem converts it again to find the friend to remove.
    /// </summary>
    char[] _friend_name;
    string _recommend_friend_name;

    #region Parameters
    public BuddyInfo p_item_data
    {
        get
        {
            return _item_data;
        }
        set
        {
            _item_data = value;
        }
    }

    UITexture _flag;
    UILabel _time;
    UILabel _name;
    GameObject _go_btn_receive;
    GameObject _go_btn_send;
    GameObject _go_blind;
    GameObject _go_playe_level;
    UITexture _frame;
    int _vip_point;
    int _level;

    public char[] p_friend_name
    {
        get
        {
            return _friend_name;
        }
        set
        {
            _friend_name = value;
        }
    }
    public string p_recommend_friend_name
    {
        get
        {
            return _recommend_friend_name;
        }
        set
        {
            _recommend_friend_name = value;
        }
    }
    #endregion

    #region UI
    void Awake()
    {
        for (int i = 0; i < 4; i++)
            fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon_0" + (i + 1), ref _icon[i], false);

        _go_btn_receive = fcUIEventButton.EventClick(this.gameObject, _btn_receive, fcE_SOUND_TYPE.Button);
        _go_btn_send = fcUIEventButton.EventClick(this.gameObject, _btn_send, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_request, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_popup, fcE_SOUND_TYPE.Button);

        _go_blind = fcGameObject.FindChild(this.gameObject, "Blind");
        _go_playe_level = fcGameObject.FindChild(this.gameObject, "FameBG");

        fcGameObject.FindComponent<UITexture>(this.gameObject, "Flag", ref _flag);
        fcGameObject.FindComponent<TweenAlpha>(this.gameObject, "GetPoint", ref _alpha_move_label);
        fcGameObject.FindComponent<TweenPosition>(this.gameObject, "GetPoint", ref _position_move_label);
        // When the position tween finishes, it calls _MoveLabelOff, which ends the "+points"
        // animation started by GetPoint.
        _position_move_label.AddOnFinished(new EventDelegate(_MoveLabelOff));
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Name_Label", ref _name);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Time_Label", ref _time);
        _time.text = string.Empty;

        _time.gameObject.SetActive(false);

        // Every optional section starts hidden. Each SetData overload turns on only the part it
        // uses.
        fcGameObject.FindChild(this.gameObject, "Icon").SetActive(false);
        fcGameObject.FindChild(this.gameObject, "FriendList").SetActive(false);
        fcGameObject.FindChild(this.gameObject, "GetPoint").SetActive(false);
        fcGameObject.FindChild(this.gameObject, "RecommendFriend").SetActive(false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Guild_Label", "GT_Guild_NotGuild");

        fcGameObject.FindComponent<UITexture>(this.gameObject, "Frame", ref _frame);
    }

    public void SetData(BuddyInfo data)
    {
        _item_data = data;
        // _SetLabel below reads _item_data, _friend_name, _level and _vip_point, so these fields
        // must be set before it is called.
        _friend_name = _item_data.name;
        _level = data.level;
        _vip_point = (int)data.vip_point;
        
        fcGameObject.FindChild(this.gameObject, "FriendList").SetActive(true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Fame_Label", data.player_level.ToString(),false);
        // FameBG is hidden when player_level is zero or below.
        _go_playe_level.SetActive(data.player_level <= 0 ? false : true);

        // Picks the action button for this friend's current timer and stamina state.
        SendStamina();

        // Only is_login equal to 1 counts as online here. Any other value greys the name and shows
        // the time label.
        if (_item_data.is_login != 1)
        {
            _name.color = Color.gray;
            _time.gameObject.SetActive(true);
            fcGameObject.FindChild(this.gameObject, "AccessIconOn").SetActive(false);
        }
        else
        {
            fcGameObject.FindChild(this.gameObject, "AccessIconOn").SetActive(true);
        }

        _SetLabel();

        var guild_name = fcNetManager.ConvertString(_item_data.guild_name);
        // None_Guild is shown exactly when the converted guild name is empty. In that case the
        // guild label is reset to the no-guild text.
        fcGameObject.FindChild(this.gameObject, "None_Guild").SetActive((guild_name.Length > 0) == true ? false : true);
        if (guild_name.Length > 0)
            _SetGuildInfo(guild_name, _item_data.symbol.symbol);
        else
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Guild_Label", "GT_Guild_NotGuild");

        var player_icon = fcGameObject.FindChild(this.gameObject, "PlayerIcon");
        // The hero icon is drawn only for a positive image id. Otherwise PlayerIcon keeps whatever
        // texture it already has.
        if (_item_data.image > 0)
        {
            fcSingleton<fcUIManager>.Instance.CreateTexture(player_icon, fcDataManager.GetHeroIconName(_item_data.image), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }

        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)_item_data.frame_no);
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)data.nation_code);
    }

    public void SetData(RecommendBuddyInfo data)
    {
        _recommend_data = data;
        _level = _recommend_data.level;
        _recommend_friend_name = fcNetManager.ConvertString(_recommend_data.name);
        // Recommended players' names are shown plain, without the VIP color that _SetLabel applies
        // to game friends.
        _name.text = "Lv." + _level + " " + _recommend_friend_name;
        
        _vip_point = (int)data.vip_point;
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Fame_Label", data.player_level.ToString(), false);
        _go_playe_level.SetActive(data.player_level <= 0 ? false : true);

        fcGameObject.FindChild(this.gameObject, "RecommendFriend").SetActive(true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_request, "GT_Friend_FriendRequest");
        var player_icon = fcGameObject.FindChild(this.gameObject, "PlayerIcon");
        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)_recommend_data.frame_no);

        if (_recommend_data.leader_key > 0)
        {
            fcSingleton<fcUIManager>.Instance.CreateTexture(player_icon, fcDataManager.GetHeroIconName(_recommend_data.leader_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }

        var guild_name = fcNetManager.ConvertString(_recommend_data.guild_name);
        fcGameObject.FindChild(this.gameObject, "None_Guild").SetActive( (guild_name.Length > 0) == true ? false : true);
        if (guild_name.Length > 0)
            _SetGuildInfo(guild_name, _recommend_data.symbol.symbol);
        else
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Guild_Label", "GT_Guild_NotGuild");

        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)_recommend_data.nation_code);

        // Hides the friend-request button when the recommended entry is the local player.
        if(data.buddy_player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _btn_request , false);
    }
    #endregion

    void Event_Click(string strName)
    {
        if (strName == _btn_receive)
        {
            // Collects one friend's help points. The fixed per-friend amount is sent along with
            // this friend's player_no and false.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_ReceiveBuddyHelpReq(_item_data.player_no, fcSingleton<fcDataManager>.Instance._other_data._friend_help_point, false);
        }
        else if (strName == _btn_send)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_HelpBuddyReq(_item_data.player_no);
        }
        else if (strName == _btn_request)
        {
            // Ignores the request while the loading screen is up. This reads p_loading without a
            // null check, unlike AddItemList.
            if (fcSingleton<fcUIManager>.Instance.p_loading.p_is_loading == true)
                return;

            // Uses the name set by the RecommendBuddyInfo overload of SetData, which is the only
            // code here that sets it.
            fcUIM_Friend.RequestFriend(_recommend_friend_name);
        }
        else if (strName == _btn_popup)
        {
            var popup = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Friend_Popup>(fcSingleton<fcUIManager>.Instance.p_friend_ui.gameObject.transform, "UIM_Friend_Popup");

            // Game-friend data is used first. Recommended-player data is used only when this row
            // holds no BuddyInfo.
            if (_item_data != null)
                popup.AddData(_item_data);
            else if (_recommend_data != null)
                popup.AddData(_recommend_data);
        }
    }

    #region Set Values
    void _SetLabel()
    {
        // Builds text such as "Lv.35 <name>", where the name is colored by VIP point.
        _name.text = "Lv." + _level + " " + fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_friend_name), _vip_point);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_receive, "GT_Get");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_send, "GT_Send");

        // SetText, Replace and p_temp_text share one temporary text buffer. Each block must
        // therefore set, replace and read its text before the next SetText call.
        fcGameText.SetText("GT_Remain_Time");
        // When the friend is ready for a send, the blind shows the full cooldown (the hours
        // setting times 3600). Otherwise it shows the seconds that remain.
        if (_item_data.help_remain_sec <= 0)
            fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString((int)(fcSingleton<fcDataManager>.Instance._other_data._friend_help_remain_time * 60 * 60)));
        else
            fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString((int)_item_data.help_remain_sec));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Blind_Label", fcGameText.p_temp_text);

        if (_item_data.last_logout_time > 0)
        {
            // The server timestamp is shifted by the machine's UTC offset in seconds
            // (offset_millsec holds seconds) and passed through GetTransLocalTime before being
            // compared with DateTime.Now.
            DateTime tmp_converttime = fcSingleton<fcGameText>.Instance.FromTimestamp((int)_item_data.last_logout_time);
            int offset_millsec = (int)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds;
            DateTime tmp_convertime = tmp_converttime.AddSeconds(offset_millsec);
            DateTime convertime = fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(tmp_convertime);
            TimeSpan span = DateTime.Now - convertime;
            // 604800 is 7 × 24 × 3600 seconds. For example, a logout 3 days ago gives 259200,
            // which is under a week, so it is shown as a relative time. Anything over a week uses
            // the over-time text.
            int one_week_in_sec = 604800;
            int remain_sec = (int)span.TotalSeconds;

			if (remain_sec > one_week_in_sec)
			{
				fcGameText.SetText("GT_Logout_OverTime");
			}
			else
			{
				fcGameText.SetText("GT_Logout_Time");
				fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetOnePartTimeString(remain_sec));
			}

	        // Stays empty for friends whose last_logout_time is 0, which includes logged-in
	        // friends after the scroll view clears it.
	        _time.text = fcGameText.p_temp_text;
        }
    }

    void _SetGuildInfo(string guildname, short[] symbol)
    {
        fcGameObject.FindChild(this.gameObject, "Icon").SetActive(true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Guild_Label", guildname, false);
        fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, symbol);
    }

    #endregion

    #region Send , Receive point
    /// <summary>
    /// Hides all three controls and then shows exactly one. A timer of exactly 0 shows Send,
    /// stamina waiting shows Receive, and anything else shows the blind. A negative timer therefore
    /// never shows Send here.
    /// </summary>
    public void SendStamina()
    {
        _go_btn_receive.SetActive(false);
        _go_btn_send.SetActive(false);
        _go_blind.SetActive(false);

        if (_item_data.help_remain_sec == 0)
            _go_btn_send.SetActive(true);
        else if (_item_data.can_get_stamina > 0)
            _go_btn_receive.SetActive(true);
        else
            _go_blind.SetActive(true);
    }

    public void GetPoint()
    {
        _go_btn_receive.SetActive(false);
        // Shows the fixed per-friend help point as "+N", the same amount the Receive button
        // requests.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Move_Label", "+" + fcSingleton<fcDataManager>.Instance._other_data._friend_help_point, false);
        _MoveLabelOn();
    }

    /// <summary>
    /// Enabling both tweens starts the fade and movement. The position tween's finish callback
    /// registered in Awake then hides the label again.
    /// </summary>
    void _MoveLabelOn()
    {
        fcGameObject.FindChild(this.gameObject, "GetPoint").SetActive(true);
        _position_move_label.enabled = true;
        _alpha_move_label.enabled = true;
    }

    /// <summary>
    /// Called when the tween finishes. It covers the row with the blind and hides the "+points"
    /// label.
    /// </summary>
    public void _MoveLabelOff()
    {
        _go_blind.SetActive(true);
        fcGameObject.FindChild(this.gameObject, "GetPoint").SetActive(false);
    }
    #endregion
}
