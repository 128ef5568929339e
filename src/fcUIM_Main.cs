/*
 * Runs the main lobby screen. Awake binds the lobby buttons by child name, hides features that are
 * switched off or do not fit the login type, and caches badges, panels and textures into fields.
 * _ChangeScene refreshes the screen each time the lobby is shown: it runs one-time setup through
 * _Init, then redraws the character, guild, shop, event, reward and quest indicators. Event_Click
 * maps a clicked button name to a scene change, popup, network request or panel toggle.
 * CheckNewNotice recomputes the badge objects and spaces out periodic server requests using
 * timestamps kept in fields. LateUpdate, OnDrag and OnScroll turn touch and scroll input into
 * rotation and zoom of the hero view.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Main : fcUIScene
{
	/// <summary>
	/// Child object names of the lobby buttons. Awake passes them to fcUIEventButton.EventClick and
	/// ResetUILabel uses them to place labels. Event_Click compares the clicked name against them,
	/// so each constant must match the object's name in the scene hierarchy exactly.
	/// </summary>
	private const string _BtnStart = "StartButton";
	private const string _BtnHeroInfo = "Btn_Hero";

	/// <summary>
	/// Renaming one of these strings without renaming the scene object makes the matching
	/// FindChild, label or click branch miss that button.
	/// </summary>
	private const string _btn_playerinfo = "Btn_PlayerInfo";
	private const string _btn_achievement = "Btn_Achievement";
	private const string _btn_shop = "Btn_Shop";
	private const string _btn_carat_ad = "Btn_CaratAD";
	private const string _btn_mailbox = "Btn_MailBox";
	private const string _btn_guild = "Btn_Guild";
	private const string _btn_ranking = "Btn_Rank";
	private const string _btn_friend = "Btn_FriendInfo";
	private const string _btn_event = "Btn_Event";
	private const string _btn_notice = "Btn_Notice";
	private const string _btn_playerskill = "Btn_PlayerSkill";
	private const string _btn_hero_change = "Btn_HeroChange";
	private const string _btn_server_change = "Btn_ServerChange";
	private const string _btn_player_change = "Btn_PlayerChange";
	private const string _btn_player_bg = "PlayerInfo_BlackBG";
	private const string _btn_game_center = "Btn_GameCenter";
	private const string _btn_play_games = "Btn_PlayGames";
	private const string _btn_achivement = "Btn_Achivement";
	private const string _btn_leaderboard = "Btn_Leaderboard";
	private const string _btn_nick_name_change = "Btn_PlayerNameChange";
	private const string _btn_change_flag = "Btn_PlayerFlagChange";
	private const string _btn_eventnotify = "Btn_EventNotify";
	private const string _btn_guildmatch = "Btn_GuildMatch";
	private const string _btn_change_frame = "Btn_ChangeFrame";
	private const string _btn_event_shop = "Btn_EventShop";
	private const string _btn_pvp = "Btn_PVP";
	private const string _btn_pve = "Btn_PVE";

	private const string _btn_logout = "Btn_Logout";

	private const string _btn_trade = "Btn_Trade";
	private const string _btn_party_info = "Btn_PartyInfo";
	private const string _btn_vip = "VIPInfo";

	private const string _btn_monthattendence = "Btn_MonthAttendence";
	private const string _btn_newattendence = "Btn_NewAttendence";
	private const string _btn_playtime = "Btn_PlayTimeReward";
	private const string _btn_levelup = "Btn_LevelUp";
	private const string _btn_usecarat = "Btn_UseCarat";
	private const string _btn_firstpurchase = "Btn_FirstPurchase";
	private const string _btn_dailypurchase = "Btn_DailyPurchase";
	private const string _btn_stackputchas = "Btn_StackPutchase";

	private const string _btn_rewardui = "Btn_Reward";

	private const string _btn_continuity_quest = "Btn_ContinuityQuest";

	/// <summary>
	/// Badge and lock objects found by name in Awake. CheckNewNotice, GuildCheck, FriendCheck and
	/// UpdateShopBtn switch them on and off; nothing else in this class creates or destroys them.
	/// </summary>
	private UnityEngine.GameObject _new_skillpoint;
	private UnityEngine.GameObject _new_maile;
	private UnityEngine.GameObject _new_quest_reward;
	private UnityEngine.GameObject _new_attendence;
	private UnityEngine.GameObject _new_notify;
	private UnityEngine.GameObject _new_friend;
	private UnityEngine.GameObject _new_shop;
	private UnityEngine.GameObject _new_guild;
	private UnityEngine.GameObject _new_notice;
	private UnityEngine.GameObject _rock_playerskill;
	/// <summary>
	/// Dark backdrop shown behind the sliding player info panel while it is open. Event_Click and
	/// _ChangeScene keep it in step with _playerinfo_tw.
	/// </summary>
	private UnityEngine.GameObject _playerinfo_bg;
	private UnityEngine.GameObject _go_evnet_btn;
	private UnityEngine.GameObject _event_shop_label;
	private UnityEngine.GameObject _event_cash_shop_label;
	private UnityEngine.GameObject _go_player_level;
	private UnityEngine.GameObject _go_guildmatch_btn;
	private UnityEngine.GameObject _go_eventnotify_btn;

	private UnityEngine.GameObject _event_shop_btn;		// 이벤트 상점 
	private UnityEngine.GameObject _event_shop_new_item;		// 새로운 재고가 들어왔는지 확인한다.
	private UnityEngine.GameObject _go_carat_ad;

	private UnityEngine.GameObject _go_heroinfo_notify;	//영웅 장비 or 스킬스톤 장착 알림 GameObject

	/// <summary>
	/// Sub-windows found in Awake. OnBack checks several of them in a fixed order to decide which
	/// one the back key closes.
	/// </summary>
	private fcUIM_Buff_List _buff;
	private fcUIM_Change_Flag_Window _flag_change_window;
	private fcUIM_HelperUI _helper_ui;
	private fcUIM_Quest_Achievements_Item _popup_item;
	/// <summary>
	/// Tween for the player info panel. Its p_is_end flag is read as "panel open": Event_Click
	/// calls Forward when it is false and Reverse when it is true.
	/// </summary>
	private fcUITween _playerinfo_tw;

	private UITexture _player_flag;
	/// <summary>
	/// Public access to the mail, attendance and friend badges. FriendCheck reaches the friend
	/// badge through p_main_ui.p_new_friend rather than through this field directly.
	/// </summary>
	public UnityEngine.GameObject p_new_maile { get{ return _new_maile; } set{ _new_maile = value; } }
	public UnityEngine.GameObject p_new_attendence { get{ return _new_attendence; } set{ _new_attendence = value; } }
	public UnityEngine.GameObject p_new_friend { get{ return _new_friend; } set{ _new_friend = value; } }
	public fcUIM_Buff_List p_buff { get{ return _buff; } set{ _buff = value; } }
	public fcUIM_Change_Flag_Window p_flag_change_window { get { return _flag_change_window; } set { _flag_change_window = value; } }
	public fcUIM_HelperUI p_helper_ui { get { return _helper_ui; } set { _helper_ui = value; } }
	public fcUIM_Quest_Achievements_Item p_popup_item { get { return _popup_item; } set { _popup_item = value; } }

	private UnityEngine.GameObject _go_shop_btn;

	/// <summary>
	/// Latest notice number known to the lobby, written from outside through p_new_notice_number. A
	/// value of 0 never shows the notice badge; any other value shows it until it matches the
	/// number stored in fcUserConfig.
	/// </summary>
	private int _new_notice_number;
	public int p_new_notice_number { get{ return _new_notice_number; } set{ _new_notice_number = value; } }

	/// <summary>
	/// Four texture slots each for the guild symbol on the main screen and in the player info
	/// popup. Awake fills them from objects named Icon_01 to Icon_04 and Popup_Icon_01 to
	/// Popup_Icon_04.
	/// </summary>
	private UITexture[] _icon = new UITexture[4];
	private UITexture[] _guild_icon = new UITexture[4];

	private fcUIM_Change_Frame_Window _change_frame_window;
	public fcUIM_Change_Frame_Window p_change_frame_window { get { return _change_frame_window; } set { _change_frame_window = value; } }
	private fcUIM_QuickMenu _quickmenu_window;
	public fcUIM_QuickMenu p_quickmesnu_window { get { return _quickmenu_window; } set { _quickmenu_window = value; } }

	private UITexture _frame;

	/// <summary>
	/// Times of the last periodic server requests made by CheckNewNotice. As DateTime fields they
	/// start at DateTime.MinValue, so the first check sends the notice, friend and attendance
	/// requests at once. _web_event is set to the current time in _Init, so the first web event
	/// request waits a full minute.
	/// </summary>
	private System.DateTime _check_time;
	private System.DateTime _friend_receive;
	private System.DateTime _attendance;
	private System.DateTime _web_event;

	/// <summary>
	/// Runs once when the component loads, before any _ChangeScene. Every later method relies on
	/// the fields cached here, so a button or child that is renamed or removed in the scene fails
	/// here or in the first refresh.
	/// </summary>
	void Awake()
	{
		// The start and hero buttons each get a UI effect attached to the object that EventClick
		// returns.
		UnityEngine.GameObject go = fcUIEventButton.EventClick( gameObject, _BtnStart, fcE_SOUND_TYPE.Button );
		fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.MainStartButton, go, 20 );

		go = fcUIEventButton.EventClick( gameObject, _BtnHeroInfo, fcE_SOUND_TYPE.Button );
		fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.HeroInfoButton, go, 20 );

		// The event notify button starts hidden; SetEventNotifyBtn shows it when there are event
		// popup entries.
		_go_eventnotify_btn = fcUIEventButton.EventClick( gameObject, _btn_eventnotify, fcE_SOUND_TYPE.Button );
		_go_eventnotify_btn.SetActive( false );

		fcUIEventButton.EventClick( gameObject, _btn_playerinfo, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_achievement, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_mailbox, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_guild, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_ranking, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_friend, fcE_SOUND_TYPE.Button );
		_go_evnet_btn = fcUIEventButton.EventClick( gameObject, _btn_event, fcE_SOUND_TYPE.Button );
		_go_guildmatch_btn = fcUIEventButton.EventClick( gameObject, _btn_guildmatch, fcE_SOUND_TYPE.Button );
		fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.MainGuildMatchButtonEffect , _go_guildmatch_btn , 20 );

		fcUIEventButton.EventClick( gameObject, _btn_rewardui, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_notice, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_nick_name_change, fcE_SOUND_TYPE.Button );

		go = fcUIEventButton.EventClick( gameObject, _btn_playerskill, fcE_SOUND_TYPE.Button );
		// The player skill button is hidden when the PlayerSkill content is off. The null check
		// covers a scene that lacks this button.
		if( go != null && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.PlayerSkill ) == false )
		{
			go.SetActive( false );
		}
		fcUIEventButton.EventClick( gameObject, _btn_hero_change, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_server_change, fcE_SOUND_TYPE.Button );

		go = fcUIEventButton.EventClick( gameObject, _btn_player_change, fcE_SOUND_TYPE.Button );
		// With one or no entries in p_base_info_list there is nothing to switch to, so the player
		// change button is hidden and the two panel backgrounds are moved and shortened to close
		// the gap it leaves. Both sprites are used without a null check, so TweenBG and TweenBG2
		// must exist in the scene.
		if( fcSingleton<fcPlayerInfo>.Instance.p_base_info_list.Count <= 1 )
		{
			UISprite sprite = null;
			UISprite sprite1 = null;
			fcGameObject.FindComponent<UISprite>( gameObject , "TweenBG" , ref sprite );
			fcGameObject.FindComponent<UISprite>( gameObject , "TweenBG2" , ref sprite1 );

			sprite.transform.localPosition = new Vector3( 0,78,0 );
			sprite.height = 840;

			sprite1.transform.localPosition = new Vector3( 0,116,0 );
			sprite1.height = 552;
			go.SetActive( false );
		}

		fcUIEventButton.EventClick( gameObject, _btn_player_bg, fcE_SOUND_TYPE.Button );
		_go_shop_btn = fcUIEventButton.EventClick( gameObject, _btn_shop, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_change_flag, fcE_SOUND_TYPE.Button );
		_go_carat_ad = fcUIEventButton.EventClick( gameObject, _btn_carat_ad, fcE_SOUND_TYPE.Button );

		fcUIEventButton.EventClick( gameObject, _btn_change_frame, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_pvp, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_pve, fcE_SOUND_TYPE.Button );

		_event_shop_btn = fcUIEventButton.EventClick( gameObject, _btn_event_shop, fcE_SOUND_TYPE.Button );
		_event_shop_btn.SetActive( false );

		fcUIEventButton.EventClick( gameObject, _btn_logout, fcE_SOUND_TYPE.Button );

		fcUIEventButton.EventClick( gameObject, _btn_party_info, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_vip, fcE_SOUND_TYPE.Button );

		fcUIEventButton.EventClick( gameObject, _btn_monthattendence, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_newattendence, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_playtime, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_levelup, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_usecarat, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_firstpurchase, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_dailypurchase, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_stackputchas, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_continuity_quest, fcE_SOUND_TYPE.Button );

		go = fcUIEventButton.EventClick( gameObject, _btn_trade, fcE_SOUND_TYPE.Button );
		// The trade button stays clickable either way. When TradeMarket content is off it only
		// gets the disabled colour and the coming-soon label; when it is on the label is cleared
		// and hidden.
		if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.TradeMarket ) == false )
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( go, false );
			fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Label_Trade_Not_Open", "GT_Coming_soon_contents", true );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( go, true );
			fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Label_Trade_Not_Open", string.Empty, false );
		}

		// In match game mode the shop button is hidden here. UpdateShopBtn returns early in that
		// mode, so the event shop button also stays hidden from the line above.
		if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.MatchGameMode ) == true )
		{
			_go_shop_btn.SetActive(false);
		}

		// Only platform logins get click handlers for the Play Games, achievement and leaderboard
		// buttons. The game center button is hidden for every login type, and all four are hidden
		// for other logins. Each FindChild result is used directly, so these children must exist.
		if( fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.PLATFORM )
		{
			fcUIEventButton.EventClick( gameObject, _btn_play_games, fcE_SOUND_TYPE.Button );
			fcGameObject.FindChild( gameObject, _btn_game_center ).SetActive(false);
			fcUIEventButton.EventClick( gameObject, _btn_achivement, fcE_SOUND_TYPE.Button );
			fcUIEventButton.EventClick( gameObject, _btn_leaderboard, fcE_SOUND_TYPE.Button );
		}
		else
		{
			fcGameObject.FindChild( gameObject, _btn_game_center ).SetActive(false);
			fcGameObject.FindChild( gameObject, _btn_play_games ).SetActive(false);
			fcGameObject.FindChild( gameObject, _btn_achivement ).SetActive(false);
			fcGameObject.FindChild( gameObject, _btn_leaderboard ).SetActive(false);
		}
		fcGameObject.FindChild( gameObject, "Tween_Board" ).SetActive( false );
		// Builds the names from the loop index: for i = 0 the name is "Icon_0" + 1 = "Icon_01",
		// and for i = 3 it is "Icon_04".
		for( int i = 0; i<4; i++ )
		{
			fcGameObject.FindComponent<UITexture>( gameObject, "Icon_0" + (i+1), ref _icon[i] );
		}

		for( int i = 0; i < 4; i++ )
		{
			fcGameObject.FindComponent<UITexture>(gameObject, "Popup_Icon_0" + (i+1), ref _guild_icon[i] );
		}

		// Labels are set before the badge objects are cached; ResetUILabel works only on button
		// names and does not read those fields.
		ResetUILabel();

		_new_shop = fcGameObject.FindChild( gameObject , "NewShop");
		_new_skillpoint = fcGameObject.FindChild( gameObject , "NewPoint");
		_new_maile = fcGameObject.FindChild( gameObject , "NewMaile");
		_new_quest_reward = fcGameObject.FindChild( gameObject , "NewQuestReward");
		_new_attendence = fcGameObject.FindChild( gameObject , "NewAttendance" );

		_new_notify = fcGameObject.FindChild( gameObject , "NewNotify");
		_rock_playerskill = fcGameObject.FindChild( gameObject, "PlayerSkill_Lock");
		_new_friend = fcGameObject.FindChild( gameObject, "NewFriend");
		_new_guild = fcGameObject.FindChild( gameObject, "NewGuild");
		// The friend badge starts hidden; FriendCheck turns it on when a received request or a
		// friend with no remaining help time is found.
		_new_friend.SetActive(false);
		_new_notice = fcGameObject.FindChild( gameObject, "NewNotice");
		_event_shop_new_item = fcGameObject.FindChild( gameObject, "NewEventShop" ); 

		_playerinfo_bg = fcGameObject.FindChild( gameObject, "PlayerInfo");
		_go_player_level = fcGameObject.FindChild( gameObject , "FameBG" );
		_event_shop_label = fcGameObject.FindChild( gameObject , "ShopEvent" );
		_event_cash_shop_label = fcGameObject.FindChild( gameObject , "CashShopEvent" );

		// The skill point badge starts hidden; CheckNewNotice shows it only while PlayerSkill
		// content is on and the skill lock is off.
		_new_skillpoint.SetActive(false);
		_go_heroinfo_notify = fcGameObject.FindChild( gameObject, "Notify_HeroInfo");

		fcGameObject.FindComponent<fcUIM_Buff_List>(gameObject, "BuffList", ref _buff);
		// Reverse is called right after lookup so the player info panel starts in its closed
		// state, which makes p_is_end false for the first click.
		fcGameObject.FindComponent<fcUITween>( gameObject , "Tween_PlayerInfo" , ref _playerinfo_tw, true );

		_playerinfo_tw.Reverse();

		fcGameObject.FindComponent<UITexture>( gameObject , "Flag" , ref _player_flag );
		fcGameObject.FindComponent<fcUIM_Change_Flag_Window>( gameObject , "FlagChange" , ref _flag_change_window );

		fcGameObject.FindComponent<fcUIM_HelperUI>( gameObject , "Helper" , ref _helper_ui );

		fcGameObject.FindComponent<fcUIM_Change_Frame_Window>( gameObject , "FrameWindow" , ref _change_frame_window );
		// The frame window starts inactive; Event_Click activates it before calling Show, and
		// OnBack closes it only while it is active.
		_change_frame_window.gameObject.SetActive( false );

		fcGameObject.FindComponent<UITexture>(gameObject, "Frame", ref _frame);
		
		fcGameObject.FindComponent<fcUIM_QuickMenu>( gameObject, "QuickMenu", ref _quickmenu_window );
	}

	/// <summary>
	/// Redraws the frame texture from the player's current frame key.
	/// </summary>
	public void UpdateFrameInfo()
	{
		fcSingleton<fcUIManager>.Instance.SetFrameDataUI( _frame , fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key );
	}

	/// <summary>
	/// Refreshes the character panel: portrait, frame, flag, player level, the experience bar, VIP
	/// and battle point labels, then names. The experience block has three cases decided by hero
	/// level against the data's max hero level and by whether PlayerSkill content is on.
	/// </summary>
	private void UpdateCharacterInfo()
	{
		UnityEngine.GameObject go = fcGameObject.FindChild( gameObject , "CharacterInfo");
		UnityEngine.GameObject icon = fcGameObject.FindChild( go , "PlayerIcon");
		UpdateFrameInfo();
		// The portrait texture is created only when the hero has character data; otherwise the
		// previous texture stays.
		if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character != null )
		{
			fcSingleton<fcUIManager>.Instance.CreateTexture( icon , fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_strIcon , fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
		}

		UpdatePlayerFlag();

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "Fame_Label" , fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level.ToString(), false );
		// The level badge is hidden while the player level is 0 or below.
		_go_player_level.SetActive( (fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level <= 0)? false : true );

		UnityEngine.GameObject playerskill_exp = fcGameObject.FindChild(gameObject, "Fame");
		UnityEngine.GameObject hero_exp = fcGameObject.FindChild(gameObject, "Hero");

		UIProgressBar bar = null;

		// Case one, hero at max level with PlayerSkill on: the player-level bar replaces the hero
		// bar. Case two, hero at max level with PlayerSkill off: the hero bar is shown full with
		// "(Max)". Case three, hero below max: the hero bar shows hero experience.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
		{
			if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill))
			{
				hero_exp.SetActive(false);
				playerskill_exp.SetActive(true);
				fcGameObject.FindComponent<UIProgressBar>(playerskill_exp, "EXP", ref bar);
				// fcGameText builds the label in one shared static buffer. SetText, the Replace
				// calls and the read of p_temp_text must run in this order with no other
				// fcGameText use in between.
				fcGameText.SetText("GT_Exp_User");
				fcGameText.Replace("{lv}", fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level.ToString());

				if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_player_level)
				{
					// Fraction of the level filled. For example, 250 of 1000 gives 0.25, and the
					// label reads 250/1000 after GetNumberComma formatting. Values are cast to int
					// for formatting, so very large experience values do not survive that cast.
					bar.value = (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp / (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp;
					string max_exp = fcSingleton<fcGameText>.Instance.GetNumberComma((int)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp);
					string exp = fcSingleton<fcGameText>.Instance.GetNumberComma((int)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp);

					fcGameText.Replace("{exp}", exp + "/" + max_exp);
				}
				else
				{
					// At or above the max player level the bar is drawn full and the numbers are
					// replaced by "(Max)".
					bar.value = 1.0f;
					fcGameText.Replace("{exp}", "(Max)");
				}
				fcSingleton<fcUIManager>.Instance.SetUILabel(playerskill_exp, "EXPValue", fcGameText.p_temp_text, false);
			}
			else
			{
				playerskill_exp.SetActive(false);
				hero_exp.SetActive(true);

				fcGameObject.FindComponent<UIProgressBar>(hero_exp, "EXP", ref bar);
				bar.value = 1.0f;

				fcGameText.SetText("GT_Exp_Hero");
				fcGameText.Replace("{lv}", fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level.ToString());
				fcGameText.Replace("{exp}", "(Max)");

				fcSingleton<fcUIManager>.Instance.SetUILabel(hero_exp, "EXPValue", fcGameText.p_temp_text, false);
			}
		}
		else
		{
			playerskill_exp.SetActive(false);
			hero_exp.SetActive(true);

			fcGameObject.FindComponent<UIProgressBar>(hero_exp, "EXP", ref bar);
			// Hero progress, for example 40 of 160 experience gives a bar value of 0.25.
			bar.value = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp / (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp;

			fcGameText.SetText("GT_Exp_Hero");
			fcGameText.Replace("{lv}", fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level.ToString());

			string max_exp = fcSingleton<fcGameText>.Instance.GetNumberComma((int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp);
			string exp = fcSingleton<fcGameText>.Instance.GetNumberComma((int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp);

			fcGameText.Replace("{exp}", exp + "/" + max_exp);
			fcSingleton<fcUIManager>.Instance.SetUILabel(hero_exp, "EXPValue", fcGameText.p_temp_text, false);
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "VIPLevel" , fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip.ToString(), false );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "BattlePointLabel" , fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcPlayerInfo>.Instance.GetBattlePoint( fcE_DECK_TYPE.None ) ), false );
		UITable table = null;
		fcGameObject.FindComponent<UITable>( gameObject, "NameInfo", ref table );
		// NameInfo is optional. When present it is flagged to lay out its children again, because
		// the label texts above may have changed width.
		if( table != null )
		{
			table.repositionNow = true;
		}

		UpdateNickName();
	}

	/// <summary>
	/// Draws the flag texture for the country stored on the player info.
	/// </summary>
	public void UpdatePlayerFlag()
	{
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI( _player_flag , fcSingleton<fcPlayerInfo>.Instance._user_country );
	}

	/// <summary>
	/// Writes the hero name and level, player name and server name into both the lobby labels and
	/// the CharacterInfo panel. The first label is built in the shared fcGameText buffer after
	/// Reset clears it.
	/// </summary>
	public void UpdateNickName()
	{
		fcGameText.Reset();
		fcGameText.Append( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character.p_name );
		fcGameText.Append( " Lv " + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "CharacterLevel_Label" , fcGameText.p_temp_text, false );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "PlayerName_Label" , fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_color_name, false );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "ServerChange_Label" , fcSingleton<fcPlayerInfo>.Instance.p_server_name, false );

		UnityEngine.GameObject go = fcGameObject.FindChild( gameObject , "CharacterInfo");
		fcSingleton<fcUIManager>.Instance.SetUILabel( go , "ID" , "Lv." + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level + " " + fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_color_name, false );
		fcSingleton<fcUIManager>.Instance.SetUILabel( go , "Server" , fcSingleton<fcPlayerInfo>.Instance.p_server_name, false );
	}

	/// <summary>
	/// Sets each button's text from a game text key. It runs once from Awake.
	/// </summary>
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_server_change, "GT_ServerChange");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_player_change, "GT_Player_Change");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_hero_change, "GT_HeroChange");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _BtnStart, "GT_Mission_UI_Title");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_achievement, "GT_Main_Achievement");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_shop, "GT_Main_Shop");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_mailbox, "GT_Main_MailBox");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_guild, "GT_Main_Guild");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ranking, "GT_Ranking");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_friend, "GT_Main_FriendInfo");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _BtnHeroInfo, "GT_Main_Hero_Info");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _BtnStart, "GT_Main_Start_Button");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_notice, "GT_Main_Notice" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_playerskill, "GT_Main_Playerskill");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_nick_name_change, "GT_NickNameChange");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_change_flag, "GT_Change_User_Country");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_guildmatch, "GT_GuildMatch");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_eventnotify, "GT_EventNotify");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_change_frame, "GT_ChangeFrame");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_pvp , "GT_PVP" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_pve , "GT_PVE" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_logout , "GT_Option_Account_Logout" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_trade , "GT_TradeMarket" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_party_info , "GT_PartyInfo" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_rewardui, "GT_Main_Reward" );

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_monthattendence, "GT_Attendance_Monthly_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_newattendence, "GT_Attendance_NewUser_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_playtime, "GT_Attendance_PlayTime_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_levelup, "GT_LevelUpReward_Quest_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_usecarat, "GT_UesCarat_Quest_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_firstpurchase, "GT_FirstPurchase_Quest_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_dailypurchase, "GT_DailyPurchase_Quest_Main" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_stackputchas, "GT_StackPurchase_Quest_Main" );

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_continuity_quest, "GT_OnceQuest");
		// The event shop button's text key is built from the event shop part number; a part of 5,
		// for example, gives the key GT_ShopName_5.
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_event_shop, "GT_ShopName_" + fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Event ).ToString() );
	}

	/// <summary>
	/// One-time lobby setup, guarded by p_init_main on the shared player info so later visits to
	/// the lobby skip it. It marks the flag first, warns guest logins, sends the world boss,
	/// ranking match, death match and event list requests, and starts the web event timer.
	/// </summary>
	void _Init()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_init_main = true;
		if( fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Guest_Message" );
		}

		//월드보스 인폼
		fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.Packet_GetWorldBossInfoReq();

		//통합 랭킹 인폼
		fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_GetRankingMatchInfoReq();

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.DeathMatchInfoReq();

		//이벤트 목록 호출
		fcSingleton<fcEventManager>.Instance.RequestList();

		_web_event = System.DateTime.Now;
	}

	/// <summary>
	/// Entry point each time the lobby becomes the current scene. The integer part argument is not
	/// read here. Player contents are reloaded before any redraw so the panels read fresh data.
	/// </summary>
	public override void _ChangeScene( int iPartType )
	{
		if( false == fcSingleton<fcPlayerInfo>.Instance.p_init_main )
		{
			_Init();
		}

		fcSingleton<fcPlayerInfo>.Instance.ReLoadContents();
		fcSingleton<fcUIManager>.Instance.ResetPrevScene();

		UpdateCharacterInfo();
		UpdateShopBtn();

		// Closes the player info panel that may still be open from an earlier visit, for example
		// after returning from the hero screen.
		fcSingleton<fcPlayerInfo>.Instance.SetDailyStaminaInfo();

		//영웅화면에서 돌아온 경우
		_playerinfo_bg.SetActive( false );
		if( _playerinfo_tw.p_is_end == true )
		{
			_playerinfo_tw.Reverse();
		}

		// A party number other than 0 means party data is still held; reaching the lobby clears
		// both the party info and the party manager.
		if( fcSingleton<fcPartyManager>.Instance.p_party_info._no != 0 )
		{
			fcSingleton<fcPartyManager>.Instance.p_party_info.Clear();
			fcSingleton<fcPartyManager>.Instance.Clear();
		}

		// The party info button shows only when the hero meets the raid restriction level. For
		// example, a restriction of 30 with a hero at level 29 hides it, and level 30 shows it.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject , _btn_party_info , fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel( fcE_SUB_MISSION_TYPE.Raid ) <= fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level );

		// Any leftover raid UI object is destroyed when the lobby is shown.
		if( fcSingleton<fcUIManager>.Instance.p_raid_ui != null )
		{
			Destroy( fcSingleton<fcUIManager>.Instance.p_raid_ui.gameObject );
		}

		SetIconInfo();

		CheckNewNotice();

		//캐럿광고 임시
		_go_carat_ad.SetActive(false);

		if(_buff != null)
		{
			_buff.UpdateBuff();
		}

		SetEvent();

		// The guild log is requested once per guild membership data: _get_log is set right after
		// the request so later visits skip it. Players with no guild (guild number 0 or below)
		// never request it.
		if(!fcSingleton<fcPlayerInfo>.Instance.p_guild_info._get_log 
		   && fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0)
		{
			fcSingleton<fcNetManager>.Instance.m_WebHandler_Board.GetGuildLog( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no );
			fcSingleton<fcPlayerInfo>.Instance.p_guild_info._get_log = true;
		}

		SetEventNotifyBtn();

		SetHelperUI();
		SetGuildMatchBtn();

		UpdatePartyInfoUI( false );

		_UpdateRewardUI();

		UpdateContinuityQuestUI();

		// Unity's Invoke calls by method name, so renaming CompleteAchievement breaks this delay
		// silently. The half second delay gives the scene time to settle before quest completion
		// events run.
		Invoke("CompleteAchievement" , 0.5f);
	}

	/// <summary>
	/// Handles the back key, closing at most one layer per press. The order decides which layer
	/// closes first: flag window, then player info panel, frame window, quick menu, and achievement
	/// popup. It returns true when something was closed and false to let the caller handle the key.
	/// </summary>
	public override bool OnBack()
	{
		if( _flag_change_window != null && _flag_change_window._is_show )
		{
			_flag_change_window.BackClose();
			return true;
		}

		if( _playerinfo_tw.p_is_end )
		{
			// Reuses the player info button branch, which reverses the tween and hides the
			// backdrop when the reverse finishes.
			Event_Click( _btn_playerinfo );
			return true;
		}

		if(_change_frame_window != null && _change_frame_window.gameObject.activeSelf)
		{
			_change_frame_window.Close();
			return true;
		}

		if(_quickmenu_window != null && _quickmenu_window.p_active)
		{
			_quickmenu_window.Close();
			return true;
		}

		if(_popup_item != null && _popup_item.gameObject.activeSelf)
		{
			_popup_item.Close();
			return true;
		}

		return false;
	}

	/// <summary>
	/// When the lobby closes, an open achievement popup is closed so it does not carry over to the
	/// next scene.
	/// </summary>
	public override void _CloseScene()
	{
		if( _popup_item != null && _popup_item.gameObject.activeSelf )
		{
			_popup_item.Close();
		}
	}

	/// <summary>
	/// Dispatches a click by the button name it receives; each name matches one of the constants,
	/// and an unmatched name does nothing. Several branches call SetReservationScene with the
	/// current UI type and part before ChangeScene, so the current scene is recorded before the
	/// target opens.
	/// </summary>
	private void Event_Click( string strName )
	{
		if( strName == _BtnStart )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Stage, 1 );
		}
		else if( strName == _BtnHeroInfo )
		{
            fcSingleton<fcUIManager>.Instance.ShowInven();
		}
		else if( strName == _btn_playerinfo || strName == _btn_player_bg )
		{
			// Toggles the panel. Opening shows the backdrop first, then plays forward; closing
			// hides the backdrop only in the callback after the reverse tween ends.
			if( _playerinfo_tw.p_is_end == false )
			{
				_playerinfo_bg.SetActive( true );
				_playerinfo_tw.Forward();
			}
			else
			{
				_playerinfo_tw.Reverse( delegate()
				                       {
					_playerinfo_bg.SetActive( false );
				} );
			}
		}
		else if( strName == _btn_achievement )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Quest );
		}
		else if( strName == _btn_shop )
		{
			// p_shop_ui is used only after ChangeScene to the shop has run. The start tab depends
			// on BuyCarat content: the first shop type from data when it is off, or the carat shop
			// part when it is on.
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType , fcSingleton<fcUIManager>.Instance.m_iCurPart );
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Shop );
			if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.BuyCarat ) == false )
			{
				fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene( fcSingleton<fcDataManager>.Instance._other_data.GetFirstShopType() );
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Carat ) );
			}
		}
		else if( strName == _btn_event_shop )
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType , fcSingleton<fcUIManager>.Instance.m_iCurPart );
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Shop );
			fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Event ) );
		}
		else if( strName == _btn_carat_ad )
		{

		}
		else if(strName == _btn_mailbox)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_MailBox );
		}
		else if(strName == _btn_guild)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType , fcSingleton<fcUIManager>.Instance.m_iCurPart );
			// Members (guild number above 0) open their guild info page; players with no guild go
			// to the guild list.
			if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Guild , (int)fcE_UI_PART.GuildInfo);                
				fcSingleton<fcUIManager>.Instance.p_guild_ui.SetSceneType( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no );
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Guild_GuildList);
			}
		}
		else if(strName == _btn_ranking)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType , fcSingleton<fcUIManager>.Instance.m_iCurPart );
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Ranking );
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.BattlePointTotal);
		}
		else if(strName == _btn_friend)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType , fcSingleton<fcUIManager>.Instance.m_iCurPart );
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Friend, (int)fcE_UI_PART.GameFriend );
		}
		else if(strName == _btn_event)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType , fcSingleton<fcUIManager>.Instance.m_iCurPart );
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Notify);
		}
		else if(strName == _btn_notice)
		{
			// Notices open in a web view only when a web base URL is configured. The view is
			// created once and reused, and the address appends the world number to the notice
			// board path, for example world 3 ends in BoardList/3.
			if ( fcVersionInfo.s_Web_Url == string.Empty )
				return;

			if (!fcSingleton<fcWebViewManager>.Instance.IsCreate())
			{
				fcSingleton<fcWebViewManager>.Instance.CreateWebView(0, 0, 0, 0);
			}

			string targetURL = fcVersionInfo.s_Web_Url + "Board/Notice/BoardList/" + fcSingleton<fcPlayerInfo>.Instance.p_world_no;

			fcSingleton<fcWebViewManager>.Instance.LoadURL( targetURL, false );
			fcSingleton<fcWebViewManager>.Instance.ShowView(true, false);

			// Opening the notices marks the latest one read. The number is stored in fcUserConfig,
			// saved through fcGameConfig, and CheckNewNotice then finds the stored and current
			// numbers equal and hides the badge. A current number of 0 is never stored.
			if( (fcSingleton<fcUserConfig>.Instance.p_new_notice_number != _new_notice_number) && (_new_notice_number != 0 ))
			{
				fcSingleton<fcUserConfig>.Instance.p_new_notice_number = _new_notice_number;
				fcGameConfig.Set( "NewNoticeNumber" , fcSingleton<fcUserConfig>.Instance.p_new_notice_number );
				fcGameConfig.Save();
				CheckNewNotice();
			}
		}
		else if(strName == _btn_playerskill)
		{
			// While the lock object is shown, the button only explains the unlock condition, with
			// the max hero level filled into the message.
			if(_rock_playerskill.activeSelf)
			{
				fcGameText.SetText("GT_PlayerSkill_Error");
				fcGameText.Replace("{Value}",fcSingleton<fcDataManager>.Instance._other_data._max_hero_level.ToString());
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text );
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_PlayerSkill);
			}
		}
		else if( strName == _btn_rewardui )
		{
			// Reward screens are closed in match game mode; the player sees a message instead.
			if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.MatchGameMode ) == true )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2");
				return;
			}
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendanceMonthly);
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_hero_change )
		{
			// Hero change closes the info panel and asks the server for the hero list.
			_playerinfo_tw.Reverse( delegate()
			                       {
				_playerinfo_bg.SetActive( false );
			} );
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_GetHeroListReq();
		}
		else if( strName == _btn_server_change )
		{
			_playerinfo_tw.Reverse( delegate()
			                       {
				_playerinfo_bg.SetActive( false );
			} );
			// Server change and player change end the game session, close the network connection
			// and then request the world list. Player change sets p_is_player_change first so
			// later handling can tell the two flows apart.
			fcSingleton<fcGameManager>.Instance.GameEnd();
			fcSingleton<fcNetManager>.Instance.NetClose();
			fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}
		else if( strName == _btn_player_change )
		{
			_playerinfo_tw.Reverse( delegate()
			                       {
				_playerinfo_bg.SetActive( false );
			} );
			fcSingleton<fcPlayerInfo>.Instance.p_is_player_change = true;
			fcSingleton<fcGameManager>.Instance.GameEnd();
			fcSingleton<fcNetManager>.Instance.NetClose();
			fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}
		else if( strName == _btn_game_center )
		{
		}
		else if( strName == _btn_play_games )
		{

		}
		else if( strName == _btn_achivement )
		{
			fcGooglePlayGames.ShowAchievementsUI();
		}
		else if( strName == _btn_leaderboard )
		{
			fcGooglePlayGames.ShowLeaderboardUI();
		}
		else if( strName == _btn_nick_name_change )
		{
			// The info panel is toggled first, then the purchase dialog opens. If the player holds
			// free rename items, the price text shows the free label and count, for example "x 2";
			// otherwise it shows the carat cost from data. Confirming calls ChangeNickName.
			Event_Click(_btn_playerinfo);

			fcGameText.SetText( "GT_Change_NickName" );
			int count = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(fcSingleton<fcDataManager>.Instance._other_data._change_nickname_free_item_key);

			if (count > 0)
			{
				fcSingleton<fcUIManager>.Instance.p_purchase.SetData( fcGameText.p_temp_text , fcSingleton<fcGameText>.Instance.GetText( "GT_Free",true ) + " x " + count, fcE_SHOP_BUY_TYPE.Carat , ChangeNickName );
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_purchase.SetData( fcGameText.p_temp_text , fcSingleton<fcDataManager>.Instance._other_data._nick_name_change_cost, fcE_SHOP_BUY_TYPE.Carat , ChangeNickName );
			}
		}
		else if( strName == _btn_change_flag )
		{
			Event_Click(_btn_playerinfo);
			_flag_change_window.Show();
		}
		else if (strName == _btn_guildmatch)
		{
			// Guild match finds map info for the guild's continent key, then the mission for that
			// map. If either is missing it returns without feedback; otherwise it sets the mission
			// and opens the stage scene with part 11.
			fcOtherData.fcGuildMatchMapInfo value = null;

			if (!fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_map_info.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key, out value))
				return;

			fcDataInfoMission data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(value._guildmatch_key, fcE_DATAINFO_TYPE.Mission);

			if (data == null)
				return;

			fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(data);

			fcSingleton<fcUIManager>.Instance.SetReservationScene();
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 11);
		}
		else if(strName == _btn_eventnotify)
		{
			fcSingleton<fcUIManager>.Instance.p_eventpopup.DownSetData();
		}
		else if(strName == _btn_change_frame)
		{
			// The info panel is toggled before the frame window is activated and shown.
			Event_Click(_btn_playerinfo);

			_change_frame_window.gameObject.SetActive( true );
			_change_frame_window.Show();
		}
		else if (strName == _btn_pvp)
		{
			// The same quick menu window serves both buttons; the flag passed to Show separates
			// the PVP and PVE menus.
			_quickmenu_window.Show(true);
		}
		else if (strName == _btn_pve)
		{
			_quickmenu_window.Show(false);
		}
		else if( strName == _btn_logout )
		{
			// Logout runs only when the player confirms with OK in the OK/Cancel message box.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton<fcGameText>.Instance.GetText( "GT_Option_Account_Logout_Confirm" , true ) , fcE_MESSAGE_BOX_TYPE.OK_CANCEL , delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
				if( type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK )
				{
					fcSingleton<fcGameManager>.Instance.Logout();
				}
			});
		}
		else if (strName == _btn_trade)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene( fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_TradeMarket, 0);
			fcSingleton<fcUIManager>.Instance.p_trademarket_ui.ChangeScene(fcE_UI_PART.TradeMarketPart_1);
		}
		else if(strName == _btn_party_info)
		{
			// The party info button toggles its window depending on whether it is currently
			// active.
			if(fcSingleton<fcUIManager>.Instance.p_partyinfo_window.p_is_active)
			{
				fcSingleton<fcUIManager>.Instance.p_partyinfo_window.Close();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_partyinfo_window.Show();
			}
		}
		else if(strName == _btn_vip)
		{
			fcSingleton<fcUIManager>.Instance.p_vip_benefit.SetData();
		}
		else if( strName == _btn_monthattendence )
		{
			// Each attendance and quest reward button opens the reward scene on its own part, then
			// calls Init if the reward UI exists after the scene change.
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendanceMonthly );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_newattendence )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendanceNew );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_playtime )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendancePlayTime );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_levelup )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.LevelUpRewardQuest );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_usecarat )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.UseCaratQuest );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_firstpurchase )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.FirstPurchaseQuest );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_dailypurchase )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.DailyPurchaseQuest );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if( strName == _btn_stackputchas )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.StackPurchaseQuest );
			if( fcSingleton<fcUIManager>.Instance.p_reward_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.Init();
			}
		}
		else if(strName == _btn_continuity_quest)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene(fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_ContinueityQuest, 0);
		}
	}

	private static Callback_1 amp;
	
	/// <summary>
	/// Second step of the rename flow: after the purchase dialog confirms, it asks for the new name
	/// with an OK/Cancel input box that returns to ConfirmChangeNickName.
	/// </summary>
	void ChangeNickName()
	{
		fcSingleton<fcUIManager>.Instance.p_Input_box.ShowMessageFromGameTextString( "GT_Change_NickName_Input" , fcE_MESSAGE_BOX_TYPE.OK_CANCEL , ConfirmChangeNickName );
	}

	/// <summary>
	/// Checks the entered name before sending it. An empty string returns silently; more than 12
	/// characters or fewer than 2 shows a message with the limit filled in. A 13-character name
	/// reports 12, and a 1-character name reports 2. A valid name needs one more OK before the
	/// change request is sent.
	/// </summary>
	void ConfirmChangeNickName( string param )
	{
		if( param == string.Empty )
			return;

		if( param.Length > 12 )
		{
			fcGameText.SetText("GT_Name_System_Message_01");
			fcGameText.Replace("{Value}",12.ToString());
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);
			return;
		}
		
		if( param.Length < 2 )
		{
			fcGameText.SetText("GT_Name_System_Message_02");
			fcGameText.Replace("{Value}",2.ToString());
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);
			return;
		}
		
		// Unlike the SetText-then-Replace pattern elsewhere, this overload loads the text key and
		// replaces the name placeholder in one call, leaving the result in p_temp_text.
		fcGameText.Replace( "GT_Change_NickName_Confirm" , "{name}" , param );
		
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text , fcE_MESSAGE_BOX_TYPE.OK_CANCEL , delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
			if( type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_PlayerInfoChangeReq( fcE_PLAYER_INFO_CHANGE_TYPE.NickName , param );
			}
		} );
	}

	/// <summary>
	/// Dragging rotates the hero model by half the horizontal drag with the sign flipped; a drag of
	/// 10 to the right gives Rotation(-5). It does nothing when there is no main scene object or
	/// hero view.
	/// </summary>
	void OnDrag( UnityEngine.Vector2 delta )
	{
		if( fcSingleton<fcUIManager>.Instance.p_main_scene_object == null
		   || fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view == null )
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.Rotation( -delta.x * 0.5f );
	}

	/// <summary>
	/// Shows either the no-guild state or the guild level, name and symbol. Both a positive guild
	/// number and loaded guild info are needed, because the guild path reads public_info from that
	/// info.
	/// </summary>
	public void SetIconInfo()
	{
		if( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no <= 0
		   || fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info == null )
		{
			fcGameObject.FindChild( gameObject , "GuildIcon" ).SetActive( false );
			fcGameObject.FindChild( gameObject , "Popup_GuildIcon" ).SetActive( false );

			fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "GuildName_Label" , "GT_Guild_NotGuild", true );

			fcGameObject.FindChild(gameObject, "None_Guild").SetActive(true);
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "NoneMark", true);

			return;
		}
		
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "NoneMark", false);
		fcGameObject.FindChild(gameObject, "None_Guild").SetActive(false);

		fcGameObject.FindChild( gameObject , "GuildIcon" ).SetActive( true );
		fcGameObject.FindChild( gameObject , "Popup_GuildIcon" ).SetActive( true );

		// The label reads "Lv", the guild level, then the guild name, for example "Lv 5 " followed
		// by the name.
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject , "GuildName_Label" , "Lv " + fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level.ToString() + " " + fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name, false );
		_SetGuildIconInfo(_icon);
		_SetGuildIconInfo(_guild_icon);
	}

	/// <summary>
	/// True when the player has unspent skill points: player level minus the sum of points placed
	/// in all skills. For example, level 10 with 7 points spent gives 3, which is true; a result of
	/// 0 or less gives false.
	/// </summary>
	private bool _LoadPlayerSkillPointData()
	{
		int _get_total_point = 0;
		foreach(fcPlayerSkillInfo _info in fcSingleton<fcPlayerInfo>.Instance.p_player_skill.Values)
		{
			_get_total_point += _info._point;
		}

		if ((fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level - _get_total_point) <= 0)
		{
			return false;
		}


		return true;
	}

	/// <summary>
	/// Mouse scroll zooms the hero view with the raw scroll delta; the pinch in LateUpdate scales
	/// its delta by 0.01 instead.
	/// </summary>
	void OnScroll( float delta )
	{
		fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ZoomInOut( delta );
	}

	/// <summary>
	/// Pinch zoom runs only when exactly two touches are both moving. It compares the finger
	/// distance now with the distance one frame earlier, rebuilt by subtracting each touch's
	/// deltaPosition.
	/// </summary>
	void LateUpdate()
	{
		if( fcSingleton<fcUIManager>.Instance.p_main_scene_object == null
		   || fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view == null )
		{
			return;
		}
		
		if(Input.touchCount == 2)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if(Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					Vector2 curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
					
					Vector2 prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) 
					                    - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
					
					// Spread is positive and pinch is negative. For example, fingers 300 apart now
					// and 280 before give 20, which reaches ZoomInOut as 0.2.
					float delta = (curDist.magnitude - prevDist.magnitude);
					
					fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ZoomInOut( delta * 0.01f );
				}
			}
		}
	}

	/// <summary>
	/// Turns on the hero info badge when any source reports something new: new inventory items, new
	/// warehouse items, a skill stone notice or an alchemy item. The else-if chain stops at the
	/// first true source, so the later checks are skipped.
	/// </summary>
	public void Check_HeroInfoNotify()
	{
		bool bNotify = false;

		if( true == fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.checkNewItemValue() )
		{
			bNotify = true;
		}
		else if( true == fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.checkNewItemValue() )
		{
			bNotify = true;
		}
		else if( true == fcUIM_HeroInfo_Scene_SkillStone.IsSkillNotify() )
		{
			bNotify = true;
		}
		else if( true == fcSingleton<fcPlayerInfo>.Instance.GetAlchemyItem() )
		{
			bNotify = true;
		}

		_go_heroinfo_notify.SetActive( bNotify );
	}

	/// <summary>
	/// Public way for other UI to toggle the player info panel through the same branch as its
	/// button.
	/// </summary>
	public void OnClick_Playerinfo()
	{
		Event_Click(_btn_playerinfo);
	}

	/// <summary>
	/// Draws the guild symbol into a four-texture set. It reads _guild_info without a check, so
	/// SetIconInfo calls it only after confirming the info is loaded.
	/// </summary>
	void _SetGuildIconInfo(UITexture [] icons)
	{
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(icons, fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.symbol.symbol);
	}

	/// <summary>
	/// The guild request badge is shown only to a guild's master or staff, and only while
	/// _new_guild_request is set; everyone else gets it hidden.
	/// </summary>
	public void GuildCheck()
	{
		if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0
		   &&
		   (
				fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER
				||	fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.STAFF
			))
		{
			_new_guild.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._new_guild_request);
		}
		else
		{
			_new_guild.SetActive( false );
		}
	}

	/// <summary>
	/// Shows the friend badge when requests have been received, reached through
	/// p_main_ui.p_new_friend. The loop then turns _new_friend on at the first friend whose
	/// help_remain_sec is 0 or below; this loop only turns it on and never off.
	/// </summary>
	public void FriendCheck()
	{
		fcSingleton<fcUIManager>.Instance.p_main_ui.p_new_friend.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.Count > 0 ? true : false );
		if(fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Count > 0)
		{
			foreach(BuddyInfo buddy_info in fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Values)
			{
				if(buddy_info.help_remain_sec > 0)
				{
					continue;
				}
				
				_new_friend.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Called half a second after _ChangeScene through Invoke. Quest completion events fire only
	/// when no tutorial is running and a talk box exists but is hidden.
	/// </summary>
	private void CompleteAchievement()
	{
		if( fcSingleton<fcTutorialManager>.Instance.p_is_running == false )
		{
			if( fcSingleton<fcUIManager>.Instance.p_talk_box != null
				&& fcSingleton<fcUIManager>.Instance.p_talk_box.p_is_show == false)
			{
				fcSingleton<fcQuestManager>.Instance.QuestCompleteEvent();
			}
		}
	}

	//이벤트 관련 코드
	public void SetEvent()
	{
		// Filled by GetEvent but not read here; only the boolean result decides whether the
		// discount label shows.
		EventComposition value = null;

		_event_shop_label.SetActive(fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.RandomshopDiscount, ref value));
		
		if( _event_cash_shop_label != null )
		{
			// The cash shop event label is always hidden when present.
			_event_cash_shop_label.SetActive(false);
		}
		
		_go_evnet_btn.SetActive(fcSingleton<fcEventManager>.Instance.ActiveWebEventList());
		
		// The event badge needs the event button visible and a stored event number below the
		// newest event number. For example, stored 4 with newest 6 shows it, and stored 6 hides
		// it.
		_new_notify.SetActive(_go_evnet_btn.activeSelf && fcSingleton<fcUserConfig>.Instance.p_new_event_number < fcSingleton<fcEventManager>.Instance.p_top_evnet_number ? true : false);
	}

	/// <summary>
	/// Recomputes every lobby badge and sends throttled periodic requests. It is called from
	/// _ChangeScene, after reading a notice, and by any outside code that needs the badges
	/// refreshed. The package list is saved first for the player's option key.
	/// </summary>
	public void CheckNewNotice()
	{
		GuildCheck();

		fcSingleton<fcUserConfig>.Instance.SavePackageList(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key);
		// The shop badge is cleared first, then set if any free shop item has no recorded purchase
		// count above 0, or if any package still has a remaining entry. For example, a free item
		// whose key is absent from the purchase list, or present with 0, shows the badge.
		_new_shop.SetActive(false);
		foreach(fcDataInfoShop info in fcSingleton<fcDataManager>.Instance._other_data.p_free_shopdata)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey(info._key)
			   && fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list[info._key] > 0)
			{
				continue;
			}
			
			_new_shop.SetActive(true);
		}
		
		if(fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list.Count > 0)
		{
			_new_shop.SetActive(true);
		}
		
		_new_maile.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_new_maile);
		_new_attendence.SetActive( fcSingleton<fcQuestManager>.Instance.GetAllNoticeActive() );
		_new_quest_reward.SetActive(fcSingleton<fcQuestManager>.Instance.GetMainSceneNoticeActive());
		
		// With PlayerSkill content on, the lock shows while player level is 0 or below. The skill
		// point badge then needs the lock off and unspent points. With the content off both are
		// left as they are.
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill))
		{
			_rock_playerskill.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level > 0 ? false : true );
			if(!_rock_playerskill.activeSelf)
			{
				_new_skillpoint.SetActive(_LoadPlayerSkillPointData());
			}
			else
			{
				_new_skillpoint.SetActive(false);
			}
		}
		
		_new_notice.SetActive(fcSingleton<fcUserConfig>.Instance.p_new_notice_number != _new_notice_number && _new_notice_number != 0);
		
		// Intervals between server requests, checked on each call: new notice number after 1800
		// seconds (30 minutes), friend requests after 60 seconds, play time attendance after 20
		// seconds, and coming web events after 60 seconds. Calls in between do not send anything.
		if( System.DateTime.Now.Subtract( _check_time ).TotalSeconds > 1800 )
		{
			_check_time = System.DateTime.Now;
			fcSingleton<fcNetManager>.Instance.m_WebHandler_Board.GetNewNoticeNumber( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}

		Check_HeroInfoNotify();
		
		// On calls within the friend minute, the badge is refreshed locally through FriendCheck
		// instead of asking the server.
		if( System.DateTime.Now.Subtract( _friend_receive ).TotalSeconds > 60 )
		{
			_friend_receive = System.DateTime.Now;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetBuddyReceiveListReq();
		}
		else
		{
			FriendCheck();
		}
		
		if( System.DateTime.Now.Subtract( _attendance ).TotalSeconds > 20 )
		{
			_attendance = System.DateTime.Now;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_UpdatePlayerTimeAttendReq();
		}
		
		if( System.DateTime.Now.Subtract( _web_event ).TotalSeconds > 60 )
		{
			_web_event = System.DateTime.Now;
			fcSingleton<fcNetManager>.Instance.m_WebApiValrelioEvent.GetEventsComing( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}
	}

	/// <summary>
	/// Sets the event shop button and its new-stock badge. Guest logins leave the button state as
	/// it is, which in this class stays hidden from Awake; other logins show it when event shop
	/// data exists.
	/// </summary>
	public void UpdateShopBtn()
	{
		// 매치게임 모드 에서는 보이지 않게 고정 시킨다.
		if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.MatchGameMode ) == true )
		{
			return;
		}

		// 게스트 모드에서는 지정하지 않습니다.
		if( fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST )
		{
		}
		else
		{
			_event_shop_btn.SetActive(fcSingleton<fcEventManager>.Instance.p_event_shop_data.Count > 0 ? true : false );
		}

		// 버튼이 보이지 않는다면 연산은 하지 않는다.
		if( _event_shop_btn.activeSelf == false )
		{
			return;
		}

		// 이벤트 샵 새로운 제품이 추가 되었는지 검사한다.
		bool bNewItem = _EventShopNewItem();
		_event_shop_new_item.SetActive( bNewItem );
	}

	/// <summary>
	/// The helper UI is only for heroes at max level. Below it the helper closes if open; at max
	/// level it shows when p_helper_possible is set and closes otherwise.
	/// </summary>
	public void SetHelperUI()
	{
		if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level )
		{
			if( _helper_ui.p_is_active == true )
			{
				_helper_ui.CloseHelperUI();
			}

			return;
		}

		if( fcSingleton<fcPlayerInfo>.Instance.p_helper_possible == true )
		{
			_helper_ui.ShowHelperUI();
		}
		else
		{
			if( _helper_ui.p_is_active == true )
			{
				_helper_ui.CloseHelperUI();
			}
		}
	}

	/// <summary>
	/// The guild match button follows _is_guildmatch_start on the player's guild info.
	/// </summary>
	public void SetGuildMatchBtn()
	{
		if( true == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_start )
		{
			_go_guildmatch_btn.SetActive( true );

			UISprite sprite = null;
			fcGameObject.FindComponent<UISprite>(_go_guildmatch_btn, "BG", ref sprite);

			if (sprite == null)
				return;
		}
		else
		{
			_go_guildmatch_btn.SetActive( false );
		}
	}

	/// <summary>
	/// The event notify button is visible while any event popup index is queued.
	/// </summary>
	public void SetEventNotifyBtn()
	{
		_go_eventnotify_btn.SetActive(fcSingleton<fcEventManager>.Instance.p_eventpopup_indexs.Count > 0 ? true : false);
	}

	/// <summary>
	/// Scans all shop data for items in the event shop part that are active, and checks them
	/// against the read states saved locally. For example, with saved {101: true} and active event
	/// items 101 and 102, item 102 is missing, so the result is true. The scan continues after a
	/// match, but the result only goes from false to true.
	/// </summary>
	bool _EventShopNewItem()
	{
		Dictionary<int,bool> _event_shop_locallist = fcSingleton<fcUserConfig>.Instance.LoadEventShopItem();

		bool bNewItem = false;
		
		foreach( fcDataInfoBase _item in fcSingleton<fcDataManager>.Instance._data_list[ (int)fcE_DATAINFO_TYPE.Shop ].Values )
		{
			fcDataInfoShop _shop_data = _item as fcDataInfoShop;
			if( _shop_data._part != fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Event))
				continue;
			
			// 비활성화 상태라면 알림 대상이 아니다.
			if( _shop_data._active == false )
			{
				continue;
			}

			bool bRead = false;
			// 리스트에 없다면 새로운 아이템이다.
			if( _event_shop_locallist.TryGetValue( _shop_data._key , out bRead ) == false )
			{
				bNewItem = true;
			}
			// 리스트에 있지만 받지 않았다면 새로운 아이템이다.
			else if( bRead == false )
			{
				bNewItem = true;
			}
		}

		return bNewItem;
	}

	/// <summary>
	/// Delays the event popup by half a second through Invoke by name, so renaming _ShowEventPopup
	/// breaks it.
	/// </summary>
	public void ShowEventPopup()
	{
		Invoke( "_ShowEventPopup" , 0.5f );
	}

	/// <summary>
	/// The tutorial check runs when the delay ends, not when it was requested. If a tutorial is
	/// running then, the popup is skipped and p_first_eventpopup stays unchanged.
	/// </summary>
	void _ShowEventPopup()
	{
		if( false == fcSingleton<fcTutorialManager>.Instance.p_is_running )
		{
			fcSingleton<fcUIManager>.Instance.p_eventpopup.SetData( true );
			fcSingleton<fcEventManager>.Instance.p_first_eventpopup = true;
		}
	}

	/// <summary>
	/// Shows a completion popup only for active achievement quests. The popup is created under the
	/// Center child and stored in _popup_item so OnBack and _CloseScene can close it; a later call
	/// replaces the stored reference with the new popup.
	/// </summary>
	public void CompleteQuest( KeyValuePair< int , fcDataInfoQuest > data )
	{
		if( data.Value.sub_type != fcE_SUB_QUEST_TYPE.Achievement )
			return;

		if( data.Value.active == false )
			return;

		Transform center = fcGameObject.FindChild( gameObject, "Center").transform;
		_popup_item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Quest_Achievements_Item>( center , "Quest_Achievement_Complete_Item" , true );
		_popup_item.SetData( data.Value , data.Key );
	}

	/// <summary>
	/// Effect for the party info button, created on first use and reused after that.
	/// </summary>
	fcEffectObject _btn_party_e = null;
	/// <summary>
	/// Shows or hides the party button effect and the PartyNotice object together; _ChangeScene
	/// calls it with false.
	/// </summary>
	public void UpdatePartyInfoUI(bool on)
	{
		if(_btn_party_e == null)
		{
			_btn_party_e = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.PartyinfoBtnEffect , fcGameObject.FindChild(gameObject, _btn_party_info) , 10 );
		}
		_btn_party_e.gameObject.SetActive(on);

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject , "PartyNotice" , on );
	}

	/// <summary>
	/// Updates the play time reward button. Its badge follows the quest manager notice. When the
	/// received and receive times are equal, the method returns with the label untouched. Otherwise
	/// the label gets the default white text, or the green remaining time when stack time is above
	/// 0. The [rrggbb] ... [-] markers are NGUI colour codes.
	/// </summary>
	public void UpdatePlayTimeUI()
	{
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_playtime ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_UI_PART.AttendancePlayTime ) );

		if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
			return;

		string str = "[ffffff]" + fcSingleton<fcGameText>.Instance.GetText( "GT_Attendance_PlayTime_Main" , true ) + "[-]";

		if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time > 0 && fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time != fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
		{
			str = "[00ff00]" + fcSingleton<fcGameText>.Instance.GetTimeString( (uint)fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time ) + "[-]";
		}

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_playtime ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_UI_PART.AttendancePlayTime ) );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject ,_btn_playtime , str , false );
	}

	/// <summary>
	/// Shows each reward button only while it still has something to offer. Play time is hidden
	/// once its received and receive times are equal. The level-up button hides only when both the
	/// level-up package and level-up reward quests are all complete. The other quest buttons hide
	/// when their quest type is all complete.
	/// </summary>
	void _UpdateRewardUI()
	{
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_playtime , !( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time ) );

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_monthattendence , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_UI_PART.AttendanceMonthly ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_newattendence , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_UI_PART.AttendanceNew ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_levelup , !( fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.LevelUpPackage ) && fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.LevelUpReward ) ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_usecarat , !fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.UseCarat ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_firstpurchase , !fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.FirstPurchase ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_dailypurchase , !fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.DailyPurchase ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject ,_btn_stackputchas , !fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.StackPurchase ) );

		// The notice dots are set after the visibility pass. A hidden button may still get its dot
		// set, but it does not show while the parent is inactive.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_levelup ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_SUB_QUEST_TYPE.LevelUpReward ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_usecarat ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_SUB_QUEST_TYPE.UseCarat ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_firstpurchase ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_SUB_QUEST_TYPE.FirstPurchase ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_dailypurchase ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_SUB_QUEST_TYPE.DailyPurchase ) );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( fcGameObject.FindChild( gameObject ,_btn_stackputchas ) , "RewardNotice" , fcSingleton<fcQuestManager>.Instance.GetNoticeActive( fcE_SUB_QUEST_TYPE.StackPurchase ) );

		UpdatePlayTimeUI();

		UITable table = null;
		fcGameObject.FindComponent<UITable>( gameObject , "RewardTable" , ref table );
		// RewardTable must exist, since Reposition is called without a null check. It lays the
		// visible buttons out again so hidden ones leave no gaps.
		table.Reposition();
	}

	/// <summary>
	/// Shows the selected continuity quest's summary, a notify dot while that quest is in the
	/// reward state, and the quest panel only until every tutorial quest is complete. With no
	/// selected quest the panel is hidden.
	/// </summary>
	public void UpdateContinuityQuestUI()
	{
		fcDataInfoQuest info = fcSingleton<fcQuestManager>.Instance.GetSelectContinuityQuest();

		if(info != null)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SimpleContents_Label", fcSingleton<fcQuestManager>.Instance.GetContinuityQuestString(info), false);
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "ContinuityQuestNotify", fcSingleton<fcQuestManager>.Instance.GetQuestStat(info) == fcE_QUEST_STAT.Reward ? true : false);
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "QuestInfo", fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust(fcE_SUB_QUEST_TYPE.Tutorial) ? false : true);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "QuestInfo", false);
		}
	}

	void Update()
	{
	}
}
