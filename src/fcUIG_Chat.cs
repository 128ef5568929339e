/*
 * Drives the game's chat panel: a compact bar that is always shown, and a full panel with one chat
 * window per tab plus a notices window, all created in Awake. Incoming text goes through AddChat.
 * AddChat places it in the All window and in the matching tab window, and also shows it briefly as
 * a sliding one-line preview. Outgoing text goes through SendChat. SendChat checks a chat block, a
 * one-second flood delay, length and slash commands, then sends one network packet chosen by chat
 * type and records the text in a history popup. The field _chat_type holds the current tab.
 * ChangeUI and ChangeChatType set it, and SetUI, SelectTab, SendChat and Invoke_Process read it.
 * The file also fills the macro chat popups and keeps one speech bubble per character name in
 * battle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


/// <summary>
/// Overrides OnBack and ChangeScene from fcUIGlobal. Event_Click tells buttons apart by comparing
/// their names with the static name fields below.
/// </summary>
public class fcUIG_Chat : fcUIGlobal
{
	GameObject	_go_chat_ui;
	GameObject	_go_simple_chat_ui;
	GameObject	_go_macro_chat;
	GameObject	_go_macro_chat_party_room;
	GameObject	_go_macro_chat_set;
	GameObject	_go_new_message;
	GameObject	_go_new_whisper_message;
	/// <summary>
	/// Set by AddChat when a whisper arrives while the full panel is hidden. When the open tween
	/// ends, ToggleUI uses it to show the whisper badge, unless the Whisper tab is current, and
	/// then clears it.
	/// </summary>
	bool		_whisper_message = false;
	GameObject	_go_chat_button;
	TweenPosition	_tw_pos;
	GameObject	_go_line_chat_show_pos;
	GameObject	_go_line_chat_hide_pos;
	UILabel		_line_chat_msg;
	UISprite	_line_chat_bg;

	UIInput		_ChatInput;
	UIInput		_ChatInput_Party;
	/// <summary>
	/// Both arrays are indexed by casting a chat type to int. Awake fills the windows only for All,
	/// Whisper, Guild and Party, and collects the toggles for the same four types.
	/// </summary>
	UIToggle[]	_tap_btn	= new UIToggle[(int)fcE_CHAT_TYPE.Max];
	fcUIG_Chat_types[]	_chat_ui = new fcUIG_Chat_types[(int)fcE_CHAT_TYPE.Max];
	/// <summary>
	/// The key is the hash code of the character's p_name, so AddBubble reuses one bubble per name.
	/// ClearBubble destroys the bubbles and empties the map.
	/// </summary>
	Dictionary<int, fcUIG_SpeechBubble> _speech_bubble_list = new Dictionary<int, fcUIG_SpeechBubble>();

	/// <summary>
	/// The tab in use. It defaults to All, and Awake checks the matching toggle from this value.
	/// </summary>
	fcE_CHAT_TYPE	_chat_type = fcE_CHAT_TYPE.All;

	static string	_BtnSend = "Btn_Send";
	static string	_btn_show_chat = "Btn_ShowChatUI";
	static string	_btn_close = "Btn_Close";

	static string	_btn_all = "Btn_All";
	static string	_btn_whisper = "Btn_Whisper";
	static string	_btn_guild = "Btn_Guild";
	static string	_btn_party = "Btn_Party";

	static string	_btn_macro_set = "Btn_MacroSet";

	static string	_btn_bg = "BlackBG";

	fcUIG_Chat_Notices	_chat_notices;
	/// <summary>
	/// The last whisper recipient. SendChat sets it after a whisper packet is sent.
	/// </summary>
	string			_send_whisper = string.Empty;
	fcUITween	_tw;
	fcUITween	_tp_macro_btn;

	UIPopupList		_regist_chat_list;
	UIPopupList		_macro_chat_list;
	UIPopupList		_macro_chat_list_party_room;

	/// <summary>
	/// Each flag lets the matching onChange handler ignore its first event and act only on later
	/// ones.
	/// </summary>
	bool		_first_skip_macro = false;
	bool		_first_skip_macro_party_room = false;

	/// <summary>
	/// Greater than zero while the flood delay runs. SendChat sets it to 1, and Delay_Chat sets it
	/// back to 0 after that many real-time seconds.
	/// </summary>
	float		_chat_time = 0f;

	// 길드의 경우 길드 이름을 출력할 UILabel
	UILabel		_guild_name_label;

	// tab button table
	UITable		_tab_button_table;

	// macro set
	fcUIG_MacroSet	_macro_set = null;

	// player select popup
	fcUIG_Chat_PlayerSelect_Popup	_select_popup = null;

	/// <summary>
	/// Reflects only the full panel. The compact bar is not checked.
	/// </summary>
	public bool	p_is_active
	{ get { return _go_chat_ui.activeSelf; } }

	public string	p_chat_value
	{ get { return _ChatInput.value; } set { _ChatInput.value = value; } }

	public fcE_CHAT_TYPE	p_chat_type
	{ get { return _chat_type; } }

	public fcUIG_Chat_All	p_chat_all
	{ get { return (fcUIG_Chat_All)_chat_ui[(int)fcE_CHAT_TYPE.All]; } }

	public fcUIG_Chat_Whisper	p_chat_whisper
	{ get { return (fcUIG_Chat_Whisper)_chat_ui[(int)fcE_CHAT_TYPE.Whisper]; } }

	public fcUIG_Chat_Guild	p_chat_guild
	{ get { return (fcUIG_Chat_Guild)_chat_ui[(int)fcE_CHAT_TYPE.Guild]; } }

	public fcUIG_Chat_Party	p_chat_party
	{ get { return (fcUIG_Chat_Party)_chat_ui[(int)fcE_CHAT_TYPE.Party]; } }

	public UILabel	p_guild_name_label
	{
		get { return _guild_name_label; }
		set { _guild_name_label = value; }
	}

	public string	p_send_whisper
	{
		get { return _send_whisper; }
		set { _send_whisper = value; }
	}

	public fcUIG_Chat_PlayerSelect_Popup	p_select_popup
	{
		get { return _select_popup; }
		set { _select_popup = value; }
	}

	/// <summary>
	/// Every field that later methods use is looked up or created here, so Start, ToggleUI and the
	/// event handlers depend on Awake having run first.
	/// </summary>
	void	Awake( )
	{
		fcGameObject.FindComponent<UIInput>( gameObject, "InputChat", ref _ChatInput, false );
		fcGameObject.FindComponent<UIInput>( gameObject, "InputPartyChat", ref _ChatInput_Party, false );
		fcGameObject.FindComponent<fcUITween>( gameObject, "ChatUI", ref _tw, true );

		fcGameObject.FindComponent<UILabel>( gameObject, "Guild_Label", ref _guild_name_label, false );

		_go_chat_ui = fcGameObject.FindChild( gameObject, "ChatUI" );
		_go_simple_chat_ui = fcGameObject.FindChild(gameObject, "SimpleChatUI" );
		_go_chat_button = fcGameObject.FindChild( _go_simple_chat_ui, _btn_show_chat );

		// 채팅타입별 채팅창 생성 
		GameObject	go = null;
		// Creates one child object per chat type index, named for example "chat_obj_Guild", and
		// adds the window component that matches the type.
		for ( int i = 0; i < (int)fcE_CHAT_TYPE.Max; i++ )
		{
			go = new GameObject();
			go.transform.parent = gameObject.transform;
			go.name = "chat_obj_" + ( (fcE_CHAT_TYPE)i ).ToString();

			if ( (fcE_CHAT_TYPE)i == fcE_CHAT_TYPE.All )
			{
				_chat_ui[(int)i] = go.AddComponent<fcUIG_Chat_All>();
			}
			else if ( (fcE_CHAT_TYPE)i == fcE_CHAT_TYPE.Whisper )
			{
				_chat_ui[(int)i] = go.AddComponent<fcUIG_Chat_Whisper>();
			}
			else if ( (fcE_CHAT_TYPE)i == fcE_CHAT_TYPE.Guild )
			{
				_chat_ui[(int)i] = go.AddComponent<fcUIG_Chat_Guild>();
			}
			else if ( (fcE_CHAT_TYPE)i == fcE_CHAT_TYPE.Party )
			{
				_chat_ui[(int)i] = go.AddComponent<fcUIG_Chat_Party>();
			}
		}

		// Notices Chat
		go = new GameObject();
		// The notices window is separate from the tab array, so loops over _chat_ui never reach
		// it.
		go.transform.parent = gameObject.transform;
		go.name = "chat_obj_" + "Notices";
		_chat_notices = go.AddComponent<fcUIG_Chat_Notices>();


		fcUIEventButton.EventClick( gameObject, _BtnSend, fcE_SOUND_TYPE.Button );			// 채팅 전송 버튼
		fcUIEventButton.EventClick( gameObject, _btn_show_chat, fcE_SOUND_TYPE.Button );	// ChatShow 버튼
		fcUIEventButton.EventClick( gameObject, _btn_close, fcE_SOUND_TYPE.Button );		// ChatClose 버튼
		fcUIEventButton.EventClick( gameObject, _btn_macro_set, fcE_SOUND_TYPE.Button );	// 매크로 설정 버튼
		// Clicks on the black background close the panel like Btn_Close. Its fcUIEventButton, when
		// present, also gets m_is_right_click set.
		GameObject	go_bg = fcUIEventButton.EventClick( gameObject, _btn_bg, fcE_SOUND_TYPE.Button );	// 배경 버튼
		fcUIEventButton	event_button = go_bg.GetComponent<fcUIEventButton>();
		if ( event_button != null )
			event_button.m_is_right_click = true;

		fcGameObject.FindComponent<fcUITween>( gameObject, _btn_macro_set, ref _tp_macro_btn, true );

		// 채팅 탭 버튼 이벤트 처리
		go = fcUIEventButton.EventClick( gameObject, _btn_all, fcE_SOUND_TYPE.Button );
		// The toggle is read from the object that EventClick returns. Each tab button must
		// therefore carry a UIToggle.
		_tap_btn[(int)fcE_CHAT_TYPE.All] = go.GetComponent<UIToggle>();
		go = fcUIEventButton.EventClick( gameObject, _btn_whisper, fcE_SOUND_TYPE.Button );
		_tap_btn[(int)fcE_CHAT_TYPE.Whisper] = go.GetComponent<UIToggle>();
		go = fcUIEventButton.EventClick( gameObject, _btn_guild, fcE_SOUND_TYPE.Button );
		_tap_btn[(int)fcE_CHAT_TYPE.Guild] = go.GetComponent<UIToggle>();
		go = fcUIEventButton.EventClick( gameObject, _btn_party, fcE_SOUND_TYPE.Button );
		_tap_btn[(int)fcE_CHAT_TYPE.Party] = go.GetComponent<UIToggle>();


		// 입력 윈도우 설정
		_ChatInput.defaultText = string.Empty;		// 기본 세팅
		// Both inputs submit through OnSubmit, so pressing enter in either one follows the same
		// path as the Send button.
		_ChatInput.onSubmit.Add( new EventDelegate( OnSubmit ) );
		_ChatInput_Party.defaultText = string.Empty;		// 기본 세팅
		_ChatInput_Party.onSubmit.Add( new EventDelegate( OnSubmit ) );


		// Must come after the toggles are collected above. _chat_type is still All at this point.
		_tap_btn[(int)_chat_type].value = true;	// 디폴트 채팅 타입

		fcGameObject.FindComponent<UILabel>( gameObject, "LineMessage", ref _line_chat_msg, false );
		fcGameObject.FindComponent<UISprite>( gameObject, "LineBG", ref _line_chat_bg, false );
		fcGameObject.FindComponent<TweenPosition>( gameObject, "LineChat", ref _tw_pos, false );
		_go_line_chat_show_pos = fcGameObject.FindChild( gameObject, "LineChat_ShowPos" );
		_go_line_chat_hide_pos = fcGameObject.FindChild( gameObject, "LineChat_HidePos" );
		// The preview label slides from the hide anchor to the show anchor. The tween stays
		// disabled until ShowLineChat plays it.
		_tw_pos.from = _go_line_chat_hide_pos.transform.localPosition;
		_tw_pos.to = _go_line_chat_show_pos.transform.localPosition;
		_tw_pos.enabled = false;

		// 입력했던 채팅 리스트 초기화
		fcGameObject.FindComponent<UIPopupList>( gameObject, "ShowChatList", ref _regist_chat_list, false );
		// Selecting a history entry copies it into the active input (OnChangeRegistChat).
		EventDelegate.Add( _regist_chat_list.onChange, OnChangeRegistChat );

		// 월드 - 매크로 채팅 초기화
		GameObject macro_chat = fcGameObject.FindChild(gameObject, "MacroChat");
		fcGameObject.FindComponent<UIPopupList>( macro_chat, "ShowMacroChatList", ref _macro_chat_list, false );
		EventDelegate.Add( _macro_chat_list.onChange, OnChangeMacroChat );
		// Emptied here and filled from the user's macro list the first time ShowMacroChat(true)
		// finds it empty.
		_macro_chat_list.items.Clear();
		_go_macro_chat = _macro_chat_list.transform.parent.gameObject;

		// 파티채팅 - 매크로 채팅 초기화
		macro_chat = fcGameObject.FindChild(gameObject, "MacroChat2");
		fcGameObject.FindComponent<UIPopupList>( macro_chat, "ShowMacroChatList", ref _macro_chat_list_party_room, false );
		EventDelegate.Add( _macro_chat_list_party_room.onChange, OnChangeMacroChatInPartyRoom );
		_macro_chat_list_party_room.items.Clear();
		_go_macro_chat_party_room = _macro_chat_list_party_room.transform.parent.gameObject;

		macro_chat.SetActive(false);

		fcUIPopupListEvent	umped = null;
		fcGameObject.FindComponent<fcUIPopupListEvent>( macro_chat, "ShowMacroChatList", ref umped, true );
		umped.AddReposition();
		// Opening the popup shows the macro-set button and plays its tween forward. Closing plays
		// the tween back and hides the button when the tween ends. Both callbacks read
		// _go_macro_chat_set when they run, which is why it can still be assigned further down.
		umped.AddShowCallback( delegate() {
			_go_macro_chat_set.SetActive( true );
			_tp_macro_btn.Forward( null );
		} );
		umped.AddCloseCallback( delegate() {
			_tp_macro_btn.Reverse(delegate() {
				_go_macro_chat_set.SetActive( false );
			});
		} );

		// Starts hidden; only the popup's show callback makes it visible.
		_go_macro_chat_set = fcGameObject.FindChild(gameObject, _btn_macro_set );
		_go_macro_chat_set.SetActive( false );

		// new message object
		_go_new_message = fcGameObject.FindChild(gameObject, "NewMessage");
		// The two badges start hidden. AddChat turns on the new-message badge, and ToggleUI turns
		// on the whisper badge.
		_go_new_whisper_message = fcGameObject.FindChild(gameObject, "NewWhisper");
		_go_new_message.SetActive(false);
		_go_new_whisper_message.SetActive(false);

		// Tab button object
		fcGameObject.FindComponent<UITable>( gameObject, "Tabs", ref _tab_button_table, false );


		ShowChatButton(false);		// 버튼 불러지기 전에 먼저 끔.
		// ChangeScene later shows the chat button for the Main and Battle scenes. The top-notice
		// request below is repeated by SetNotices.
		ShowMacroChat(false);		// 버튼 불러지기 전에 먼저 끔.

		// 공지사항 정보
		fcSingleton<fcNetManager>.Instance.m_WebHandler_Board.GetTopNotice( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
	}

	void	Start( )
	{
		// Tab and Send labels are set before the panel first appears.
		ResetUILabel();

		_go_simple_chat_ui.SetActive(true);
		// ToggleUI copies the full panel's state onto the compact bar, so the two must start
		// opposite each other, as set here.
		_go_chat_ui.SetActive(false);
	}

	/// <summary>
	/// Each tab label is the type's colour tag, then its emoticon, a space and the localized tab
	/// name. The Send button's text comes from the key GT_Chat_Send.
	/// </summary>
	public void	ResetUILabel()
	{
		string	disp_text = string.Empty;
		// 채팅 타입 버튼들
		disp_text = GetEmoticon(fcE_CHAT_TYPE.All, true) + " " + GetChatTypeString(fcE_CHAT_TYPE.All);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_all, disp_text, false );

		disp_text = GetEmoticon(fcE_CHAT_TYPE.Whisper, true) + " " + GetChatTypeString(fcE_CHAT_TYPE.Whisper);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_whisper, disp_text, false );

		disp_text = GetEmoticon(fcE_CHAT_TYPE.Guild, true) + " " + GetChatTypeString(fcE_CHAT_TYPE.Guild);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_guild, disp_text, false );

		disp_text = GetEmoticon(fcE_CHAT_TYPE.Party, true) + " " + GetChatTypeString(fcE_CHAT_TYPE.Party);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_party, disp_text, false );

		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _BtnSend, "GT_Chat_Send", true );
	}

	/// <summary>
	/// Whisper_To and Whisper_From share the Whisper wording, so the text key is always one of the
	/// "GT_Chat_Tap_" names of the four tabs.
	/// </summary>
	string	GetChatTypeString(fcE_CHAT_TYPE type)
	{
		if ( ( type == fcE_CHAT_TYPE.Whisper_To ) || ( type == fcE_CHAT_TYPE.Whisper_From ) )
			type = fcE_CHAT_TYPE.Whisper;

		return fcSingleton<fcGameText>.Instance.GetText( "GT_Chat_Tap_" + type.ToString(), true );
	}

	// 뒤로가기
	public override bool	OnBack()
	{
		// Closes one layer per back press, innermost first: the macro setup, then the player
		// select popup, then the first chat window whose OnBack returns true, and finally the
		// panel itself. Returns false only when the panel was not open, leaving the back press to
		// the caller.
		if ( p_is_active == true )
		{
			if ( ( _macro_set != null ) && ( _macro_set.gameObject.activeSelf == true ) )
			{
				_macro_set.Show( false );
				return true;
			}

			// 귓속말 셀렉트 팝업도
			if ( _select_popup != null && _select_popup.gameObject.activeSelf == true )
			{
				_select_popup.Show( false );
				return true;
			}

			foreach ( fcUIG_Chat_types back_chat_ui in _chat_ui )
			{
				if ( back_chat_ui.OnBack() == true )
					return true;
			}

			// 채팅창을 끔.
			ToggleUI();
			return true;
		}

		return false;
	}

	// 강제로 채팅창 닫기.
	public void	Close( )
	{
		// Unlike OnBack, this closes the macro setup and the select popup together and then hides
		// the panel. Chat windows are not asked to handle a back press.
		if ( p_is_active == true )
		{
			if ( ( _macro_set != null ) && ( _macro_set.gameObject.activeSelf == true ) )
			{
				_macro_set.Show( false );
			}

			// 귓속말 셀렉트 팝업도
			if ( _select_popup != null && _select_popup.gameObject.activeSelf == true )
			{
				_select_popup.Show( false );
			}

			// 채팅창을 끔.
			ToggleUI();
		}
	}

	/// <summary>
	/// The chat button shows only in MainScene or BattleScene, and never while the UI type is
	/// M_Loading. The party-room macro popup appears only for M_Raid.
	/// </summary>
	public override void	ChangeScene( fcE_UI_TYPE type, int part )
	{
		if ( ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene ) && ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene ) )
			ShowChatButton(false);
		else if ( type == fcE_UI_TYPE.M_Loading )
			ShowChatButton(false);
		else
			ShowChatButton(true);

		if ( type == fcE_UI_TYPE.M_Raid )
		{
			_go_macro_chat_party_room.SetActive(true);
			SetMacroChatInPartyRoom();
		}
		else
		{
			_go_macro_chat_party_room.SetActive(false);
		}

		ChangeToggleButtonSprite();
	}

	void	SetMacroChatInPartyRoom()
	{
		// Fills the list only when it is empty, so repeated scene changes do not add duplicates.
		// ClearMacroItem empties it first to force a reload.
		if ( _macro_chat_list_party_room.items.Count == 0 )
		{
			foreach ( string item in fcSingleton<fcUserConfig>.Instance.p_macro_list )
			{
				_macro_chat_list_party_room.AddItem( item );
			}
		}
	}

	// 파티채팅 체크
	public bool	IsPartyChat()
	{
		// 파티채팅 체크
		// 파티방의 경우
		if ( fcSingleton<fcPartyManager>.Instance.p_party_info._no > 0 )
			return true;

		// 배틀중의 경우
		if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene )
		{
			// Party chat is available while in a party (party number above 0), or in a battle
			// scene on a BattleZone or TrainingZone mission. SetUI, ChangeUI and ParsingChat all
			// rely on this same test.
			if ( ( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.BattleZone ) ||
				( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone ) )
				return true;
		}

		return false;
	}

	void	SetUI()
	{
		// Hides every window and then shows only the current tab's window.
		foreach ( fcUIG_Chat_types chat_ui in _chat_ui )
			chat_ui.Show(false);

		_chat_ui[(int)_chat_type].Show(true);

		// A tab that has to be hidden is first switched off with Set(false), so a hidden tab is
		// never left checked. The guild tab needs a guild number above 0.
		if ( ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info != null ) &&
			( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0 ) )
		{
			_tap_btn[(int)fcE_CHAT_TYPE.Guild].gameObject.SetActive( true );
		}
		else
		{
			_tap_btn[(int)fcE_CHAT_TYPE.Guild].Set( false );
			_tap_btn[(int)fcE_CHAT_TYPE.Guild].gameObject.SetActive( false );
		}

		// 파티채팅 처리.
		if ( IsPartyChat() == true )
		{
			_tap_btn[(int)fcE_CHAT_TYPE.Party].gameObject.SetActive( true );
		}
		else
		{
			_tap_btn[(int)fcE_CHAT_TYPE.Party].Set( false );
			_tap_btn[(int)fcE_CHAT_TYPE.Party].gameObject.SetActive( false );
		}

		// 입력 내역 처리
		if ( _chat_type == fcE_CHAT_TYPE.Party )
		{
			_ChatInput_Party.gameObject.SetActive( true );
			_ChatInput.gameObject.SetActive( false );
		}
		else
		{
			_ChatInput_Party.gameObject.SetActive( false );
			_ChatInput.gameObject.SetActive( true );
		}

		// tab table refresh
		_tab_button_table.Reposition();


		// refresh content pivot
		Invoke( "Invoke_Process", 0.5f );
	}

	/// <summary>
	/// Runs 0.5 seconds after SetUI through Invoke. The index check matters because ChangeChatType
	/// can store any chat type in _chat_type.
	/// </summary>
	void	Invoke_Process()
	{
		if ( _chat_type < fcE_CHAT_TYPE.Max )
		{
			_chat_ui[(int)_chat_type].SetContentPivot();
		}
	}


	public void	SelectTab()
	{
		// Sets the toggle's value, then passes the tab button's name to the UI manager's toggle
		// group 1.
		_tap_btn[(int)_chat_type].value = true;

		// 채팅 타입별 버튼이름을 찾아서 체크
		string	tab_btn_name = _btn_all;
		if ( _chat_type == fcE_CHAT_TYPE.Whisper )
			tab_btn_name = _btn_whisper;
		else if ( _chat_type == fcE_CHAT_TYPE.Guild )
			tab_btn_name = _btn_guild;
		else if ( _chat_type == fcE_CHAT_TYPE.Party )
			tab_btn_name = _btn_party;

		fcSingleton<fcUIManager>.Instance.CheckToggleGroup( 1, tab_btn_name );
	}

	/// <summary>
	/// Tab types and both whisper directions get a "[tab name]" prefix; for example, a Guild "hi"
	/// becomes "[" plus the guild tab text plus "]hi". The three system types go to every window
	/// except Whisper and get no sender. Any other type goes to the All window first, then also to
	/// its own tab window: Guild_Log goes to the Guild window as Guild. The sender is stamped on
	/// each item created. Every type except Guild_Log is also shown in the line preview.
	/// </summary>
	public void	AddChat( fcE_CHAT_TYPE type, string strMsg, string sender = "", ulong sender_no = 0 )
	{
		if ( ( type < fcE_CHAT_TYPE.Max ) ||
			( type == fcE_CHAT_TYPE.Whisper_To ) ||
			( type == fcE_CHAT_TYPE.Whisper_From ) )
		{
			strMsg = "[" + GetChatTypeString(type) + "]" + strMsg;
		}

		fcUIG_ChatItem	chat_item = null;

		// 시스템 메시지의 경우 모든 채팅창에 표시함.
		if ( ( type == fcE_CHAT_TYPE.System ) || ( type == fcE_CHAT_TYPE.Guild_System ) || ( type == fcE_CHAT_TYPE.Party_System ) )
		{
			for ( int i = 0; i < (int)fcE_CHAT_TYPE.Max; i++ )
			{
				// The whisper window is skipped for system messages.
				if ( (fcE_CHAT_TYPE)i == fcE_CHAT_TYPE.Whisper )
					continue;

				_chat_ui[(int)i].AddChat( type, strMsg );
			}
		}
		else
		{
			chat_item = _chat_ui[(int)fcE_CHAT_TYPE.All].AddChat( type, strMsg );
		}

		if ( chat_item != null )
		{
			chat_item._sender = sender;
			chat_item._sender_no = sender_no;
		}

		// 길드 채팅
		if ( ( type == fcE_CHAT_TYPE.Guild ) || ( type == fcE_CHAT_TYPE.Guild_Log ) )
			chat_item = _chat_ui[(int)fcE_CHAT_TYPE.Guild].AddChat( fcE_CHAT_TYPE.Guild, strMsg );
		else if ( type == fcE_CHAT_TYPE.Party )					// 파티
			chat_item = _chat_ui[(int)fcE_CHAT_TYPE.Party].AddChat( fcE_CHAT_TYPE.Party, strMsg );
		else if ( ( type == fcE_CHAT_TYPE.Whisper ) ||			// 귓속말
			( type == fcE_CHAT_TYPE.Whisper_From ) || ( type == fcE_CHAT_TYPE.Whisper_To ) )
		{
			// Whisper windows keep the exact direction type, unlike Guild and Party, which are
			// passed as their tab type. The sender becomes the window's user name.
			chat_item = _chat_ui[(int)fcE_CHAT_TYPE.Whisper].AddChat( type, strMsg );
			p_chat_whisper.SetUserName( sender );
		}

		if ( chat_item != null )
		{
			chat_item._sender = sender;
			chat_item._sender_no = sender_no;
		}


		if ( ( type == fcE_CHAT_TYPE.Whisper ) || ( type == fcE_CHAT_TYPE.Whisper_To ) || ( type == fcE_CHAT_TYPE.Whisper_From ) )
		{
			// 귓속말이 도착했을 경우 아이콘을 표시함.
			if ( p_is_active == false )
			{
				// The new-message badge appears only while the panel is closed. ToggleUI hides it
				// again on open.
				_go_new_message.SetActive(true);
				_whisper_message = true;
			}
		}

		if ( type != fcE_CHAT_TYPE.Guild_Log )
			ShowLineChat( type, strMsg );
	}

	// 채팅 라인 메시지 처리
	public void	ShowLineChat( fcE_CHAT_TYPE type, string msg )
	{
		// Does nothing while the preview label is inactive in the hierarchy. A pending
		// HideLineChat is cancelled, so each new message restarts the 5-second display.
		if ( _line_chat_msg.gameObject.activeInHierarchy == false )
			return;

		// 이미 등록된 정보가 존재할 경우 시간 캔슬
		if ( IsInvoking("HideLineChat") == true )
			CancelInvoke("HideLineChat");

		_line_chat_msg.text = msg;

		// processedText is the text that fits the label. When it was cut, the last two fitting
		// characters are replaced by "...". For example, if 20 characters fit, the first 18 are
		// kept and "..." is added.
		if ( _line_chat_msg.processedText != msg )
		{
			// 잘린 경우 말줄임 표시
			int		last_idx = _line_chat_msg.processedText.Length;
			_line_chat_msg.text = _line_chat_msg.processedText.Substring(0, last_idx - 2) + "...";
		}

		// The colour tag is added after truncation, so it does not count toward what fits.
		_line_chat_msg.text = fcSingleton<fcUIManager>.Instance.p_chat.GetChatColorString(type) + _line_chat_msg.text;

		Invoke("HideLineChat", 5f);

		_tw_pos.enabled = true;
		_tw_pos.Play(true);
	}

	/// <summary>
	/// Float versions of the colours in GetChatColorString; for example, ff80ff becomes (1, 0.5,
	/// 1). Notices have no case here and fall through to white.
	/// </summary>
	public Color	GetChatColor( fcE_CHAT_TYPE type )
	{
		if ( ( type == fcE_CHAT_TYPE.Whisper ) || ( type == fcE_CHAT_TYPE.Whisper_From ) )
			return new Color( 1f, 0.5f, 1f, 1f );
		else if ( type == fcE_CHAT_TYPE.Whisper_To )
			return new Color( 1f, 0.43f, 0.43f, 1f );
		else if ( ( type == fcE_CHAT_TYPE.Guild ) || ( type == fcE_CHAT_TYPE.Guild_Log ) )
			return new Color( 0.25f, 1f, 0.25f, 1f );
		else if ( type == fcE_CHAT_TYPE.Party )
			return new Color( 0.62f, 0.62f, 0.93f, 1f );
		else if ( type == fcE_CHAT_TYPE.System )
			return fcColor._color_system_message;

		return Color.white;
	}

	/// <summary>
	/// Returns an NGUI colour tag, which callers put in front of the text.
	/// </summary>
	public string	GetChatColorString( fcE_CHAT_TYPE type )
	{
		if ( ( type == fcE_CHAT_TYPE.Whisper ) || ( type == fcE_CHAT_TYPE.Whisper_From ) )
			return "[ff80ff]";
		else if ( type == fcE_CHAT_TYPE.Whisper_To )
			return "[ff6d6d]";
		else if ( ( type == fcE_CHAT_TYPE.Guild ) || ( type == fcE_CHAT_TYPE.Guild_Log ) )
			return "[40ff40]";
		else if ( type == fcE_CHAT_TYPE.Party )
			return "[a0a0ef]";
		else if ( type == fcE_CHAT_TYPE.System )
			return fcColor._system_message;
		else if ( type == fcE_CHAT_TYPE.Notices )
			return fcColor._notice;

		return "[ffffff]";
	}

	/// <summary>
	/// Clears the text and snaps the tween back to the hide anchor, without animating.
	/// </summary>
	void	HideLineChat()
	{
		_line_chat_msg.text = string.Empty;
		_tw_pos.ResetToBeginning();
	}

	// 타입에 따라 채팅 UI 변경
	public void	ChangeUI( fcE_CHAT_TYPE type )
	{
		// A Guild request without a guild, or a Party request when IsPartyChat is false, falls
		// back to All. The tab then refreshes through SetUI and SelectTab.
		if ( type == fcE_CHAT_TYPE.Guild )
		{
			if ( ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info == null ) ||
				( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == 0 ) )
			{
				type = fcE_CHAT_TYPE.All;
			}
		}
		else if ( type == fcE_CHAT_TYPE.Party )
		{
			// 파티채팅 체크
			if ( IsPartyChat() == false )
			{
				type = fcE_CHAT_TYPE.All;
			}
		}

		_chat_type = type;
		SetUI();

		SelectTab();
	}

	// 활성화된 입력창 반환
	public UIInput	GetInput()
	{
		// Chooses the party input when it is active, otherwise the main input.
		UIInput	input = _ChatInput;
		if ( _ChatInput_Party.gameObject.activeSelf == true )
			input = _ChatInput_Party;

		return input;
	}

	// 공지사항 내용 설정
	public void	SetNotices( List<string> strMsg )
	{
		// Each call schedules exactly one further top-notice request 180 seconds later.
		_chat_notices.SetNotices( strMsg );

		// 3분 후 공지사항을 다시 요청한다.
		fcCoroutineUtilities.SetCoroutine( 180, delegate()
		{
			fcSingleton<fcNetManager>.Instance.m_WebHandler_Board.GetTopNotice( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		});
	}

	// 클릭 이벤트 처리
	void	Event_Click( string strName )
	{
		// Send ignores an empty label. When ProcessAdmin returns false, the input is cleared and
		// nothing is sent. Tab buttons do nothing if their tab is already current. Guild and Party
		// without membership re-apply the current tab, so the clicked toggle is undone, and then
		// show a message. The macro setup UI is created on first use and reused afterwards.
		if ( strName == _BtnSend )
		{
			UIInput	input = GetInput();
			if ( input.label.text.Length <= 0 )
			{
				return;
			}

			if ( fcSingleton<fcGameAdmin>.Instance.ProcessAdmin( input.label.text ) == false )
			{
				input.value = string.Empty;
				return;
			}

			// 채팅 처리.
			SendChat( _chat_type, input.value, true );
			// Must come after SendChat, because SendChat reads input.value to record the history
			// entry.
			input.value = string.Empty;
		}
		else if ( strName == _btn_show_chat )
		{
			// 채팅 표시.
			ToggleUI();
		}
		else if ( ( strName == _btn_close ) || ( strName == _btn_bg ) )
		{
			// 채팅 숨기기
			ToggleUI();
		}
		else if ( strName == _btn_all )
		{
			if ( _chat_type == fcE_CHAT_TYPE.All )
				return;

			ChangeUI( fcE_CHAT_TYPE.All );
		}
		else if ( strName == _btn_whisper )
		{
			if ( _chat_type == fcE_CHAT_TYPE.Whisper )
				return;

			// 귓속말을 받았던 기록을 제거.
			_go_new_whisper_message.SetActive(false);

			ChangeUI( fcE_CHAT_TYPE.Whisper );
		}
		else if ( strName == _btn_guild )
		{
			if ( _chat_type == fcE_CHAT_TYPE.Guild )
				return;

			if ( ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info != null ) &&
				( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0 ) )
			{
				ChangeUI( fcE_CHAT_TYPE.Guild );
			}
			else
			{
				ChangeUI( p_chat_type );
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Chat_NoGuild", fcE_MESSAGE_BOX_TYPE.OK );
				return;
			}
		}
		else if ( strName == _btn_party )
		{
			if ( _chat_type == fcE_CHAT_TYPE.Party )
				return;

			if ( IsPartyChat() == true )
			{
				ChangeUI( fcE_CHAT_TYPE.Party );
			}
			else
			{
				ChangeUI( p_chat_type );
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Chat_NoParty", fcE_MESSAGE_BOX_TYPE.OK );
				return;
			}
		}
		else if ( strName == _btn_macro_set )
		{
			if ( _macro_set == null )
			{
				_macro_set = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIG_MacroSet>( gameObject.transform, "MacroSet" );
			}
			_macro_set.Show( true );
		}
	}

	/// <summary>
	/// Waits in real time, so a paused time scale does not extend the flood delay.
	/// </summary>
	IEnumerator		Delay_Chat()
	{
		yield return StartCoroutine( fcCoroutineUtilities.WaitForRealTime(_chat_time) );

		_chat_time = 0f;
	}

	/// <summary>
	/// Order of checks: an active chat block shows the remaining seconds and the reason; a running
	/// delay posts a local system notice. Otherwise the 1-second delay starts before anything else,
	/// so a message rejected later still starts it. Symbols are then stripped and the text is cut
	/// to 63 characters.
	/// </summary>
	void	SendChat( fcE_CHAT_TYPE type, string str_chat, bool regist_chat = false )
	{
		if ( fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_time > System.DateTime.Now )
		{
			// 채팅 금지 상태
			TimeSpan	timespan = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_time - System.DateTime.Now;
			string text = fcSingleton<fcGameText>.Instance.GetBlockReason( (float)timespan.TotalSeconds, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_reason );
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( text, fcE_MESSAGE_BOX_TYPE.OK );
			return;
		}

		// 도배 방지
		if ( _chat_time > 0 )
		{
			AddChat( fcE_CHAT_TYPE.System, fcSingleton<fcGameText>.Instance.GetText("GT_Chat_Delay_Msg"), string.Empty );
			return;
		}

		_chat_time = 1f;
		StartCoroutine( Delay_Chat() );

		// 특수문자 체크
		str_chat = NGUIText.StripSymbols( str_chat );

		// 사이즈 체크 (파서 적용 전에 체크하게 함. 어차피 데이터베이스 저장은 63바이트로 저장됨.
		if ( str_chat.Length > 63 )
			str_chat = str_chat.Substring( 0, 63 );

		// 파서 적용.
		if ( ParsingChat( ref type, ref str_chat ) == false )
		{
			// On failure ParsingChat has put the reason into str_chat, which is shown only locally
			// as a system line.
			AddChat( fcE_CHAT_TYPE.System, str_chat, string.Empty );
			return;
		}

		// 채팅 서버가 연결되지 않았다면..
		if ( fcSingleton<fcNetManager>.Instance._net_client_chat.p_IsConnected == false )
		{
			// Nothing is sent while the chat connection is down. The flood delay has already
			// started.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_NotCommunityServer" );
			return;
		}

		// 채팅 타입별로 다름.
		if ( type == fcE_CHAT_TYPE.All )					// 월드
		{
			// All goes to the player's chat channel. Whisper needs a name from CheckName, and an
			// empty name ends the send before history is recorded. Guild uses the guild number.
			// Party uses the party number when in a party, otherwise the battle chat group number.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_StringGroupcastStringReq(
					fcSingleton<fcPlayerInfo>.Instance.p_chat_channel, str_chat );
		}
		else if ( type == fcE_CHAT_TYPE.Whisper )		// 귓속말
		{
			string	addressed = p_chat_whisper.CheckName();
			if ( addressed.Length <= 0 )
			{
				return;
			}

			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastStringReq( addressed, str_chat );

			// 마지막으로 귓속말을 보낸 유저 이름을 저장해둠. 클릭시 자동 응답모드를 활성화 할 수 있다.
			p_send_whisper = addressed;
		}
		else if ( type == fcE_CHAT_TYPE.Guild )			// 길드
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_ScalarGroupcastStringReq(
				str_chat, fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD, fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no );
		}
		else if ( type == fcE_CHAT_TYPE.Party )			// 파티
		{
			// 파티가 존재하면 파티
			if ( fcSingleton<fcPartyManager>.Instance.p_party_info._no > 0 )
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_ScalarGroupcastStringReq(
					str_chat, fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY, (long)fcSingleton<fcPartyManager>.Instance.p_party_info._no );
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_ScalarGroupcastStringReq(
					str_chat, fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_BATTLE_TEAM, (long)fcSingleton<fcPlayerInfo>.Instance._battle_chat_group_no );
			}

		}

		if ( regist_chat == true )
		{
			// 같은 메시지가 있을 경우 패스.
			UIInput	input = GetInput();
			// History stores exact text from the active input, without duplicates. When a ninth
			// distinct entry is added, the oldest (index 0) is dropped. Macro sends pass false and
			// are not recorded.
			string item = _regist_chat_list.items.Find( (string reg_item) => { return string.Compare( reg_item, input.value ) == 0; } );
			if ( item == null )
			{
				_regist_chat_list.AddItem( input.value );

				// 보관 개수 초과시 맨 앞에것 삭제. ( 8개 )
				if ( _regist_chat_list.items.Count > 8 )
				{
					_regist_chat_list.items.RemoveAt( 0 );
				}
			}
		}
	}

	void	OnSubmit()
	{
		// Enter in either input follows exactly the Send button path.
		Event_Click( _BtnSend );
	}

	public void	CloseChannelUI()
	{
		// Only the All window has the channel UI.
		if ( _chat_ui[(int)fcE_CHAT_TYPE.All] != null )
		{
			fcUIG_Chat_All	chatwidnwo = _chat_ui[(int)fcE_CHAT_TYPE.All] as fcUIG_Chat_All;
			chatwidnwo.ShowChanelUI( false );
		}
	}

	// 채팅창 토클모드(ON/OFF)
	public void	ToggleUI()
	{
		// Copies the panel's current state onto the compact bar before flipping it, so the bar
		// shows exactly when the panel will be hidden.
		_go_simple_chat_ui.SetActive( _go_chat_ui.activeSelf );

		if ( _go_chat_ui.activeSelf == false )
		{
			_go_new_message.SetActive(false);

			_go_chat_ui.SetActive( ! _go_chat_ui.activeSelf );

			// 활성화 될때 상태를 세팅해둠. 
			ChangeUI( _chat_type );

			// Opening: the panel is shown and refreshed through ChangeUI, and the tween plays
			// forward. When it ends, the whisper badge is resolved, notices are reset and the
			// input is focused. Closing hides the panel only after the reverse tween finishes.
			_tw.Forward( delegate() 
			{
				if ( _chat_type != fcE_CHAT_TYPE.Whisper )
				{
					_go_new_whisper_message.SetActive( _whisper_message );
				}

				_whisper_message = false;

				_chat_notices.Reset();

				// input을 활성화
				SetFocusInput();
			} );
		}
		else if ( _go_chat_ui.activeSelf == true )
		{
			_tw.Reverse( delegate()
			{
				_go_chat_ui.SetActive( ! _go_chat_ui.activeSelf );
			} );
		}
	}

	public void	SetUserWhisper( string UserName )
	{
		// Opens the panel if needed, switches to Whisper and fills in the recipient name.
		if ( _go_chat_ui.activeSelf == false )
		{
			ToggleUI();
		}

		ChangeUI( fcE_CHAT_TYPE.Whisper );

		p_chat_whisper.SetUserName( UserName );
	}

	public void	ShowChatButton( bool show )
	{
		if ( _go_chat_button != null )
			_go_chat_button.SetActive( show );
	}

	public void	ShowMacroChat( bool show )
	{
		// Outside multiplayer (mission data present and not a multiplayer mission), the macro
		// popup stays hidden whatever show says, and all speech bubbles are removed.
		if ( ( fcSingleton<fcBattleManager>.Instance._mission_data != null ) && ( !fcSingleton<fcBattleManager>.Instance._mission_data._is_multy_play_mission ) )
		{
			_go_macro_chat.SetActive(false);
			ClearBubble();
			return;
		}

		_go_macro_chat.SetActive(show);

		if ( show == true )
		{
			// Filled from the user's macro list only when empty. ClearMacroItem empties it to
			// force a reload.
			if ( _macro_chat_list.items.Count == 0 )
			{
				foreach ( string item in fcSingleton<fcUserConfig>.Instance.p_macro_list )
				{
					_macro_chat_list.AddItem(item);
				}
			}
		}
	}

	void	OnChangeRegistChat()
	{
		// Empty or null selections are ignored. The chosen text goes into whichever input is
		// active.
		if ( ( _regist_chat_list.value != null ) && ( _regist_chat_list.value.Length > 0 ) )
		{
			UIInput	input = GetInput();
			input.value = _regist_chat_list.value;

			// 항상 default text가 On 상태가 되는 문제점이 있다.
			// 잠깐 sleep을 주면 해결!
			Invoke( "SetFocusInput", 0.1f );
		}
	}

	// 시작부터 change 이벤트가 발생함.... ㅠㅠ
	void	OnChangeMacroChat()
	{
		// The first change event is skipped. After that, the macro is sent as Party chat, or as
		// Guild chat when the mission's sub-type is GuildMatch.
		if ( _first_skip_macro == false )
		{
			_first_skip_macro = true;
			return;
		}

		if ( ( _macro_chat_list.value != null ) && ( _macro_chat_list.value.Length > 0 ) )
		{
			fcE_CHAT_TYPE type = fcE_CHAT_TYPE.Party;
			if ( fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildMatch )
				type = fcE_CHAT_TYPE.Guild;

			SendChat( type, _macro_chat_list.value );
		}
	}

	void	OnChangeMacroChatInPartyRoom()
	{
		// Same first-event skip as OnChangeMacroChat, with its own flag. Macros picked in the
		// party room always go out as Party chat.
		if ( _first_skip_macro_party_room == false )
		{
			_first_skip_macro_party_room = true;
			return;
		}

		if ( ( _macro_chat_list_party_room.value != null ) && ( _macro_chat_list_party_room.value.Length > 0 ) )
		{
			SendChat( fcE_CHAT_TYPE.Party, _macro_chat_list_party_room.value );
		}
	}

	void	SetFocusInput()
	{
	}

	// 대사 표시 (전투중)
	public void	AddBubble( fcCharacter target, string msg )
	{
		// Only works in a battle scene. The first message for a name creates its bubble, and later
		// messages update that bubble through SetData.
		if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
			return;

		fcUIG_SpeechBubble	bubble = null;
		int	hash_code = target.p_name.GetHashCode();
		if ( _speech_bubble_list.ContainsKey( hash_code ) == false )
		{
			bubble = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIG_SpeechBubble>( gameObject.transform, "SpeechBubble" );
			_speech_bubble_list.Add( hash_code, bubble );
		}
		else
		{
			bubble = _speech_bubble_list[hash_code];
		}

		bubble.SetData( target, msg );
	}

	public void	AddBubble( string name, string msg )
	{
		// When no battle character has this name, the bubble is placed on the player's hero.
		fcCharacter	target = fcSingleton<fcBattleManager>.Instance.GetCharacter( name );
		if ( target != null )
		{
			AddBubble( target, msg );
		}
		else
		{
			AddBubble( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, msg );
		}
	}

	public void	ClearBubble()
	{
		// Destroys every bubble object and then empties the map, so AddBubble creates new bubbles
		// afterwards.
		foreach ( fcUIG_SpeechBubble speechbubble in _speech_bubble_list.Values )
		{
			GameObject.Destroy( speechbubble.gameObject );
		}

		_speech_bubble_list.Clear();
	}

	void	Update()
	{
		// Updates each bubble every frame.
		foreach ( fcUIG_SpeechBubble speechbubble in _speech_bubble_list.Values )
		{
			speechbubble.UpdateUI();
		}
	}

	/// <summary>
	/// Only the four tab types have an emoticon; any other type gives an empty result. With color
	/// true, the type's colour tag goes first; for example, Whisper gives "[ff80ff]" followed by
	/// the whisper emoticon.
	/// </summary>
	public string   GetEmoticon( fcE_CHAT_TYPE type, bool color = false )
	{
		string	result = string.Empty;
		switch ( type )
		{
			case fcE_CHAT_TYPE.All:
				result = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Chat_All );
				break;

			case fcE_CHAT_TYPE.Whisper:
				result = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Chat_Whisper );
				break;

			case fcE_CHAT_TYPE.Party:
				result = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Chat_Party );
				break;

			case fcE_CHAT_TYPE.Guild:
				result = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Chat_Guild );
				break;
		}

		if ( color == true )
			result = GetChatColorString( type ) + result;

		return result;
	}

	public string	GetEmoticon()
	{
		return GetEmoticon( _chat_type, true );
	}

	public void		ChangeChatType( fcE_CHAT_TYPE type )
	{
		// Unlike ChangeUI, this does not refresh windows, tabs or inputs. It only stores the type
		// and tells the All window.
		if ( _chat_type == type )
			return;

		_chat_type = type;

		if ( p_chat_all != null )
		{
			p_chat_all.UpdateChatType( type );
		}
	}

	// 문자열 파서 적용
	// 반환값이 true면 파서 처리에 성공한 상태.
	bool	ParsingChat( ref fcE_CHAT_TYPE type, ref string msg )
	{
		// Commands are found anywhere in the message, in this order: party, guild, whisper (/r or
		// /w), all. Each has a lowercase, an uppercase and a Hangul form. Only the first matching
		// form is removed, at every place it occurs; for example, "/g hello" becomes Guild with "
		// hello". The guild or party check below also covers a type passed in by the caller, and
		// on failure msg becomes the localized reason.
		if ( msg.Contains("/p") || msg.Contains("/P") || msg.Contains("/ㅔ") )
		{
			type = fcE_CHAT_TYPE.Party;

			if ( msg.Contains("/p") )
				msg = msg.Replace( "/p", string.Empty );
			else if ( msg.Contains("/P") )
				msg = msg.Replace( "/P", string.Empty );
			else if ( msg.Contains("/ㅔ") )
				msg = msg.Replace( "/ㅔ", string.Empty );
		}
		else if ( msg.Contains("/g") || msg.Contains("/G") || msg.Contains("/ㅎ") )
		{
			type = fcE_CHAT_TYPE.Guild;

			if ( msg.Contains("/g") )
				msg = msg.Replace( "/g", string.Empty );
			else if ( msg.Contains("/G") )
				msg = msg.Replace( "/G", string.Empty );
			else if ( msg.Contains("/ㅎ") )
				msg = msg.Replace( "/ㅎ", string.Empty );
		}
		else if ( msg.Contains("/r") || msg.Contains("/R") || msg.Contains("/ㄱ") ||
					msg.Contains("/w") || msg.Contains("/W") || msg.Contains("/ㅈ") )
		{
			type = fcE_CHAT_TYPE.Whisper;

			if ( msg.Contains("/r") )
				msg = msg.Replace( "/r", string.Empty );
			else if ( msg.Contains("/R") )
				msg = msg.Replace( "/R", string.Empty );
			else if ( msg.Contains("/ㄱ") )
				msg = msg.Replace( "/ㄱ", string.Empty );
			else if ( msg.Contains("/w") )
				msg = msg.Replace( "/w", string.Empty );
			else if ( msg.Contains("/W") )
				msg = msg.Replace( "/W", string.Empty );
			else if ( msg.Contains("/ㅈ") )
				msg = msg.Replace( "/ㅈ", string.Empty );
		}
		else if ( msg.Contains("/a") || msg.Contains("/A") || msg.Contains("/ㅁ") )
		{
			type = fcE_CHAT_TYPE.All;

			if ( msg.Contains("/a") )
				msg = msg.Replace( "/a", string.Empty );
			else if ( msg.Contains("/A") )
				msg = msg.Replace( "/A", string.Empty );
			else if ( msg.Contains("/ㅁ") )
				msg = msg.Replace( "/ㅁ", string.Empty );
		}

		if ( type == fcE_CHAT_TYPE.Guild )
		{
			if ( ( fcSingleton<fcPlayerInfo>.Instance.p_guild_info == null ) ||
				( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no == 0 ) )
			{
				msg = fcSingleton<fcGameText>.Instance.GetText("GT_Chat_NoGuild");
				return false;
			}
		}
		else if ( type == fcE_CHAT_TYPE.Party )
		{
			// 파티채팅 체크
			if ( IsPartyChat() == false )
			{
				msg = fcSingleton<fcGameText>.Instance.GetText("GT_Chat_NoParty");
				return false;
			}
		}

		return true;
	}

	public void	Clear_Chat( fcE_CHAT_TYPE type )
	{
		// Types outside the array's range are ignored.
		if ( (int)type < _chat_ui.Length )
		{
			_chat_ui[(int)type].Clear_Chat_Window();
		}
	}

	// 파티 지휘고양
	public void		PartyHerald( int data )
	{
		// Sends the given value to the current party's group under the party herald cast type.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_ScalarGroupcastScalarReq(
				fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_HERALD_GET_ITEM,
				(long)fcSingleton<fcPartyManager>.Instance.p_party_info._no, data );
	}

	public void	ChangeToggleButtonSprite()
	{
		// Battle scenes use sprite BTN_Chat2 at x -52; any other scene uses BTN_Chat at x -160,
		// both at y -48.
		GameObject	go = fcGameObject.FindChild( _go_simple_chat_ui, _btn_show_chat );
		if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
		{
			fcSingleton<fcUIManager>.Instance.SetSprite( go, "Background", "BTN_Chat" );
			go.transform.localPosition = new Vector3( -160f, -48f, 0f );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetSprite( go, "Background", "BTN_Chat2" );
			go.transform.localPosition = new Vector3( -52f, -48f, 0f );
		}
	}

	public void	ClearMacroItem()
	{
		// Empties both macro popups but refills only the party-room one right away. The world list
		// is refilled when ShowMacroChat(true) next finds it empty.
		_macro_chat_list.Clear();
		_macro_chat_list_party_room.Clear();

		SetMacroChatInPartyRoom();
	}
}
