/*
 * Runs the guild list screen. On wake it wires the search, advanced search and create buttons,
 * finds the scroll view, the create and search windows and the text input, and hides both windows.
 * Entering the scene relabels the buttons, shows a "Disable" child when the player's guild number
 * is positive, and has the scroll view build the list. Opening either window turns off the title
 * bar's asset collider and hides the scroll view. Back and close dismiss open windows, innermost
 * first. The class also holds search filter values and the last guild number that the list items
 * share.
 */
using UnityEngine;

public class fcUIM_Guild_GuildList : fcUIScene
{
	const string _btn_search = "Btn_Search";
	const string _btn_create = "Btn_Create";
	const string _btn_high_search = "Btn_HighSearch";
	
	fcUIM_Guild_GuildList_ScrollView _scroll;
	fcUIM_Guild_GuildList_CreateWindow _create_window;
	fcUIM_Guild_SearchWindow _search_window;
	UIInput _input;
	
	protected fcUITween _ts;
	
	fcE_GUILD_JOIN_TYPE _search_type;
	
	public fcUIM_Guild_GuildList_ScrollView p_scroll { get { return _scroll; } set { _scroll = value; } }
	public fcUIM_Guild_GuildList_CreateWindow p_create_window { get { return _create_window; } set { _create_window = value;} }
	public fcUIM_Guild_SearchWindow p_search_window { get { return _search_window; } set { _search_window = value;} }
	
	string _old_search_name = string.Empty;
	
	int _search_flag = 1;
	public int p_search_flag { get { return _search_flag;} set { _search_flag = value;} }
	
	int _search_level_min = 1;
	public int p_search_level_min { get { return _search_level_min;} set { _search_level_min = value;} }
	
	
	/// <summary>
	/// The field initializer reads the data manager singleton when the component is constructed, so
	/// the maximum search level defaults to the configured maximum hero level, and that data has to
	/// exist by then.
	/// </summary>
	int _search_level_max = fcSingleton<fcDataManager>.Instance._other_data._max_hero_level;
	public int p_search_level_max { get { return _search_level_max;} set { _search_level_max = value;} }
	
	public fcE_GUILD_JOIN_TYPE p_search_type { get { return _search_type;} set { _search_type = value;} }
	
	/// <summary>
	/// Number of the first guild past the tenth drawn row. The scroll view resets it to 0 on every
	/// redraw and sets it only when it adds a More item, and the More item sends its request only
	/// when the value is nonzero.
	/// </summary>
	ulong _last_guild_no;
	public ulong p_last_guild_no { get { return _last_guild_no;} set { _last_guild_no = value;} }
	
	void Awake() 
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_high_search,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_search,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_create,fcE_SOUND_TYPE.Button);
		
		fcGameObject.FindComponent<fcUIM_Guild_GuildList_ScrollView>(this.gameObject, "Guild_ScrollView", ref _scroll);
		
		fcGameObject.FindComponent<fcUIM_Guild_GuildList_CreateWindow>(this.gameObject, "CreateWindow", ref _create_window);
		_create_window.gameObject.SetActive(false);
		
		fcGameObject.FindComponent<fcUIM_Guild_SearchWindow>(this.gameObject, "SearchWindow", ref _search_window);
		_search_window.gameObject.SetActive(false);
		
		fcGameObject.FindComponent<UIInput>(this.gameObject, "Input",ref _input);
		_input.characterLimit = 16;
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_high_search, "GT_HighSearch");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_search, "GT_Guild_Search");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_create, "GT_Guild_CreateGuild");		
		
		if(_input != null)
		{
			_input.label.text = fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Message_2");
		}
	}
	
	public override void _ChangeScene(int iPartType)
	{
		ResetUILabel();
		
		// A player with guild number 0 or less sees the list without the "Disable" child; any
		// positive guild number turns it on.
		fcGameObject.FindChild(this.gameObject,"Disable").SetActive(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0 ? true : false);
		
		_scroll.CreateGuildList();
	}
	
	/// <summary>
	/// Unlike OnBack, this does not return after closing the icon maker, so an open icon maker and
	/// the create window both close, followed by the search window.
	/// </summary>
	public override void _CloseScene()
	{
		if(_create_window != null && _create_window.gameObject.activeSelf)
		{
			if(_create_window.p_icon_making != null && _create_window.p_icon_making.gameObject.activeSelf)
			{
				_create_window.p_icon_making.Close();
			}
			_create_window.Close();
		}
		
		if(_search_window != null && _search_window.gameObject.activeSelf)
		{
			_search_window.Close();
		}
	}
	
	/// <summary>
	/// Returns true when the back press was used to close something. Each press closes only one
	/// layer: the icon maker first, then the create window, then the search window. When none is
	/// open it returns false.
	/// </summary>
	public override bool OnBack()
	{
		if(_create_window != null && _create_window.gameObject.activeSelf)
		{
			if(_create_window.p_icon_making != null && _create_window.p_icon_making.gameObject.activeSelf)
			{
				_create_window.p_icon_making.Close();
				return true;
			}
			_create_window.Close();
			return true;			
		}
		
		if(_search_window != null && _search_window.gameObject.activeSelf)
		{
			_search_window.Close();
			return true;
		}
		return false;
	}
	
	void Event_Click(string strName)
	{
		if(strName == _btn_search)
		{
			// An empty query only shows an error, sends nothing and leaves the remembered name
			// unchanged.
			if(_input.value == string.Empty)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Error_Message_10",fcE_MESSAGE_BOX_TYPE.OK);
			}
			else
			{
				// A new name is remembered, sent to the server and the list UI's items are
				// cleared, with results arriving later through the scroll view's search handlers.
				// Repeating the same name sends nothing and redraws the cached search results
				// instead.
				if(_old_search_name != _input.value)
				{
					_old_search_name = _input.value;
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_GetGuildSearchReq(_input.value);
					fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_scroll.DeleteItemAll();
				}
				else
				{
					_scroll.CreateItem(true);
				}
			}
		}
		else if(strName == _btn_high_search)
		{
			ClickHighSearch();
		}
		else if (strName == _btn_create)
		{
			ClickCreate();
		}
	}
	
	public void ClickHighSearch()
	{
		fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
		_search_window.gameObject.SetActive(true);
		_search_window.SetData();
		_scroll.gameObject.SetActive(false);
	}
	
	public void ClickCreate()
	{
		// The hero level must be at least the restriction. For example, a restriction of 10 blocks
		// a level 9 hero with the message's {Value} set to 10 and returns before any window opens,
		// while level 10 passes.
		if(fcSingleton<fcDataManager>.Instance._other_data._restriction_level_guild_create > fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)
		{
			fcGameText.SetText("GT_Not_Create_Guild_Message");
			fcGameText.Replace("{Value}",fcSingleton<fcDataManager>.Instance._other_data._restriction_level_guild_create.ToString());
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text,fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}
		
		fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
		_create_window.gameObject.SetActive(true);
		_create_window.SetData();		
		_scroll.gameObject.SetActive(false);
	}
}
