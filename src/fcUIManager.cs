/*
 * Builds and runs the game's NGUI interface for whichever Unity scene is active, and works as a
 * single shared manager. It keeps two registries keyed by the integer value of fcE_UI_TYPE. One
 * holds overlay UIs under a persistent global camera root; they are instantiated lazily the first
 * time an accessor asks for them. The other holds per-scene screens under a scene camera root;
 * those slots are pre-seeded and loaded on demand. ChangeScene is the single switching path: it
 * hides screens, notifies overlays, records history and adjusts sleep timeout. Update feeds
 * keyboard input into that path. Init must run before any accessor so the roots, cameras and lists
 * exist.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reached everywhere through fcSingleton&lt;fcUIManager&gt;.Instance, including from inside its
/// own methods, so instance state such as m_iCurUIType is read and written on the same object
/// either way.
/// </summary>
public class fcUIManager : fcSingleton<fcUIManager> {

	/// <summary>
	/// Used both as the file to load and as the sheet name to look up, so LoadDataEmoticonList
	/// finds the sheet under the name it was loaded from.
	/// </summary>
	private const string LOAD_EMOTICON_LIST = "EmoticonList.txt";

	/// <summary>
	/// Screen size seen by the last Update; both start at 0, so the first Update always detects a
	/// change and runs SetCameraSize and UpdateAllCameraRect once.
	/// </summary>
	private int _screen_width;
	private int _screen_height;

	/// <summary>
	/// Build index of the Unity scene the scene list was built for, written by CreateSceneUI.
	/// ChangeScene closes the current screen only while this still equals the active scene's index.
	/// MovePrevScene uses reservation and history only when it equals MainScene.
	/// </summary>
	public int m_cur_game_scene;

	/// <summary>
	/// Latch that lets Update restore the system sleep timeout once per finished battle instead of
	/// every frame; ChangeScene clears it and sets NeverSleep again.
	/// </summary>
	private bool _battle_sleep_mode;

	// 업데이트 컨텐츠 사용 설정
	// 업데이트 버튼 활성화
	private bool _start_download;

	// goto 기능 적용하기 위한 테스트
	private fcE_UI_TYPE _reservation_scene = fcE_UI_TYPE.None;
	/// <summary>
	/// Together with _reservation_scene, this is the jump target that MovePrevScene prefers over
	/// everything else; MovePrevScene consumes it and ResetPrevScene puts it back to None and 0.
	/// </summary>
	private int _reservation_part;

	// UI Loading 전의 Scene
	private fcE_UI_TYPE _history_scene;
	/// <summary>
	/// SetHistory writes this on each ChangeScene with the destination, so it holds the screen most
	/// recently switched to. MovePrevScene compares it against M_Main to decide between going to
	/// the menu and offering to quit.
	/// </summary>
	private int _history_part;

	/// <summary>
	/// Overlay registry. Keys are added by LoadUIGlobal and removed by DeleteGlobalUI or by
	/// GetGlobalUI when it meets a null entry. The root is DontDestroyOnLoad, so entries normally
	/// outlive Unity scene loads.
	/// </summary>
	private Dictionary<int, fcUIGlobal> _GlobalUIList = new Dictionary<int, fcUIGlobal>();
	/// <summary>
	/// Screen registry for the current Unity scene. CreateSceneUI clears it and pre-fills slots
	/// with null, and ChangeScene fills a slot the first time its screen is requested.
	/// </summary>
	private Dictionary<int, fcUIScene> _UISceneList = new Dictionary<int, fcUIScene>();

	// Emoticon 정보(채팅시 이모티콘 표시)
	private List<int> _EmoticonList = new List<int>();

	/// <summary>
	/// Instantiated from the UI_Root prefab. SetCameraSize then repoints this field at the root's
	/// child named Camera, and that child is the parent LoadUI uses for every screen.
	/// </summary>
	private GameObject _goUIRoot;
	/// <summary>
	/// Instantiated from UI_Global. After SetCameraSize it refers to the Camera child, so overlays
	/// loaded by LoadUIGlobal are parented there and LoadSceneUI finds that Camera for their
	/// anchors.
	/// </summary>
	private GameObject _goUIGlobal;

	private UICamera _ui_global_camera = null;
	private Camera _global_camera = null;

	private UICamera _ui_scene_camera = null;
	private Camera _scene_camera = null;

	/// <summary>
	/// The scene UI camera picked up in SetCameraSize. GetWP2SP and the mouse conversions below
	/// project through it, so they need SetCameraSize to have run first.
	/// </summary>
	private Camera _CurCamera;

	// UI Scene 변경시의 Callback
	private CB_ChangeScene _cb_change_scene;

	/// <summary>
	/// Shader cache searched by name in GetShader before falling back to Shader.Find; the list only
	/// grows.
	/// </summary>
	private List<Shader> _shader_list = new List<Shader>();
	/// <summary>
	/// FIFO of talk lines consumed from index 0 by NextTalk, one per dialog advance.
	/// </summary>
	private List<string> _cur_talk_list = new List<string>();

	private bool _do_notify;

	// 최근 item UI가 가리키는 item.
	private fcItemInfo _temp_item;

	private float _move_direction = -1.0f;

	// 인벤토리 뷰 포인터(아이템 옮길때 포인터 필요)
	private fcUIM_HeroInfo_View_Artifact _artifact_view;
	private fcUIM_HeroInfo_View_Equip _equip_view;
	private fcUIM_HeroInfo_View_Avatar _avatar_view;
	private fcUIM_HeroInfo_View_Inven _inven_view;
	private fcUIM_HeroInfo_View_Inven _warehouse_view;
	private fcUIM_HeroInfo_View_Base _base_view;

	// 아이템 정보 창 업데이트
	private fcUIM_Popup_ItemInfo _popup_iteminfo_view;

	// sync popup
	private fcUIM_Popup_ItemInfo _sync_popup_iteminfo_view;

	// main scene
	private fcMainSceneObject _main_scene_object;


	/// <summary>
	/// Current screen type and part; -1 means no screen. That is the starting value and the value
	/// CloseUI sets. While it is -1, SetHistory and SetReservationScene ignore their calls.
	/// </summary>
	public int m_iCurUIType = -1;
	public int m_iCurPart = -1;

	//-------------------------------------------------------------

	readonly public static Color _disable_color = new Color( 0.3f , 0.3f , 0.3f );

	readonly public static Color _unuseble_color = new Color( 0.5f , 0.5f , 0.5f );
	// -------------------------------------------------------------

	public static readonly float	UI_SCREEN_WIDTH				= 1706.0f;		// UI 화면 가로 크기
	/// <summary>
	/// Design resolution of the interface. SetCameraSize divides these by the real screen size to
	/// pick the orthographic size of both UI cameras.
	/// </summary>
	public static readonly float	UI_SCREEN_HEIGHT			= 960.0f;		// UI 화면 세로 크기

	private Dictionary<int, string> _announce_info = new Dictionary<int, string>();

	public bool p_start_download { get { return _start_download; } set { _start_download = value; } }
	public fcE_UI_TYPE p_reservation_scene { get { return _reservation_scene; } }
	public fcE_UI_TYPE p_history_scene { get { return _history_scene; } }
	public int p_history_part { get { return _history_part; } }

	public GameObject p_goUIGlobal { get { return _goUIGlobal; } }
	public UICamera p_ui_global_camera { get { return _ui_global_camera; } }
	public Camera p_global_camera { get { return _global_camera; } }

	public UICamera p_ui_scene_camera { get { return _ui_scene_camera; } }
	public Camera p_scene_camera { get { return _scene_camera; } }
	/// <summary>
	/// Sets the enabled flag of each UICamera component that GameObject.FindObjectsOfType returns.
	/// That call only finds objects in active hierarchies, so cameras on hidden objects keep their
	/// previous state.
	/// </summary>
	public void SetEnable_UICamera( bool enable )
	{
		UICamera[] camaras = GameObject.FindObjectsOfType<UICamera>();
		foreach( UICamera cam in camaras )
		{
			cam.enabled = enable;
		}
	}
	public Camera p_CurCamera { get { return _CurCamera; } }

	public CB_ChangeScene p_cb_change_scene { get { return _cb_change_scene; } set { _cb_change_scene = value; } }

	public Dictionary<int, string> p_announce_info { get { return _announce_info; } }

	public bool p_do_notify { get { return _do_notify; } set { _do_notify = value; } }
	public fcItemInfo p_temp_item { get { return _temp_item; } set { _temp_item = value; } }

	//--------------------- Global UI ---------------------//
	public fcUIG_MessageBox p_message_box			{ get { return GetGlobalUI<fcUIG_MessageBox>( fcE_UI_TYPE.G_MessageBox ); } }
	/// <summary>
	/// Every overlay accessor goes through GetGlobalUI, so reading one can instantiate its prefab
	/// under the global root on first use. Use IsLoadGlobalUI to test for existence without
	/// loading.
	/// </summary>
	public fcUIG_Loading p_loading					{ get { return GetGlobalUI<fcUIG_Loading>( fcE_UI_TYPE.G_Loading ); } }
	public fcUIG_Chat	p_chat						{ get { return GetGlobalUI<fcUIG_Chat>( fcE_UI_TYPE.G_Chat ); } }
	public fcUIG_NotifyMessage p_Notify				{ get { return GetGlobalUI<fcUIG_NotifyMessage>( fcE_UI_TYPE.G_NotifyMessage ); } }
	public fcUIG_Quest p_quest						{ get { return GetGlobalUI<fcUIG_Quest>( fcE_UI_TYPE.G_Quest ); } }
	public fcUIM_TitleBar p_titlebar				{ get { return GetGlobalUI<fcUIM_TitleBar>( fcE_UI_TYPE.G_TitleBar ); } }
	public fcUIG_FadeInOut p_fade					{ get { return GetGlobalUI<fcUIG_FadeInOut>( fcE_UI_TYPE.G_FadeInOut ); } }
	public fcUIG_TooltipBox p_tooltip				{ get { return GetGlobalUI<fcUIG_TooltipBox>( fcE_UI_TYPE.G_Tooltip ); } }
	public fcUIG_Select_Skill p_select_skill		{ get { return GetGlobalUI<fcUIG_Select_Skill>( fcE_UI_TYPE.G_SelectSkill ); } }
	public fcUIG_TalkBox p_talk_box					{ get { return GetGlobalUI<fcUIG_TalkBox>( fcE_UI_TYPE.G_TalkBox ); } }
	public fcUIG_InputBox p_Input_box				{ get { return GetGlobalUI<fcUIG_InputBox>( fcE_UI_TYPE.G_InputBox ); } }
	public fcUIG_RewardPopup p_reward_popup			{ get { return GetGlobalUI<fcUIG_RewardPopup>( fcE_UI_TYPE.G_RewardPopup ); } }
	public fcUIM_OpenContents p_open_contents		{ get { return GetGlobalUI<fcUIM_OpenContents>( fcE_UI_TYPE.G_OpenContents ); } }
	public fcUIG_Purchase p_purchase				{ get { return GetGlobalUI<fcUIG_Purchase>( fcE_UI_TYPE.G_Purchase ); } }
	public fcUIG_TopMessageBox p_top_message_box	{ get { return GetGlobalUI<fcUIG_TopMessageBox>( fcE_UI_TYPE.G_TopMessageBox ); } }
	public fcUIG_Spare_Skill p_spare_skill			{ get { return GetGlobalUI<fcUIG_Spare_Skill>( fcE_UI_TYPE.G_SpareSkill ); } }
	public fcUIG_TimeBox p_time_box					{ get { return GetGlobalUI<fcUIG_TimeBox>( fcE_UI_TYPE.G_TimeBox ); } }
	public fcUIG_Party_Loading p_party_loading		{ get { return GetGlobalUI<fcUIG_Party_Loading>( fcE_UI_TYPE.G_Party_Loading ); } }
	public fcUIG_ShopPopup p_shop_popup				{ get { return GetGlobalUI<fcUIG_ShopPopup>( fcE_UI_TYPE.G_Shop_popup ); } }
	public fcUIG_PlayerSelect p_player_select		{ get { return GetGlobalUI<fcUIG_PlayerSelect>( fcE_UI_TYPE.G_PlayerSelect  ); } }
	public fcUIG_SelectBox p_select_box				{ get { return GetGlobalUI<fcUIG_SelectBox>( fcE_UI_TYPE.G_SelectBox ); } }
	public fcUIG_CountingBox p_counting_box			{ get { return GetGlobalUI<fcUIG_CountingBox>( fcE_UI_TYPE.G_CountingBox ); } }
	public fcUIG_EventPopup p_eventpopup			{ get { return GetGlobalUI<fcUIG_EventPopup>( fcE_UI_TYPE.G_EventPopup ); } }
	public fcUIG_Contents_RewardBox p_contents_reward_box	{ get { return GetGlobalUI<fcUIG_Contents_RewardBox>( fcE_UI_TYPE.G_ContentsReward ); } }
	public fcUIG_PartyInfo_Window p_partyinfo_window { get { return GetGlobalUI<fcUIG_PartyInfo_Window>( fcE_UI_TYPE.G_PartyinfoWindow ); } }
	public fcUITextureMovie p_movie { get { return GetGlobalUI<fcUITextureMovie>(fcE_UI_TYPE.G_Movie); } }
	public fcUIG_Shop_VIPBenefit p_vip_benefit { get { return GetGlobalUI<fcUIG_Shop_VIPBenefit>(fcE_UI_TYPE.G_vipinfo); } }


	//--------------------- Scene UI ---------------------//
	public fcUIM_CreateHero p_create_hero_ui		{ get { return GetSceneUI<fcUIM_CreateHero>( fcE_UI_TYPE.M_CreateHero ); } }
	/// <summary>
	/// Screen accessors only look up _UISceneList and never load anything. They return null when
	/// the slot is missing for the current Unity scene or still empty, so callers such as
	/// UpdateItemSlot check for null.
	/// </summary>
	public fcUIS_ServerSelect p_server_select_ui	{ get { return GetSceneUI<fcUIS_ServerSelect>( fcE_UI_TYPE.SS_SelectServer ); } }
	public fcUIM_SelectHero p_select_hero_ui		{ get { return GetSceneUI<fcUIM_SelectHero>( fcE_UI_TYPE.M_SelectHero ); } }
	public fcUIB_Battle p_battle_ui					{ get { return GetSceneUI<fcUIB_Battle>( fcE_UI_TYPE.B_Battle ); } }
	public fcUIM_HeroInfo_Scene_Smithing p_smithing_ui { get { return GetSceneUI<fcUIM_HeroInfo_Scene_Smithing>( fcE_UI_TYPE.M_HeroInfo_Smithing ); } }
	public fcUIM_HeroInfo_Scene_Artifact p_artifact_ui { get { return GetSceneUI<fcUIM_HeroInfo_Scene_Artifact>( fcE_UI_TYPE.M_HeroInfo_Artifact ); } }
	public fcUIM_Stage p_stage_ui					{ get { return GetSceneUI<fcUIM_Stage>( fcE_UI_TYPE.M_Stage ); } }
	public fcUIM_Raid p_raid_ui						{ get { return GetSceneUI<fcUIM_Raid>( fcE_UI_TYPE.M_Raid ); } }
	public fcUIM_PlayerSkill p_playerskill_ui		{ get { return GetSceneUI<fcUIM_PlayerSkill>( fcE_UI_TYPE.M_PlayerSkill ); } }
	public fcUIM_MailBox p_mailbax_ui				{ get { return GetSceneUI<fcUIM_MailBox>( fcE_UI_TYPE.M_MailBox ); } }
	public fcUIM_Guild p_guild_ui					{ get { return GetSceneUI<fcUIM_Guild>( fcE_UI_TYPE.M_Guild ); } }
	public fcUIM_Guild_GuildList p_guild_list_ui	{ get { return GetSceneUI<fcUIM_Guild_GuildList>( fcE_UI_TYPE.M_Guild_GuildList ); } }
	public fcUIM_Friend p_friend_ui					{ get { return GetSceneUI<fcUIM_Friend>( fcE_UI_TYPE.M_Friend ); } }
	public fcUIM_Shop p_shop_ui						{ get { return GetSceneUI<fcUIM_Shop>( fcE_UI_TYPE.M_Shop  ); } }
	public fcUIM_Quest p_quest_ui					{ get { return GetSceneUI<fcUIM_Quest>( fcE_UI_TYPE.M_Quest ); } }
	public fcUIM_Option p_option_ui					{ get { return GetSceneUI<fcUIM_Option>( fcE_UI_TYPE.M_Option ); } }
	public fcUIS_Loading p_s_loading_ui				{ get { return GetSceneUI<fcUIS_Loading>( fcE_UI_TYPE.S_Loading ); } }
	public fcUIM_Ranking p_ranking_ui						{ get { return GetSceneUI<fcUIM_Ranking>( fcE_UI_TYPE.M_Ranking ); } }
	public fcUIM_Main p_main_ui						{ get { return GetSceneUI<fcUIM_Main>( fcE_UI_TYPE.M_Main ); } }
	public fcUIM_Notify p_notify_ui					{ get { return GetSceneUI<fcUIM_Notify>( fcE_UI_TYPE.M_Notify ); } }
	public fcUIB_Loading p_battle_loading_ui		{ get { return GetSceneUI<fcUIB_Loading>( fcE_UI_TYPE.B_Loading ); } }
	public fcUIM_Reward p_reward_ui					{ get { return GetSceneUI<fcUIM_Reward>( fcE_UI_TYPE.M_Reward ); } }
	public fcUIM_TradeMarket p_trademarket_ui		{ get { return GetSceneUI<fcUIM_TradeMarket>( fcE_UI_TYPE.M_TradeMarket ); } }
	public fcUIM_Quest_ContinuityQuest p_continuity_quest_ui { get { return GetSceneUI<fcUIM_Quest_ContinuityQuest>(fcE_UI_TYPE.M_ContinueityQuest); } }
	public fcUIM_HeroInfo_Scene_Equip p_s_equip_ui	{ get { return GetSceneUI<fcUIM_HeroInfo_Scene_Equip>( fcE_UI_TYPE.M_HeroInfo_Equip ); } }
	public fcUIM_HeroInfo_Scene_Warehouse p_s_warehouse_ui		{ get { return GetSceneUI<fcUIM_HeroInfo_Scene_Warehouse>( fcE_UI_TYPE.M_HeroInfo_Warehouse ); } }
	public fcUIM_HeroInfo_Scene_SkillStone p_s_skillstone_ui	{ get { return GetSceneUI<fcUIM_HeroInfo_Scene_SkillStone>( fcE_UI_TYPE.M_HeroInfo_SkillStone ); } }


	/// <summary>
	/// These view fields are only stored here. Whatever view was last assigned is what
	/// UpdateItemSlot and Update_PopupItemInfo refresh.
	/// </summary>
	public fcUIM_HeroInfo_View_Base p_base_view { get { return _base_view; } set { _base_view = value; } }
	public fcUIM_HeroInfo_View_Inven p_inven_view { get { return _inven_view; } set { _inven_view = value; } }
	public fcUIM_HeroInfo_View_Equip p_equip_view { get { return _equip_view; } set { _equip_view = value; } }
	public fcUIM_HeroInfo_View_Avatar p_avatar_view { get { return _avatar_view; } set { _avatar_view = value; } }
	// 타인 정보 조작 UI
	public fcUIM_HeroInfo_View_Equip p_other_player_equip_view { get { return _equip_view; } set { _equip_view = value; } }
	/// <summary>
	/// The other-player accessors share backing fields with the own-player ones. Assigning
	/// p_other_player_equip_view, p_other_player_artifact_view or p_other_player_avatar_view
	/// replaces p_equip_view, p_artifact_view or p_avatar_view as well.
	/// </summary>
	public fcUIM_HeroInfo_View_Artifact p_other_player_artifact_view { get { return _artifact_view; } set { _artifact_view = value; } }
	public fcUIM_HeroInfo_View_Avatar p_other_player_avatar_view { get { return _avatar_view; } set { _avatar_view = value; } }



	public fcUIM_HeroInfo_View_Artifact p_artifact_view { get { return _artifact_view; } set { _artifact_view = value; } }
	public fcUIM_HeroInfo_View_Inven p_warehouse_view { get { return _warehouse_view; } set { _warehouse_view = value; } }
	public fcUIM_Popup_ItemInfo p_popup_iteminfo_view { get { return _popup_iteminfo_view; } set { _popup_iteminfo_view = value; } }
	public fcUIM_Popup_ItemInfo p_sync_popup_iteminfo_view { get { return _sync_popup_iteminfo_view; } set { _sync_popup_iteminfo_view = value; } }

	// main scene
	public fcMainSceneObject p_main_scene_object { get { if( _main_scene_object == null ) { GameObject main_scene_obj = GameObject.Find( "MainSceneObject" ); _main_scene_object = main_scene_obj.GetComponent<fcMainSceneObject>(); } return _main_scene_object; } }

	/// <summary>
	/// Refreshes the item info popup and then its sync twin. The twin is refreshed only when the
	/// main popup is registered; a twin on its own is left untouched.
	/// </summary>
	public void Update_PopupItemInfo() {
		if( _popup_iteminfo_view != null ) {
			_popup_iteminfo_view.ReflashIteminfo();
			if( p_sync_popup_iteminfo_view != null )
				p_sync_popup_iteminfo_view.ReflashIteminfo();
		} 
	}

	/// <summary>
	/// Pure registry check that never loads anything. A key whose value is null still reports true
	/// here, while GetGlobalUI would drop and reload it.
	/// </summary>
	public bool IsLoadGlobalUI( fcE_UI_TYPE type ) { return _GlobalUIList.ContainsKey( (int)type ); }

	/// <summary>
	/// CreateSceneUI must come first: it builds both roots and cameras and seeds the screen list.
	/// Only then can ChangeScene hide, load and activate the logo screen.
	/// </summary>
	public void Init() {

		// UI 생성
		CreateSceneUI();

		// Lobby UI 생성
		ChangeScene( fcE_UI_TYPE.S_Logo, 0 );
	}

	/// <summary>
	/// Toggles the two UI camera objects independently, which hides or shows everything beneath
	/// them. SetActive is called only when the state actually differs.
	/// </summary>
	public void Show( bool global_show, bool scene_show ) {

		if( _ui_global_camera.gameObject.activeSelf != global_show )
			_ui_global_camera.gameObject.SetActive( global_show );

		if( _ui_scene_camera.gameObject.activeSelf != scene_show )
			_ui_scene_camera.gameObject.SetActive( scene_show );
	}
	
	/// <summary>
	/// Back-button chain, stopping at the first handler that returns true. The order is: message
	/// box, input box, any other overlay, a few screens where back is swallowed, the current
	/// screen, and finally MovePrevScene.
	/// </summary>
	public void OnBack() {

		if( p_message_box != null && p_message_box.OnBack() ) return;
		if( p_Input_box != null && p_Input_box.OnBack() ) return;

		// Iterates over a copy because an overlay's OnBack may load or delete overlays. Changing
		// the live dictionary during a foreach would throw.
		foreach( fcUIGlobal ui in new Dictionary<int, fcUIGlobal>(_GlobalUIList).Values ) {
			if( ui != null && ui.OnBack() )
				return;
		}

		// Back is ignored on the nickname screen and on the loading screens. It is also ignored on
		// hero creation while the hero uid is still 0, so these screens cannot be backed out of.
		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)( fcE_UI_TYPE.M_NickName ) )
			return;

		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)( fcE_UI_TYPE.M_CreateHero ) && fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == 0 )
			return;

		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)( fcE_UI_TYPE.M_Loading ) )
			return;

		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)( fcE_UI_TYPE.B_Loading ) )
			return;

		fcUIScene _ui_scene = null;
		// TryGetValue leaves _ui_scene null when no slot exists for m_iCurUIType (for example -1
		// after CloseUI), and the chain then falls through to MovePrevScene.
		_UISceneList.TryGetValue( m_iCurUIType, out _ui_scene );

		if( _ui_scene != null && _ui_scene.OnBack() )
			return;

		// No scene navigation or quit prompt while the loading overlay reports it is loading.
		if( !p_loading.p_is_loading )
			MovePrevScene();
	}

	// 가드 모드에서의 이동 방향키로 이동시에 UI를 가드 우선 순위로
	// 보내서 입력을 다는지 여부
	public bool IsVirtualMove() {

		// True while the battle virtual pad reports any angle other than -1. The pad must exist
		// and p_battle_ui must be loaded.
		if( p_battle_ui.p_virtual_pad != null && p_battle_ui.p_virtual_pad.p_last_angle != -1 )
			return true;

		return false;
	}

	/// <summary>
	/// Per-frame input and housekeeping, in this order: Escape routes into OnBack, Return goes to
	/// the input box or toggles chat, a finished battle can release the sleep timeout, battle
	/// hotkeys run, and a screen size change re-sizes the cameras.
	/// </summary>
	public void Update() {

		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			// Escape does nothing during a running tutorial or a tutorial mission, and nothing
			// while the battle or stage result UI is open.
			if( fcSingleton<fcTutorialManager>.Instance.p_is_running || ( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial ) )
				return;

			if( p_battle_ui != null && p_battle_ui.IsActiveResultUI() || ( p_stage_ui != null && p_stage_ui.IsActiveResultUI() ) )
				return;

			OnBack();
		}
		else if( Input.GetKeyDown( KeyCode.Return ) )
		{
			// An open input box takes Return first and loses UI focus afterwards. Otherwise Return
			// toggles chat only when no input field holds focus, chat is closed, the game is in
			// the main or battle scene, and the screen is neither nickname nor hero creation.
			if( p_Input_box.p_is_show == true ) {
				p_Input_box.OnReturn();
				UIInput.selection = null;
			} else if( UIInput.selection == null || !UIInput.selection.isSelected ) {
				if( p_chat != null ) {
					if( !p_chat.p_is_active ) {
						if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene
							|| fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene ) {
							if( (fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType != fcE_UI_TYPE.M_NickName &&
								(fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType != fcE_UI_TYPE.M_CreateHero )
								p_chat.ToggleUI();
						}
					} 
				}
			}
		}

		// 배틀모드에서 Idle 시간이 길어질 경우 sleep-mode로
		if( _battle_sleep_mode == false ) {
			// Applies only when the sleep option is on, the battle screen is current and the room
			// state is GameClear, GameOver or TimeOver. The device may then sleep again; the latch
			// keeps this to one assignment per battle.
			if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep == true ) {
				if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene ) {
					if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.B_Battle ) {
						if( fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameClear ||
							fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameOver ||
							fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.TimeOver ) {
							_battle_sleep_mode = true;
							Screen.sleepTimeout = SleepTimeout.SystemSetting;
						}
					}
				}
			}
		}

		// 전투씬 조작 및 주요기능
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null ) {
			// Hotkeys are active in battle for every mission except tutorials, where they depend
			// on p_use_key_skill, and only while the battle screen is current.
			if( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.Tutorial || fcSingleton<fcTutorialManager>.Instance.p_use_key_skill == true ) {
				if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)( fcE_UI_TYPE.B_Battle ) ) {			
					// This return also skips the screen-size check at the end of Update for that
					// frame while chat is open in battle.
					if( p_chat.p_is_active ) return;

					// Q, W, E, R, F and T map to skill slots 1 to 6. The else-if chain handles at
					// most one key per frame, and keys listed earlier win.
					if( Input.GetKeyDown( KeyCode.Q ) ) p_battle_ui.RunSkill( 1 );
					else if( Input.GetKeyDown( KeyCode.W ) ) p_battle_ui.RunSkill( 2 );
					else if( Input.GetKeyDown( KeyCode.E ) ) p_battle_ui.RunSkill( 3 );
					else if( Input.GetKeyDown( KeyCode.R ) ) p_battle_ui.RunSkill( 4 );
					else if( Input.GetKeyDown( KeyCode.F ) ) p_battle_ui.RunSkill( 5 );
					else if( Input.GetKeyDown( KeyCode.T ) ) p_battle_ui.RunSkill( 6 );
					else if( Input.GetKeyDown( KeyCode.A ) ) p_battle_ui.NormalAttack();
					else if( Input.GetKeyDown( KeyCode.D ) ) p_battle_ui.UsePotion();
					else if( Input.GetKeyDown( KeyCode.M ) ) { bool minimap = p_battle_ui.p_radar.Toggle();	fcSingleton<fcUserConfig>.Instance.SaveOpenMinimap( minimap ); }
					else if( Input.GetKeyDown( KeyCode.Tab ) ) p_battle_ui.ChangeTarget();
					else if( Input.GetKeyDown( KeyCode.Space ) ) {
						// 옵져버 상태에서는 점수판 플래그 reset
						if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer )
							p_battle_ui.ShowBattleScore( !p_battle_ui.p_battle_state.gameObject.activeSelf );
						else
							p_battle_ui.ShowBattleScore( true );
					}
					else if( Input.GetKeyUp( KeyCode.Space ) ) {
						// Holding Space shows the score board and releasing it hides it. Observers
						// instead flip it on each press and ignore the release.
						if( !fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer ) p_battle_ui.ShowBattleScore( false );
					}
					else if( Input.GetKeyDown( KeyCode.B ) ) p_battle_ui.ReturnHome();
				}
			}		
		}

		// Compares against the cached size so the camera sizing work runs only on frames where the
		// resolution or orientation changed.
		if( _screen_width != Screen.width || _screen_height != Screen.height ) {
			_screen_width = Screen.width;
			_screen_height = Screen.height;
			SetCameraSize();
			fcAspectUtility.UpdateAllCameraRect();
		}
	}

	/// <summary>
	/// Loads and instantiates the prefab, then names the clone after the prefab path without
	/// Unity's "(Clone)" suffix. Returns null when loading fails.
	/// </summary>
	public GameObject CreateUI( Transform parant, string prefab ) {

		GameObject obj = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate( prefab );

		if( obj != null ) {
			obj.name = prefab;
			// Assigning transform.parent keeps the world transform, so the local scale and
			// position are reset afterwards to sit the UI at the parent origin with unit scale.
			obj.transform.parent = parant;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}

		return obj;
	}

	/// <summary>
	/// Same as CreateUI, then returns the requested component. If it is missing and add_component
	/// is true, the component is added, so the result is null only when instantiation failed or
	/// adding is disabled.
	/// </summary>
	public T CreateUI<T>( Transform parent, string prefab, bool add_component = true ) where T : Component {
		GameObject obj = CreateUI( parent, prefab );

		if( obj == null )
			return null;

		T component = obj.GetComponent<T>();

		if( component == null && add_component )
			component = obj.AddComponent<T>();

		return component;
	}
	
	/// <summary>
	/// Creates the persistent overlay root once, then lets the scene-specific step add or delete
	/// overlays for the scene just loaded.
	/// </summary>
	private void CreateGlobalUI() {

		if( _goUIGlobal == null ) {

			string globa_camera_prefab = "UI_Global";
			_goUIGlobal = GameObject.Find( globa_camera_prefab );
			_goUIGlobal = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate( globa_camera_prefab );
			_goUIGlobal.name = globa_camera_prefab;

			// Keeps the overlay root, and every overlay under it, alive across Unity scene loads,
			// unlike the scene root.
			Object.DontDestroyOnLoad( _goUIGlobal );

			// Runs before the overlays are loaded so that _goUIGlobal already points at its Camera
			// child, which then becomes their parent and anchor camera.
			SetCameraSize();

		}

		CreateGlobalUI( _goUIGlobal );

		// 배틀에 진입하는 경우에는 메인씬의 오브젝트를 Reset 해준다.
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene )
			if( _main_scene_object != null )
				_main_scene_object = null;
	}

	/// <summary>
	/// Rebuilds the scene side after a Unity scene load: overlays first, then an empty screen list,
	/// the scene root, camera sizing, and the screens preloaded for this scene.
	/// </summary>
	public void CreateSceneUI(){
		this.CreateGlobalUI();

		_UISceneList.Clear();

		// The scene root is not DontDestroyOnLoad. After a scene load Unity's null check reports
		// the destroyed object as null and a fresh root is instantiated here.
		if( _goUIRoot == null ) {
			string ui_camera_prefab = "UI_Root";
			_goUIRoot = GameObject.Find( ui_camera_prefab );
			_goUIRoot = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate( ui_camera_prefab );
			_goUIRoot.name = ui_camera_prefab;
		}

		SetCameraSize();

		CreateSceneUI( _goUIRoot );
	}

	/// <summary>
	/// Points both root fields at their Camera children and gives both cameras the same
	/// orthographic size. It also caches the UICamera and Camera components the accessors and
	/// conversions rely on. If the overlay root has no such child, the method stops before touching
	/// the scene root.
	/// </summary>
	private void SetCameraSize() {
		if( _goUIGlobal != null )
			_goUIGlobal = fcGameObject.FindChild( _goUIGlobal, "Camera" );

		if( _goUIGlobal == null )
			return;

		// The larger ratio is used so that the more constrained axis decides. For 1920x1080:
		// 1706/1920 ≈ 0.889 and 960/1080 ≈ 0.889, giving ≈ 0.889. For 1280x1024: 1.333 against
		// 0.9375, so width wins with 1.333.
		float width = fcUIManager.UI_SCREEN_WIDTH / UnityEngine.Screen.width;
		float height = fcUIManager.UI_SCREEN_HEIGHT / UnityEngine.Screen.height;

		Camera camera = _goUIGlobal.GetComponent<Camera>();
		if( camera != null ) {
			camera.orthographicSize = (width > height)? width : height;
		}

		// The UICamera is looked up only once, while the Camera is re-read on every call from that
		// UICamera's object.
		if( _ui_global_camera == null )
			_ui_global_camera = _goUIGlobal.GetComponent<UICamera>();

		_global_camera = _ui_global_camera.GetComponent<Camera>();

		if( _goUIRoot != null )
			_goUIRoot = fcGameObject.FindChild( _goUIRoot, "Camera" );

		if( _goUIRoot == null )
			return;

		camera = _goUIRoot.GetComponent<Camera>();
		if( camera != null ) {
			camera.orthographicSize = ( width > height ) ? width : height;
			// _CurCamera follows the scene UI camera; the mouse and world position conversions
			// below project through it.
			_CurCamera = camera;
		}

		if( _ui_scene_camera == null )
			_ui_scene_camera = _goUIRoot.GetComponent<UICamera>();

		_scene_camera = _ui_scene_camera.GetComponent<Camera>();
	}

	/// <summary>
	/// Destroys the game object of each listed overlay that is registered and drops its key, so the
	/// next accessor call loads a new instance. Types that are not registered are skipped.
	/// </summary>
	private void DeleteGlobalUI( fcE_UI_TYPE[] types ) {

		for( int i = 0; i < types.Length; ++i ) {

			fcUIGlobal _ui = null;

			int type = (int)types[i];
			_GlobalUIList.TryGetValue( type, out _ui );

			if( _ui != null ) {
				Object.Destroy( _ui.gameObject );
				_GlobalUIList[(int)types[i]] = null;
				_GlobalUIList.Remove( type );
			}
		}

	}

	/// <summary>
	/// Per-scene overlay setup, keyed on the active scene's build index cast to fcE_GAMESCENE_TYPE.
	/// Scenes without a case keep whatever overlays already exist.
	/// </summary>
	private void CreateGlobalUI( GameObject goUI ) {

		// 블락 씬 생성
		fcE_GAMESCENE_TYPE scene_load = (fcE_GAMESCENE_TYPE)UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		switch( scene_load ) {
			case fcE_GAMESCENE_TYPE.StartScene:
				break;
			case fcE_GAMESCENE_TYPE.LoginScene:
				{
					fcE_UI_TYPE[] types = new fcE_UI_TYPE[] { fcE_UI_TYPE.G_MessageBox, fcE_UI_TYPE.G_Loading };
					// In StartScene these two overlays use the UIS_ prefabs (see LoadUIGlobal).
					// Deleting them on entering the login scene makes the next access reload them
					// as the UIG_ versions.
					DeleteGlobalUI( types );
				} break;
			case fcE_GAMESCENE_TYPE.SelectServerScene:

				break;
			case fcE_GAMESCENE_TYPE.MainScene:
				// The main scene eagerly creates these three overlays; all others still appear
				// only when first accessed.
				LoadUIGlobal<fcUIG_Select_Skill>( fcE_UI_TYPE.G_SelectSkill );
				LoadUIGlobal<fcUIM_TitleBar>( fcE_UI_TYPE.G_TitleBar );
				LoadUIGlobal<fcUIG_PartyInfo_Window>( fcE_UI_TYPE.G_PartyinfoWindow );
				break;
			case fcE_GAMESCENE_TYPE.BattleScene:
				break;
		}
	}

	/// <summary>
	/// Maps an overlay type to its prefab name and instantiates it once under the overlay root. If
	/// the key already exists, the stored entry is returned unchanged. The stored value is null
	/// when the component found is not an fcUIGlobal.
	/// </summary>
	private fcUIGlobal LoadUIGlobal<T>( fcE_UI_TYPE type ) where T : Component{

		fcE_GAMESCENE_TYPE scene_load = (fcE_GAMESCENE_TYPE)UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

		string uiName = string.Empty;
		switch( type ) {
			case fcE_UI_TYPE.G_MessageBox:
				// The message box and loading bar are the only overlays with a start-scene
				// variant; everywhere else the UIG_ prefab is used.
				uiName = ( (int)scene_load == (int)fcE_GAMESCENE_TYPE.StartScene )? "UIS_MessageBox" : "UIG_MessageBox";
				break;
			case fcE_UI_TYPE.G_Loading:
				uiName = ( (int)scene_load == (int)fcE_GAMESCENE_TYPE.StartScene )? "UIS_LoadingBar" : "UIG_LoadingBar";
				break;
			case fcE_UI_TYPE.G_FadeInOut:
				uiName = "UIG_FadeInOut";
				break;
			case fcE_UI_TYPE.G_Chat:
				uiName = "UIG_Chat";
				break;
			case fcE_UI_TYPE.G_NotifyMessage:
				uiName = "UIG_Notify";
				break;
			case fcE_UI_TYPE.G_Quest:
				uiName = "UIG_Quest";
				break;
			case fcE_UI_TYPE.G_TitleBar:
				uiName = "UIM_TitleBar";
				break;
			case fcE_UI_TYPE.G_Tooltip:
				uiName = "UIG_TooltipBox";
				break;
			case fcE_UI_TYPE.G_SelectSkill:
				uiName = "UIG_SelectSkill";
				break;
			case fcE_UI_TYPE.G_TalkBox:
				uiName = "UIG_TalkBox";
				break;
			case fcE_UI_TYPE.G_InputBox:
				uiName = "UIG_InputBox";
				break;
			case fcE_UI_TYPE.G_RewardPopup:
				uiName = "UIG_RewardPopup";
				break;
			case fcE_UI_TYPE.G_OpenContents:
				uiName = "UIM_OpenContents";
				break;
			case fcE_UI_TYPE.G_Purchase:
				uiName = "UIG_Purchase";
				break;
			case fcE_UI_TYPE.G_TopMessageBox:
				uiName = "UIG_TopMessageBox";
				break;
			case fcE_UI_TYPE.G_SpareSkill:
				uiName = "UIG_SpareSkill";
				break;
			case fcE_UI_TYPE.G_TimeBox:
				uiName = "UIG_TimeBox";
				break;
			case fcE_UI_TYPE.G_Party_Loading:
				uiName = "UIG_Party_Loading";
				break;
			case fcE_UI_TYPE.G_Shop_popup:
				uiName = "UIG_ShopPopup";
				break;
			case fcE_UI_TYPE.G_PlayerSelect:
				uiName = "UIG_PlayerSelect";
				break;
			case fcE_UI_TYPE.G_SelectBox:
				uiName = "UIG_SelectBox";
				break;
			case fcE_UI_TYPE.G_CountingBox:
				uiName = "UIG_CountingBox";
				break;
			case fcE_UI_TYPE.G_EventPopup:
				uiName = "UIG_EventPopup";
				break;
			case fcE_UI_TYPE.G_ContentsReward:
				uiName = "UIG_Contents_GetRewardWindow";
				break;
			case fcE_UI_TYPE.G_PartyinfoWindow:
				uiName = "UIG_PartyInfo_Window";
				break;
			case fcE_UI_TYPE.G_Movie:
				uiName = "UIG_TextuerMovie";
				break;
			case fcE_UI_TYPE.G_vipinfo:
				uiName = "UIG_Shop_VIPBenefit";
				break;
		}

		// Without an overlay root nothing is registered and the caller receives null.
		if( _goUIGlobal == null )
			return null;

		if( !_GlobalUIList.ContainsKey( (int)type ) )
			_GlobalUIList.Add( ( int )type , LoadSceneUI<T>( _goUIGlobal, uiName ) as fcUIGlobal );

		return _GlobalUIList[(int)type];
	}

	/// <summary>
	/// Records the active scene's build index, then pre-creates null slots for keys 0 up to the
	/// scene's count and loads the screens each scene needs immediately. Other screens are loaded
	/// later by ChangeScene.
	/// </summary>
	private void CreateSceneUI( GameObject goUI ) {

		m_cur_game_scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		fcE_GAMESCENE_TYPE scene_load = (fcE_GAMESCENE_TYPE)m_cur_game_scene;
		switch( scene_load ) {
			case fcE_GAMESCENE_TYPE.StartScene:
				// Keys 0 to 33 get null slots here. AllSceneUIHide walks keys from 0 up to the
				// count, so these contiguous keys are what it visits.
				for( int i = 0; i < 34; ++i ) {
					_UISceneList.Add( i, null );
				}

				_UISceneList[(int)fcE_UI_TYPE.S_Logo] = LoadUI( fcE_UI_TYPE.S_Logo );
				// LoadUI has no start-scene case for S_CheckVersion and returns null, so this slot
				// stays empty until something else fills it.
				_UISceneList[(int)fcE_UI_TYPE.S_CheckVersion] = LoadUI( fcE_UI_TYPE.S_CheckVersion );
				_UISceneList[(int)fcE_UI_TYPE.S_Loading] = LoadUI( fcE_UI_TYPE.S_Loading );
				_UISceneList[(int)fcE_UI_TYPE.S_Movie] = LoadUI( fcE_UI_TYPE.S_Movie );
				break;
			case fcE_GAMESCENE_TYPE.LoginScene:
				for( int i = 0; i < 38; ++i ) {
					_UISceneList.Add( i, null );
				}

				_UISceneList[(int)fcE_UI_TYPE.L_Login] = LoadUI( fcE_UI_TYPE.L_Login );
				_UISceneList[(int)fcE_UI_TYPE.L_GameStart] = LoadUI( fcE_UI_TYPE.L_GameStart );
				_UISceneList[(int)fcE_UI_TYPE.L_PlatformLogin] = LoadUI( fcE_UI_TYPE.L_PlatformLogin );
				break;
			case fcE_GAMESCENE_TYPE.SelectServerScene:
				for( int i = 0; i < 40; ++i ) {
					_UISceneList.Add( i, null );
				}
				_UISceneList[(int)fcE_UI_TYPE.SS_SelectServer] = LoadUI( fcE_UI_TYPE.SS_SelectServer );
				break;
			case fcE_GAMESCENE_TYPE.MainScene:
				for( int i = 0; i < 67; ++i ) {
					_UISceneList.Add( i, null );
				}
				// 일단 로딩 UI만 초기에 로드 해놓자.
				_UISceneList[(int)fcE_UI_TYPE.M_Loading] = LoadUI( fcE_UI_TYPE.M_Loading );
				break;
			case fcE_GAMESCENE_TYPE.BattleScene:
				for( int i = 0; i < 70; ++i ) {
					_UISceneList.Add( i, null );
				}

				_UISceneList[(int)fcE_UI_TYPE.B_Battle] = LoadUI( fcE_UI_TYPE.B_Battle );
				_UISceneList[(int)fcE_UI_TYPE.B_Loading] = LoadUI( fcE_UI_TYPE.B_Loading );
				break;
		}

	}

	/// <summary>
	/// Chooses the screen class and prefab from the pair of active Unity scene and requested type.
	/// Any type not listed for the current scene yields null.
	/// </summary>
	private fcUIScene LoadUI( fcE_UI_TYPE type ) {

		UnityEngine.SceneManagement.Scene active = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
		fcE_GAMESCENE_TYPE scene_load = (fcE_GAMESCENE_TYPE)active.buildIndex;
		switch( scene_load ) {
			case fcE_GAMESCENE_TYPE.StartScene:
				switch( type ) {
					case fcE_UI_TYPE.S_Logo:			return LoadSceneUI<fcUIS_Logo>( _goUIRoot, "UIS_Logo" );
					case fcE_UI_TYPE.S_Loading:			return LoadSceneUI<fcUIS_Loading>( _goUIRoot, "UIS_Loading_Ani02" );
					case fcE_UI_TYPE.S_Movie:			return LoadSceneUI<fcUIS_Movie>( _goUIRoot, "UIS_Movie" );
				}
				break;
			case fcE_GAMESCENE_TYPE.LoginScene:
				switch( type ) {
					case fcE_UI_TYPE.L_Login:			return LoadSceneUI<fcUIL_Login>( _goUIRoot, "UIL_Login" );
					case fcE_UI_TYPE.L_GameStart:		return LoadSceneUI<fcUIL_GameStart>( _goUIRoot, "UIL_GameStart" );
					case fcE_UI_TYPE.L_PlatformLogin:	return LoadSceneUI<fcUIL_JalvetixLogin>( _goUIRoot, "UIL_JalvetixLogin" );
				}
				break;
			case fcE_GAMESCENE_TYPE.SelectServerScene:
				switch( type ) {
					case fcE_UI_TYPE.SS_SelectServer:	return LoadSceneUI<fcUIS_ServerSelect>( _goUIRoot, "UIS_ServerSelect" );
				}
				break;
			case fcE_GAMESCENE_TYPE.MainScene:
				switch( type ) {
					case fcE_UI_TYPE.M_Main:			return LoadSceneUI<fcUIM_Main>( _goUIRoot, "UIM_Main" );
					case fcE_UI_TYPE.M_Loading:			return LoadSceneUI<fcUIM_Loading>( _goUIRoot, "UIM_Loading" );
					case fcE_UI_TYPE.M_NickName:		return LoadSceneUI<fcUIM_NickName>( _goUIRoot, "UIM_NickName" );
					case fcE_UI_TYPE.M_CreateHero:		return LoadSceneUI<fcUIM_CreateHero>( _goUIRoot, "UIM_CreateHero" );
					case fcE_UI_TYPE.M_SelectHero:		return LoadSceneUI<fcUIM_SelectHero>( _goUIRoot, "UIM_SelectHero" );
					case fcE_UI_TYPE.M_HeroInfo_Equip:	return LoadSceneUI<fcUIM_HeroInfo_Scene_Equip>( _goUIRoot, "UIM_HeroInfo_Scene_Equip" );
					case fcE_UI_TYPE.M_HeroInfo_SkillStone:	return LoadSceneUI<fcUIM_HeroInfo_Scene_SkillStone>( _goUIRoot, "UIM_HeroInfo_Scene_SkillStone" );
					case fcE_UI_TYPE.M_HeroInfo_Smithing:return LoadSceneUI<fcUIM_HeroInfo_Scene_Smithing>( _goUIRoot, "UIM_HeroInfo_Scene_Smithing" );
					case fcE_UI_TYPE.M_HeroInfo_Artifact:return LoadSceneUI<fcUIM_HeroInfo_Scene_Artifact>( _goUIRoot, "UIM_HeroInfo_Scene_Artifact" );
					case fcE_UI_TYPE.M_HeroInfo_Warehouse:return LoadSceneUI<fcUIM_HeroInfo_Scene_Warehouse>( _goUIRoot, "UIM_HeroInfo_Scene_Warehouse" );
					case fcE_UI_TYPE.M_HeroInfo_Avatar:	return LoadSceneUI<fcUIM_HeroInfo_Scene_Avatar>( _goUIRoot, "UIM_HeroInfo_Scene_Avatar" );
					case fcE_UI_TYPE.M_Option:			return LoadSceneUI<fcUIM_Option>( _goUIRoot, "UIM_Option" );
					case fcE_UI_TYPE.M_PlayerSkill:		return LoadSceneUI<fcUIM_PlayerSkill>( _goUIRoot, "UIM_PlayerSkill" );
					case fcE_UI_TYPE.M_Quest:			return LoadSceneUI<fcUIM_Quest>( _goUIRoot, "UIM_Quest" );
					case fcE_UI_TYPE.M_MailBox:			return LoadSceneUI<fcUIM_MailBox>( _goUIRoot, "UIM_MailBox" );
					case fcE_UI_TYPE.M_Shop:			return LoadSceneUI<fcUIM_Shop>( _goUIRoot, "UIM_Shop" );
					case fcE_UI_TYPE.M_Guild_GuildList: return LoadSceneUI<fcUIM_Guild_GuildList>( _goUIRoot, "UIM_Guild_GuildList" );
					case fcE_UI_TYPE.M_Guild:			return LoadSceneUI<fcUIM_Guild>( _goUIRoot, "UIM_Guild" );
					case fcE_UI_TYPE.M_Ranking:				return LoadSceneUI<fcUIM_Ranking>( _goUIRoot, "UIM_Ranking" );
					case fcE_UI_TYPE.M_Raid:			return LoadSceneUI<fcUIM_Raid>( _goUIRoot, "UIM_Raid" );
					case fcE_UI_TYPE.M_Friend:			return LoadSceneUI<fcUIM_Friend>( _goUIRoot, "UIM_Friend" );
					case fcE_UI_TYPE.M_Stage:			return LoadSceneUI<fcUIM_Stage>( _goUIRoot, "UIM_Stage" );
					case fcE_UI_TYPE.M_Notify:			return LoadSceneUI<fcUIM_Notify>( _goUIRoot, "UIM_Notify" );
					case fcE_UI_TYPE.M_Reward:			return LoadSceneUI<fcUIM_Reward>( _goUIRoot, "UIM_Reward" );
					case fcE_UI_TYPE.M_TradeMarket:		return LoadSceneUI<fcUIM_TradeMarket>( _goUIRoot, "UIM_TradeMarket" );
					case fcE_UI_TYPE.M_ContinueityQuest:	return LoadSceneUI<fcUIM_Quest_ContinuityQuest>( _goUIRoot, "UIM_ContinuityQuest" );
				}
				break;
			case fcE_GAMESCENE_TYPE.BattleScene:
				switch( type ) {
					case fcE_UI_TYPE.B_Battle:			return LoadSceneUI<fcUIB_Battle>( _goUIRoot, "UIB_Battle_Common" );
					case fcE_UI_TYPE.B_Loading:			return LoadSceneUI<fcUIB_Loading>( _goUIRoot, "UIB_Loading" );
				}
				break;
		}

		return null;
	}

	/// <summary>
	/// Instantiates the prefab under goUI. When goUI carries a Camera (the roots after
	/// SetCameraSize), each UIAnchor in the new hierarchy is pointed at that camera. Returns the
	/// requested component of the new object.
	/// </summary>
	private T LoadSceneUI<T>( GameObject goUI, string strPrefab ) where T : Component {

		GameObject go = CreateUI( goUI.transform, strPrefab );

		Camera camera = goUI.GetComponent<Camera>();

		if( camera != null ) {
			List<UIAnchor> anchors = new List<UIAnchor>();
			fcGameObject.FindComponentsInchild<UIAnchor>( go, ref anchors );

			foreach( UIAnchor anchor in anchors ) {
				anchor.uiCamera = camera;
			}
		}

		return go.GetComponent<T>();
	}

	/// <summary>
	/// Deactivates each non-null screen whose key lies in 0 to Count-1. With the pre-filled
	/// contiguous keys this covers every loaded screen of the current scene.
	/// </summary>
	private void AllSceneUIHide() {

		for( int i = 0; i < _UISceneList.Count; ++i ) {
			if( _UISceneList.ContainsKey( i ) && _UISceneList[i] != null && _UISceneList[i].gameObject != null ) {
				_UISceneList[i].gameObject.SetActive( false );
			}
		}
	}

	// 인벤토리 열기
	public void ShowInven() {
		// Sets up the hero-info tween before switching, the same order MoveScene uses for the
		// smithing and skill stone screens.
		fcUIM_HeroInfo_View_Base.SetTweemAnimation();
		fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_Equip, 0 );
	}

	//--------------

	public void ChangeScene( fcE_UI_TYPE type, int iPart = 0 ) {

		// Shop and quest are refused with a message while MatchGameMode content is on. The shop is
		// also refused while the purchase SDK check reports a pending purchase; confirming that
		// message only starts the purchase retry and does not open the shop.
		if( type == fcE_UI_TYPE.M_Shop || type == fcE_UI_TYPE.M_Quest ) {
			if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.MatchGameMode ) ) {
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Not_Public_Contents_2" , fcE_MESSAGE_BOX_TYPE.OK, null );
				return;
			}
		}

		if( type == fcE_UI_TYPE.M_Shop && fcSingleton<fcUserConfig>.Instance.Check_PurchaseAnySDK() ) {
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_Check_Purchase" , fcE_MESSAGE_BOX_TYPE.OK,
				( fcE_MESSAGE_BOX_CONFIRM_TYPE type_ok ) => {
					fcSingleton<fcUserConfig>.Instance.Try_PurchaseAnySDK();
				} );
			return;
		}

		int _iDestType = (int)type;

			// Every loaded screen is hidden first. The destination is re-activated further down,
			// so exactly one screen ends up visible.
			AllSceneUIHide();

		// The old screen gets CloseScene only when the scene list still belongs to the active
		// Unity scene and the type or part actually changes. Re-entering the same type and part
		// skips it.
		if( ( int )m_cur_game_scene == UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex ) {

			if( _UISceneList.ContainsKey( m_iCurUIType ) ) {
				if( m_iCurUIType != _iDestType || m_iCurPart != iPart ) {
					if( _UISceneList[m_iCurUIType] != null )
						_UISceneList[m_iCurUIType].CloseScene();
				}
			}
		}

		// Every overlay is told about the switch before the destination screen is loaded or
		// activated.
		foreach( fcUIGlobal ui in _GlobalUIList.Values ) {	
			if( ui != null ) {
				ui.ChangeScene( type, iPart );
			}
		}

		// 다음 화면이 로딩되어 있지 않으면 	
		if( !_UISceneList.ContainsKey( _iDestType ) || _UISceneList[_iDestType] == null ) {
			// The indexer adds the key if it is missing. LoadUI returns null for a type that does
			// not belong to the active scene, and the next lines need a real screen.
			_UISceneList[_iDestType] = LoadUI( (fcE_UI_TYPE)_iDestType );
		}

		if( _UISceneList[_iDestType].gameObject != null )
			_UISceneList[_iDestType].gameObject.SetActive( true );

		// 다음 화면으로 변경한다.
		_UISceneList[_iDestType].ChangeScene( m_iCurPart, iPart );

		// These are updated only after the screen's ChangeScene, which therefore received the
		// previous part as its first argument. SetHistory below already sees the new type.
		m_iCurUIType = _iDestType;
		m_iCurPart = iPart;

		// 변경되는 씬에 따른 callback
		if( p_cb_change_scene != null )
			p_cb_change_scene( type );

		// 퀘스트 알림 하나의 기능으로 소속되어 UI 로딩 후에 갱신되어야 한다. 
		fcSingleton<fcMainQuestManager>.Instance.ChangeScene();

		// history routine
		SetHistory( type, iPart );

		// Sleep is disabled by default. With the sleep option on, main-scene screens other than
		// loading and raid allow system sleep again. The battle latch is re-armed so Update can
		// release sleep when a battle ends.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep == true ) {
			if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene ) {
				if( type != fcE_UI_TYPE.M_Loading &&
					type != fcE_UI_TYPE.M_Raid ) {
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
				}
			}
		}
		_battle_sleep_mode = false;
		fcAspectUtility.UpdateAllCameraRect();

		// 튜토리얼 메인 씬 UI 업데이트 이후에 수행
		fcSingleton<fcTutorialManager>.Instance.UpdateTutorial();
	}

	/// <summary>
	/// Fades in, closes the current screen, and resets the current type and part to -1 and drops
	/// the scene change callback. Until the next ChangeScene, history and reservation writes are
	/// ignored.
	/// </summary>
	public void CloseUI() {

		p_fade.RunIn();

		if( _UISceneList.ContainsKey( m_iCurUIType ) ) {
			_UISceneList[m_iCurUIType].CloseScene();
		}

		m_iCurUIType = -1;
		m_iCurPart = -1;

		p_cb_change_scene = null;
	}

	/// <summary>
	/// Gives the texture a material using the named shader, creating a new material when none
	/// exists or re-shading the existing one, then assigns the texture.
	/// </summary>
	private UITexture _CreateTexture( UITexture ui_tex, Texture texture, string shader ) {

		if( ui_tex.material == null ) {
			if( ui_tex.material == null ) ui_tex.material = new Material( GetShader( shader ) );
		} else ui_tex.material.shader = GetShader( shader );
			
		
		ui_tex.mainTexture = texture;

		return ui_tex;
	}

	/// <summary>
	/// Loads "&lt;name&gt;.png", falling back to UI_Mark.png. An existing material only gets its
	/// main texture swapped and keeps its shader. Only a texture without a material gets a new one:
	/// the no-alpha shader for Not_Transparant, the alpha shader for the other options.
	/// </summary>
	public void CreateTexture( UITexture ui_tex, string tex_name, fcE_CREATE_TEXTRUE_OPETION option = fcE_CREATE_TEXTRUE_OPETION.Not_Transparant ) {

		if( tex_name.Length <= 0 ) return;
		
		Texture2D _texture = fcSingleton<fcResourceManager>.Instance.Load( tex_name + ".png" ) as Texture2D;
		if( _texture == null ) _texture = fcSingleton<fcResourceManager>.Instance.Load( "UI_Mark.png" ) as Texture2D;

		if( ui_tex.material != null ) {
			ui_tex.mainTexture = _texture;
		} else {
			_CreateTexture( ui_tex, _texture, ( option == fcE_CREATE_TEXTRUE_OPETION.Not_Transparant ) ? "Valrelio/Valrelio_UI_NoAlpha" : "Valrelio/Valrelio_UI" );
		}

		// The alpha option also loads "<name>_R.png" into the material's _AlphaTex slot. For
		// "Logo_CN" that means Logo_CN.png plus Logo_CN_R.png. A missing _R file leaves the slot
		// unchanged.
		if( option == fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture ) {
			tex_name += "_R";
			_texture = fcSingleton<fcResourceManager>.Instance.Load( tex_name + ".png" ) as Texture2D;
			if( _texture != null )
				ui_tex.material.SetTexture( "_AlphaTex", _texture );
		}
	}

	/// <summary>
	/// Convenience overloads that find the UITexture on the object, or on a named child, and
	/// forward to the method above. The child variant returns null when the child is missing.
	/// </summary>
	public UITexture CreateTexture( GameObject goTarget, string strTexName, fcE_CREATE_TEXTRUE_OPETION option = fcE_CREATE_TEXTRUE_OPETION.Not_Transparant ) {
		UITexture ui_tex = goTarget.GetComponent<UITexture>();
		CreateTexture( ui_tex, strTexName, option );
		return ui_tex;
	}

	public UITexture CreateTexture( GameObject go_ui, string go_target, string texture, fcE_CREATE_TEXTRUE_OPETION option = fcE_CREATE_TEXTRUE_OPETION.Not_Transparant ) {
		GameObject go = fcGameObject.FindChild( go_ui, go_target );
		if( go == null ) return null;

		return CreateTexture( go, texture, option );
	}

	public void CreateTextureAsync( GameObject go, string tex_name, LoadAsyncCallback complete_call = null, fcE_CREATE_TEXTRUE_OPETION option = fcE_CREATE_TEXTRUE_OPETION.Not_Transparant ) {
		UITexture ui_tex = go.GetComponent<UITexture>();
		CreateTextureAsync( ui_tex, tex_name, complete_call, option );
	}

	/// <summary>
	/// During a tutorial the texture is applied synchronously and always with Not_Transparant.
	/// Otherwise a texture that is not preloaded is queued for async loading. A preloaded one is
	/// applied at once, through the caller's callback if given.
	/// </summary>
	public void CreateTextureAsync( UITexture ui_tex, string tex_name, LoadAsyncCallback complete_call = null, fcE_CREATE_TEXTRUE_OPETION option = fcE_CREATE_TEXTRUE_OPETION.Not_Transparant ) {
		if( fcSingleton<fcTutorialManager>.Instance.p_is_running ) {
			CreateTexture( ui_tex, tex_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			return;
		}

		string key = tex_name + ".png";
		// The queued parameter pairs the UITexture with the option, which is exactly what
		// _CompleteAsyncTexture unpacks.
		if( fcSingleton<fcResourceManager>.Instance.IsPreload( key ) == false ) {
			KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION> param = new KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION>( ui_tex, option );
			fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData( key, ( complete_call != null ) ? complete_call : _CompleteAsyncTexture, param, true );
		} else {
			if( complete_call != null ) {
				KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION> param = new KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION>( ui_tex, option );
				// The preloaded path passes the key upper-cased to mirror the name async callbacks
				// receive, for example "ICON.PNG" for tex_name "icon".
				complete_call( key.ToUpper(), fcSingleton<fcResourceManager>.Instance.Load( key ), param );
			} else
				fcSingleton<fcUIManager>.Instance.CreateTexture( ui_tex, tex_name, option );
		}
	}

	/// <summary>
	/// Completion handler for queued textures. It ignores a null target or a failed load, then
	/// reapplies by the loaded asset's name through CreateTexture, which adds ".png" and loads it
	/// again.
	/// </summary>
	private void _CompleteAsyncTexture( string strUpperName, UnityEngine.Object load_data, object param ) {
		KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION> texture_param = (KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION>)param;

		if( texture_param.Key == null || load_data == null )
			return;

		fcSingleton<fcUIManager>.Instance.CreateTexture( texture_param.Key, load_data.name, texture_param.Value );
	}

	/// <summary>
	/// Ignored while no screen is current, and ChangeScene calls it only after setting
	/// m_iCurUIType. In practice it records the destination of each switch.
	/// </summary>
	private void SetHistory( fcE_UI_TYPE type, int iPart ) {

		if( m_iCurUIType == -1 )
			return;

		_history_scene = type;
		_history_part = iPart;
	}

	// 바로 SetReservationScene함수는 전투돌입 전에만 사용하세요. (현재 UI가 이전 UI가 됨.)
	// 화면이 사라지지 않은 경우에 동일한 화면이 재로딩되기 때문.
	public void SetReservationScene() {
		// Reserves the current screen and part, so the next MovePrevScene in the main scene
		// returns to it.
		SetReservationScene( (fcE_UI_TYPE)m_iCurUIType, m_iCurPart );
	}

	public void SetReservationScene( int type, int iPart ) {
		SetReservationScene( (fcE_UI_TYPE)type, iPart );
	}

	/// <summary>
	/// Stores the jump target for MovePrevScene; ignored while no screen is current (m_iCurUIType
	/// == -1).
	/// </summary>
	public void SetReservationScene( fcE_UI_TYPE type, int iPart ) {

		if( m_iCurUIType == -1 )
			return;

		_reservation_scene = type;
		_reservation_part = iPart;
	}

	/// <summary>
	/// Resolves back navigation. In the main scene a reservation wins and is consumed; otherwise
	/// any screen other than the menu goes to M_Main. Only on the menu, or outside the main scene,
	/// does back lead to quitting.
	/// </summary>
	public void MovePrevScene() {

		if( (int)m_cur_game_scene == (int)( fcE_GAMESCENE_TYPE.MainScene ) ) {
			// ChangeScene runs before the reset. The reservation cannot be re-entered by anything
			// triggered during the switch because the switch never reads it.
			if( _reservation_scene != fcE_UI_TYPE.None ) {
				ChangeScene( _reservation_scene, _reservation_part );
				ResetPrevScene();
				return;
			}
			// 히스토리 히스토리 정보는 전투에 미리 진입하기 이전을 기준으로 작성이 된다.
			// 그래서 업적창이나 출석 체크로 들어간 진입UI라서 히스토리가 Reset되어
			// 메뉴판으로 돌아갈다.
			else if( _history_scene != fcE_UI_TYPE.M_Main ) {
				// Since history is the screen just switched to, back from any non-menu screen in
				// the main scene leads straight to the menu rather than to the screen before.
				ChangeScene( fcE_UI_TYPE.M_Main, 0 );
				return;
			}
		}

		// When the platform SDK supplies its own exit flow, the game quits from that callback.
		// Otherwise an OK/Cancel box asks first, and only OK quits through QuitGame.
		if( fcJalvetixSDK.IsUseExit() )
		{
			fcJalvetixSDK.Exit_JalvetixSDK(() =>
			{
				fcSingleton<fcGameManager>.Instance.Quit();
			});
		}
		else
		{
			p_message_box.ShowMessageFromGameText("GT_Quit", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, QuitGame);
		}
	}

	/// <summary>
	/// Clears the reservation so MovePrevScene falls back to the history rule.
	/// </summary>
	public void ResetPrevScene() {
		_reservation_scene = fcE_UI_TYPE.None;
		_reservation_part = 0;
	}

	// Message 창 결과 처리
	private void QuitGame( fcE_MESSAGE_BOX_CONFIRM_TYPE type ) {
		// Handles the quit box answer: OK quits through the game manager, any other answer just
		// closes the box.
		switch( type ) {
			case fcE_MESSAGE_BOX_CONFIRM_TYPE.OK:           // 게임 종료
				fcSingleton<fcGameManager>.Instance.Quit();
				break;
		}
	}

	/// <summary>
	/// Lookup only: returns null for a missing key, an empty slot, or a screen that is not of type
	/// T.
	/// </summary>
	private T GetSceneUI<T>( fcE_UI_TYPE eType ) where T : Component {
		if( !_UISceneList.ContainsKey( (int)eType ) )
			return null;
		return _UISceneList[( int )eType] as T;
	}

	/// <summary>
	/// Lazy overlay access. A missing key is loaded. An entry that is present but null is removed
	/// and loaded once more. The result of that second attempt is returned, null if it still
	/// failed.
	/// </summary>
	private T GetGlobalUI<T>( fcE_UI_TYPE eType ) where T : Component {

		int nType = (int)eType;

		if( !_GlobalUIList.ContainsKey( nType ) )
			LoadUIGlobal<T>( eType );

		fcUIGlobal _ui = null;
		_GlobalUIList.TryGetValue( nType, out _ui );

		if( _ui == null ) {
			_GlobalUIList.Remove( nType );
			LoadUIGlobal<T>( eType );
		} else
			return _ui as T;

		if( !_GlobalUIList.TryGetValue( nType, out _ui ) )
			return null;

		return _ui as T;
	}

	/// <summary>
	/// Maps a world point to the UI: the main camera gives viewport coordinates, and the UI camera
	/// turns them back into UI world space with z zeroed. Returns zero when there is no main
	/// camera.
	/// </summary>
	public Vector3 GetWP2SP( Vector3 targetPos ) {
		if( Camera.main == null )
			return Vector3.zero;

		Vector3 pos = Camera.main.WorldToViewportPoint( targetPos );
		pos = _CurCamera.ViewportToWorldPoint( pos );
		pos.z = 0;

		return pos;
	}

	/// <summary>
	/// Converts a screen position into the UI camera's local space through its world space; needs
	/// _CurCamera from SetCameraSize.
	/// </summary>
	public Vector3 GetScreenMousePos() {
		Vector3 worldMousePos = _CurCamera.ScreenToWorldPoint( Input.mousePosition );
		return _CurCamera.gameObject.transform.InverseTransformPoint( worldMousePos );
	}

	/// <summary>
	/// Shifts the camera-local result by half the screen size using integer division. On a
	/// 1920x1080 screen this adds 960 and 540.
	/// </summary>
	public Vector3 GetUIMousePos() {
		Vector3 mousePos = GetScreenMousePos();
		mousePos.x += Screen.width / 2;
		mousePos.y += Screen.height / 2;
		return mousePos;
	}

	public Vector3 GetScreenMousePos( Vector3 mouse_pos ) {
		Vector3 worldMousePos = _CurCamera.ScreenToWorldPoint( mouse_pos );
		return _CurCamera.gameObject.transform.InverseTransformPoint( worldMousePos );
	}

	public Vector3 GetUIMousePos( Vector3 mouse_pos ) {
		Vector3 mousePos = GetScreenMousePos( mouse_pos );
		mousePos.x += Screen.width / 2;
		mousePos.y += Screen.height / 2;
		return mousePos;
	}

	/// <summary>
	/// Fills the first UILabel found under go_ui. The text is looked up as a game text key unless
	/// get_gameText is false, in which case the string is used as-is. Nothing happens when no label
	/// is found.
	/// </summary>
	public void SetUILabel( GameObject go_ui, string label, bool get_gameText = true ) {
		UILabel ui_label = null;

		fcGameObject.FindComponentInChild<UILabel>( go_ui, ref ui_label, false );

		if( ui_label == null ) return;

		if( get_gameText == true )
			ui_label.text = fcSingleton<fcGameText>.Instance.GetText( label , true );
		else
			ui_label.text = label;
	}


	/// <summary>
	/// Same as above for a named element under goUI; returns the label so callers can style it, or
	/// null when goUI or the element is missing.
	/// </summary>
	public UILabel SetUILabel( GameObject goUI, string strUI, string strText, bool get_gameText = true ) {

		if( goUI == null )
			return null;

		UILabel ui_label = null;

		fcGameObject.FindComponent<UILabel>( goUI, strUI, ref ui_label, false );

		if( ui_label == null ) return null;

		if( get_gameText == true )
			ui_label.text = fcSingleton<fcGameText>.Instance.GetText( strText, true );
		else
			ui_label.text = strText;

		return ui_label;
	}
	
	/// <summary>
	/// Finds the button child by name and writes its label; the second overload goes one level
	/// deeper to a named element inside the button.
	/// </summary>
	public void SetUILabelButton( GameObject goUI, string strUI, string strText, bool get_gameText = true ) {

		if( goUI == null ) return;

		GameObject button = fcGameObject.FindChild( goUI, strUI );

		if( button == null ) return;

		SetUILabel( button, strText, get_gameText );
	}

	public void SetUILabelButton( GameObject goUI, string btn, string element, string strText, bool get_gameText = true ) {

		if( goUI == null ) return;

		GameObject button = fcGameObject.FindChild( goUI, btn );

		if( button == null ) return;

		SetUILabel( button, element, strText, get_gameText );
	}

	/// <summary>
	/// Shows a disabled state. A "Disable" child is toggled when present. Otherwise all child
	/// labels and sprites are tinted white or gray, keeping each one's alpha.
	/// </summary>
	public void SetUIButton_EndbleColor( GameObject go_ui, bool is_enable, bool set_collider = true ) {
		if( go_ui == null ) return;

		GameObject uiDisable = fcGameObject.FindChild( go_ui, "Disable" );
		if( uiDisable ) {
			uiDisable.SetActive( is_enable == false );
		} else {
			List<UILabel> ui_labels = new List<UILabel>();
			List<UISprite> ui_sprites = new List<UISprite>();
			fcGameObject.FindComponentsInchild<UILabel>( go_ui, ref ui_labels );
			fcGameObject.FindComponentsInchild<UISprite>( go_ui, ref ui_sprites );

			float alpha = 0;
			Color color;

			foreach( UILabel label in ui_labels ) {
				alpha = label.color.a;
				// Only the RGB channels change, so faded elements stay faded; a label at alpha 0.5
				// becomes gray at alpha 0.5.
				color = ( is_enable == true ) ? Color.white : Color.gray;
				color.a = alpha;
				label.color = color;
			}

			foreach( UISprite sprite in ui_sprites ) {
				alpha = sprite.color.a;
				color = ( is_enable == true ) ? Color.white : Color.gray;
				color.a = alpha;
				sprite.color = color;

			}
		}

		// Only the collider on go_ui itself is toggled, so clicks on the button stop while
		// children keep theirs.
		if( set_collider == true ) {
			Collider collider = go_ui.GetComponent<Collider>();
			if( collider != null )
				collider.enabled = is_enable;
		}
	}
	/// <summary>
	/// Finds the named child and forwards to the sprite setter below; quietly returns when either
	/// object is missing.
	/// </summary>
	public void SetSprite( GameObject goUI, string strUI, string spr_name ) {

		if( goUI == null ) return;

		GameObject sprite = fcGameObject.FindChild( goUI, strUI );

		if( sprite == null ) return;

		SetSprite( sprite, spr_name );
	}

	/// <summary>
	/// Changes the sprite only when the name differs. MakePixelPerfect sizes the widget to the new
	/// sprite, and the saved local scale is restored afterwards so only the size follows the atlas.
	/// </summary>
	public void SetSprite( GameObject ui, string spr_name ) {

		UISprite sss = ui.GetComponent<UISprite>();

		if( sss != null && sss.spriteName != spr_name ) {
			sss.spriteName = spr_name;
			Vector3 scale = sss.gameObject.transform.localScale;
			sss.MakePixelPerfect();
			sss.gameObject.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Finds a named child, activates or deactivates it only when its state differs, and returns
	/// it, or null when goUI or the child is missing.
	/// </summary>
	public GameObject SetGameObjectActive( GameObject goUI, string ui, bool active ) {

		if( goUI == null )
			return null;

		GameObject go_result = fcGameObject.FindChild( goUI, ui );

		if( go_result == null )
			return null;

		if( go_result.activeSelf != active )
			go_result.SetActive( active );

		return go_result;
	}

	/// <summary>
	/// Swaps a placeholder child for an instance of the prefab with the same name. The copy takes
	/// the placeholder's name, world position and parent, and the placeholder is hidden, not
	/// destroyed.
	/// </summary>
	public GameObject ReplaceFiletoOBJ( GameObject parent_obj, string obj_name ) {
		GameObject target_go = fcGameObject.FindChild( parent_obj, obj_name );

		if( target_go ) {
			GameObject added_obj = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate( obj_name );
			added_obj.name = target_go.name;
			// Position is set before reparenting; reparenting keeps world position, so the copy
			// ends up exactly where the placeholder is.
			added_obj.transform.position = target_go.transform.position;
			added_obj.transform.parent = target_go.transform.parent;
			target_go.SetActive( false );
			return added_obj;
		}
		return null;
	}


	/// <summary>
	/// Same swap, but the placeholder and the prefab are named separately.
	/// </summary>
	public GameObject ReplaceFiletoOBJ( GameObject parent_obj, string obj_taget, string obj_name ) {
		GameObject target_go = fcGameObject.FindChild( parent_obj, obj_taget );

		if( target_go ) {
			GameObject added_obj = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate( obj_name );
			added_obj.name = target_go.name;
			added_obj.transform.position = target_go.transform.position;
			added_obj.transform.parent = target_go.transform.parent;
			target_go.SetActive( false );
			return added_obj;
		}
		return null;
	}

	/// <summary>
	/// Refreshes every registered item view; reset_pos reaches only the inventory and warehouse
	/// views.
	/// </summary>
	public void UpdateItemSlot(bool reset_pos = false) {
		if( p_inven_view != null )
			p_inven_view.UpdateItemSlots( reset_pos );

		if( p_warehouse_view != null )
			p_warehouse_view.UpdateItemSlots( reset_pos );

		if( p_equip_view != null )
			p_equip_view.UpdateItemSlots();

		if( p_artifact_view != null )
			p_artifact_view.UpdateItemSlots();

		// The smithing and trade market screens come from the screen list, so they are refreshed
		// only when loaded in the current scene.
		if( p_smithing_ui != null && p_smithing_ui.p_smithing_view_alchemy )
			p_smithing_ui.p_smithing_view_alchemy.UpdateItemSlots( false );

		if( p_avatar_view != null )
			p_avatar_view.UpdateItemSlots();

		if( p_trademarket_ui != null )
			p_trademarket_ui.UpdateItemSlots();
	}

	/// <summary>
	/// Returns the emoticon code as a one-character string, for example code 65 gives "A". The
	/// empty string comes back only when nothing was loaded.
	/// </summary>
	public string GetEmoticon( fcE_EMOTICON_TYPE type ) {

		if( _EmoticonList.Count == 0 )
			return string.Empty;

		// The list is indexed by the enum value, so it relies on rows having been loaded in enum
		// order with one row per value.
		return System.Convert.ToChar( _EmoticonList[(int)type] ).ToString();
	}

	/// <summary>
	/// Same lookup returning the raw code, and 0 when the list is empty.
	/// </summary>
	public int GetEmoticonCode( fcE_EMOTICON_TYPE type ) {

		if( _EmoticonList.Count == 0 )
			return 0;

		return _EmoticonList[(int)type];
	}

	/// <summary>
	/// Loads the emoticon sheet and appends one code per recognised row. The list is not cleared,
	/// so a second call appends a second copy. Returns false only when the file or sheet is
	/// missing.
	/// </summary>
	public bool LoadDataEmoticonList() {
		fcDataLoader _data_loader = new fcDataLoader();

		if( _data_loader.LoadText( LOAD_EMOTICON_LIST ) == false )
			return false;

		fcDataSheet ds = _data_loader.FindSheet( LOAD_EMOTICON_LIST );

		if( ds == null )
			return false;

		// Begin resets the sheet cursor and each Next advances to the following row, so
		// SetEmoticonData reads one row per pass.
		ds.Begin();

		while( ds.Next() ) {
			SetEmoticonData( ds );
		}

		return true;
	}

	/// <summary>
	/// Reads Name (trimmed) and Code from the current row. Only rows whose name equals an
	/// fcE_EMOTICON_TYPE member are appended; rows that are missing fields or carry unknown names
	/// are skipped without taking a slot.
	/// </summary>
	private bool SetEmoticonData( fcDataSheet data_sheet ) {
		string strName = string.Empty;
		int iCode = 0;

		// empty data
		if( data_sheet.GetData<string>( "Name", ref strName, false ) == false )//필수 입력
			return false;
		strName = strName.Trim();

		if( data_sheet.GetData<int>( "Code", ref iCode, false ) == false )
			return false;

		// 프로토콜 타입을 체크해서 어플리케이션의 타입으로 변환시킨다.
		// 이 과정이 없을 경우 프로토콜 타입이 변경되면 재작업 필요
		bool bFind = false;
		// Matching is by exact, case-sensitive enum name. The code is appended in file order, not
		// stored at the enum's index.
		foreach( fcE_EMOTICON_TYPE value in System.Enum.GetValues( typeof( fcE_EMOTICON_TYPE ) ) ) {
			if( strName == value.ToString() ) {
				_EmoticonList.Add( iCode );
				bFind = true;
				break;
			}
		}

		if( bFind == false )
			return false;

		return true;
	}

	/// <summary>
	/// Toggles a gray variant by adding or removing the "_Gray" suffix. For example
	/// "Valrelio/Valrelio_UI" becomes "Valrelio/Valrelio_UI_Gray" and back. The material's shader
	/// is then switched through the cache.
	/// </summary>
	public void ChangeGrayColor( GameObject ui , bool change ) {
		UITexture ui_tex = ui.GetComponent<UITexture>();

		if( ui_tex != null ) {
			string shader_name = ui_tex.material.shader.name;
			if( change == true ) {
				// When the texture is already in the requested state, this returns from the whole
				// method, so the child pass below is skipped.
				if( shader_name.Contains( "_Gray" ) == false )
					shader_name = shader_name + "_Gray";
				else
					return;
			}
			else {
				if( shader_name.Contains( "_Gray" ) == true )
					shader_name = shader_name.Replace( "_Gray" , string.Empty );
				else
					return;
			}
			ui_tex.material.shader = GetShader( shader_name );
		}

		// GetComponentInChildren checks the object itself first. When ui has its own UITexture,
		// the first block already switched it, and this block finds it again in the target state
		// and returns.
		ui_tex = ui.GetComponentInChildren<UITexture>();

		if( ui_tex != null ) {
			string shader_name = ui_tex.material.shader.name;
			if( change == true ) {
				if( shader_name.Contains( "_Gray" ) == false )
					shader_name = shader_name + "_Gray";
				else
					return;
			}
			else {
				if( shader_name.Contains( "_Gray" ) == true )
					shader_name = shader_name.Replace( "_Gray" , string.Empty );
				else
					return;
			}
			ui_tex.material.shader = GetShader( shader_name );
		}
	}

	/// <summary>
	/// Adds a shader to the cache by name unless one with that name is already cached.
	/// </summary>
	private void AddShader( string shader ) {
		Shader find = _shader_list.Find( item => item.name == shader );
		if( find == null )
			_shader_list.Add( Shader.Find( shader ) );
	}

	/// <summary>
	/// Returns the cached shader with this name, or finds it through Shader.Find and caches the
	/// result.
	/// </summary>
	private Shader GetShader( string shader ) {

		foreach( Shader s in _shader_list ) {
			if( s.name == shader ) return s;
		}

		Shader find = Shader.Find( shader );
		_shader_list.Add( find );
		return find;
	}

	/// <summary>
	/// Replaces the UITexture's material with the asset "&lt;name&gt;.mat"; nothing changes when
	/// there is no UITexture or the material fails to load.
	/// </summary>
	public void ChangeMaterial(GameObject ui, string name) {
		UITexture ui_tex = ui.GetComponent<UITexture>();

		if( ui_tex == null )
			return;

		Material m = fcSingleton<fcResourceManager>.Instance.Load( name + ".mat" ) as Material;

		if( m == null )
			return;

		ui_tex.material = m;
	}

	/// <summary>
	/// Finds the normal mission for stage, mission and difficulty and returns its clear rank sprite
	/// name, or an empty string when the mission is unknown.
	/// </summary>
	public string GetGradeName( int stage, int mission, fcE_MISSION_DIFFICULTY_TYPE type ) {
		fcDataInfoMission data = fcSingleton<fcDataManager>.Instance.GetNormalMissionData( stage, mission , type );

		if( data == null )
			return string.Empty;

		return GetGradeName( data._key );
	}

	/// <summary>
	/// Returns an empty string for missions without a recorded grade (None); otherwise it forwards
	/// the grade to the table lookup below.
	/// </summary>
	public string GetGradeName( int mission_key ) {
		fcE_MISSION_CLEAR_GRADE grade = fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade( mission_key );

		if( grade == fcE_MISSION_CLEAR_GRADE.None )
			return string.Empty;

		return GetGradeName( grade );
	}

	public string GetGradeName( fcE_MISSION_CLEAR_GRADE grade ) {
		string[] stage_rank = { "RankC" , "RankB" , "RankA" , "RankS" };

		// Grade 1 maps to index 0, "RankC", and grade 4 to index 3, "RankS". Values at or below 0
		// clamp to "RankC".
		int index = (int)grade - 1;
		if( index < 0 ) index = 0;
		return stage_rank[index];
	}

	/// <summary>
	/// Maps a sub-mission type to its icon name. The three PvP kinds share one icon, and unlisted
	/// types give an empty string.
	/// </summary>
	public static string GetMissionIconName( fcE_SUB_MISSION_TYPE mission_type ) {
		string prefab = string.Empty;

		switch( mission_type ) {
			case fcE_SUB_MISSION_TYPE.Normal:				prefab = "Stage";					break;
			case fcE_SUB_MISSION_TYPE.Raid:					prefab = "RaidIcon";				break;
			case fcE_SUB_MISSION_TYPE.BattleZone:
			case fcE_SUB_MISSION_TYPE.DeathMatch:
			case fcE_SUB_MISSION_TYPE.TrainingZone:			prefab = "PVPIcon";					break;
			case fcE_SUB_MISSION_TYPE.WorldBoss:			prefab = "WorldBossIcon";			break;
			case fcE_SUB_MISSION_TYPE.MaxLevelMission:		prefab = "EventIcon";				break;
			case fcE_SUB_MISSION_TYPE.DailyDungeon:			prefab = "DailyDungeonIcon";		break;
			case fcE_SUB_MISSION_TYPE.EndlessDungeon:		prefab = "SingleDungeion";			break;
			case fcE_SUB_MISSION_TYPE.NonePVPZone:			prefab = "Cooperation";				break;
			case fcE_SUB_MISSION_TYPE.Treasure:				prefab = "GoblinIcon";				break;
		}

		return prefab;
	}

	// Battle 진입시, UI 오브젝트 중 GlobalUI 오브젝트를 Destroy.
	public void ClearGlobalUIWhenStartBattle() {

		// 전투 중에만 사용.
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
			return;

		// Overlays destroyed on battle entry. Loading, chat, notify and the others not listed
		// survive. Anything listed is reloaded on demand if the battle accesses it.
		fcE_UI_TYPE[] types = new fcE_UI_TYPE[] {
			fcE_UI_TYPE.G_MessageBox,
			fcE_UI_TYPE.G_Quest,
			fcE_UI_TYPE.G_FadeInOut,
			fcE_UI_TYPE.G_Tooltip,
			fcE_UI_TYPE.G_SelectSkill,
			fcE_UI_TYPE.G_TalkBox,
			fcE_UI_TYPE.G_InputBox,
			fcE_UI_TYPE.G_RewardPopup,
			fcE_UI_TYPE.G_TitleBar,
			fcE_UI_TYPE.G_OpenContents,
			fcE_UI_TYPE.G_TopMessageBox,
			fcE_UI_TYPE.G_Shop_popup,
			fcE_UI_TYPE.G_PartyinfoWindow,
			fcE_UI_TYPE.G_Movie,
			fcE_UI_TYPE.G_vipinfo
		};

		DeleteGlobalUI( types );
		
		// Asks Unity to release assets left unreferenced by the destroyed overlays; this runs
		// asynchronously.
		UnityEngine.Resources.UnloadUnusedAssets();
	}

	//전투 템플릿 변경에 따른 UI 클리어
	public void ClearUIWhenStartBattle() {
		// On battle entry it destroys the battle loading screen and removes its slot, then unloads
		// unused assets and empties the three friend lists. Outside the battle scene it does
		// nothing.
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
			return;

		fcE_UI_TYPE[] types = new fcE_UI_TYPE[] {
			fcE_UI_TYPE.B_Loading,
		};

		for( int i = 0; i < types.Length; ++i ) {

			fcUIScene _ui = null;

			int type = ( int )types[i];
			_UISceneList.TryGetValue( type , out _ui );

			if( _ui != null ) {
				Object.Destroy( _ui.gameObject );
				_UISceneList[(int)types[i]] = null;
				_UISceneList.Remove( type );
			}
		}

		UnityEngine.Resources.UnloadUnusedAssets();

		fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Clear();
		fcSingleton<fcPlayerInfo>.Instance.p_recommend_friend_list.Clear();
		fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.Clear();
	}
	
	/// <summary>
	/// Radio-group helper: within the group, only toggles whose object name equals name end up on
	/// and all others are switched off.
	/// </summary>
	public void CheckToggleGroup(int group, string name) {

		for( int i = 0; i < UIToggle.list.size; ++i ) {
			UIToggle toggle = UIToggle.list[i];

			if( toggle != null && toggle.group == group ) {
				toggle.value = toggle.gameObject.name == name;
			}
		}
	}

	/// <summary>
	/// Logo with the separate alpha texture, so both Logo_CN.png and Logo_CN_R.png are loaded.
	/// </summary>
	public void SetLogoTexture( UITexture ui_tex ) {
		CreateTexture( ui_tex, "Logo_CN", fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
	}

	/// <summary>
	/// Single-bit mask for screen types above M_Loading and below 67; others give 0. For example
	/// M_Loading+1 gives 1 and M_Loading+3 gives 1&lt;&lt;2 = 4.
	/// </summary>
	private ulong GetUISceneBit( fcE_UI_TYPE type ) {
		if( (int)type <= (int)fcE_UI_TYPE.M_Loading || (int)type >= 67 )
			return 0;

		ulong shiftOper = (ulong)(int)type - (ulong)fcE_UI_TYPE.M_Loading - 1;

		ulong retValue = 1;
		for( ulong i = 0; i < shiftOper; i++ ) {
			retValue = retValue << 1;
		}

		return retValue;
	}

	/// <summary>
	/// Single-bit mask at the part's own value, so part 3 gives 8. None and below, or 67 and above,
	/// give 0. Values from 64 upward shift the bit out of the 64-bit value and also end at 0.
	/// </summary>
	private ulong GetUIPartBit( fcE_UI_PART type ) {
		if( (int)type <= (int)fcE_UI_PART.None || (int)type >= 67 )
			return 0;

		ulong shiftOper = (ulong)(int)type;

		ulong retValue = 1;
		for( ulong i = 0; i < shiftOper; i++ ) {
			retValue = retValue << 1;
		}

		return retValue;
	}

	/// <summary>
	/// Shows the first queued line and removes it. While more lines remain, NextTalk is passed as
	/// the close callback, so each advance shows the next line. The last line gets no callback. A
	/// leading empty line discards the whole queue unseen.
	/// </summary>
	private void NextTalk() {
		if( _cur_talk_list.Count > 0 ) {
			if( _cur_talk_list[0].Length > 0 ) {
				if( _cur_talk_list.Count - 1 > 0 ) {
					p_talk_box.SetData( _cur_talk_list[0] , new Callback( NextTalk ) , true, false );
				}
				else {
					if(_cur_talk_list.Count > 0)
						p_talk_box.SetData( _cur_talk_list[0] , null , true, false );
				}

				_cur_talk_list.RemoveAt( 0 );
			}
			else {
				_cur_talk_list.Clear();
			}
		}
	}

	/// <summary>
	/// On connection close: hides the loading overlay, clears message boxes, detaches the skill
	/// equip close callback and resets the tutorial.
	/// </summary>
	public void NetClose() {
		p_loading.Show( false, false, 10.0f );
		p_message_box.Clear();

		if( p_select_skill != null && p_select_skill.p_equip_ui != null )
			p_select_skill.p_equip_ui.p_On_Close = null;

		fcSingleton<fcTutorialManager>.Instance.AllClear();
	}

	public void HeroViewEquip( fcDataInfoItem item, bool is_equip ) {
		if( item == null ) return;

		// Uses the cached field, not p_main_scene_object, so nothing happens until that accessor
		// has located the object. It also does nothing after battle entry reset it.
		if( _main_scene_object == null || _main_scene_object.p_hero_view == null ) return;

		if( item.p_is_equip_item || item.p_is_avatar ) {
			_main_scene_object.p_hero_view.EquipItem( item, is_equip );
		}
	}

	/// <summary>
	/// Walks the symbols and expects icons to be at least as long. A positive symbol loads its
	/// guild icon asynchronously with alpha; 0 or negative leaves the icon fully transparent.
	/// </summary>
	public void SetGuildIcon( UITexture[] icons , short[] symbols ) {
		for( int i = 0; i < symbols.Length; i++ ) {
			if( symbols[i] > 0 ) {
				CreateTextureAsync( icons[i] , fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildIcon>( symbols[i] , fcE_DATAINFO_TYPE.GuildIcon )._texture_name, (LoadAsyncCallback)null, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
				icons[i].color = new Color( 255.0f, 255.0f, 255.0f, 255.0f );
			}
			else {
				icons[i].color = new Color( 255.0f , 255.0f , 255.0f , 0.0f );
			}
		}
	}

	/// <summary>
	/// Texture name for a reward. The key means a stamina type for Stamina, an item key for Item
	/// and a skill key for AngelStone, and it is ignored otherwise. Unmapped cases and unknown keys
	/// give an empty string.
	/// </summary>
	public string GetTextureNameRewardType( fcE_REWARD_TYPE type , int key ) {
		string rewardTex = string.Empty;
		switch( type ) {
			case fcE_REWARD_TYPE.Gold:
				rewardTex = "Gold";
				break;
			case fcE_REWARD_TYPE.CaratReward:
				rewardTex = "Carat";
				break;
			case fcE_REWARD_TYPE.CaratPurchase:
				rewardTex = "RedCarat1";
				break;
			case fcE_REWARD_TYPE.Stamina:
				fcE_STAMINA_TYPE stamina = (fcE_STAMINA_TYPE)key;
				switch( stamina ) {
					case fcE_STAMINA_TYPE.Normal:
						rewardTex = "Stamina";
						break;
					case fcE_STAMINA_TYPE.Raid:
						rewardTex = "RDStamina";
						break;
					case fcE_STAMINA_TYPE.WorldBoss:
						rewardTex = "WBStamina";
						break;
					case fcE_STAMINA_TYPE.DeathMatch:
						rewardTex = "DMStamina";
						break;
					case fcE_STAMINA_TYPE.BattleZone:
						rewardTex = "PKStamina";
						break;
					case fcE_STAMINA_TYPE.GuildMatch:
						rewardTex = "PKStamina";
						break;
					case fcE_STAMINA_TYPE.NonePVPZone:
						rewardTex = "PKStamina";
						break;
					case fcE_STAMINA_TYPE.EndlessDungeon:
						rewardTex = "SDStamina";
						break;
					case fcE_STAMINA_TYPE.RankingMatch:
						rewardTex = "PKStamina";
						break;
				}
				break;
			case fcE_REWARD_TYPE.Item:
				fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( key , fcE_DATAINFO_TYPE.Item );
				if( item == null )
					break;

				rewardTex = item._resouce_icon;
				break;
			case fcE_REWARD_TYPE.AngelStone:
				fcDataInfoSkill angelStone = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( key , fcE_DATAINFO_TYPE.Skill );
				if( angelStone == null )
					break;

				rewardTex = angelStone._icon_name;
				break;
		}

		return rewardTex;
	}

	/// <summary>
	/// Sprite counterpart with its own naming; both carat types share one sprite, and anything
	/// unlisted returns an empty string.
	/// </summary>
	public string GetSpriteNameRewardType( fcE_REWARD_TYPE type, int key = 0 ) {
		string reward_sprite = string.Empty;
		switch( type ) {
			case fcE_REWARD_TYPE.Gold:
				reward_sprite = "Icon_05";
				break;
			case fcE_REWARD_TYPE.CaratPurchase:
			case fcE_REWARD_TYPE.CaratReward:
				reward_sprite = "Icon_04";
				break;
			case fcE_REWARD_TYPE.Stamina:
				fcE_STAMINA_TYPE stamina = (fcE_STAMINA_TYPE)key;
				switch( stamina ) {
					case fcE_STAMINA_TYPE.Normal:
						reward_sprite = "Icon_06";
						break;
					case fcE_STAMINA_TYPE.Raid:
						reward_sprite = "RaidStamina";
						break;
					case fcE_STAMINA_TYPE.WorldBoss:
						reward_sprite = "WorldBossStamina";
						break;
					case fcE_STAMINA_TYPE.DeathMatch:
						reward_sprite = "DeathMatchStamina";
						break;
					case fcE_STAMINA_TYPE.BattleZone:
						reward_sprite = "PvpStamina";
						break;
					case fcE_STAMINA_TYPE.GuildMatch:
						reward_sprite = "PvpStamina2";
						break;
					case fcE_STAMINA_TYPE.EndlessDungeon:
						reward_sprite = "DungeonStamina";
						break;
					case fcE_STAMINA_TYPE.NonePVPZone:
						reward_sprite = "PvpStamina2";
						break;
					case fcE_STAMINA_TYPE.RankingMatch:
						reward_sprite = "PvpStamina2";
						break;
				}
				break;
		}

		return reward_sprite;
	}

	public string GetSpriteNameRewardType( fcE_SHOP_BUY_TYPE type, fcE_ITEM_GAMEPOINT_TYPE point_type = fcE_ITEM_GAMEPOINT_TYPE.Count, bool shop = false ) {
		switch( type ) {
			case fcE_SHOP_BUY_TYPE.Gold: return "Icon_05";
			// Carat uses a separate sprite inside the shop. Game points delegate to the data
			// manager, using point_type as the icon selector.
			case fcE_SHOP_BUY_TYPE.Carat: return shop == false ? "Icon_04" : "MixCarat";
			case fcE_SHOP_BUY_TYPE.Carat_Purchase: return "RedCarat";
			case fcE_SHOP_BUY_TYPE.Purchase: return "CashIcon";
			case fcE_SHOP_BUY_TYPE.PublicGuildPoint: return "GuildGold";
			case fcE_SHOP_BUY_TYPE.GamePoint: return fcSingleton<fcDataManager>.Instance._other_data.GetGamePointIcon( point_type );
		}

		return string.Empty;
	}

	/// <summary>
	/// Rank 1 gives RankIcon1, 2–5 gives RankIcon2, 6–20 gives RankIcon3, and 0 or above 20 gives
	/// RankIcon4.
	/// </summary>
	public string GetSpriteNameRankingType( int rank ) {
		string rankspr = string.Empty;

		if( rank == 0 ) {
			rankspr = "RankIcon4";
		} else if( rank == 1 ) {
			rankspr = "RankIcon1";
		} else if( rank <= 5 ) {
			rankspr = "RankIcon2";
		} else if( rank <= 20 ) {
			rankspr = "RankIcon3";
		} else {
			rankspr = "RankIcon4";
		}

		return rankspr;
	}

	public string GetAngelStoneSpriteName( fcE_ITEM_SKILLSTONE_TYPE type ) {
		string bg_sprite = string.Empty;
		switch( type ) {
			case fcE_ITEM_SKILLSTONE_TYPE.Active: bg_sprite = "BTN_ActiveSkillStoneBG"; break;
			case fcE_ITEM_SKILLSTONE_TYPE.Passive: bg_sprite = "BTN_PassiveSkillStoneBG"; break;
			case fcE_ITEM_SKILLSTONE_TYPE.Ultimate: bg_sprite = "BTN_UltimateSkillStoneBG"; break;
		}

		return bg_sprite;
	}

	/// <summary>
	/// Red tower keys show the enemy icon, blue keys the blue enemy icon, and all other keys the
	/// ally icon. When keys coincide, the red check wins.
	/// </summary>
	public string GetGuildMatchTowerSpriteName( int tower_key ) {
		if( fcSingleton<fcDataManager>.Instance._other_data._guildmatch_red_monster_key == tower_key ) {
			return	"MapIcon_Enemy";
		}
		else if( fcSingleton<fcDataManager>.Instance._other_data._guildmatch_blue_monster_key == tower_key ) {
			return	"MapIcon_Enemy_Blue";
		}
		else if( fcSingleton<fcDataManager>.Instance._other_data._guildmatch_normal_monster_key == tower_key ) {
			return	"MapIcon_Ally";
		}

		return "MapIcon_Ally";
	}

	/// <summary>
	/// Sets the reward texture and builds its caption in fcGameText's shared buffer, which is reset
	/// first. Callers read the text from fcGameText.p_temp_text afterwards.
	/// </summary>
	public static void ShowRewardInfo( fcDataInfoItem data_item, GameObject reward_tex, int count) {

		fcGameText.Reset();

		if( data_item.p_is_artifact ) {			// 유물이면
			// Grades are 0-based here, so grade 0 becomes "Artifact1" and text key
			// "GT_Artifact_1".
			fcSingleton<fcUIManager>.Instance.CreateTexture( reward_tex, "Artifact" + ( (int)data_item.p_item_grade + 1 ), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Artifact_" + ( (int)data_item.p_item_grade + 1 ) , true ) );
		} else if( data_item.p_is_equip_item ) {		// 장착아이템이면
			fcSingleton<fcUIManager>.Instance.CreateTexture( reward_tex, "RewardItem_" + data_item.p_item_equip_type, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_EQUIP_TYPE_" + data_item.p_item_equip_type , true ) + " " );
		} else if( data_item.p_is_avatar ) {			// 아바타 이면
			string grade = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_GRADE_" + data_item.p_item_grade , true );
			string type = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_EQUIP_TYPE_" + data_item.p_item_avatar_type , true );

			fcSingleton<fcUIManager>.Instance.CreateTexture( reward_tex , "RewardItem_" + data_item.p_item_avatar_type , fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );

			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_BASEVIEW_AVATAR" , true ) + " " + grade + " " + type );
		} else if( data_item.p_is_frame_item ) {		// 아이템 프레임이면
			fcSingleton<fcUIManager>.Instance.CreateTexture( reward_tex, data_item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
			fcGameText.Append( data_item.p_name );
		} else {
			fcSingleton<fcUIManager>.Instance.CreateTexture( reward_tex, data_item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			fcGameText.Append( data_item.p_name + " X" + fcSingleton<fcGameText>.Instance.GetNumberComma( count ) );
		}
	}

	/// <summary>
	/// Uses the first VIP name-color entry whose level equals vip and substitutes the name into its
	/// {name} placeholder. The name comes back unchanged when no level matches.
	/// </summary>
	public string GetNameColor( string name, int vip ) {

		// VIP에 따라 이름 색상을 변경한다.          
		List<fcDataInfoVIP> _vip_name_list = fcSingleton<fcDataManager>.Instance.GetVipContentsList( fcE_VIP_CONTENTS_TYPE.NameColor );

		for( int i = 0; i < _vip_name_list.Count; i++ ) {
			fcDataInfoVIP vip_data = _vip_name_list[i];

			if( vip_data._level != vip )
				continue;

			string color = vip_data._string;
			return color.Replace( "{name}", name );
		}

		return name;
	}

	/// <summary>
	/// Fills a reward slot. It needs children Normal, Item and Skill, and hides the slot and
	/// returns "" if any is missing. Exactly one of the three is shown, and the caption comes back
	/// from the shared fcGameText buffer.
	/// </summary>
	public string SetRewardItemUI( fcRewardData data, GameObject reward, bool get_name = true ) {
		GameObject normal = fcGameObject.FindChild( reward, "Normal" );
		GameObject item = fcGameObject.FindChild( reward, "Item" );
		GameObject skill = fcGameObject.FindChild( reward, "Skill" );

		if( normal == null || item == null || skill == null ) {
			reward.SetActive( false );
			return string.Empty;
		}

		// 화면 초기화
		skill.SetActive( false );
		// All three parts are hidden and the shared text reset first, so a reused slot shows
		// nothing from its previous reward.
		item.SetActive( false );
		normal.SetActive( false );
		fcGameText.Reset();

		switch( data.type ) {
			case fcE_REWARD_TYPE.Gold:
			case fcE_REWARD_TYPE.CaratPurchase:
			case fcE_REWARD_TYPE.CaratReward:
			case fcE_REWARD_TYPE.Stamina:
				{
					normal.SetActive( true );

					string tex_name = fcSingleton<fcUIManager>.Instance.GetTextureNameRewardType( data.type, data.value );

					if( tex_name != string.Empty ) {
						GameObject goTexture = fcGameObject.FindChild( normal, "Tex" );
						fcSingleton<fcUIManager>.Instance.CreateTexture(goTexture, tex_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

						// 텍스쳐명 처리
						fcGameText.Append( " X" + fcSingleton<fcGameText>.Instance.GetNumberComma( data.count ) );
					}
				} break;

			case fcE_REWARD_TYPE.Item:
				{
					item.SetActive( true );

					if( data.value > 0 ) {
						fcDataInfoItem data_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( data.value, fcE_DATAINFO_TYPE.Item );

						if( data_item != null ) {
							UITexture uiTexture = fcGameObject.FindChild( item, "Tex" ).GetComponent<UITexture>();
							// Clearing the material makes CreateTexture build a new one with the
							// shader that matches the item's option. An existing material would
							// otherwise keep its old shader.
							uiTexture.material = null;

							ShowRewardInfo( data_item, uiTexture.gameObject, data.count );
						}
					}
				} break;

			case fcE_REWARD_TYPE.AngelStone:
				{
					skill.SetActive( true );

					if( data.value > 0 ) {
						fcDataInfoSkill _skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( data.value , fcE_DATAINFO_TYPE.Skill );

						if( _skill != null ) {
							GameObject go_tex = fcGameObject.FindChild( skill , "Tex" );
							fcSingleton<fcUIManager>.Instance.CreateTexture( go_tex , _skill._icon_name , fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
							UISprite stone_bg = null;
							fcGameObject.FindComponent<UISprite>( skill , "Sprite" , ref stone_bg , false );

							stone_bg.spriteName = GetAngelStoneSpriteName( _skill._item_skillstone_type );

							fcGameText.Append( _skill.p_name + " X" + fcSingleton<fcGameText>.Instance.GetNumberComma( data.count ) );
						}
					}
				}
				break;
		}

		// Without names the caption is replaced by just the count, for example "X 1,500" for 1500
		// if GetNumberComma groups thousands that way.
		if( get_name == false ) {
			fcGameText.Reset();
			fcGameText.Append( "X " + fcSingleton<fcGameText>.Instance.GetNumberComma( data.count ) );
		}

		// This is the shared buffer, so the caption must be read before anything else resets
		// fcGameText.
		return fcGameText.p_temp_text;
	}

	/// <summary>
	/// Hides the flag for nation 0 or below and for unknown nations; otherwise shows it and loads
	/// its icon asynchronously.
	/// </summary>
	public void SetFlagDataUI( UITexture icon, int nation ) {
		if( nation <= 0 ) {
			icon.gameObject.SetActive( false );
			return;
		}

		fcDataInfoFlag _flag = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoFlag>( nation, fcE_DATAINFO_TYPE.Flag );
		icon.gameObject.SetActive( _flag != null ? true : false );
		if( _flag != null ) CreateTextureAsync( icon, _flag._icon, (LoadAsyncCallback)null, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
	}

	/// <summary>
	/// Falls back to the normal frame when key is 0 or below, unknown, or not a frame item, then
	/// applies the texture with alpha.
	/// </summary>
	public void SetFrameDataUI( UITexture icon, int key ) {

		fcDataInfoItem data = null;

		if( key <= 0 ) {
			data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( fcSingleton<fcDataManager>.Instance._other_data._normal_frame_key, fcE_DATAINFO_TYPE.Item );
		} else {
			data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( key, fcE_DATAINFO_TYPE.Item );

			if( data == null || data.p_is_frame_item == false )
				data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( fcSingleton<fcDataManager>.Instance._other_data._normal_frame_key, fcE_DATAINFO_TYPE.Item );
		}

		if( data != null && icon != null )
			CreateTexture( icon, data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
	}

	/// <summary>
	/// Converts VIP points to a VIP level and colors the name with that level's format.
	/// </summary>
	public string GetVIPNameColor( string name, int vip_point ) {
		int vip_level = fcSingleton<fcDataManager>.Instance.GetVipLevel( vip_point );
		return GetNameColor( name, vip_level );
	}

	/// <summary>
	/// Returns the key of the first flag whose country key contains the given text as a substring,
	/// or 0 when none does. A short string can therefore match a longer country key.
	/// </summary>
	public int GetFlagTypeKey( string flag ) {
		foreach( fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Flag].Values ) {
			fcDataInfoFlag country = (fcDataInfoFlag)data;

			if( country._country_key.Contains( flag ) == false )
				continue;

			return country._key;
		}

		return 0;
	}
	/// <summary>
	/// Builds shop item description text in the shared fcGameText buffer. Random-group contents are
	/// listed when the item has no stored text or for popups. Then come the remaining time, the
	/// once-only note and the jumping box note.
	/// </summary>
	public string GetShopDataContents( fcDataInfoShop data, bool popup = false ) {
		if( data._random_group_key < 0 )
			return string.Empty;

		// A popup rebuilds the list even when stored contents exist. Without a popup, stored
		// contents just add a newline.
		if( data._shop_contents.Length <= 0 || popup == true ) {
			fcGameText.Reset();
			fcDataRandomGroup random_group = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData( data._random_group_key );
			List<fcDataInfoRandomGroup> group = new List<fcDataInfoRandomGroup>();
			random_group.GetDataInfoRandomGroupList( ref group );

			if( popup == true ) {
				if( data._shop_sell_type == fcE_SHOP_SELL_TYPE.Package && group.Count > 1 ) {
					fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Package_List" ) + "\n" );
				} else {
					fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_List" ) + "\n" );
				}
			}

			if( data._shop_sell_type == fcE_SHOP_SELL_TYPE.JumpingBox ) {
				fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Carat" ) + " x" + fcSingleton<fcGameText>.Instance.GetNumberComma( data._shop_sell_value ) + "\n" );
			}

			bool is_equip_item = false;
			bool draw_normal_skin = false;

			if( data._shop_sell_type == fcE_SHOP_SELL_TYPE.Item ) {
				is_equip_item = true;

				if( data._shop_buy_type == fcE_SHOP_BUY_TYPE.Carat || data._shop_buy_type == fcE_SHOP_BUY_TYPE.Carat_Purchase ) {
					draw_normal_skin = true;
				}
			}

			string contents = fcSingleton<fcDataManager>.Instance.GetRandomGroupString( data._is_gamble, ref group, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, is_equip_item, false, draw_normal_skin);
			fcGameText.Append( contents );
		} else {
			fcGameText.Append( "\n" );
		}

		if( data._is_once == false && data._time != 0 ) {
			// _time is in hours. For 50 that is 2 days and 2 hours, each appended through its own
			// {Value} template.
			int day = data._time / 24;
			int hour = data._time % 24;

			// Durations of 1100 days or more, that is _time of 26400 or more, show no remaining
			// time.
			if( day < 1100 ) {
				if( day > 0 || hour > 0 ) {
					fcGameText.Append( "\n" + fcSingleton<fcGameText>.Instance.GetText( "GT_Package_Remain" ) + " " );

					if( day > 0 ) {
						fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Days" ) );
						fcGameText.Replace( "{Value}", day.ToString() );
					}

					if( hour > 0 ) {
						fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Hours" ) );
						fcGameText.Replace( "{Value}", hour.ToString() );
					}
				}
			}
		}

		// Once-only items, and items whose _time exceeds 30000, get the purchase-once note.
		if( data._is_once == true || data._time > 30000 ) {
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Purchase_Once" ) );
		}

		if( data._shop_sell_type == fcE_SHOP_SELL_TYPE.JumpingBox ) {
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Item_JumpingBox_Contents" ) );
		}

		return fcGameText.p_temp_text;
	}

	/// <summary>
	/// Navigation from a scene name, a part name and an optional mission key. An unknown scene name
	/// stops here. A mission is checked for guild membership, level, battle point and conditions
	/// before it becomes the selected mission. The scene switch then follows the rules below.
	/// </summary>
	public void MoveScene(string scene, string part , int mapkey) {

		if( scene.Length <= 0 )
			return;

		fcE_UI_TYPE type = fcUIScene.GetUISceneType( scene );

		if( type == fcE_UI_TYPE.None )
			return;

		if( mapkey > 0 ) {
			fcDataInfoMission data_mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( mapkey , fcE_DATAINFO_TYPE.Mission );
			if( data_mission != null ) {
				// 길드에 속해 있지 않은 유저는 진입 불가능
				if( data_mission._mission_type == fcE_MISSION_TYPE.GuildMatch && fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no <= 0 ) {
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Chat_NoGuild" , fcE_MESSAGE_BOX_TYPE.OK, null );
					return;
				}

				if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel( data_mission._sub_mission_type ) ) {
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Mission_Message_01" , fcE_MESSAGE_BOX_TYPE.OK, null );
					return;
				}

				if( data_mission._enter_battle_point > 0 ) {
					
					int myBp = fcSingleton<fcPlayerInfo>.Instance.GetBattlePoint( data_mission._deck_type );
					if( myBp < data_mission._enter_battle_point ) {
						string needPoStirng = fcSingleton<fcGameText>.Instance.GetNumberComma( data_mission._enter_battle_point );
						string myPoString = fcSingleton<fcGameText>.Instance.GetNumberComma( myBp );
						// Builds the error from two texts in the shared buffer and then fills
						// {Point} and {MyPoint}. Both must be present in the templates or the
						// numbers are not shown.
						fcGameText.SetText( "GT_Enter_Mission_Erorr_Message" );
						fcGameText.Append( "\n" );
						fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_MyBattlePoint" ) );
						fcGameText.Replace( "{Point}" , needPoStirng );
						fcGameText.Replace( "{MyPoint}" , myPoString );

						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null );
						return;
					}
				}

				if( !fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey( data_mission, true ) ) {
					return;
				}

				// The chosen mission is stored before switching, so the destination screen and the
				// Treasure check below can read it.
				fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = data_mission;
				fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data );
			}
		}

		// Smithing and skill stone first switch with part 0. Then part is matched against
		// eSmithingView names to choose a smithing sub view, and a non-matching part leaves the
		// default view.
		if( type == fcE_UI_TYPE.M_HeroInfo_Smithing ||
			type == fcE_UI_TYPE.M_HeroInfo_SkillStone ) {
			fcUIM_HeroInfo_View_Base.SetTweemAnimation();
			fcSingleton<fcUIManager>.Instance.ChangeScene( type, 0 );

			// 강화, 합성, 분해 들어가는 확인 작업
			fcUIM_HeroInfo_Scene_Smithing.eSmithingView view_result = _GetSmithingView( part );

			if( view_result != fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None ) {
				fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView( view_result );
			}
		} else if( type == fcE_UI_TYPE.M_Shop ) {
			fcSingleton<fcUIManager>.Instance.ChangeScene( type, 0 );
			// The shop is opened on part 0 and then switched internally to the part named by the
			// string.
			fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene( fcUIScene.GetUIPartType( part.ToString() ) );
		} else {

			fcE_UI_PART ui_part = fcUIScene.GetUIPartType( part.ToString() );
			// A selected Treasure mission forces the Goblin part, whatever part string was given.
			if( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Treasure )
				ui_part = fcE_UI_PART.Goblin;
			if( ui_part != fcE_UI_PART.None ) {
				fcSingleton<fcUIManager>.Instance.ChangeScene( type, (int)ui_part );
			} else {
				fcSingleton<fcUIManager>.Instance.ChangeScene( type, 0 );
			}
		}
	}

	/// <summary>
	/// Case-sensitive match of strType against eSmithingView names; None when nothing matches,
	/// which MoveScene treats as "keep the default view".
	/// </summary>
	private fcUIM_HeroInfo_Scene_Smithing.eSmithingView _GetSmithingView( string strType ) {
		System.Array eTestValues = System.Enum.GetValues( typeof( fcUIM_HeroInfo_Scene_Smithing.eSmithingView ) );

		foreach( fcUIM_HeroInfo_Scene_Smithing.eSmithingView value in eTestValues ) {
			if( value.ToString() == strType )
				return value;
		}

		return fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None;
	}
}
