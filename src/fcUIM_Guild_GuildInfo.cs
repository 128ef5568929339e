/*
 * Drives the guild information panel, which shows one guild's name, level, points, flag, icon,
 * join rules, member count and either its notice or its introduction. Awake registers each
 * clickable child by name, caches the other children, hides the sub-windows and sets the captions.
 * Event_Click then takes the clicked control's name and matches it against the same name
 * constants. SetSceneType chooses between viewing the player's own guild and visiting another one,
 * then requests the guild data. AddGuildInfo fills _guild_info and the labels from a GuildInfo,
 * and it must run before Event_Click, UpdateUI or SetChangeOption read that field. The visit flag,
 * the notice-or-introduction edit flag and the grade stored on the guild UI decide which buttons
 * appear and what they do.
 */
using System;
using UnityEngine;

public class fcUIM_Guild_GuildInfo : fcUIPart
{
	#region label name
	/// <summary>
	/// These are child object names. Awake registers them as click targets and Event_Click compares
	/// incoming names against them, so renaming a child in the scene means changing the constant
	/// here.
	/// </summary>
	private const string _btn_option = "Btn_Option";
	private const string _btn_request = "Btn_RequestList";
	private const string _btn_shop = "Btn_Shop";
	private const string _btn_secession = "Btn_Secede";
    private const string _btn_register = "Btn_Register";
    private const string _btn_sort_login = "Btn_Login";
    private const string _btn_sort_level = "Btn_Level";
    private const string _btn_sort_normal = "Btn_Normal";
    private const string _btn_change_master = "Btn_ChangeMaster";

    private const string _tab_notice = "Btn_Notice";
    private const string _tab_intro = "Btn_Introduction";

    private const string _input_intro = "Introduction";
    private const string _input_notice = "Notice";
    private const string _input_bg_intro = "IntroBG";
    private const string _input_bg_notice = "NoticeBG";

    private const string _btn_intro_save = "Btn_IntroSave";
	#endregion
	/// <summary>
	/// AddGuildInfo sets this. Event_Click (register, option), UpdateUI and SetChangeOption read it
	/// without a null check, while UpdateLabel skips its work when it is null.
	/// </summary>
	private GuildInfo _guild_info;
	public GuildInfo p_guild_info
	{
		get { return _guild_info; }
		set { _guild_info = value; }
	}
	/// <summary>
	/// Only SetSceneType sets this. When true, the panel shows another guild: the notice and
	/// introduction cannot be edited, the guild buttons are hidden and the register button may
	/// appear.
	/// </summary>
	bool _is_visit;
	public bool p_is_visit
	{
		get { return _is_visit; }
	}
	#region gameobejct part
	private fcUIM_Guild_ScrollView _scrollview;
	public fcUIM_Guild_ScrollView p_scrollview 
	{
		get { return _scrollview; }
		set { _scrollview = value; }
	}
	private fcUIM_Guild_RequestList _request_list;
	public fcUIM_Guild_RequestList p_request_list 
	{
		get { return _request_list; }
		set { _request_list = value; }
	}
	private fcUIM_Guild_Option _optioin;
	public fcUIM_Guild_Option p_optioin 
	{
		get { return _optioin; }
		set { _optioin = value; }
	}
	private fcUIM_Guild_RegisterWindow _register_window;
	private fcUIM_Guild_GradeChange _grade_change;
	private GameObject _select_item;
	public GameObject p_select_item
	{
		get { return _select_item; }
		set { _select_item = value; }
	}
	private GameObject _new_guild_request;
	public GameObject p_new_guild_request
	{
		get { return _new_guild_request; }
		set { _new_guild_request = value; }
	}
    private GameObject _go_save_btn;
    private GameObject _go_change_master_btn;
    /// <summary>
    /// Write-only here. ClosePart is the only reader, and it closes the popup whenever one has been
    /// assigned.
    /// </summary>
    private fcUIM_Guild_Popup _select_popup;
    public fcUIM_Guild_Popup p_select_popup 
	{
		set { _select_popup = value; }
	}
	private UITexture _flag;
	#endregion
	
