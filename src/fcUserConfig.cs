/*
 * Holds the player's client-side settings as a singleton and moves them between its fields, the
 * fcGameConfig key-value store and the engine. LoadOption picks quality defaults from the device,
 * lets stored keys override them through OptionEnter, and applies the result with
 * UpdateGameQuality and the sound manager. It then rebuilds the per-mission-type flag lists and
 * runs LoadBattleOption. Save methods write matching keys with fcGameConfig.Set, and most of them
 * finish with fcGameConfig.Save. Some keys carry a prefix, either p_save_option_key or a name the
 * caller passes, so a save and a load of those values only meet when the prefixes agree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUserConfig : fcSingleton<fcUserConfig>
{
    /// <summary>
    /// Quality, sound, push-message, language and display options; LoadOption fills it from device
    /// defaults and stored keys, and SaveOption writes it back.
    /// </summary>
    public fcUIM_Option_Info _option_info = new fcUIM_Option_Info();

    private bool                                _enable_virtual_pad = true;
    private bool                                _target_use_skill_run = true;
    private bool                                _auto_zoom_camera = true;
    /// <summary>
    /// Read from "CamZoomMode" as an int in LoadBattleOption and written the same way by
    /// SaveBattleOption.
    /// </summary>
    public fcE_CAM_ZOOM_TYPE                    _cam_zoom_mode;
    /// <summary>
    /// Used only by SetGraphicQuality; it starts at High, so a first call with High returns without
    /// touching QualitySettings.
    /// </summary>
    fcE_GRAPHIC_QUALITY                         _graphic_quality = fcE_GRAPHIC_QUALITY.High;
    // 채팅 및 길드채팅 매크로
    private List<string>                        _macro_list = new List<string>();
    /// <summary>
    /// Filled by LoadBlockName with at most _max_block_user_name entries, empty names skipped.
    /// </summary>
    private List<string>                        _block_name_list = new List<string>();   

    private bool                                _open_mini_map = true;
    public bool p_auto_target_battle { get { return this._auto_target_battle; } set { this._auto_target_battle = value; } }
	public int p_skill_button_right_pos { get { return this._skill_button_right_pos; } set { this._skill_button_right_pos = value; } }
    public bool p_enable_virtual_pad { get{ return _enable_virtual_pad; } set{ _enable_virtual_pad = value; } }
    public bool p_target_use_skill_run { get{ return _target_use_skill_run; } set{ _target_use_skill_run = value; } }
    public bool p_auto_zoom_camera { get { return _auto_zoom_camera; } set { _auto_zoom_camera = value; } }
    public bool p_enable_hot_key { get { return this._enable_hot_key; } set{ this._enable_hot_key = value; } }
    public bool p_stamina_purchase_recommend { get { return this._stamina_purchase_recommend; } set{ this._stamina_purchase_recommend = value; } }

    public int p_new_notice_number { get { return this._new_notice_number; } set { this._new_notice_number = value; } }
    public long p_new_event_number { get { return this._new_event_number; } set { this._new_event_number = value; } }
    /// <summary>
    /// The setter swaps in the caller's list, so the next SaveMacro writes from that list.
    /// </summary>
    public List<string> p_macro_list { get { return this._macro_list; } set { this._macro_list = value; } }
	public List<string> p_block_name_list { get { return this._block_name_list; } set { this._block_name_list = value; } }

    public bool p_open_mini_map { get { return this._open_mini_map; } set { this._open_mini_map = value; } }

    public bool p_download_movie_end { get { return _download_movie_end; } set { _download_movie_end = value; } }
    public bool p_platform_bundles_update { get { return _platform_bundles_update; } set { _platform_bundles_update = value; } }
	#region Option
	bool					_auto_target_battle;
	int 					_skill_button_right_pos;
	bool					_enable_hot_key;
	//전투 자동스킬
	List<bool>				_auto_skill_battle		= new List<bool>();
	//전투 자동부활
	List<bool>				_auto_resurrection_battle	= new List<bool>();	


	bool					_stamina_purchase_recommend;
	//해당 값들의 세팅은 옵션에서 해준다.
	int						_new_notice_number; // 기존것보다 최신인지 확인
	long					_new_event_number; // 기존것보다 최신인지 확인

	/// <summary>
	/// Set to true by LoadOption when the device falls in the low-memory or low-shader band;
	/// LoadOption never sets it back to false.
	/// </summary>
	public bool				_game_low_memory		= false;
	/// <summary>
	/// Read from the stored "OK_LowMemory" key in LoadOption; nothing in this class writes that
	/// key.
	/// </summary>
	public bool				_game_low_memory_check	= false;

	//다운로드 연출 완료
	private bool			_download_movie_end = false;

    //번들 업데이트
    private bool            _platform_bundles_update = false;

	//미션 자동진행
	List<bool>				_mission_auto_restart	= new List<bool>();

	/// <summary>
	/// LoadOption reads this value back from "AutoTarget".
	/// </summary>
	public void SaveAutoTargetBattle()
	{
		fcGameConfig.Set("AutoTarget", _auto_target_battle);
		fcGameConfig.Save();
	}

	/// <summary>
	/// Applies the singleton's _option_info to screen resolution, vSync, frame rate, quality level,
	/// shader LOD and texture filtering. It reads fcSingleton&lt;fcUserConfig&gt;.Instance rather
	/// than this, so it acts on the shared instance's options.
	/// </summary>
	public void UpdateGameQuality()
	{
		// The starting height is capped at 720. High keeps this value, Normal forces 720 and Low
		// forces 480. For example, with _screen_max_height 1440 on a 2560x1440 screen and High
		// resolution, the height is 720.
		int setting_height = Mathf.Min( fcSingleton<fcUserConfig>.Instance._option_info._screen_max_height, 720);

		// 해상도 계산
		if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution == fcE_GRAPHIC_QUALITY.Normal )
			setting_height = 720;
		else if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution == fcE_GRAPHIC_QUALITY.Low )
			setting_height = 480;

		// Scale factor taken from the current resolution. Continuing the example, 720/1440 = 0.5
		// gives SetResolution(1280, 720), which keeps the aspect ratio.
		float sizeDesc = (float)setting_height / (float)Screen.currentResolution.height;

		Screen.SetResolution( 
			Mathf.FloorToInt(Screen.currentResolution.width * sizeDesc),
			Mathf.FloorToInt(Screen.currentResolution.height * sizeDesc), 
			Screen.fullScreen
		);

		// With sleep on, vSyncCount 1 waits for every vertical blank; with it off, vSync is
		// disabled and targetFrameRate sets the pace. A frame value other than High, Normal or Low
		// leaves targetFrameRate as it was.
		if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep )
			QualitySettings.vSyncCount = 1;
		else 
			QualitySettings.vSyncCount = 0;

		// 프레임 계산
		if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame == fcE_GRAPHIC_QUALITY.High )
			Application.targetFrameRate = 60; 
		else if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame == fcE_GRAPHIC_QUALITY.Normal )
			Application.targetFrameRate = 30; 
		else if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame == fcE_GRAPHIC_QUALITY.Low )
			Application.targetFrameRate = 24; 

        // 그래픽 옵션
		if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.High )
		{
			// Levels 0, 1 and 2 index the project's Quality Settings list, so the result depends
			// on that list's order. Any other base value leaves the level, LOD and filtering
			// unchanged.
			QualitySettings.SetQualityLevel(0);
			// Unity skips subshaders whose LOD is above this cap, so lower tiers fall back to
			// cheaper subshaders.
			Shader.globalMaximumLOD = 300;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		}
		else if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Normal )
		{
			QualitySettings.SetQualityLevel(1);
			Shader.globalMaximumLOD = 200;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}
		else if( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Low )
		{
			QualitySettings.SetQualityLevel(2);
			Shader.globalMaximumLOD = 100;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}

		// 안티알리아싱 설정 끔
		QualitySettings.antiAliasing = 0;
		// Antialiasing is off and textures stay at full resolution for every tier.
		QualitySettings.masterTextureLimit = 0;
	}
	
	// 게임 옵션 저장
	public void SaveOption()
	{
		// Only the quality values take effect at once, through UpdateGameQuality; the sound values
		// are stored but not passed to the sound manager here.
		fcGameConfig.Set("GameQuality_Mode", (int)_option_info._game_quality_mode );		
		fcGameConfig.Set("GameQuality_Base", (int)_option_info._game_quality_base );		
		fcGameConfig.Set("GameQuality_Frame", (int)_option_info._game_quality_frame );		
		fcGameConfig.Set("GameQuality_Resolution", (int)_option_info._game_quality_resolution );		
		fcGameConfig.Set("GameQuality_Fog", _option_info._game_quality_use_fog );		
		fcGameConfig.Set("GameQuality_Uniform", _option_info._game_quality_use_uniform );		
		fcGameConfig.Set("GameQuality_Sleep", _option_info._game_quality_use_sleep );		
		// Runs before the remaining keys are written; the single Save at the end commits all the
		// keys together.
		UpdateGameQuality();
		
		fcGameConfig.Set("BackGroundSound", _option_info._background_sound);
		fcGameConfig.Set("EffectSounds", _option_info._effect_sound);
		fcGameConfig.Set("GameSoundMute", _option_info._sound_mute);		
		
		fcGameConfig.Set("HideHelmet", _option_info._hide_helmet);
		
		fcGameConfig.Set("UsePushMessage_Stock", _option_info._use_message_stock);
		fcGameConfig.Set("UsePushMessage_StaminaNormal", _option_info._use_message_stamina_normal);
		fcGameConfig.Set("UsePushMessage_StaminaEndlessDungeon", _option_info._use_message_stamina_endless_deungeon);					
		fcGameConfig.Set("BattleEndAlarm", _option_info._battle_end_alarm);					
		fcGameConfig.Set("UsePushMessage_FreeBox", _option_info._use_message_freebox);					
		fcGameConfig.Set("UsePushMessage_RankingMatchCoolTime", _option_info._use_message_rankingmatch_cooltime);		
		// Stored as the enum name; OptionEnter turns it back through
		// minoNiaerviceType.GetLanguageType.
		fcGameConfig.Set("OptionLanguage", _option_info._language.ToString() );		

		fcGameConfig.Set("ShowDragObject", _option_info._show_drag_object);

		fcGameConfig.Save();
	}

	// 전투중 옵션 저장
	public void SaveBattleOption()
	{
		// LoadBattleOption reads these five keys back under the same names, including the spelling
		// "EnbleVirtualPad".
		fcGameConfig.Set("CamZoomMode", (int)this._cam_zoom_mode );
		fcGameConfig.Set("SkillButtonRightPos",	(int)this.p_skill_button_right_pos );
		fcGameConfig.Set("EnbleVirtualPad", this.p_enable_virtual_pad );	
		fcGameConfig.Set("EnableTargetUse", this.p_target_use_skill_run );
		fcGameConfig.Set("EnableHotKey", this.p_enable_hot_key );

		fcGameConfig.Save();
	}

	// 미니맵 출력
	public void SaveOpenMinimap( bool open )
	{
		// The field is updated so this session sees the choice at once; OptionEnter reads
		// "Minimap" again on the next LoadOption.
		_open_mini_map = open;
        fcGameConfig.Set("Minimap", open );
        fcGameConfig.Save();
	}

	// 카메라 자동 줌 여부
	public void SaveZoomCamera( bool is_zoom )
	{
		p_auto_zoom_camera = is_zoom;
        fcGameConfig.Set("AutoZoomCamera", p_auto_zoom_camera );
        fcGameConfig.Save();
	}

	// 로그인 정보 저장
	public void SaveLogin()
	{
		// The login type is stored as an int and cast back to eLOGIN_TYPE in LoadOption.
		fcGameConfig.Set("LoginType", (int)fcSingleton<fcPlayerInfo>.Instance.p_login_type );
		fcGameConfig.Set("Community_IP", fcSingleton<fcPlayerInfo>.Instance.p_community_ip );
        fcGameConfig.Save();
	}

	// 다운로드 연출 완료
	public void SaveDownloadMovieEnd( bool open )
	{
		_download_movie_end = open;
        fcGameConfig.Set("DownloadMovieEnd", open );
        fcGameConfig.Save();
	}

    // 번들 업데이트
    public void SavePlatformBundlesUpdate( bool is_new )
    {
        _platform_bundles_update = is_new;
        fcGameConfig.Set("PlatformBundlesUpdate", is_new);
        fcGameConfig.Save();
    }

	#endregion////////////////////////////////////////////////////////////////


	#region Get
	// 게임에서 처음 인게임옵션 읽어오기
	public void LoadOption()
	{
		// 엔뮬인지 검사 - 테섭용
		if( fcGetPhoneStatus.IsEmulator() )
		{
			// On an emulator, base, resolution and frame quality are all set to High whatever the
			// hardware.
			_option_info._game_quality_base 		= fcE_GRAPHIC_QUALITY.High;
			_option_info._game_quality_resolution 	= fcE_GRAPHIC_QUALITY.High;
			_option_info._game_quality_frame 		= fcE_GRAPHIC_QUALITY.High;
		}
		else
		{
			// 기본 환경
			if( SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize <= 1024 ||
				SystemInfo.graphicsShaderLevel < 30 )
			{
				// Low band: combined system and graphics memory of 1024 MB or less, or
				// graphicsShaderLevel below 30 (Shader Model 3.0). For example, 768 + 256 = 1024
				// lands here. Frame quality keeps whatever _option_info already holds.
				_option_info._game_quality_base 		= fcE_GRAPHIC_QUALITY.Low;
				_option_info._game_quality_resolution 	= fcE_GRAPHIC_QUALITY.Low;
				_option_info._game_quality_use_fog 		= false;
				_option_info._game_quality_use_uniform	= true;

				_game_low_memory	= true;
			}
			// 중간 환경
			else if( SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize <= 2048 )
			{
				// Middle band: combined memory up to 2048 MB, for example 1536 + 512. Above that,
				// _option_info keeps its existing values.
				_option_info._game_quality_base			= fcE_GRAPHIC_QUALITY.Normal;
				_option_info._game_quality_resolution	= fcE_GRAPHIC_QUALITY.Normal;
				_option_info._game_quality_use_fog 		= false;
				_option_info._game_quality_use_uniform	= false;
			}
		}		

		fcGameConfig.Get("OK_LowMemory", ref _game_low_memory_check);

		// Stored options override the device defaults, so the defaults only matter for keys never
		// saved. UpdateGameQuality must follow so the merged values take effect.
		OptionEnter();	
		UpdateGameQuality();		

		// 사운드
		fcSingleton<fcSoundManager>.Instance.SetVolume( _option_info._background_sound, _option_info._effect_sound );
		// Volumes and mute come from the values OptionEnter has just loaded.
		fcSingleton<fcSoundManager>.Instance.SetMute( _option_info._sound_mute);

		string 	_community_ip 	= string.Empty;
		bool	_b_value		= false;
		int		_int_value		= 0;
		long	_long_value		= 0;

		// The community IP and login type replace the player info only when their keys are
		// present.
		if( fcGameConfig.Get("Community_IP", ref _community_ip ) )
			fcSingleton<fcPlayerInfo>.Instance.p_community_ip = _community_ip;


		// Reads straight into the player-info field by ref.
		fcGameConfig.Get("CheckTerms", ref fcSingleton<fcPlayerInfo>.Instance._check_terms );
		
		if( fcGameConfig.Get("LoginType", ref _int_value ) )
			fcSingleton<fcPlayerInfo>.Instance.p_login_type = (eLOGIN_TYPE)_int_value;

		if( fcGameConfig.Get("AutoTarget", ref _b_value ) )
			_auto_target_battle	= _b_value;

		// 자동스킬 여부
		_auto_skill_battle.Clear();
		_auto_resurrection_battle.Clear();
		_mission_auto_restart.Clear();

		// Builds one entry for each fcE_SUB_MISSION_TYPE value from 0 to MAX-1, so each list index
		// equals the enum value. The Save and Get helpers below rely on that and treat an empty
		// list as not yet loaded. Keys join a prefix and the enum name, for example "AutoSkill_"
		// plus the type's name.
		for( int i=0; i<(int)fcE_SUB_MISSION_TYPE.MAX; ++i )
		{
			// _b_value is shared, so it is reset before each Get; an absent entry reads as false.
			_b_value = false;
			fcGameConfig.Get("AutoSkill_"+((fcE_SUB_MISSION_TYPE)i).ToString(), ref _b_value );
			_auto_skill_battle.Add( _b_value );

			_b_value = false;
			fcGameConfig.Get("AutoResurrection_"+((fcE_SUB_MISSION_TYPE)i).ToString(), ref _b_value );
			_auto_resurrection_battle.Add( _b_value );

			_b_value = false;
			fcGameConfig.Get("Mission_Auto_Restart_"+((fcE_SUB_MISSION_TYPE)i).ToString(), ref _b_value );
			_mission_auto_restart.Add( _b_value );
		}

		//환경셋팅(채팅,전투)
		LoadBattleOption();

		// 상점에 추천아이콘 나오도록
		if( fcGameConfig.Get("StaminaPurchaseRecommend", ref _b_value ) )
			_stamina_purchase_recommend	= _b_value;

		if( fcGameConfig.Get("NewNoticeNumber", ref _int_value ) )
			_new_notice_number			= _int_value;

		// The notice and event numbers are read back here; their properties only change the
		// fields, and nothing in this class writes these keys.
		if( fcGameConfig.Get("NewEventNumber", ref _long_value ) )
			_new_event_number			= _long_value;
		
		// 다운로드 연출 완료
		if( fcGameConfig.Get("DownloadMovieEnd", ref _b_value ) )
			_download_movie_end			= _b_value;

		// 자동 업데이트 안내
		if( fcGameConfig.Get("PlatformBundlesUpdate", ref _b_value ) )
			_platform_bundles_update    = _b_value;
	}

	/// <summary>
	/// Marks the terms as accepted in memory and in the store; it calls Set but not Save.
	/// </summary>
	public void CheckTerms()
	{
		fcSingleton<fcPlayerInfo>.Instance._check_terms = true;
		fcGameConfig.Set("CheckTerms", true );
	}

	/// <summary>
	/// Each value changes only when its key is present; otherwise the current field stays.
	/// LoadOption calls this after rebuilding the mission lists.
	/// </summary>
	public void LoadBattleOption()
	{
		int _int_value	= 0;
		
		if( fcGameConfig.Get("CamZoomMode", ref _int_value ) )
			_cam_zoom_mode = (fcE_CAM_ZOOM_TYPE)_int_value;

		if( fcGameConfig.Get("SkillButtonRightPos", ref _int_value ) )
			p_skill_button_right_pos = _int_value;

		bool _b_value	= false;
		if( fcGameConfig.Get("EnbleVirtualPad", ref _b_value ) )
			p_enable_virtual_pad = _b_value;

		if( fcGameConfig.Get("EnableTargetUse", ref _b_value ) )
			p_target_use_skill_run = _b_value;

		if( fcGameConfig.Get("AutoZoomCamera", ref _b_value ) )
			p_auto_zoom_camera = _b_value;

		if( fcGameConfig.Get("EnableHotKey", ref _b_value ) )
			p_enable_hot_key = _b_value;
	}

	/// <summary>
	/// Lays stored options over the defaults LoadOption chose. The four enum values share one int
	/// variable seeded with High, and each is applied only when Get reports its key present. The
	/// flag and volume fields are passed by ref directly.
	/// </summary>
	void OptionEnter()
	{
		int		_int_value	= (int)fcE_GRAPHIC_QUALITY.High;	
		
		if( fcGameConfig.Get("GameQuality_Base", ref _int_value ) )
			_option_info._game_quality_base = (fcE_GRAPHIC_QUALITY)_int_value;
		
		if( fcGameConfig.Get("GameQuality_Frame", ref _int_value ) )
			_option_info._game_quality_frame = (fcE_GRAPHIC_QUALITY)_int_value;
		
		if( fcGameConfig.Get("GameQuality_Resolution", ref _int_value ) )
			_option_info._game_quality_resolution = (fcE_GRAPHIC_QUALITY)_int_value;
		
		if( fcGameConfig.Get("GameQuality_Mode", ref _int_value ) )
			_option_info._game_quality_mode = (fcE_GRAPHIC_QUALITY_MODE)_int_value;
		
		fcGameConfig.Get("GameQuality_Fog", ref _option_info._game_quality_use_fog );
		fcGameConfig.Get("GameQuality_Sleep", ref _option_info._game_quality_use_sleep );
		fcGameConfig.Get("GameQuality_Uniform", ref _option_info._game_quality_use_uniform );
		
		fcGameConfig.Get("BackGroundSound", ref _option_info._background_sound );
		fcGameConfig.Get("EffectSounds", ref _option_info._effect_sound );
		fcGameConfig.Get("GameSoundMute", ref _option_info._sound_mute );
		
		fcGameConfig.Get("HideHelmet", ref _option_info._hide_helmet );				
		fcGameConfig.Get("UsePushMessage_Stock", ref _option_info._use_message_stock );				
		fcGameConfig.Get("UsePushMessage_StaminaNormal", ref _option_info._use_message_stamina_normal );				
		fcGameConfig.Get("UsePushMessage_StaminaEndlessDungeon", ref _option_info._use_message_stamina_endless_deungeon );
		fcGameConfig.Get("BattleEndAlarm", ref _option_info._battle_end_alarm );				
		fcGameConfig.Get("UsePushMessage_FreeBox", ref _option_info._use_message_freebox );				
		fcGameConfig.Get("UsePushMessage_RankingMatchCoolTime", ref _option_info._use_message_rankingmatch_cooltime );
		
		string _i18nLang = string.Empty;
		if( fcGameConfig.Get("OptionLanguage", ref _i18nLang ) )
			_option_info._language = minoNiaerviceType.GetLanguageType( _i18nLang );
		
		fcGameConfig.Get("ShowDragObject", ref _option_info._show_drag_object );

		// 미니맵 
		fcGameConfig.Get("Minimap", ref _open_mini_map );
	}
	#endregion



	/// <summary>
	/// Maps High, Normal and Low to quality levels 0, 1 and 2 as UpdateGameQuality does, but sets
	/// no LOD or filtering. The range check relies on the enum order from Low to High; an unchanged
	/// or out-of-range value does nothing.
	/// </summary>
	void SetGraphicQuality( fcE_GRAPHIC_QUALITY graphic_quality )
	{
	    if( graphic_quality == _graphic_quality )
            return;

	    if( graphic_quality >= fcE_GRAPHIC_QUALITY.Low && graphic_quality <= fcE_GRAPHIC_QUALITY.High )
	    {
	        _graphic_quality = graphic_quality;

            switch( _graphic_quality )
            {
	        case fcE_GRAPHIC_QUALITY.High :       QualitySettings.SetQualityLevel(0);   break;
	        case fcE_GRAPHIC_QUALITY.Normal :     QualitySettings.SetQualityLevel(1);   break;
	        case fcE_GRAPHIC_QUALITY.Low :        QualitySettings.SetQualityLevel(2);   break;
            }
	    }
	}

	// 채팅 매크로 설정
	public void SaveMacro()
	{
		// Always writes all seven slots, Macro_1 to Macro_7. List entries past seven are not
		// stored, and missing ones become empty strings; for example, a three-item list fills
		// slots 1 to 3 and blanks slots 4 to 7.
		const int MACRO_COUNT = 7;
		for( int i=1; i<=MACRO_COUNT; ++i )
		{
			if( _macro_list.Count >= i )
				fcGameConfig.Set("Macro_" + i.ToString(),	_macro_list[i-1] );	
			else
				fcGameConfig.Set("Macro_" + i.ToString(),	string.Empty );				
		}

		fcGameConfig.Save();
	}

	// 채팅 매크로 설정
	public void LoadMacro()
	{
		_macro_list.Clear();
		const int MACRO_COUNT = 7;
		string value = string.Empty;

		// Empty slots are skipped, so the list closes gaps. If slots 1, 2 and 4 are set, they load
		// as a three-item list, and a later SaveMacro writes them to slots 1 to 3.
		for( int i=1; i<=MACRO_COUNT; ++i )
		{
			fcGameConfig.Get("Macro_" + i.ToString(), ref value );	
			if( string.IsNullOrEmpty( value ) == false )
				_macro_list.Add( value );
		}	
	}

	/// <summary>
	/// Replaces all seven macros, in the list and in the store, with the default texts
	/// GT_Macro_Chat_1 to GT_Macro_Chat_7 from fcGameText.
	/// </summary>
	public void ResetMacro()
	{
		_macro_list.Clear();
		const int MACRO_COUNT = 7;

		for( int i=1; i<=MACRO_COUNT; ++i )
		{
			string curString = fcSingleton<fcGameText>.Instance.GetText("GT_Macro_Chat_" + i.ToString(), true);

			fcGameConfig.Set("Macro_" + i.ToString(), curString );		
			_macro_list.Add( curString );
		}

		fcGameConfig.Save();
	}

	/// <summary>
	/// Runs only while the list is empty. "Macro_" + 1 builds the key "Macro_1", and if that slot
	/// reads as empty the defaults are installed instead of loading.
	/// </summary>
	public void FirstLoadMacro()
	{
		if( _macro_list.Count != 0 )
			return;

		//해당 키가 없다면 리셋
		string _test_string = string.Empty;
		fcGameConfig.Get("Macro_" + 1, ref _test_string );	

		if( string.IsNullOrEmpty( _test_string ) )
			ResetMacro();
		else
			LoadMacro();
	}

	// 블럭 이름 설정
	public void SaveBlockName( string name )
	{
		// Writes slots 0 to _max_block_user_name-1 under the given prefix and blanks the slots
		// past the list's end; entries beyond the limit are not stored.
		for( int i=0; i<fcSingleton<fcDataManager>.Instance._other_data._max_block_user_name; ++i )
		{
			if ( i < _block_name_list.Count )
				fcGameConfig.Set( name + "Block_Name_" + i.ToString(), _block_name_list[i] );	
			else
				fcGameConfig.Set( name + "Block_Name_" + i.ToString(), string.Empty );
		}

		fcGameConfig.Save();
	}

	// 블럭 이름 읽기
	public void LoadBlockName()
	{
		// Keys use the p_save_option_key prefix, so only names saved with that same prefix come
		// back. Empty slots are skipped, as with macros.
		_block_name_list.Clear();
		string value = string.Empty;

		for( int i = 0; i < fcSingleton<fcDataManager>.Instance._other_data._max_block_user_name; ++i )
		{
			fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "Block_Name_" + i.ToString(), ref value );
			
			if( string.IsNullOrEmpty( value ) == false )
				_block_name_list.Add( value );
		}
	}

	#region 미션 자동진행
	// 여부에 따른 미션 자동진행 저장
	public void SaveMissionAutoRestart( fcE_SUB_MISSION_TYPE type, bool val )
	{
		// Does nothing until LoadOption has filled the list, or when the type is MAX or beyond.
		// Otherwise it updates memory and the store together.
		if( type >= fcE_SUB_MISSION_TYPE.MAX || _mission_auto_restart.Count <= 0 )
			return;

		_mission_auto_restart[(int)type]	= val;
		fcGameConfig.Set("Mission_Auto_Restart_"+type.ToString(), val );
        fcGameConfig.Save();
	}

	// 설정한 내용에 따른 가져오기
	public bool GetMissionAutoRestart( fcE_SUB_MISSION_TYPE type )
	{
		// Returns false both for a flag that is off and for a list not yet loaded.
		if( type >= fcE_SUB_MISSION_TYPE.MAX || _mission_auto_restart.Count <= 0 )
			return false;

		return _mission_auto_restart[(int)type];
	}
	#endregion///////////////////////////////////////////////////////////////

	#region 자동 스킬
	// 여부에 따른 AutoSkill 설정
	public void SaveAutoSkill( fcE_SUB_MISSION_TYPE type, bool val )
	{
		// Uses the same guards and key scheme as the mission restart pair, with the "AutoSkill_"
		// prefix.
		if( type >= fcE_SUB_MISSION_TYPE.MAX	|| _auto_skill_battle.Count <= 0 )
			return;

		_auto_skill_battle[(int)type]	= val;
		fcGameConfig.Set("AutoSkill_"+type.ToString(), val );
        fcGameConfig.Save();
	}
	
	// AutoSkill 가져오기
	public bool GetAutoSkill( fcE_SUB_MISSION_TYPE type )
	{
		if( type >= fcE_SUB_MISSION_TYPE.MAX || _auto_skill_battle.Count <= 0 )
			return false;

		return _auto_skill_battle[(int)type];
	}
	#endregion

	#region 자동 부활
	// 여부에 따른 AutoResurrection 설정
	public void SaveAutoResurrection( fcE_SUB_MISSION_TYPE type, bool val )
	{
		// Uses the same guards and key scheme as the mission restart pair, with the
		// "AutoResurrection_" prefix.
		if( type >= fcE_SUB_MISSION_TYPE.MAX	|| _auto_resurrection_battle.Count <= 0 )
			return;
		
		_auto_resurrection_battle[(int)type]	= val;
		fcGameConfig.Set("AutoResurrection_"+type.ToString(), val );
        fcGameConfig.Save();
	}
	
	// AutoResurrection 가져오기
	public bool GetAutoResurrection( fcE_SUB_MISSION_TYPE type )
	{
		if( type >= fcE_SUB_MISSION_TYPE.MAX || _auto_resurrection_battle.Count <= 0 )
			return false;
		
		return _auto_resurrection_battle[(int)type];
	}
	#endregion

	#region 샵 패키지 버튼			
	/// <summary>
	/// Looks only at shop entries that are active, have _time above zero and are not once-only. For
	/// each, it compares a stored flag under name + "Package_" + key with the player's purchase
	/// count. A stored true with no purchase adds the key to p_shop_package_remain_list under its
	/// part. Otherwise the flag is overwritten with whether the package was bought; for example, a
	/// count of 1 stores true. No Save is called here.
	/// </summary>
	public void SavePackageList( string name )
	{
		foreach( fcDataInfoBase _shop_info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values )
		{
			fcDataInfoShop _info = _shop_info as fcDataInfoShop;

			if (_info._active == false) continue;
			if (_info._time <= 0) continue;
			if (_info._is_once == true) continue;

			string _key = name + "Package_" + _info._key;

			bool _value = false;
			fcGameConfig.Get(_key, ref _value );
			
			// 구입한 정보
			int _num = 0;
			// TryGetValue leaves _num at 0 for a package never bought.
			fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.TryGetValue( _info._key, out _num );
			
			bool _is_purchase = _num > 0 ? true : false;
			
			if( _value == true && _is_purchase == false )
			{
				// Creates the part's list on first use; later keys of the same part are appended
				// to it.
				if( fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list.ContainsKey( _info._part ) == false )
				{
					List<int> _list = new List<int>();
					_list.Add( _info._key );
					fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list.Add( _info._part, _list );
				}
				else
					fcSingleton<fcPlayerInfo>.Instance.p_shop_package_remain_list[_info._part].Add( _info._key );
			}
			else
				fcGameConfig.Set( _key, _is_purchase );
		}
	}	
	#endregion////////////////////////////////////////////////////////////
	
	#region 이벤트 상점 필터
	
	/// <summary>
	/// Stores each event-shop entry's _active flag under name + "Evnet_Shop_Item_Key_" + key. Event
	/// entries are those whose part equals GetShopTypePart(Event).
	/// </summary>
	public void SaveEventShopItem( string name )
	{
		foreach( fcDataInfoBase _shop_info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values )
		{
			fcDataInfoShop _info = _shop_info as fcDataInfoShop;
			
			if( _info._part != fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Event ) )
				continue;
			
			fcGameConfig.Set(name + "Evnet_Shop_Item_Key_" + _info._key, _info._active );
		}
		
		fcGameConfig.Save();
	}

	/// <summary>
	/// Reads the same flags with the p_save_option_key prefix. A missing key gives false, and a
	/// repeated shop key keeps its first value.
	/// </summary>
	public Dictionary<int,bool> LoadEventShopItem()
	{
		Dictionary<int,bool> _list = new Dictionary<int, bool>();

		foreach( fcDataInfoBase _shop_info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values )
		{
			fcDataInfoShop _info = _shop_info as fcDataInfoShop;
			
			if( _info._part != fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Event ) )
				continue;

			bool _active = false;
			
			if( fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "Evnet_Shop_Item_Key_" + _info._key, ref _active ) == false )
				_active = false;
			
			if (_list.ContainsKey(_info._key) == false)
				_list.Add(_info._key, _active);
		}
		return _list;
	}
	#endregion////////////////////////////////////////////////////////////

	#region 추천 상점 표시 관련

	/// <summary>
	/// Returns true, meaning show, when no day is stored or the stored day of month differs from
	/// the server time's. Only the day number is compared, so the same day number in another month
	/// counts as the same day.
	/// </summary>
	public bool LoadRecommendShopDay()
	{
		int _day = 0;

		if( fcGameConfig.Get("Recommend_Shop_Item_Day", ref _day ) == false )
			return true;

		System.DateTime _now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		if (_day != _now.Day)
			return true;

		return false;
	}
	
	/// <summary>
	/// Stores only the day of month and calls no Save.
	/// </summary>
	public void SaveRecommendShopDay()
	{
		System.DateTime _now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		fcGameConfig.Set("Recommend_Shop_Item_Day", _now.Day);
	}
	#endregion////////////////////////////////////////////////////////////

	#region 이벤트 팝업 확인

	/// <summary>
	/// Follows the same day rule as LoadRecommendShopDay, under the key "EventPopup_Day".
	/// </summary>
	public bool LoadEventPopupDay()
	{
		int _day = 0;
		
		if( fcGameConfig.Get("EventPopup_Day", ref _day ) == false )
			return true;
		
		System.DateTime _now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		if (_day != _now.Day)
			return true;
		
		return false;
	}
	
	public void SaveEventPopupDay()
	{
		System.DateTime _now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		fcGameConfig.Set("EventPopup_Day", _now.Day);
	}

	/// <summary>
	/// The per-key flag counts only while EventPopup_Day still matches today; on a new day this
	/// returns false whatever is stored.
	/// </summary>
	public bool LoadEventPopupData( string key )
	{
		if( LoadEventPopupDay() == true )
			return false;

		bool _value = false;
		if( fcGameConfig.Get("eventpopup_key_" + key, ref _value) )
			return _value;

		return false;
	}

	/// <summary>
	/// Writes only true, and only when one_day is true; a false one_day never changes a stored
	/// value. On the same day, a stored true is left as it is. The day stamp itself is set
	/// separately by SaveEventPopupDay.
	/// </summary>
	public void SaveEventPopupData( string key, bool one_day )
	{
		// 날이 바꼈다면 값으로 대체
		if( LoadEventPopupDay() == false )
		{
			bool _value = false;

			// 있다면 one_day 가 true 이면 false에서만
			// 없다면 true 갱신
			if( fcGameConfig.Get("eventpopup_key_" + key, ref _value ) )
			{
				if( _value == false && one_day == true )
					fcGameConfig.Set("eventpopup_key_" + key, one_day);
			}
			else
			{
				if( one_day == true )
					fcGameConfig.Set("eventpopup_key_" + key, one_day );
			}
		}
		else
		{
			if( one_day == true )
				fcGameConfig.Set("eventpopup_key_" + key, one_day );
		}
	}
	#endregion
	
	#region AnySDK IAP 도중에 종료되었을 경우 체크

	
	/// <summary>
	/// Keeps the three purchase values under keys prefixed by p_save_option_key, so
	/// Check_PurchaseAnySDK and Try_PurchaseAnySDK can read them back. The pay_load value is stored
	/// as text.
	/// </summary>
	public void Save_PurchaseAnySDK( string item_id, int pay_load, string purchase_id )
	{
		fcGameConfig.Set(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_item_id", item_id );
		fcGameConfig.Set(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_purchase_id", purchase_id );
		fcGameConfig.Set(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_pay_load", pay_load.ToString() );
		fcGameConfig.Save();
	}
	
	/// <summary>
	/// Removes all three keys, so Check_PurchaseAnySDK returns false afterwards.
	/// </summary>
	public void Delete_PurchaseAnySDK()
	{
		fcGameConfig.Delete(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_item_id" );
		fcGameConfig.Delete(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_purchase_id" );
		fcGameConfig.Delete(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_pay_load" );
		fcGameConfig.Save();
	}
	
	/// <summary>
	/// Returns true only when all three values are non-empty; if any one is empty, no pending
	/// purchase is reported.
	/// </summary>
	public bool Check_PurchaseAnySDK()
	{
		string _item_id		= string.Empty;
		string _purchase_id	= string.Empty;
		string _pay_load	= string.Empty;
		
		fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_item_id", ref _item_id );
		fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_purchase_id", ref _purchase_id );
		fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_pay_load", ref _pay_load );
		
		if( string.IsNullOrEmpty( _item_id ) == false && string.IsNullOrEmpty( _purchase_id ) == false && string.IsNullOrEmpty( _pay_load ) == false )
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Re-sends the consume request only when the net manager reports a connection and all three
	/// values are present; it does not delete the keys itself. The pay_load text goes back through
	/// Convert.ToInt32, which throws on text that is not a number.
	/// </summary>
	public void Try_PurchaseAnySDK()
	{
		string _item_id		= string.Empty;
		string _purchase_id	= string.Empty;
		string _pay_load	= string.Empty;
		
		fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_item_id", ref _item_id );
		fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_purchase_id", ref _purchase_id );
		fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PurchaseAnySDK_pay_load", ref _pay_load );
		
		if( fcSingleton<fcNetManager>.Instance.IsConnected() && string.IsNullOrEmpty( _item_id ) == false && 
			string.IsNullOrEmpty( _purchase_id ) == false && string.IsNullOrEmpty( _pay_load ) == false )
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_ConsumeAnySdkCashItemReq(_item_id, System.Convert.ToInt32( _pay_load ), _purchase_id, fcJalvetixSDK.GetChannelCode());
		}
	}
	#endregion
}
