/*
 * Drives the "All" chat tab. Awake finds the tab's scroll view, table and chat root under the
 * parent prefab, wires the change-channel button, the channel panel's buttons and the chat-type
 * popup list, and hides the channel panel. In the channel panel the player types a channel name
 * and asks to join it, and the change button's label shows the current channel. Each time the tab
 * is shown, the chat-type list is rebuilt from the types the player can use and set to the current
 * type. Picking an entry forwards that type to the chat window.
 */
using System;
using UnityEngine;


public class fcUIG_Chat_All : fcUIG_Chat_types 
{
    private static string _btn_change = "Btn_Change";
    private static string _btn_channel_close = "Btn_ChannelClose";
    private static string _btn_channel_enjoy = "Btn_Enjoy";
    private static string _channel_bg = "ChannelBG";

    private GameObject _go_channel_ui;
    private GameObject _go_btn_change;
    private UIInput _channel_input;
    private fcUIG_Channel_Scrollview _sv_channel;
    private UILabel _desc;
    private fcUITween _tw;
    private UIPopupList _chat_type;

    private void Awake()
    {
        // Every lookup starts from the parent object, so this script must sit on a direct child of
        // the chat prefab that holds all the named children.
        GameObject prefab_obj = gameObject.transform.parent.gameObject;

        fcGameObject.FindComponent<UIScrollView>(prefab_obj, "ChatView_All", ref _view);
        fcGameObject.FindComponent<UITable>(_view.gameObject, "Table", ref _table);

        _go_chat_ui = fcGameObject.FindChild(prefab_obj, "ChatUI_All");

        //버튼
        _go_btn_change = fcUIEventButton.EventClick(prefab_obj, gameObject, _btn_change, fcE_SOUND_TYPE.Button);

        InitView();

        _go_channel_ui = fcGameObject.FindChild(prefab_obj, "ChannelUI");
        fcGameObject.FindComponent<UIInput>(_go_channel_ui, "InputChannel", ref _channel_input);
        // Clearing the default text leaves the channel input blank instead of showing placeholder
        // text.
        _channel_input.defaultText = string.Empty;
        fcGameObject.FindComponent<fcUIG_Channel_Scrollview>(_go_channel_ui, "Channel_ScrollView", ref _sv_channel);
        fcGameObject.FindComponent<fcUITween>(_go_channel_ui, "Ani", ref _tw, true);
        // The channel panel starts hidden and is opened only through ShowChanelUI.
        _go_channel_ui.SetActive(false);

        fcUIEventButton.EventClick(prefab_obj, gameObject, _btn_channel_enjoy, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(prefab_obj, gameObject, _btn_channel_close, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(prefab_obj, gameObject, _channel_bg, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UILabel>(_go_channel_ui, "Desc", ref _desc);

        fcGameObject.FindComponent<UIPopupList>(prefab_obj, "Btn_ChatType", ref _chat_type);
        EventDelegate.Add(_chat_type.onChange, OnChangeChatType);

        ResetUILabel();
    }

    private string _Make_String(fcE_CHAT_TYPE type)
    {
        return fcUIManager.Instance.p_chat.GetEmoticon(type, true);
    }

    public void ResetUILabel()
    {
        ResetChannelName();

        fcUIManager.Instance.SetUILabel(_go_channel_ui, "Title", "GT_Chat_All_Channel", true);
        fcUIManager.Instance.SetUILabel(_go_channel_ui, "Select", "GT_Chat_All_Channel_Select", true);
        fcUIManager.Instance.SetUILabelButton(_go_channel_ui, "Btn_Enjoy", "GT_Chat_All_Channel_Enjoy", true);
        fcUIManager.Instance.SetUILabel(_go_channel_ui, "Desc", "GT_Chat_Channel_Desc", true);
    }

    public override bool OnBack()
    {
        // Returns true when the back action was used to close the open channel panel; false lets
        // the caller handle it.
        if(_go_channel_ui.activeSelf == true)
        {
            ShowChanelUI(false);

            return true;
        }
        return false;
    }

    protected override void ShowUI(bool show)
    {
        if (show == true)
        {
            ResetChannelName();

            // Both lists are cleared first so that showing the tab again does not duplicate
            // entries.
            _chat_type.items.Clear();
            _chat_type.itemData.Clear();
            // Walks the enum values 0 to 3. Guild is skipped when the player has no guild info or
            // guild number 0, and Party when the chat window reports no party chat. Each kept
            // entry shows the emoticon string and carries the enum value as its data, which
            // OnChangeChatType reads back.
            for (int i = 0; i < 4; i++)
            {
				fcE_CHAT_TYPE type = (fcE_CHAT_TYPE)i;
				if (type == fcE_CHAT_TYPE.Guild && (fcPlayerInfo.Instance.p_guild_info == null || fcPlayerInfo.Instance.p_guild_info._guild_no == 0))
					continue;
				if (type == fcE_CHAT_TYPE.Party && fcUIManager.Instance.p_chat.IsPartyChat() == false)
					continue;
				_chat_type.AddItem(_Make_String(type), type);
            }

            // Read before the popup value is assigned, because those assignments can fire onChange
            // and call ChangeChatType. UpdateChatType then puts the label back on the type that
            // was current.
            fcE_CHAT_TYPE cur_type = fcUIManager.Instance.p_chat.p_chat_type;
            _chat_type.value = _Make_String(fcE_CHAT_TYPE.All);

			UpdateChatType(cur_type);
        }
    }

    protected override string SetMsg(string msg)
    {
        return msg;
    }

    /// <summary>
    /// Opening activates the panel, re-initializes the channel list and tweens forward, then
    /// highlights the player's channel when the tween ends. Closing tweens in reverse and
    /// deactivates the panel only at the end, so it stays visible while animating out.
    /// </summary>
    public void ShowChanelUI(bool show)
    {
        if (show)
        {
            _go_channel_ui.SetActive(true);
            _sv_channel.Init();

            _tw.Forward(delegate ()
            {
                _sv_channel.ResetSelect(fcPlayerInfo.Instance.p_chat_channel);
            });
        }
        else
        {
            _tw.Reverse(delegate ()
            {
                _go_channel_ui.SetActive(false);
            });
        }

        ResetChannelName();
    }

    private void ResetChannelName()
    {
        // With no channel set, the change button keeps its previous label.
        if(fcPlayerInfo.Instance.p_chat_channel != null)
        {
            fcUIManager.Instance.SetUILabel(_go_btn_change, fcDataManager.Instance._other_data.ConvertChannelToName(fcPlayerInfo.Instance.p_chat_channel), false);
        }
    }

    public void SelectChannel(string channel)
    {
        _channel_input.value = channel;
    }

    public bool CheckChannelName(string name)
    {
        return _sv_channel.CheckName(name);
    }

    private void Event_Click(string name)
    {
        if (name == _btn_change)
        {
            ShowChanelUI(true);
        }
        else if (name == _btn_channel_close || name == _channel_bg)
        {
            ShowChanelUI(false);
        }
        else if (name == _btn_channel_enjoy)
        {
            // Uses a case-sensitive, culture-sensitive comparison of the current channel's display
            // name with the typed text. A join request is sent only when they differ; otherwise a
            // "same channel" message is shown.
            if (string.Compare(fcDataManager.Instance._other_data.ConvertChannelToName(fcPlayerInfo.Instance.p_chat_channel), _channel_input.value) != 0)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToStringGroupReq(_channel_input.value, IsNumbering());
            }
            else
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Same_Channel_Name", fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
    }
    /// <summary>
    /// Returns true only when the typed text exactly matches a name in Unity's SystemLanguage enum,
    /// such as "English". The result is sent with the join request.
    /// </summary>
    public bool IsNumbering()
    {
        foreach (var e in System.Enum.GetNames(typeof(SystemLanguage)))
        {
            if (e == _channel_input.value)
            {
                return true;
            }
        }
        return false;
    }
    public void UpdateChatType(fcE_CHAT_TYPE type)
    {
		_chat_type.value = _Make_String(type);
    }

    private void OnChangeChatType()
    {
        // With no data there is no type to switch to, so nothing changes.
        if (_chat_type.data == null)
			return;

		// The data is the boxed enum value added in ShowUI; it is unboxed as int and cast back to
		// the chat type.
		fcE_CHAT_TYPE type = (fcE_CHAT_TYPE)(int)_chat_type.data;
		fcUIManager.Instance.p_chat.ChangeChatType(type);
	}
}