	/// <summary>
	/// Awake fills the four textures from Icon_01 to Icon_04. SetGuildIcon receives them together
	/// with the symbol array.
	/// </summary>
	private UITexture[] _icon = new UITexture[4];
	private GameObject _option;
	private GameObject _request;
	private GameObject _register;
	private GameObject _guild_btns;
	private GameObject _select_intro;
    private GameObject _select_notice;
    private GameObject _go_shop_btn;
    private UIInput _notice;
    private UIInput _introduction;
    /// <summary>
    /// Records which text box was last opened for editing, so the save button sends the matching
    /// packet. A notice click sets it to true and an introduction click sets it to false. While it
    /// is still false, save sends the introduction.
    /// </summary>
    private bool _is_change_notice;
    private UISprite _bg_notice;
    private UISprite _bg_introduction;
    private UIScrollView _sv_notice;
    private UIScrollView _sv_introduction;
    /// <summary>
    /// Awake must find _notice and _introduction before the lookups that follow, because their game
    /// objects are the search roots for the background sprites and scroll views.
    /// </summary>
    void Awake()
	{
		fcUIEventButton.EventClick(gameObject,_btn_sort_normal,fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_sort_level, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_sort_login, fcE_SOUND_TYPE.Button);
        _go_shop_btn = fcUIEventButton.EventClick(gameObject, _btn_shop, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_secession, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_intro, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_notice, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _input_intro, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _input_notice, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _input_bg_intro, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _input_bg_notice, fcE_SOUND_TYPE.Button);
        _option = fcUIEventButton.EventClick(gameObject, _btn_option, fcE_SOUND_TYPE.Button);
		_request = fcUIEventButton.EventClick(gameObject, _btn_request, fcE_SOUND_TYPE.Button);
		_register = fcUIEventButton.EventClick(gameObject, _btn_register, fcE_SOUND_TYPE.Button);
        _go_save_btn = fcUIEventButton.EventClick(gameObject, _btn_intro_save, fcE_SOUND_TYPE.Button);
        _go_change_master_btn = fcUIEventButton.EventClick(gameObject, _btn_change_master, fcE_SOUND_TYPE.Button);

        _guild_btns = fcGameObject.FindChild(gameObject, "Guild_btn");
		_new_guild_request = fcGameObject.FindChild(gameObject, "NewRequest");
		_select_intro = fcGameObject.FindChild(gameObject, "Introduction_Select");
        _select_notice = fcGameObject.FindChild(gameObject, "Notice_Select");
		// For i from 0 to 3, the name is built as "Icon_0" plus i+1, which gives Icon_01 through
		// Icon_04.
		for(int i=0;i<4;i++)
		{
			fcGameObject.FindComponent<UITexture>(gameObject, "Icon_0" + (i+1).ToString(), ref _icon[i], false);
		}
		fcGameObject.FindComponent<fcUIM_Guild_ScrollView>(gameObject, "Guild_ScrollView", ref _scrollview, false);
		fcGameObject.FindComponent<fcUIM_Guild_Option>(gameObject, "Option", ref _optioin, false);
		fcGameObject.FindComponent<fcUIM_Guild_RequestList>(gameObject, "Request", ref _request_list, false);
		fcGameObject.FindComponent<fcUIM_Guild_RegisterWindow>(gameObject, "RegisterWindow", ref _register_window, false);
		fcGameObject.FindComponent<fcUIM_Guild_GradeChange>(gameObject, "ClassChange", ref _grade_change, false);
		fcGameObject.FindComponent<UITexture>(gameObject, "Flag", ref _flag, false);
        fcGameObject.FindComponent<UIInput>(gameObject, "Notice_Input", ref _notice, false);
        fcGameObject.FindComponent<UIInput>(gameObject, "Introduction_Input", ref _introduction, false);
        fcGameObject.FindComponent<UISprite>(_notice.gameObject, _input_bg_notice, ref _bg_notice, false);
        fcGameObject.FindComponent<UISprite>(_introduction.gameObject, _input_bg_intro, ref _bg_introduction, false);
        fcGameObject.FindComponent<UIScrollView>(_notice.gameObject, "ScrollView", ref _sv_notice, false);
        fcGameObject.FindComponent<UIScrollView>(_introduction.gameObject, "ScrollView", ref _sv_introduction, false);
        // A top pivot keeps the first lines of long text visible after SetChangeLabel calls
        // ResetPosition.
        _sv_notice.contentPivot = UIWidget.Pivot.Top;
        _sv_introduction.contentPivot = UIWidget.Pivot.Top;
        // Both the notice and the introduction are limited to 100 characters while the player
        // edits them.
        _notice.characterLimit = 100;
        _introduction.characterLimit = 100;
        // The sub-windows start hidden and open only through Event_Click or ChangeGrade.
        _new_guild_request.SetActive(false);
		_optioin.gameObject.SetActive(false);
		_request_list.gameObject.SetActive(false);
		_register_window.gameObject.SetActive(false);
		_grade_change.gameObject.SetActive(false);
        _go_save_btn.SetActive(false);
        _new_guild_request.SetActive(false);
        ResetUILabel();
    }
    /// <summary>
    /// Sets the static captions from text keys. The shop caption key is "GT_ShopName_" followed by
    /// the part index of the guild shop, so a part of 2 gives "GT_ShopName_2".
    /// </summary>
    public void ResetUILabel()
    {
        fcUIManager.Instance.SetUILabel(gameObject, "GuildMaster_Label", "GT_Guild_MASTER", true);
        fcUIManager.Instance.SetUILabel(gameObject, "GuildPersons_Label", "GT_Guild_MemberCount", true);
        fcUIManager.Instance.SetUILabel(gameObject, "GuildType_Label", "GT_Guild_Type", true);
        fcUIManager.Instance.SetUILabel(gameObject, "Criteria_Label", "GT_Guild_Criteria", true);
        fcUIManager.Instance.SetUILabel(gameObject, "GuildPoint_Label", "GT_Guild_GuildPoint", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_option, "GT_Guild_Option", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_request, "GT_Guild_Request", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_shop, "GT_ShopName_" + fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Guild).ToString(), true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_secession, "GT_Guild_Secession", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_register, "GT_Guild_Register", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_intro_save, "GT_Change", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_sort_level, "GT_Sort_Level", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_sort_login, "GT_Sort_LoginTime", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_sort_normal, "GT_Sort_Normal", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_change_master, "GT_Guild_Change_Master", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _tab_intro, "GT_Guild_Introduction", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _tab_notice, "GT_Guild_Notice", true);
    }
    #region override
    /// <summary>
    /// On entry, any edit in progress loses its save button, the point and name labels refresh from
    /// the player's cached guild, and the shop button appears only while the guild dungeon content
    /// flag is on.
    /// </summary>
    public override void ChangePart()
	{
        _go_save_btn.SetActive(false);
		UpdateLabel();
        _go_shop_btn.SetActive(fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon));
	}
	/// <summary>
	/// Closes every open sub-window in one pass. Inside the option window, icon making closes
	/// before the option window itself. The select popup closes whenever it is set, whether or not
	/// it is active.
	/// </summary>
	public override void ClosePart()
	{
		if(_register_window!=null&&_register_window.gameObject.activeSelf)
		{
			_register_window.Close();
		}
		if(_grade_change != null&&_grade_change.gameObject.activeSelf)
		{
			_grade_change.Close();
		}
		if(_optioin !=null && _optioin.gameObject.activeSelf)
		{
			if(_optioin.p_icon_making != null && _optioin.p_icon_making.gameObject.activeSelf)
			{
				_optioin.p_icon_making.Close();
			}
			_optioin.Close();
		}
		if(_request_list != null && _request_list.gameObject.activeSelf)
		{
			_request_list.Close();
		}
        if(_select_popup != null)
        {
            _select_popup.Close();
        }
    }
	/// <summary>
	/// Closes only the topmost open sub-window per call, checked in the order register, grade
	/// change, icon making, option, request list. It returns true when a window was closed and
	/// false when nothing was open, so the caller can then handle back itself. The select popup is
	/// not considered here.
	/// </summary>
	public override bool OnBack()
	{
        if (_register_window != null && _register_window.gameObject.activeSelf)
        {
            _register_window.Close();
            return true;
        }
        if (_grade_change != null && _grade_change.gameObject.activeSelf)
        {
            _grade_change.Close();
            return true;
        }
        if (_optioin != null && _optioin.gameObject.activeSelf)
        {
            if (_optioin.p_icon_making != null && _optioin.p_icon_making.gameObject.activeSelf)
            {
                _optioin.p_icon_making.Close();
                return true;
            }
            _optioin.Close();
            return true;
        }
        if (_request_list != null && _request_list.gameObject.activeSelf)
        {
            _request_list.Close();
            return true;
        }
        return false;
	}
	#endregion
		
	void Event_Click (string strName)
	{
		if(strName == _btn_option)
		{
            // Asset colliders on the title bar are turned off before each overlay window opens.
            fcUIManager.Instance.p_titlebar.AssetCollider(false);
            _optioin.gameObject.SetActive(true);
			_optioin.AddInfo(_guild_info);
		}
		else if(strName == _btn_request)
		{
            fcUIManager.Instance.p_titlebar.AssetCollider(false);
            _request_list.gameObject.SetActive(true);
			_request_list.SetData();
		}
        else if (strName == _btn_shop)
        {
            // Stores the current UI type and part as the reservation scene, then switches to the
            // shop scene and opens the guild shop's part.
            fcUIManager.Instance.SetReservationScene((fcE_UI_TYPE)fcUIManager.Instance.m_iCurUIType, fcUIManager.Instance.m_iCurPart);
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
            fcUIManager.Instance.p_shop_ui.ChangeScene(fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Guild));
        }
        else if(strName == _btn_register)
		{
			// 50 is the member cap, also used by AddGuildInfo, UpdateUI and SetMemberCount. Clicks
			// on a full guild or one with joining disabled are ignored silently. AUTO guilds get a
			// join request with an empty message, and every other join type opens the register
			// window.
			if(_guild_info.public_info.member_count >= 50)
            {
                return;
            }
			if(_guild_info.public_info.join_info.join_type == (int)fcE_GUILD_JOIN_TYPE.DISABLE)
			{
				return;
			}
			if(_guild_info.public_info.join_info.join_type == (int)fcE_GUILD_JOIN_TYPE.AUTO)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_RequestToJoinGuildReq(_guild_info.public_info.no, string.Empty);
			}
			else
			{
                fcUIManager.Instance.p_titlebar.AssetCollider(false);
                _register_window.gameObject.SetActive(true);
				_register_window.SetGuildInfo(_guild_info);
			}
		}
		else if(strName == _btn_secession)
		{
            // A master who is the only member may delete the guild, but only if a guild match has
            // not started and only after confirming. A master with other members gets an error.
            // Any other grade is asked to confirm, then quits with the player's own player number.
            if (fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.MASTER && _guild_info.public_info.member_count <= 1)
            {
                if(fcPlayerInfo.Instance.p_guild_info._is_guildmatch_start)
                {
                    fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_GuildMatch_Error_DeleteGuild", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }

                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Message_9", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
                {
                    if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        fcNetManager.Instance.m_packetHandler_Guild.Packet_DeleteGuildReq();
                    }
                });
            }
            else if(fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.MASTER)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Error_Message_8", fcE_MESSAGE_BOX_TYPE.OK);
            }
            else
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Message_4", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
                {
                    if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        fcNetManager.Instance.m_packetHandler_Guild.Packet_QuitGuildReq(fcPlayerInfo.Instance.p_base_info.m_player_no);
                    }
                });
            }
		}
        else if(strName == _tab_intro)
        {
            // Both tabs show text from the player's own cached guild, not from _guild_info, so
            // they are refused in visit mode. The notice tab also shows a message when refused.
            if (_is_visit)
                return;
            SetChangeLabel(false, fcPlayerInfo.Instance.p_guild_info._guild_info.public_info.introduction);
        }
        else if (strName == _tab_notice)
        {
            if (_is_visit)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Private_Notify", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
            SetChangeLabel(true, fcPlayerInfo.Instance.p_guild_info._guild_info.notice);
        }
        else if(strName == _input_notice || strName == _input_bg_notice)
        {
            if (_is_visit)
                return;
            // Only a master or staff member can enter edit mode. Any other grade gets the box
            // deselected and the save button hidden.
            if (fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.MASTER || fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.STAFF)
            {
                _notice.isSelected = true;
                _is_change_notice = true;
                _go_save_btn.SetActive(true);
            }
            else
            {
                _notice.isSelected = false;
                _go_save_btn.SetActive(false);
            }
        }
        else if(strName == _input_intro || strName == _input_bg_intro)
        {
            if (_is_visit)
                return;
            if (fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.MASTER || fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.STAFF)
            {
                _introduction.isSelected = true;
                _is_change_notice = false;
                _go_save_btn.SetActive(true);
            }
            else
            {
                _introduction.isSelected = false;
                _go_save_btn.SetActive(false);
            }
        }
        else if(strName == _btn_intro_save)
        {
            // If the label still shows the placeholder text, an empty string is sent instead, so
            // the placeholder is never saved. For example, a guild with no notice displays the
            // GT_Guild_NoNotice text, and saving it unchanged sends "". Both boxes are deselected
            // afterwards.
            if(_is_change_notice)
            {
                fcNetManager.Instance.m_packetHandler_Guild.Packet_SetGuildNoticeReq(_notice.label.text == fcGameText.Instance.GetText("GT_Guild_NoNotice", true) ? string.Empty : _notice.label.text);
            }
            else
            {
                fcNetManager.Instance.m_packetHandler_Guild.Packet_SetGuildIntroductionReq(_introduction.label.text == fcGameText.Instance.GetText("GT_Guild_NoIntroduction", true) ? string.Empty : _introduction.label.text);
            }
            _notice.isSelected = false;
            _introduction.isSelected = false;
        }
        else if(strName == _btn_sort_level)
        {
            // Each sort button rebuilds the member list with its own sort type.
            _scrollview.CreateShortItem(fcE_SORT_TYPE.Level, false);
        }
        else if(strName == _btn_sort_login)
        {
            _scrollview.CreateShortItem(fcE_SORT_TYPE.LoginTime, false);
        }
        else if(strName == _btn_sort_normal)
        {
            _scrollview.CreateShortItem(fcE_SORT_TYPE.Normal, false);
        }
        else if(strName == _btn_change_master)
        {
            // The take-over request is sent only after the player confirms with OK.
            fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Change_Master_Contents", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
            {
                if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    return;
                fcNetManager.Instance.m_packetHandler_Guild.Packet_TakeOverGuildMasterReq();
            });
        }
    }
	/// <summary>
	/// Both branches request data for guild_no. In visit mode, the register button shows only when
	/// the player's guild number is 0, meaning the player is in no guild, and the guild buttons are
	/// hidden. For the player's own guild, register is hidden and the guild buttons are shown.
	/// </summary>
	public void SetSceneType(long guild_no, bool is_visit = false)
	{
		_is_visit = is_visit;
		if(is_visit)
		{
			_register.SetActive(fcPlayerInfo.Instance.p_guild_info._guild_no == 0);
			_guild_btns.SetActive(false);
			fcNetManager.Instance.m_packetHandler_Guild.Packet_GetGuildInfoReq(guild_no);
		}
		else
		{
			_register.SetActive(false);
			_guild_btns.SetActive(true);
			fcNetManager.Instance.m_packetHandler_Guild.Packet_GetGuildInfoReq(guild_no);
		}
	}
	/// <summary>
	/// The join type's enum name forms the text key, so AUTO reads "GT_Guild_AUTO". A required
	/// level of 30 shows the level caption followed by " 30 Lv", and a level of 0 or less shows the
	/// no-condition key.
	/// </summary>
	public void AddGuildInfo(GuildInfo ack)
	{
		_guild_info = ack;
		fcE_GUILD_JOIN_TYPE join_type = (fcE_GUILD_JOIN_TYPE)_guild_info.public_info.join_info.join_type;
		fcUIManager.Instance.SetUILabel(gameObject, "Type_Label", fcGameText.Instance.GetText("GT_Guild_" + join_type.ToString(), true), false);

        if (_guild_info.public_info.join_info.acceptable_leader_hero_level > 0)
        {
            fcUIManager.Instance.SetUILabel(gameObject, "Criteria_Value_Label", fcGameText.Instance.GetText("GT_Battle_Zone_Score_Level", true) + " " + _guild_info.public_info.join_info.acceptable_leader_hero_level.ToString() + " Lv", false);
        }
        else
        {
            fcUIManager.Instance.SetUILabel(gameObject, "Criteria_Value_Label", "GT_Guild_Not_Condision", true);
        }
        fcUIManager.Instance.SetUILabel(gameObject, "GuildName_Label", "Lv." + _guild_info.public_info.level.ToString() + " " + fcNetManager.ConvertString(ack.public_info.name), false);
        SetNation((int)ack.public_info.nation_code);
        fcUIManager.Instance.SetGuildIcon(_icon, _guild_info.public_info.symbol.symbol);
        fcUIManager.Instance.SetUILabel(gameObject, "GuildPoint_Value_Label", fcGameText.Instance.GetNumberComma(ack.public_info.point), false);
		// When visiting, the register button's Disable overlay is shown if the player's hero is
		// below the required level, joining is disabled, or the guild has 50 or more members. For
		// the player's own guild, the notice tab is shown instead.
		if(_is_visit)
		{
			GameObject register_btn = fcGameObject.FindChild(gameObject, _btn_register);
			bool disable = false;
			if(_guild_info.public_info.join_info.acceptable_leader_hero_level > fcPlayerInfo.Instance.m_PlayerHero.p_level)
			{
				disable = true;
			}
			else if(join_type == fcE_GUILD_JOIN_TYPE.DISABLE)
			{
				disable = true;
			}
			else if(_guild_info.public_info.member_count >= 50)
			{
				disable = true;
			}
			fcGameObject.FindChild(register_btn, "Disable").SetActive(disable);
            SetChangeLabel(false, ack.public_info.introduction);
		}
		else
		{
            SetChangeLabel(true, ack.notice);
        }
		// This only turns the new-request marker on. Awake hides it and nothing in this class
		// turns it off.
		if(fcPlayerInfo.Instance.p_guild_info._new_guild_request)
		{
			_new_guild_request.SetActive(true);
		}
	}
	/// <summary>
	/// Refreshes only when the displayed guild is the player's own and its cached data exists. The
	/// values come from that cache, so a visited guild's labels are left alone.
	/// </summary>
	private void UpdateLabel()
	{
        if (_guild_info == null)
            return;
        if(_guild_info.public_info.no != fcPlayerInfo.Instance.p_guild_info._guild_no)
        {
            return;
        }
        if (fcPlayerInfo.Instance.p_guild_info._guild_info == null)
            return;
        fcUIManager.Instance.SetUILabel(gameObject, "GuildPoint_Value_Label", fcGameText.Instance.GetNumberComma(fcPlayerInfo.Instance.p_guild_info._guild_info.public_info.point), false);
        fcUIManager.Instance.SetUILabel(gameObject, "GuildName_Label", "Lv." + fcPlayerInfo.Instance.p_guild_info._guild_info.public_info.level.ToString() + " " + fcPlayerInfo.Instance.p_guild_info._guild_name, false);
    }
	public void SetNation(int nation_code)
	{
        fcUIManager.Instance.SetFlagDataUI(_flag, nation_code);
	}
	/// <summary>
	/// Shows the count against the fixed cap, so 12 members reads "12/50".
	/// </summary>
	public void UpdateUI()
	{
		fcUIManager.Instance.SetUILabel(gameObject, "GuildPersonsCount_Label", _guild_info.public_info.member_count.ToString() + "/" + 50.ToString(), false);
    }
    /// <summary>
    /// Stores the grade on the guild UI, which the edit and secession checks read later. It hides
    /// request, option and change-master first. A master gets request and option back and returns
    /// before the inactivity check. Staff get request. For every other grade, the loop looks at the
    /// first master in the member list and stops at once if that master is logged in.
    /// </summary>
    public void AddMyGradeType(fcE_GUILD_MEMBER_GRADE Type)
    {
        fcUIManager.Instance.p_guild_ui.p_my_grade = Type;
        _request.SetActive(false);
        _option.SetActive(false);
        _go_change_master_btn.SetActive(false);
        if (Type == fcE_GUILD_MEMBER_GRADE.MASTER)
        {
            _request.SetActive(true);
            _option.SetActive(true);
            return;
        }
        if(Type == fcE_GUILD_MEMBER_GRADE.STAFF)
        {
            _request.SetActive(true);
        }
        foreach (var item in fcPlayerInfo.Instance.p_guild_info._guild_member_list)
        {
            fcE_GUILD_MEMBER_GRADE grade = (fcE_GUILD_MEMBER_GRADE)item.grade;
            if (grade != fcE_GUILD_MEMBER_GRADE.MASTER)
                continue;
            if (item.login)
                break;
            // The logout timestamp is shifted by the machine's current UTC offset, passed through
            // GetTransLocalTime, then subtracted from DateTime.Now. A master who logged out two
            // hours ago gives 7200 seconds.
            DateTime time = fcGameText.Instance.FromTimestamp((int)item.logout_time_seconds);
            int temp = (int)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds;
            DateTime logout = time.AddSeconds(temp);
            DateTime GmtTime = fcPlayerInfo.Instance.GetTransLocalTime(logout);
            TimeSpan timeGab = DateTime.Now - GmtTime;
            int second_time = (int)timeGab.TotalSeconds;
            // Passing the member threshold shows the button for any non-master grade. Passing the
            // separate staff threshold shows it only for staff.
            if (second_time >= fcDataManager.Instance._other_data._guild_master_change_time_member)
            {
                _go_change_master_btn.SetActive(true);
            }
            if (second_time >= fcDataManager.Instance._other_data._guild_master_change_time)
            {
                if (Type == fcE_GUILD_MEMBER_GRADE.STAFF)
                {
                    _go_change_master_btn.SetActive(true);
                }
            }
            break;
        }
        
    }
	/// <summary>
	/// Applies an option edit locally. The labels change as in AddGuildInfo, and the symbol is
	/// copied into both the displayed guild and the player's cached guild. Only the first
	/// option_data.symbol.Length entries are copied, so both target arrays must be at least that
	/// long. The join type and level are then written to _guild_info.
	/// </summary>
	public void SetChangeOption(fcPacket_SetGuildInfoReq option_data)
	{
		fcE_GUILD_JOIN_TYPE join_type = (fcE_GUILD_JOIN_TYPE)option_data.join_type;
		fcUIManager.Instance.SetUILabel(gameObject, "Type_Label", fcGameText.Instance.GetText("GT_Guild_" + join_type.ToString(), true), false);
		if(option_data.acceptable_leader_hero_level > 0)
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Criteria_Value_Label", fcGameText.Instance.GetText("GT_Battle_Zone_Score_Level", true) + " " + option_data.acceptable_leader_hero_level.ToString() + " Lv", false);
		}
		else
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Criteria_Value_Label", "GT_Guild_Not_Condision", true);
		}

        for (int i=0;i<option_data.symbol.Length;i++)
        {
            _guild_info.public_info.symbol.symbol[i] = option_data.symbol[i];
            fcPlayerInfo.Instance.p_guild_info._guild_info.public_info.symbol.symbol[i] = option_data.symbol[i];
        }
        fcUIManager.Instance.SetGuildIcon(_icon, _guild_info.public_info.symbol.symbol);
		_guild_info.public_info.join_info.join_type = option_data.join_type;
		_guild_info.public_info.join_info.acceptable_leader_hero_level = option_data.acceptable_leader_hero_level;
	}
	/// <summary>
	/// Opens the grade change window for one member, with the title bar colliders turned off as for
	/// the other overlays.
	/// </summary>
	public void ChangeGrade(GuildMemberInfo info)
	{
        fcUIManager.Instance.p_titlebar.AssetCollider(false);
        _grade_change.gameObject.SetActive(true);
		_grade_change.SetData(info);
	}
	/// <summary>
	/// Converts the raw character data with ConvertString, then calls the string overload.
	/// </summary>
	public void SetChangeLabel(bool is_notice, char[] contents)
	{
		SetChangeLabel(is_notice, fcNetManager.ConvertString(contents));
	}
	/// <summary>
	/// Hides both tabs, both boxes and the save button, then shows only the requested side, so any
	/// unsaved edit is dropped. Empty contents are replaced by the placeholder text. The background
	/// sprite takes the label's height before the scroll view resets, so the scrollable area
	/// matches the text.
	/// </summary>
	public void SetChangeLabel(bool is_notice, string contents)
	{
        _select_notice.SetActive(false);
        _select_intro.SetActive(false);
        _introduction.gameObject.SetActive(false);
        _notice.gameObject.SetActive(false);
        _go_save_btn.SetActive(false);
        if (is_notice)
        {
            _select_notice.SetActive(true);
            _notice.gameObject.SetActive(true);
            _notice.value = contents != string.Empty ? contents : fcGameText.Instance.GetText("GT_Guild_NoNotice", true);
            _bg_notice.height = _notice.label.height;
            _sv_notice.ResetPosition();
        }
        else
        {
            _select_intro.SetActive(true);
            _introduction.gameObject.SetActive(true);
            _introduction.value = contents != string.Empty ? contents : fcGameText.Instance.GetText("GT_Guild_NoIntroduction", true);
            _bg_introduction.height = _introduction.label.height;
            _sv_introduction.ResetPosition();
        }
    }
	/// <summary>
	/// Only in visit mode, the Disable overlay follows the size of the other guild's member list
	/// alone, with 50 or more disabling it. Level and join type are not checked here, unlike in
	/// AddGuildInfo.
	/// </summary>
	public void SetMemberCount()
	{
		if(_is_visit)
		{
			GameObject register_btn = fcGameObject.FindChild(gameObject, _btn_register);
			bool disable = false;
			disable = fcPlayerInfo.Instance.p_guild_info._other_guild_member_list.Count >= 50;
			fcGameObject.FindChild(register_btn, "Disable").SetActive(disable);
		}
	}
}
