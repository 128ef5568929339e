/*
 * Runs the in-battle HUD scene: Awake finds or creates the child widgets, Update counts down
 * mission time every frame and advances the damage and skill-notice pools, and many small public
 * methods pass skills, character updates and scores on to the layout object returned by
 * p_battle_ui. That layout is built on first use through SetUIType, which picks the prefab from
 * the skill-button side saved in user config and rebuilds it when the side changes. The mission
 * type and sub type in the battle manager's mission data decide which timers, kill boards,
 * world-boss and guild widgets appear. Cut scenes save the camera masks, narrow them to one layer
 * and later write them back. Start, result and victory animations are created when needed, and any
 * earlier instance is destroyed before a new one replaces it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUIB_Battle :fcUIScene {

    /// <summary>
    /// Object names of the pause and camera buttons: _InitGamebaseUI passes them to
    /// fcUIEventButton.EventClick to get the button objects, and Event_Click compares the clicked
    /// name against them.
    /// </summary>
    private const string _BTN_Pause = "BTN_Pause";
    private const string _BTN_Camera = "BTN_Camera";
    /// <summary>
    /// One string serves as both the name of the child that holds the kill board and the name of
    /// the UI created under it in _InitMatchModeUI, so it must match both as spelled.
    /// </summary>
    private const string _total_kill_count = "TotlaKillCount";
    /// <summary>
    /// Name of the animation state made by the last StartUI or ReadyUI call; PlayStartUI plays the
    /// state with this name on the animator those calls created.
    /// </summary>
    private string _start_ani_name = string.Empty;
    /// <summary>
    /// Managers built in _InitGamebaseUI. Update advances the damage and skill-notice pools every
    /// frame, UpdateCharacterInfo feeds the two gage pools, and _CloseScene and HideUI clear them.
    /// </summary>
    private fcDamageUIManager _damageUIMgr;
    private fcGageUIManager _gageUIMgr;
    private fcGageUIManager _mob_gageUIMgr;
    public fcDamageUIManager p_damageUIMgr
    {
        get { return _damageUIMgr; }
    }
    public fcGageUIManager p_gageUIMgr
    {
        get { return _gageUIMgr; }
    }
    public fcGageUIManager p_mob_gageUIMgr
    {
        get { return _mob_gageUIMgr; }
    }

    private fcUIInstantManager _skill_notify_mgr;
    public fcUIInstantManager p_skill_notify_mgr
    {
        get { return _skill_notify_mgr; }
    }

    private fcUIB_HeroInfo _hero_info;
    private fcUIB_BuffInfo _buff_info;
    private fcUIB_GameMenu _game_menu;
    public fcUIB_GameMenu p_game_menu
    {
        get { return _game_menu; }
    }
    private fcUIB_DropItemInfo _drop_item_info;
    public fcUIB_DropItemInfo p_drop_item_info
    {
        get { return _drop_item_info; }
    }
    private fcUIB_Result _result;
    public fcUIB_Result p_result
    {
        get { return _result; }
    }
    private fcUIB_DropItemMessage _drop_item_message;
    public fcUIB_DropItemMessage p_drop_item_message
    {
        get { return _drop_item_message; }
    }
    private fcUIB_Worldboss _worldboss_window;
    private fcUIB_AbnormalInfo _abnormal_info;
    public fcUIB_AbnormalInfo p_abnormal_info
    {
        get { return _abnormal_info; }
    }
    private UITexture _damage_effect;

    private fcUIB_BossGageInfo _boss_hp;
    /// <summary>
    /// Prefab name shared by ShowBossHP and PreloadBattleResource, so the asset that is preloaded
    /// is the same one that is created later.
    /// </summary>
    private string _boss_gage_prefab = "BossGageInfo";
    /// <summary>
    /// Placeholder child. When ShowBossHP first creates the boss gage, it gives the gage this
    /// object's parent and local position.
    /// </summary>
    private GameObject _boss_hp_ui_pos;

    /// <summary>
    /// 보스 몬스터 체력 바
    /// </summary>
    public fcUIB_BossGageInfo p_boss_hp
    {
        get { return _boss_hp; }
    }

   
    /// <summary>
    /// The clear or dead result animation now on screen. ShowGameResultAni destroys any earlier
    /// instance before it creates a new one, so that method never leaves two at once.
    /// </summary>
    private GameObject _game_result_ani;
    /// <summary>
    /// These names are used both as prefab names and as the Animator state played in
    /// ShowGameResultAni, and PreloadBattleResource lists them with a .prefab suffix.
    /// </summary>
    private string _clear_ani = "Clear_Ani";
    private string _dead_ani = "Dead_Ani";

    private GameObject _go_game_menu;
    private GameObject _go_btn_camera;

    private Animator _start_ani;
    /// <summary>
    /// Written from outside as well as by StartUI and ReadyUI; StopStartUI and PlayStartUI do
    /// nothing while this is null.
    /// </summary>
    public Animator p_start_ani
    {
        get { return _start_ani; }
        set { _start_ani = value; }
    }

    /// <summary> 필드전투 존 관련 UI </summary>
    public fcUIB_BattleZone p_battle_zone
    {
        // Reading this goes through p_battle_ui, so the first access builds the battle layout if
        // it does not exist yet.
        get 
        {
            return p_battle_ui.p_battle_zone;
        }
    }

    //파티원 정보 스크롤뷰
    public fcUIB_PartyPlayerInfo_ScrollView p_party_player_info
    {
        // Like p_battle_zone, this goes through p_battle_ui and can build the layout as a side
        // effect.
        get { return p_battle_ui.p_party_player_info; }
    }

    private fcUIB_CutScene _ui_cut_scene;
    /// <summary>
    /// Camera masks saved by LoadCutSceneUI just before it narrows them to the cut-scene layer;
    /// EndCutSceneUI writes these saved values back.
    /// </summary>
    private int _cull_mask_scene;
    private int _cull_mask_global;
    private LayerMask _cut_scene_event_mask = 0;
    private fcUIG_FadeInOut _cut_scene_fade;

    public float p_normal_play_time
    {
        get { return _normal_play_time; }
        set { _normal_play_time = value; }
    }

    public float p_total_play_time
    {
        get { return _total_play_time; }
        set { _total_play_time = value; }
    }

    private UISprite _time_grade;

    private System.DateTime _update_time;
    /// <summary>
    /// _normal_play_time counts the seconds played and _total_play_time is the limit. Remaining
    /// time is always total minus normal, and _UpdatePlayTime stops normal from going past total,
    /// so the remainder does not go below zero.
    /// </summary>
    private float _normal_play_time = 0.0f;
    private float _total_play_time = 0.0f;

    //배틀 UI
    private fcUIB_BattleUI _battle_ui = null;
    public fcUIB_BattleUI p_battle_ui
    {
        get
        {
            // Builds the layout on first use, using the side stored in user config. SetUIType sets
            // _battle_ui before it calls p_battle_ui.Init, so that inner read does not come back
            // here.
            if (_battle_ui == null)
            {
                SetUIType(fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos);
            }

            return _battle_ui;
        }
        set { _battle_ui = value; }
    }
    public bool p_battle_ui_active
    {
        // Unlike p_battle_ui, this never builds the layout, so callers can check whether it exists
        // without creating it.
        get { return _battle_ui == null ? false : true; }
    }

    private GameObject _go_worldboss_ui;
    public GameObject p_go_worldboss_ui
    {
        // Filled in _InitGamebaseUI and kept hidden there; _SetWorldbossUI shows it only for
        // world-boss missions.
        get { return _go_worldboss_ui; }
        set { _go_worldboss_ui = value; }
    }
    private UILabel _worldboss_best_point;
    private UILabel _worldboss_get_point;
    /// <summary>
    /// Localized point text with a {Value} placeholder. It is read once in _InitGamebaseUI, and
    /// each world-boss label update fills it with a comma-grouped number.
    /// </summary>
    private string _point_label = string.Empty;

    /// <summary>
    /// Points from earlier world-boss steps, looked up once in _SetWorldbossUI; UpdateWorldbossUI
    /// adds this run's points on top of it.
    /// </summary>
    private int _old_step_point;
    /// <summary>
    /// Last world-boss total computed by UpdateWorldbossUI, which is the step base plus the latest
    /// point value passed in.
    /// </summary>
    private int _worldboss_point;
    public int p_worldboss_point
    {
        get { return _worldboss_point; }
    }

    //길드대전 UI
    private GameObject _go_guildmatch_point_ui;
    private GameObject _go_guildmatch_kill_ui;

    //파티원 정보
    private Dictionary<string, fcCharacter> _party_member = new Dictionary<string, fcCharacter>();
    /// <summary>
    /// Keyed by character name. The setter swaps in the whole dictionary, so outside code holding
    /// the old instance will not see later changes.
    /// </summary>
    public Dictionary<string, fcCharacter> p_party_member
    {
        get { return _party_member; }
        set { _party_member = value; }
    }

    //레이더
    private float _event_message_time = 8.0f;

    private fcUIB_Radar _radar;
    public fcUIB_Radar p_radar
    {
        get { return _radar; }
    }

    private UILabel _label_time_attack;

    //이벤트 몬스터 소환 메시지 관련
    private GameObject _event_message;
    private UILabel _event_text;
    private fcUITween _event_msg_tween;

    private GameObject _go_kill_score;

    private UILabel _red_kill;
    private UILabel _blue_kill;

    private UILabel _guildmatch_red_point;
    private UILabel _guildmatch_blue_point;

    private UILabel _guildmatch_red_kill;
    private UILabel _guildmatch_blue_kill;

    /// <summary>
    /// Remaining-time mark, in seconds, that _SetLimitTimeTitleMessage most recently announced. The
    /// window check holds for about a second of frames, and this value stops the same notice from
    /// showing on each of them.
    /// </summary>
    private int _guildmatch_time_temp = 0;

    private fcUIB_ResurrectionUI _resurrection_ui;
    public fcUIB_ResurrectionUI p_resurrection_ui
    {
        get
        {
            if (_resurrection_ui == null)
            {
                // Created on first access under this scene's transform; HideUI hides it only if it
                // was ever created.
                _resurrection_ui = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_ResurrectionUI>(this.gameObject.transform, "ResurrectionUI", true);
            }
            return _resurrection_ui;
        }
    }


    private fcUIB_DeathMatch_Result _deathmatch_result;
    public fcUIB_DeathMatch_Result p_deathmatch_result
    {
        get
        {
            if (_deathmatch_result == null)
            {
                // Created on first access, like p_resurrection_ui; nothing here destroys it.
                _deathmatch_result = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_DeathMatch_Result>(this.gameObject.transform, "UIB_DeathMatch_Result", true);
            }
            return _deathmatch_result;
        }
    }

    //관찰UI
    private fcUIB_Battle_Observer _battle_observer;

    private int _guildmatch_hero_kill = 0;
    /// <summary>
    /// Kill counts for the player's side and the enemy side, set from outside and shown by
    /// UpdateTeamKillScroe depending on the player's team id.
    /// </summary>
    public int p_guildmatch_hero_kill
    {
        get { return _guildmatch_hero_kill; }
        set { _guildmatch_hero_kill = value; }
    }

    private int _guildmatch_hero_kill_enemy = 0;
    public int p_guildmatch_hero_kill_enemy
    {
        get { return _guildmatch_hero_kill_enemy; }
        set { _guildmatch_hero_kill_enemy = value; }
    }

    /// <summary>
    /// Highlight effect on the player's own score label. SetUITeamScore destroys the previous one
    /// before it creates another.
    /// </summary>
    private fcEffectObject _score_effect;
    public fcEffectObject p_score_effect
    {
        get { return _score_effect; }
        set { _score_effect = value; }
    }

    /// <summary>
    /// Written only by UpdateTeamScroe. Their meaning follows the red/blue label mapping in that
    /// method, not the player's team.
    /// </summary>
    private int _red_kill_count = 0;
    private int _blue_kill_count = 0;
    public int p_red_kill_count
    {
        get { return _red_kill_count; }
    }

    public int p_blue_kill_count
    {
        get { return _blue_kill_count; }
    }

    //연습 모드

    private fcUIB_PracticeModeSetting _practice_setting;

    private fcCameraControl _battle_camera;

    private fcUIB_BattleState _battle_state;
    public fcUIB_BattleState p_battle_state
    {
        get
        {
            if (_battle_state == null)
            {
                // Requires a child named BattleState. The state UI is created under it and starts
                // hidden until ShowBattleScore shows it.
                GameObject battle_state = fcGameObject.FindChild(gameObject, "BattleState");

                _battle_state = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_BattleState>(battle_state.transform, "UIB_BattleState", true);
                _battle_state.gameObject.SetActive(false);
            }
            return _battle_state;
        }
    }

    private fcUITween _victory_tween;

    private int _win_team_id;
    /// <summary>
    /// Set by ShowVictory before that method checks the mission data, so it holds the winner even
    /// when no result UI is shown.
    /// </summary>
    public int p_win_team_id
    {
        get { return _win_team_id; }       
        set { _win_team_id = value; }
    }

    private fcEffectObject _victory_win;
    private fcEffectObject _victory_lose;

    private int dead_count = 0;
    /// <summary>
    /// Chooses the start sound in PlayStartUI: StartUI sets it false and ReadyUI sets it true.
    /// </summary>
    private bool _pvp_start;

    private UIVirtualPad _virtual_pad;
    public UIVirtualPad p_virtual_pad
    {
        get
        {
            // Builds the pad only when user config enables it. Otherwise it returns the pad as it
            // stands, which may be null, so callers such as CheckAndRun check for null.
            if (_virtual_pad == null && fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad)
            {
                CreateVirtualPad();
            }

            return _virtual_pad;
        }
    }

    /// <summary>
    /// Places the virtual pad under the left or right anchor and gives it its accumulated offset.
    /// When show is false it only hides the picking panel, and any existing pad stays where it is.
    /// </summary>
    public void CreateVirtualPad(bool show = true)
    {
        // Reads the player info's selected mission here, not the battle manager's mission data
        // that most other checks in this class use.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.RankingMatch)
            return;

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "VirtualPadPickingPanel", show);

        if (show)
        {
            GameObject pos_go = null;
            // A setting of 1, which SetUIType maps to the left-side button layout, puts the pad on
            // the right anchor; any other value puts it on the left.
            if (fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos == 1)
                pos_go = fcGameObject.FindChild(gameObject, "VirtualPadPosR");
            else
                pos_go = fcGameObject.FindChild(gameObject, "VirtualPadPosL");

            // The pad is created once. Later calls move the existing pad to the chosen anchor and
            // zero its local position, so changing sides keeps one instance.
            if (_virtual_pad == null)
                _virtual_pad = fcSingleton<fcUIManager>.Instance.CreateUI<UIVirtualPad>(pos_go.transform, "VirtualPad", true);
            else
            {
                _virtual_pad.transform.parent = pos_go.transform;
                _virtual_pad.transform.localPosition = Vector3.zero;
            }


            // Adds the local positions up the parent chain and ignores rotation and scale.
            // Example: anchor at (100,0,0) under a parent at (0,-50,0) under a root at (0,0,0)
            // gives an offset of (100,-50,0).
            Vector3 pos_offset = Vector3.zero;
            Transform parent = pos_go.transform;
            while (parent != null)
            {
                pos_offset += parent.localPosition;
                parent = parent.parent;
            }

            _virtual_pad.Init(pos_offset);
        }
    }

    /// <summary>
    /// The init steps run in this order so the widgets found by _InitGamebaseUI exist first. The
    /// battle layout is not built here; it is built later on the first read of p_battle_ui or in
    /// _ChangeScene.
    /// </summary>
    void Awake()
    {
        _InitGamebaseUI();
        _InitBattleUI();
        _InitDisplayInfo();
        _InitMatchModeUI();
    }

    /// <summary>
    /// Builds the pooled managers, finds the fixed child widgets by name, hides the widgets that
    /// only some missions use, and sets the mission time limit. It needs the battle manager's
    /// mission data to be set before Awake.
    /// </summary>
    private void _InitGamebaseUI()
    {
        //이펙트 관련
        _damageUIMgr = new fcDamageUIManager(gameObject.transform, 5, "DamageUI");
        _gageUIMgr = new fcGageUIManager(gameObject.transform, 1, "SimpleGageInfo");
        _mob_gageUIMgr = new fcGageUIManager(gameObject.transform, 5, "MonsterGageInfo");

        //스킬 이펙트 관련 
        _skill_notify_mgr = new fcUIInstantManager(gameObject.transform, 3, "SkillNotify");

        // The two returned objects are kept so HideUI, ShowMenuButton and _ChangeScene can show or
        // hide the buttons later.
        _go_game_menu = fcUIEventButton.EventClick(gameObject, _BTN_Pause, fcE_SOUND_TYPE.Button);
        _go_btn_camera = fcUIEventButton.EventClick(gameObject, _BTN_Camera, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<fcUIB_HeroInfo>(gameObject, "CharacterInfo", ref _hero_info, false);
        fcGameObject.FindComponent<fcUIB_BuffInfo>(gameObject, "BuffInfo", ref _buff_info, false);
        fcGameObject.FindComponent<fcUIB_DropItemInfo>(gameObject, "DropItemInfo", ref _drop_item_info, false);
        fcGameObject.FindComponent<fcUIB_GameMenu>(gameObject, "GameMenu", ref _game_menu, false);
        fcGameObject.FindComponent<fcUIB_Result>(gameObject, "GameResult", ref _result, false);
        fcGameObject.FindComponent<fcUIB_AbnormalInfo>(gameObject, "AbnormalInfo", ref _abnormal_info, false);
        fcGameObject.FindComponent<fcUIB_Radar>(gameObject, "Minimap", ref _radar, false);
        fcGameObject.FindComponent<UISprite>(gameObject, "TimeGrade", ref _time_grade, false);
        fcGameObject.FindComponent<fcUIB_DropItemMessage>(gameObject, "DropItemMessage", ref _drop_item_message, false);

        GameObject obj_damageEffect = fcGameObject.FindChild(gameObject, "DamageEffect");
        // The low-health overlay is created once and hidden. UpdateCharacterInfo turns it on and
        // off as the player hero's health changes.
        _damage_effect = fcSingleton<fcUIManager>.Instance.CreateTexture(obj_damageEffect, "DamageEffect", fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
        _damage_effect.gameObject.SetActive(false);

        _boss_hp_ui_pos = fcGameObject.FindChild(gameObject, "BossGagePosition");

        _go_worldboss_ui = fcGameObject.FindChild(gameObject, "WorldbossUI");
        fcGameObject.FindComponent<UILabel>(_go_worldboss_ui, "BestPoint_Label", ref _worldboss_best_point, false);
        fcGameObject.FindComponent<UILabel>(_go_worldboss_ui, "Point_Label", ref _worldboss_get_point, false);
        _point_label = fcSingleton<fcGameText>.Instance.GetText("GT_Point", true);
        _go_worldboss_ui.SetActive(false);

        _go_guildmatch_point_ui = fcGameObject.FindChild(gameObject, "GuildMatchPointUI");
        _go_guildmatch_point_ui.SetActive(false);

        _go_guildmatch_kill_ui = fcGameObject.FindChild(gameObject, "GuildMatchKillUI");
        _go_guildmatch_kill_ui.SetActive(false);

        // The time label starts hidden. SetUIType shows it for the mission types that count down.
        fcGameObject.FindComponent<UILabel>(gameObject, "TimeAttack", ref _label_time_attack, false);
        _label_time_attack.gameObject.SetActive(false);

        #region play time
        // Elapsed time starts at zero, and the limit is the mission's clear time from the data
        // manager. The GuildBattleZone branch in Update reloads both values every frame.
        _normal_play_time = 0f;
        fcDataInfoMission mission_data = fcSingleton<fcBattleManager>.Instance._mission_data;
        _total_play_time = fcSingleton<fcDataManager>.Instance._other_data.GetMissionClearTime(mission_data);
        #endregion
    }

    /// <summary>
    /// Hides the event monster message. The tween is looked up after the object is turned off and
    /// reversed with no callback, so the first SetEventMessage plays it forward from its reversed
    /// state.
    /// </summary>
    private void _InitBattleUI()
    {
        #region BattleUI_Message
        //이벤트 몬스터 메시지 연결
        _event_message = fcGameObject.FindChild(gameObject, "EventMessage");
        if (_event_message != null)
        {
            _event_message.SetActive(false);
            fcGameObject.FindComponent<UILabel>(_event_message, "Label", ref _event_text, false);
            fcGameObject.FindComponent<fcUITween>(_event_message, "Ani", ref _event_msg_tween, true);

            if (_event_msg_tween != null)
                _event_msg_tween.Reverse(null);
        }
        #endregion
    }

    /// <summary>
    /// Runs only for guild match or guild battle zone. The four labels are set to "0" before
    /// SetUITeamScore colours and highlights the player's side.
    /// </summary>
    private void _InitDisplayInfo()
    {
        fcDataInfoMission mission_data = fcSingleton<fcBattleManager>.Instance._mission_data;
        if (mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch || mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
        {
            fcGameObject.FindComponent<UILabel>(gameObject, "MyGuildPoint_Label", ref _guildmatch_red_point, false);
            fcGameObject.FindComponent<UILabel>(gameObject, "EnemyGuildPoint_Label", ref _guildmatch_blue_point, false);
            fcGameObject.FindComponent<UILabel>(gameObject, "RedGuildKill_Label", ref _guildmatch_red_kill, false);
            fcGameObject.FindComponent<UILabel>(gameObject, "BlueGuildKill_Label", ref _guildmatch_blue_kill, false);
            _guildmatch_red_point.text = "0";
            _guildmatch_blue_point.text = "0";
            _guildmatch_red_kill.text = "0";
            _guildmatch_blue_kill.text = "0";

            SetUITeamScore();
        }
    }

    /// <summary>
    /// For training zone, death match and ranking match, it creates the kill board under the
    /// matching child and finds the red and blue kill labels that UpdateTeamScroe writes.
    /// </summary>
    private void _InitMatchModeUI()
    {
        //연습모드 스코어 연결
        fcDataInfoMission mission_data = fcSingleton<fcBattleManager>.Instance._mission_data;
        if (mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone || mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch || mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
        {
            GameObject parent = fcGameObject.FindChild(gameObject, _total_kill_count);
            _go_kill_score = fcSingleton<fcUIManager>.Instance.CreateUI(parent.transform, _total_kill_count);
            fcGameObject.FindComponent<UILabel>(_go_kill_score, "RedKillLabel", ref _red_kill, false);
            fcGameObject.FindComponent<UILabel>(_go_kill_score, "BlueKillLabel", ref _blue_kill, false);

            SetUITeamScore();
        }
    }

    /// <summary>
    /// Colours and highlights the score labels of the player's side. It can run more than once;
    /// each time it removes the previous highlight first, so only one effect remains.
    /// </summary>
    public void SetUITeamScore()
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone ||
            fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch ||
            fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
        {
            if (_score_effect != null)
                Destroy(_score_effect.gameObject);

            if (_go_kill_score != null)
                if (!(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)) //관찰자 모드일때는 스코어보드 색상을 바꾸지 않음
                {
                    // Team id 10 is treated as red here and in UpdateTeamKillScroe,
                    // UpdateTeamScroe and the victory text; every other id is treated as blue.
                    if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == 10)
                    {
                        _red_kill.color = fcColor._color_system_message;
                        _score_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.PKTeamScoreRed, _red_kill.gameObject, 20);
                    }

                    else
                    {
                        _blue_kill.color = fcColor._color_system_message;
                        _score_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.PKTeamScoreBlue, _blue_kill.gameObject, 20);
                    }
                }
        }

        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch ||
            fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
        {
            if (_score_effect != null)
                Destroy(_score_effect.gameObject);

            // In a guild battle zone the red labels are always highlighted, whatever the player's
            // team id.
            if (fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone ||
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == 10)
            {
                _guildmatch_red_point.color = fcColor._color_system_message;
                _guildmatch_red_kill.color = fcColor._color_system_message;
                _score_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.PKTeamScoreRed, _guildmatch_red_point.gameObject, 20);
            }
            else
            {
                _guildmatch_blue_kill.color = fcColor._color_system_message;
                _guildmatch_blue_point.color = fcColor._color_system_message;
                _score_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.PKTeamScoreBlue, _guildmatch_blue_point.gameObject, 20);
            }
        }

    }

    // 뒤로가기 눌렀을때 호출.
    public override bool OnBack()
    {
        // Each back press toggles the game menu. Returning true reports the press as handled.
        p_game_menu.Show(!p_game_menu.gameObject.activeSelf);

        return true;
    }

    //iPartType는 사용안함
    public override void _ChangeScene(int iPartType)
    {
        // 한번도 호출되지 않았을가능성
        if (_battle_ui == null)
        {
            SetUIType(fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos);
        }

        fcSingleton<fcGameMessageManager>.Instance.AddLoadingMessage();

        // The pools are only filled here, after Awake, so Update's pool updates have objects to
        // work on once the scene is entered.
        _damageUIMgr.Instantiate();
        _skill_notify_mgr.Instantiate();

        _SetWorldbossUI();

        fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat(true);

        fcSingleton<fcUIManager>.Instance.p_chat.ChangeToggleButtonSprite();

        //전투 시작할때 지우기 
        fcSingleton<fcUIManager>.Instance.ClearUIWhenStartBattle();

        // 카메라 줌 해제 버튼
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal)
        {
            _go_btn_camera.SetActive(true);

            UIToggle toggle = null;
            // The toggle shows the saved auto-zoom setting, and Event_Click flips and saves that
            // same setting when the button is clicked.
            fcGameObject.FindComponent<UIToggle>(_go_btn_camera, ref toggle, false);
            if (toggle != null)
                toggle.value = fcSingleton<fcUserConfig>.Instance.p_auto_zoom_camera;
        }
        else
            _go_btn_camera.SetActive(false);
    }

    void Start()
    {
        // When the pad is disabled in config this only hides the picking panel; the pad is created
        // later, if ever, through p_virtual_pad.
        CreateVirtualPad(fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad);
    }

    /// <summary>
    /// Switches the battle layout to one of three prefabs and configures the mission-specific
    /// widgets. In the training zone it also swaps between the player layout and the observer
    /// layout on every call.
    /// </summary>
    public void SetUIType(int type)
    {
        // Rebuilds only when there is no layout yet or the requested side differs from the saved
        // one. A call with the current side still runs the observer and invite-button steps below.
        if (_battle_ui == null || fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos != type)
        {
            // 설정값 저장 스트림이 진입처에서 바뀌긴하지만 그래도 한번 더 저장.
            fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos = type;

            // Type 1 gives the Left prefab, type 2 gives the Bottom prefab, and any other value,
            // including 0, gives the Right prefab.
            string ui_text = "UIB_BattleUI_Right";
            // 설정값 체크하여 		
            if (type == 1)
            {
                ui_text = "UIB_BattleUI_Left";
            }
            else if (type == 2)
            {
                ui_text = "UIB_BattleUI_Bottom";
            }

            if (_battle_ui != null)
            {
                // Destroy in Unity takes effect at the end of the frame, so the old layout is
                // detached first to take it out of this hierarchy at once, before the new one is
                // added.
                _battle_ui.gameObject.transform.parent = null;
                Destroy(_battle_ui.gameObject);
            }
            _battle_ui = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_BattleUI>(this.gameObject.transform, ui_text, true);

            // The clear-grade sprite is updated only by _SetNormalMissionTime, so it is shown only
            // for normal missions.
            _time_grade.transform.gameObject.SetActive(fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Normal ? true : false);

            // Rebuilding the layout also resets the resurrection count, which decides whether
            // _SetNormalMissionTime can award S, A or B grades.
            fcSingleton<fcPlayerInfo>.Instance.p_resurrection_count = 0;
            // Shows the countdown label for the mission types that Update counts down. Guild
            // battle zones also show the guild point board, and guild matches show both the point
            // and kill boards. Other types leave the label hidden.
            switch (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
            {
                case fcE_MISSION_TYPE.Normal:
                case fcE_MISSION_TYPE.Raid:
                case fcE_MISSION_TYPE.Treasure:
                case fcE_MISSION_TYPE.DailyDungeon:
                case fcE_MISSION_TYPE.DeathMatch:
                case fcE_MISSION_TYPE.EndlessDungeon:
                case fcE_MISSION_TYPE.RankingMatch:
                    _label_time_attack.text = string.Empty;
                    _label_time_attack.gameObject.SetActive(true);
                    break;
                case fcE_MISSION_TYPE.BattleZone:
                    if (fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
                    {
                        _label_time_attack.text = string.Empty;
                        _label_time_attack.gameObject.SetActive(true);

                        //길드대전존 보여주기
                        _go_guildmatch_point_ui.SetActive(true);
                    }
                    break;
                case fcE_MISSION_TYPE.WorldBoss:
                    _label_time_attack.text = string.Empty;
                    _label_time_attack.gameObject.SetActive(true);
                    break;
                case fcE_MISSION_TYPE.GuildMatch:
                    _label_time_attack.text = string.Empty;
                    _label_time_attack.gameObject.SetActive(true);

                    //길드대전 보여주기
                    _go_guildmatch_point_ui.SetActive(true);

                    _go_guildmatch_kill_ui.SetActive(true);                    
                    break;
            }
            // Init runs last, after the time label and guild widgets are set up.
            p_battle_ui.Init(this);
        }

        //관찰자 모드 이벤트 처리
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)
            {
                if (_battle_observer == null)
                {
                    _battle_observer = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_Battle_Observer>(this.gameObject.transform, "UIB_Battle_Observer", true);
                }
                if (p_battle_ui != null)
                {
                    p_battle_ui.gameObject.SetActive(false);
                }
                _battle_observer.Show(true);
            }
            else
            {
                if (_battle_observer != null)
                {
                    _battle_observer.Show(false);
                }

                if (p_battle_ui != null)
                {
                    p_battle_ui.gameObject.SetActive(true);
                }
            }

            _UpdateTrainingPartyInfo();
            SetObserverParty(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
        }

        // Runs on every call, so the invite button follows host status after rebuilds and observer
        // swaps.
        UpdateTrainingZoneButton();
    }

    /// <summary>
    /// Clears every pool and hides the result, resets the radar, ends the battle in the battle
    /// manager and clears chat bubbles, then hides the HUD through HideUI.
    /// </summary>
    public override void _CloseScene()
    {
        _damageUIMgr.Clear();
        _gageUIMgr.Clear();
        _mob_gageUIMgr.Clear();
        _skill_notify_mgr.Clear();

        _result.Show(false, fcE_BATTLEROOM_STATE.GameClear);
        _radar.ResetData();

        fcSingleton<fcBattleManager>.Instance.EndBattle();
        fcSingleton<fcUIManager>.Instance.p_chat.ClearBubble();

        HideUI();
    }

    private void Update()
    {
        // Both pools are advanced every frame, whatever the mission type.
        _damageUIMgr.Update();
        _skill_notify_mgr.Update();

        if (_event_message != null && _event_message.activeSelf)
        {
            // Once the timer drops below zero, the tween is reversed, and its callback turns the
            // message object off; that stops this block on later frames.
            _event_message_time -= Time.deltaTime;
            if (_event_message_time < 0.0f)
            {
                if (_event_msg_tween != null)
                {
                    _event_msg_tween.Reverse(() =>
                    {
                        _event_message.SetActive(false);
                    });
                }
            }
        }

        // Chooses how the countdown is drawn for the current mission type. Mission types not
        // listed, such as the training zone, show no timer.
        switch (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
        {
            case fcE_MISSION_TYPE.Normal:
                // Normal missions also update the clear grade. Time is only counted in the Run or
                // GameOver states and never during a cut scene.
                if (!fcSingleton<fcCutSceneManager>.Instance.p_is_cut_scene
                    && (fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run
                    || fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameOver))
                {
                    _SetNormalMissionTime();
                }
                break;

            case fcE_MISSION_TYPE.Raid:
            case fcE_MISSION_TYPE.WorldBoss:
            case fcE_MISSION_TYPE.Treasure:
            case fcE_MISSION_TYPE.DailyDungeon:
            case fcE_MISSION_TYPE.DeathMatch:
            case fcE_MISSION_TYPE.EndlessDungeon:
            case fcE_MISSION_TYPE.GuildMatch:
            case fcE_MISSION_TYPE.RankingMatch:
                if (!fcSingleton<fcCutSceneManager>.Instance.p_is_cut_scene
                    && (fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run
                    || fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameOver))
                {
                    _SetTime();
                }
                break;

            // Here the elapsed time is reset to zero and the limit is reloaded from data each
            // frame before _SetTime adds one frame's time. So the label shows about the clear time
            // the data manager gives at that moment, not time added up by this class.
            case fcE_MISSION_TYPE.BattleZone:
                if (fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
                {
                    _normal_play_time = 0.0f;
                    _total_play_time = fcSingleton<fcDataManager>.Instance._other_data.GetMissionClearTime(fcSingleton<fcBattleManager>.Instance._mission_data);

                    // _SetTime's remaining seconds are passed on so the timed guild notices can
                    // check them against their marks.
                    _SetLimitTimeTitleMessage(_SetTime());
                }
                break;
        }
    }

    private void _UpdatePlayTime()
    {
        // Elapsed time grows only in multi-play missions or while the room is in the Run state.
        // Single-play missions in GameOver therefore show a stopped clock.
        if (fcSingleton<fcBattleManager>.Instance._mission_data._is_multy_play_mission ||
            fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run)
        {
            _normal_play_time += Time.deltaTime;
        }

        // Keeps elapsed time at or below the limit. Example: limit 300 and elapsed 300.4 gives
        // 300, so the remaining time is 0 and IsTimeOver returns true.
        if (_normal_play_time > _total_play_time)
        {
            _normal_play_time = _total_play_time;
        }
    }

    /// <summary>
    /// Adds this frame's time, writes the remaining time to the label as [HH:]MM:SS, and returns
    /// the remaining whole seconds. It returns 0 without advancing the label when no label was
    /// found.
    /// </summary>
    private int _SetTime()
    {
        _UpdatePlayTime();

        int rest_time = 0;

        if (_label_time_attack != null)
        {
            // The cast cuts off the fraction. Example: limit 300 and elapsed 254.7 gives 45, so HH
            // 0, MM 0, ss 45 and the text "00:45".
            rest_time = (int)(_total_play_time - _normal_play_time);

            int HH = rest_time / 60 / 60;
            int MM = (rest_time - HH * 60 * 60) / 60;
            int ss = rest_time % 60;

            string beforearg = string.Empty;
            // 첫째 자리수가 1일 경우 생략 처리.
            string middlearg = HH > 1 ? string.Format("{0}:", HH.ToString("D2")) : string.Empty;

            // Under 30 seconds the text carries NGUI's [ff0000] colour tag on even seconds only,
            // so it blinks red once a second. Example: 28 left is red, 27 left is plain.
            if (rest_time < 30.0f && ss % 2 == 0)
                beforearg = "[ff0000]";

            _label_time_attack.text = beforearg + middlearg + MM.ToString("D2") + ":" + ss.ToString("D2");
        }

        return rest_time;
    }

    /// <summary>
    /// Works out the clear grade the player is on track for and counts down toward the end of that
    /// grade's window, falling back to the full limit. Any resurrection fixes the grade at C.
    /// </summary>
    private void _SetNormalMissionTime()
    {
        fcDataInfoMission mission_data = fcSingleton<fcBattleManager>.Instance._mission_data;
        fcE_MISSION_CLEAR_GRADE clear_grade = fcE_MISSION_CLEAR_GRADE.C;

        float limit_time = fcSingleton<fcDataManager>.Instance._other_data.GetMissionClearTime(mission_data);

        _UpdatePlayTime();

        // Worked example with limit 600, S time 120 and A time 300: after 100 seconds the grade is
        // S and the limit becomes 120; after 150 it is A with limit 300; after 400 it is B and the
        // limit stays 600.
        if (fcSingleton<fcPlayerInfo>.Instance.p_resurrection_count <= 0)
        {
            if (mission_data._s_grade_time >= _normal_play_time)
            {
                clear_grade = fcE_MISSION_CLEAR_GRADE.S;
                limit_time = mission_data._s_grade_time >= limit_time ? limit_time : mission_data._s_grade_time;
            }
            else if (mission_data._a_grade_sector_time >= _normal_play_time)
            {
                clear_grade = fcE_MISSION_CLEAR_GRADE.A;
                limit_time = mission_data._a_grade_sector_time >= limit_time ? limit_time : mission_data._a_grade_sector_time;
            }
            else
            {
                clear_grade = fcE_MISSION_CLEAR_GRADE.B;
            }
        }

        //현재 시간.

        int rest_time = (int)(limit_time - _normal_play_time);
        // Example: limit 120 with 112.3 seconds elapsed gives 7 remaining. The text turns red on
        // even seconds at 10 or fewer remaining, one step later than _SetTime's 30-second mark.
        int ss = rest_time % 60;
        string beforearg = string.Empty;

        if (rest_time <= 10 && ss % 2 == 0)
            beforearg = "[ff0000]";

        // There is no hour field here, so minutes go past 59. Example: 3725 seconds shows "62:05",
        // because D2 only sets a minimum of two digits.
        _label_time_attack.text = beforearg + (rest_time / 60).ToString("D2") + ":" + (rest_time % 60).ToString("D2");

        #region clearGrade
        // The grade sprite is replaced and resized every frame this runs, even when the grade has
        // not changed.
        _time_grade.spriteName = fcSingleton<fcUIManager>.Instance.GetGradeName(clear_grade);
        _time_grade.MakePixelPerfect();
        #endregion
    }

    /// <summary>
    /// Shows a top message when the remaining guild time reaches one of the marks listed in data.
    /// Each mark is announced once, and the minutes and seconds parts are left out when they are
    /// zero.
    /// </summary>
    private void _SetLimitTimeTitleMessage(int limit_time)
    {
        for (int i = 0; i < fcSingleton<fcDataManager>.Instance._other_data._guildmatch_show_message_times.Count; i++)
        {
            int time = fcSingleton<fcDataManager>.Instance._other_data._guildmatch_show_message_times[i];
            // A mark matches while the remaining time is the mark or one less. Example: mark 90
            // matches at 90 and 89; mark 60 matches at 60 and 59.
            if (limit_time <= time && limit_time >= time - 1)
            {
                if (_guildmatch_time_temp == time)
                {
                    continue;
                }

                _guildmatch_time_temp = time;
                // Example: mark 90 gives 1 minute and 30 seconds, so the minutes and seconds texts
                // are joined with a space. Mark 60 gives 1 minute and 0 seconds, and the seconds
                // part is left out.
                int minutes = (int)(time / 60.0f);
                int seconds = (int)(time - minutes * 60.0f);

                string time_text = string.Empty;

                if (minutes > 0)
                {
                    fcGameText.SetText("GT_Minutes");
                    fcGameText.Replace("{Value}", minutes.ToString());
                    time_text += fcGameText.p_temp_text;
                }

                if (seconds > 0)
                {
                    fcGameText.SetText("GT_Seconds");
                    fcGameText.Replace("{Value}", seconds.ToString());

                    if (minutes > 0)
                    {
                        time_text += " ";
                    }
                    time_text += fcGameText.p_temp_text;
                }

                fcGameText.SetText("GT_GuildMatch_Time_Message");
                fcGameText.Replace("{Time}", time_text);
                fcSingleton<fcUIManager>.Instance.p_top_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.NONE, null);
            }
        }
    }

    /// <summary>
    /// Sends one character's changed stats to every widget that shows it. Player heroes go to the
    /// party list, the simple gage and the observer panel, and everything else goes to the monster
    /// gage. The boss gage and the layout get every character.
    /// </summary>
    public void UpdateCharacterInfo(fcCharacter info)
    {
        // 파티 유닛 표시 처리
        if (info.p_data_character.p_IsPlayerHero)
        {
            p_party_player_info.UpdatePartyCharacterInfo(info);
            _gageUIMgr.UpdateUI(info);

            if (_battle_observer != null &&
                _battle_observer.gameObject.activeSelf)
            {
                _battle_observer.UpdateTeamScroll(info);
            }
        }
        else
        {
            _mob_gageUIMgr.UpdateUI(info);
        }

        //내캐릭터 처리
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == info.p_Uid)
        {
            // Only the local player's own character refreshes the hero panel and the low-health
            // overlay.
            if (_hero_info != null)
                _hero_info.UpdateValues();

            //데미지 이펙트 추가
            if (info.p_hp < info.p_max_hp * 0.2f && info.p_live == true)
            {
                // The overlay is on while the player hero is alive and below 20% of max health.
                // Example: with max 1000, health 199 turns it on, and health 200 or death turns it
                // off in the else branch.
                if (_damage_effect != null && !_damage_effect.gameObject.activeSelf)
                    _damage_effect.gameObject.SetActive(true);
            }
            else
            {
                if (_damage_effect != null && _damage_effect.gameObject.activeSelf)
                    _damage_effect.gameObject.SetActive(false);
            }
        }

        if (_boss_hp != null)  // 사용하지 않을 수도 있음.
        {
            // The boss gage receives every character update, not only the boss's.
            _boss_hp.UpdateHP(info);
        }

        // Reading p_battle_ui here builds the layout if it does not exist yet.
        p_battle_ui.UpdatePlayerInfo(info);
    }

    public void UpdateBuffList()
    {
        _buff_info.UpdateBuff();
    }

    public void OnDead()
    {
        _abnormal_info.Clear();
    }

    void Event_Click(string strName)
    {
        if (strName == _BTN_Pause)
        {
            // The pause button only opens the menu, while OnBack toggles it.
            _game_menu.Show(true);
        }

        else if (strName == _BTN_Camera)
        {
            // Saves the flipped auto-zoom flag. The toggle set up in _ChangeScene starts from this
            // same setting.
            fcSingleton<fcUserConfig>.Instance.SaveZoomCamera(!fcSingleton<fcUserConfig>.Instance.p_auto_zoom_camera);
        }
    }
    public void AutoMove()
    {
        p_battle_ui.AutoMove();
    }

    public void NormalAttack()
    {
        p_battle_ui.NormalAttack();
    }

    public void UsePotion()
    {
        p_battle_ui.UsePotion();
    }

    public void UpdateTargetUI(fcCharacter target)
    {
    }

    public void InitPlayerHeroData()
    {
        // Sets up the layout, hero panel, chat buttons, result hero info and minimap colours from
        // the player hero. These widgets must already exist, so this runs after Awake.
        p_battle_ui.InitPlayerHeroData();
        _hero_info.SetData();
        fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true);
        fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat(true);

        _result.InitHeroInfo();

        //Radar 색상 정보 설정 
        _radar.InitMinimap();
    }

    public void AddAbnormal(fcAbnormal info)
    {
        _buff_info.AddAbnormal(info);
    }

    public void RemoveAbnormal(ulong id)
    {
        _buff_info.RemoveAbnormal(id);
    }

    public void DropBoxAni(fcE_ITEM_GRADE grade)
    {
        p_battle_ui.DropBoxAni(grade);
    }

    public void HideUI()
    {
        // Hides every battle widget but leaves the pools' objects in place. Widgets that may never
        // have been created, such as the boss gage, kill board and resurrection UI, are checked
        // for null first.
        p_battle_ui.HideUI();

        _hero_info.gameObject.SetActive(false);

        _gageUIMgr.Clear();
        _mob_gageUIMgr.Clear();
        _skill_notify_mgr.Clear();

        _game_menu.Show(false);
        _drop_item_info.Show(false, true);
        _buff_info.gameObject.SetActive(false);

        if (_boss_hp != null)
            _boss_hp.gameObject.SetActive(false);

        _damage_effect.gameObject.SetActive(false);

        _go_game_menu.SetActive(false);

        _go_btn_camera.SetActive(false);

        fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat(false);

        _abnormal_info.Clear();

        p_radar.gameObject.SetActive(false);

        // The countdown label is hidden here. SetUIType shows it again only when it rebuilds the
        // layout.
        _label_time_attack.gameObject.SetActive(false);

        if (_go_kill_score != null)
            _go_kill_score.SetActive(false);

        if (_resurrection_ui != null)
            _resurrection_ui.gameObject.SetActive(false);
    }

    /// <summary>
    /// 스킬 사용
    /// </summary>
    public void CheckAndRun(fcSkill skill)
    {
        // Stores the skill as the ready skill first. Every branch that runs the skill right away
        // clears it again, so it stays set only when a guide line is shown for the player to
        // confirm.
        fcSingleton<fcPlayerInfo>.Instance.p_ready_skill = skill;
        // Skills without a ready step run at once with a zero position.
        if (skill.p_is_ready_skill == false)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_ready_skill = null;
            RunSkill(skill, Vector2.zero);
        }
        else
        {
            // With the virtual pad on, the target point comes from the pad's direction; without
            // it, it comes from the current target.
            if (fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad)
            {
                // Auto-run applies only to non-teleport skills; teleports always go through the
                // guide line.
                if (fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run && !skill.IsTeleport())
                {
                    Vector2 pos = Vector2.zero;

                    fcSingleton<fcPlayerInfo>.Instance.p_ready_skill = null;

                    // -1 marks that there is no direction, either because no pad exists or because
                    // the pad reports a negative angle.
                    float fAngle = p_virtual_pad != null ? p_virtual_pad.p_last_angle : -1.0f;

                    Vector3 cameraDir = Vector3.zero;

                    // With no pad direction, the skill aims along the hero's facing, scaled to the
                    // skill's range.
                    if (fAngle < 0.0f)
                    {
                        cameraDir = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_dir * skill.p_data_skill._distance;
                    }
                    else
                    {
                        // Camera forward flattened onto the ground plane. Its heading is added to
                        // the pad angle so the pad works relative to the camera.
                        Vector3 cameraDir2 =
                            new Vector3(
                                Camera.main.transform.forward.x,
                                0.0f,
                                Camera.main.transform.forward.z);

                        cameraDir2.Normalize();

                        if (fAngle > -1.0f)
                        {
                            // The camera's yaw is measured clockwise from world forward and lies
                            // between 0 and 360, so headings to the left and right differ.
                            fAngle += Mathf.Repeat(Mathf.Atan2(cameraDir2.x, cameraDir2.z) * Mathf.Rad2Deg, 360f);
                        }

                        // Example: pad angle 90 with the camera looking along world +x (heading
                        // 90) gives 180, so the direction is (0,0,-1) times the skill distance.
                        Quaternion rotation = Quaternion.AngleAxis(fAngle, Vector3.up);
                        Vector3 newDir = rotation * Vector3.forward;

                        newDir.Normalize();
                        cameraDir = newDir * skill.p_data_skill._distance;
                    }

                    // The world x and z of the direction become the 2D x and y, and are added to
                    // the hero's server position to get the skill's target point.
                    pos.x = cameraDir.x;
                    pos.y = cameraDir.z;
                    pos += fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_server_position;

                    RunSkill(skill, pos);
                }
                else
                {
                    // Without auto-run, the button is highlighted and a guide line is drawn toward
                    // the hero's target position, and p_ready_skill stays set.
                    SkillButtonEffect(skill);
                    fcSingleton<fcSkillGuideLine>.Instance.Add(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, skill, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_target_position);
                }
            }
            else
            {
                if (fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run && !skill.IsTeleport())
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_ready_skill = null;

                    Vector2 pos = Vector2.zero;

                    // With no current target, the skill is sent with the zero position.
                    fcCharacter target = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Target;
                    if (target != null)
                        pos = target.p_server_position;

                    RunSkill(skill, pos);
                }
                else
                {
                    SkillButtonEffect(skill);
                    fcSingleton<fcSkillGuideLine>.Instance.Add(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, skill, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_target_position);
                }
            }
        }
    }

    /// <summary>
    /// Highlights the skill button first, then asks the battle manager to use the skill at the
    /// given 2D position.
    /// </summary>
    public void RunSkill(fcSkill skill, Vector2 pos)
    {
        p_battle_ui.SkillButtonEffect(skill);
        fcSingleton<fcBattleManager>.Instance.RunSkill(skill, pos);
    }

    public void SkillButtonEffect(fcSkill skill)
    {
        p_battle_ui.SkillButtonEffect(skill);
    }

    /// <summary>
    /// 조건스킬 사용.
    /// </summary>
    public void ConditionSkillEffect()
    {
        p_battle_ui.ConditionSkillEffect();
    }

    /// <summary>
    /// 조건스킬 완료, 완료스킬 지움.
    /// </summary>
    public void ConditionSkillComplete(fcSkill used_skill)
    {
        p_battle_ui.ConditionSkillComplete(used_skill);
    }

    public void ShowBossHP(fcCharacter ch)
    {
        // The boss gage is created on the first call only, under the placeholder's parent and at
        // its local position. Later calls only change its target.
        if (_boss_hp == null)
        {
            _boss_hp = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_BossGageInfo>(_boss_hp_ui_pos.transform.parent, _boss_gage_prefab, true);
            _boss_hp.gameObject.transform.localPosition = _boss_hp_ui_pos.transform.localPosition;
        }

        _boss_hp.SetTarget(ch);

        // Every call also refreshes the condition-skill display on the layout.
        ConditionSkillEffect();
    }

    /// <summary>
    /// 스킬 사용 가능한지 체크
    /// </summary>
    public bool Checkskill(fcSkill skill)
    {
        // Checks, in order, whether the hero can act, then mana, then cooldown, and queues a
        // refusal message for the first check that fails. Mana and cooldown failures also request
        // a normal attack on the target.
        if (skill == null)
        {
            return false;
        }

        //스킬을 사용할 수 없는 상태이면 사용불가, cc가 가능한 스킬인데 cc가 걸린 상태이면 사용불가
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsOrderEnable(skill.p_data_skill._is_cc_ignore ? false : true) == false ||
            (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsDisableSkill() == true && skill.p_data_skill._is_cc_ignore == false))
        {
            // IsOrderEnable gets true for skills that are blocked by crowd control. Skills marked
            // cc-ignore also skip the disabled-skill check.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_Nak(fcPacketType.Packet_UseSkillReq, fcE_NAK_TYPE.NotUseSkill_Action, true, false, 0));
            return false;
        }

        //마나 체크
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsUseSkillMana(skill) == false)
        {
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_Nak(fcPacketType.Packet_UseSkillReq, fcE_NAK_TYPE.NotUseSkill_Mana, true, false, 0));
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_NormalAttackTargetReq();
            return false;
        }

        //쿨타임 체크
        if (skill.IsUseSkillTime() == false)
        {
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_Nak(fcPacketType.Packet_UseSkillReq, fcE_NAK_TYPE.NotUseSkill_Cooltime, true, false, 0));
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_NormalAttackTargetReq();
            return false;
        }

        return true;
    }

    public void ShowGameResultAni(bool show, fcE_BATTLEROOM_STATE result_type = fcE_BATTLEROOM_STATE.GameClear)
    {
        // Passing false only destroys the current result animation and returns, without touching
        // the rest of the HUD.
        if (show == false)
        {
            if (_game_result_ani != null)
                Destroy(_game_result_ani);
            return;
        }

        _abnormal_info.Show(false, string.Empty, string.Empty);

        // 승리						
        string aniName = _clear_ani;
        // Any state other than GameClear uses the dead animation. The HUD is kept when the player
        // can still be resurrected, so the resurrection flow can run.
        if (result_type != fcE_BATTLEROOM_STATE.GameClear)
        {
            aniName = _dead_ani;
            //패배
            if (!fcSingleton<fcPlayerInfo>.Instance.IsResurrection())
            {
                HideUI();
            }
        }
        else
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Result_Ani_Sound, true, 1f);
            HideUI();
        }

        if (_game_result_ani != null)
            Destroy(_game_result_ani);


        // Created next to the game menu under the same parent, so it sits in the same UI tree as
        // the menu.
        _game_result_ani = fcSingleton<fcUIManager>.Instance.CreateUI(p_game_menu.gameObject.transform.parent, aniName);
        _game_result_ani.layer = 8;
        switch (result_type)
        {
            case fcE_BATTLEROOM_STATE.GameClear:  // 승리 처리.
                fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Mission_clear, _game_result_ani, 20);

                fcDataInfoMission mission_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;

                // Only normal missions fill in the grade sprite, using the grade the battle
                // manager recorded. An empty grade name leaves the prefab's sprite as it is.
                if (mission_data._mission_type == fcE_MISSION_TYPE.Normal)
                {
                    UISprite sprite = null;
                    fcGameObject.FindComponent<UISprite>(_game_result_ani, "Star1", ref sprite, false);
                    fcE_MISSION_CLEAR_GRADE clear_grade = fcSingleton<fcBattleManager>.Instance.p_clear_grade;
                    string grade_name = fcSingleton<fcUIManager>.Instance.GetGradeName(clear_grade);
                    if (grade_name.Length > 0)
                    {
                        sprite.spriteName = grade_name;
                        sprite.MakePixelPerfect();
                    }
                }
                break;
            // Time-over uses the dead animation but swaps its text and blur sprites for
            // mission-failed ones. Other non-clear states keep the prefab's sprites.
            case fcE_BATTLEROOM_STATE.TimeOver:  // 시간초과
                UISprite red_sprite = null;

                fcGameObject.FindComponent<UISprite>(_game_result_ani, "Dead", ref red_sprite, false);
                if (red_sprite != null)
                {
                    red_sprite.spriteName = "MissionFailText";
                }

                UISprite blur_sprite = null;
                fcGameObject.FindComponent<UISprite>(_game_result_ani, "Blur", ref blur_sprite, false);
                if (blur_sprite != null)
                {
                    blur_sprite.spriteName = "MissionFailText_Blur";
                }
                break;
        }

        Animator anim = _game_result_ani.GetComponent<Animator>();
        // The Animator state has the same name as the prefab.
        anim.Play(aniName);

        if (aniName == _dead_ani)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.WorldbossFail, true, 1f);
        }
        p_radar.Hide();

        // Passing null to the layout's button effect after a result; what null means there is
        // handled by the layout.
        SkillButtonEffect(null);
    }

    public void RunSkill(int index)
    {
        p_battle_ui.RunSkill(index);
    }

    public fcSkill GetSkill(int index)
    {
        return p_battle_ui.GetSkill(index);
    }

    public void ShowMenuButton(bool show)
    {
        _go_game_menu.SetActive(show);
    }

    public void DropItemUpdateList()
    {
        p_battle_ui.DropItemUpdateList();
    }

    public void UpdateDropBox()
    {
        p_battle_ui.UpdateDropBox();
    }

    /// <summary>
    /// Moves the screen into cut-scene mode. It creates the cut-scene UI and fade once, anchors
    /// both to the scene camera, saves the current masks, and limits both cameras' rendering and
    /// the UI camera's input to the cut-scene layer.
    /// </summary>
    public void LoadCutSceneUI(bool able_skip = true)
    {
        // If any of the four cameras is missing, nothing is created and no masks change.
        if (fcSingleton<fcUIManager>.Instance.p_ui_scene_camera == null ||
            fcSingleton<fcUIManager>.Instance.p_scene_camera == null ||
            fcSingleton<fcUIManager>.Instance.p_ui_global_camera == null ||
            fcSingleton<fcUIManager>.Instance.p_global_camera == null)
        {
            return;
        }
        if (_ui_cut_scene == null)
        {
            // Anchors inside the cut-scene prefab are pointed at the scene camera so they lay out
            // against it.
            GameObject obj = fcSingleton<fcUIManager>.Instance.CreateUI(fcSingleton<fcUIManager>.Instance.p_ui_scene_camera.gameObject.transform, "UIB_CutScene");

            UIAnchor[] arr_anchor = obj.GetComponentsInChildren<UIAnchor>();
            foreach (UIAnchor anchor in arr_anchor)
            {
                anchor.uiCamera = fcSingleton<fcUIManager>.Instance.p_scene_camera;
            }

            _ui_cut_scene = obj.GetComponent<fcUIB_CutScene>();
        }

        if (_cut_scene_fade == null)
        {
            GameObject fade_obj = fcSingleton<fcUIManager>.Instance.CreateUI(fcSingleton<fcUIManager>.Instance.p_ui_scene_camera.gameObject.transform, "UIG_FadeInOut");

            UIAnchor[] arr_anchor = fade_obj.GetComponentsInChildren<UIAnchor>();
            foreach (UIAnchor anchor in arr_anchor)
            {
                anchor.uiCamera = fcSingleton<fcUIManager>.Instance.p_scene_camera;
            }

            _cut_scene_fade = fade_obj.GetComponent<fcUIG_FadeInOut>();

            // 자식들도 같이~
            fade_obj.layer = fcSingleton<fcLayer>.Instance.p_ui_cut_scene;
            // Only the fade object and its direct children are moved to the cut-scene layer;
            // deeper children keep their own layers.
            foreach (Transform temp in fade_obj.transform)
            {
                temp.gameObject.layer = fcSingleton<fcLayer>.Instance.p_ui_cut_scene;
            }
        }


        if (able_skip)
        {
            _ui_cut_scene.ShowCutSceneSkipUI(true);
        }

        // The masks are saved on every call. Calling this again before EndCutSceneUI would save
        // the already narrowed masks, so each load is paired with one end.
        _cull_mask_scene = fcSingleton<fcUIManager>.Instance.p_scene_camera.cullingMask;
        _cull_mask_global = fcSingleton<fcUIManager>.Instance.p_global_camera.cullingMask;
        _cut_scene_event_mask = fcSingleton<fcUIManager>.Instance.p_ui_scene_camera.eventReceiverMask;
        // The shift makes a mask holding only the cut-scene layer. Example: layer 12 gives 1 <<
        // 12, which is 4096.
        fcSingleton<fcUIManager>.Instance.p_ui_scene_camera.eventReceiverMask = 1 << fcSingleton<fcLayer>.Instance.p_ui_cut_scene;
        fcSingleton<fcUIManager>.Instance.p_scene_camera.cullingMask = 1 << fcSingleton<fcLayer>.Instance.p_ui_cut_scene;
        fcSingleton<fcUIManager>.Instance.p_global_camera.cullingMask = 1 << fcSingleton<fcLayer>.Instance.p_ui_cut_scene;

        if (_cut_scene_fade != null)
        {
            _cut_scene_fade.RunIn(0.5f, null);
        }
    }

    public void ShowCutSceneBossUI(string boss_name, bool show)
    {
        if (_ui_cut_scene == null)
        {
            return;
        }
        _ui_cut_scene.ShowCutSceneBossUI(boss_name, show);
    }

    /// <summary>
    /// Hides the cut-scene UI and fade, then writes back the masks saved by the last
    /// LoadCutSceneUI. If a camera is missing, the masks stay as they are.
    /// </summary>
    public void EndCutSceneUI()
    {
        if (_ui_cut_scene != null)
        {
            _ui_cut_scene.ShowCutSceneSkipUI(false);
            ShowCutSceneBossUI(string.Empty, false);
            _ui_cut_scene.gameObject.SetActive(false);
        }
        if (_cut_scene_fade != null)
            _cut_scene_fade.gameObject.SetActive(false);

        if (fcSingleton<fcUIManager>.Instance.p_ui_scene_camera == null ||
            fcSingleton<fcUIManager>.Instance.p_scene_camera == null ||
            fcSingleton<fcUIManager>.Instance.p_ui_global_camera == null ||
            fcSingleton<fcUIManager>.Instance.p_global_camera == null)
        {
            return;
        }
        fcSingleton<fcUIManager>.Instance.p_ui_scene_camera.eventReceiverMask = _cut_scene_event_mask;
        fcSingleton<fcUIManager>.Instance.p_scene_camera.cullingMask = _cull_mask_scene;
        fcSingleton<fcUIManager>.Instance.p_global_camera.cullingMask = _cull_mask_global;

    }

    public bool IsTimeOver()
    {
        // Example: limit 600 with 600 elapsed gives 0, so the time is over. _UpdatePlayTime clamps
        // elapsed time, so the difference does not go below zero through that path.
        return (_total_play_time - _normal_play_time) <= 0;
    }

    public void UpdataPotion()  // 물약 업데이트
    {
        p_battle_ui.UpdatePotion();
    }

    public void EndWorldboss(bool is_clear = false)
    {
        // _worldboss_window exists only after _SetWorldbossUI has run for a world-boss mission.
        _worldboss_window.gameObject.SetActive(true);
        _worldboss_window.SetData(is_clear);
    }

    public void StartUI()
    {
        // Skipped when continuing a battle and in tutorials. Otherwise it replaces any earlier
        // start animation and plays it after 0.3 seconds.
        if (fcSingleton<fcPlayerInfo>.Instance.p_is_continue_battle)
            return;

        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial)
            return;

        if (_start_ani != null)
        {
            Destroy(_start_ani.gameObject);
        }

        _start_ani_name = "BattleStart_Ani";
        _start_ani = fcSingleton<fcUIManager>.Instance.CreateUI<Animator>(this.gameObject.transform, _start_ani_name, true);
        // Placed 200 units above the scene centre; ReadyUI's PvP animation keeps the prefab's own
        // position.
        _start_ani.gameObject.transform.localPosition = new Vector3(0f, 200f, 0f);
        _start_ani.gameObject.SetActive(false);
        _pvp_start = false;
        // Invoke calls by method name, so renaming PlayStartUI would break this call and the
        // cancels without any compile error.
        Invoke("PlayStartUI", 0.3f);

        // Also asks Unity to unload assets that nothing references anymore.
        Resources.UnloadUnusedAssets();		
    }

    public void ReadyUI()
    {
        // Same flow as StartUI but with the PvP animation and sound, and it does not unload
        // assets.
        if (fcSingleton<fcPlayerInfo>.Instance.p_is_continue_battle)
            return;

        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial)
            return;

        if (_start_ani != null)
        {
            Destroy(_start_ani.gameObject);
        }
        _start_ani_name = "PKStart_Ani";
        _start_ani = fcSingleton<fcUIManager>.Instance.CreateUI<Animator>(this.gameObject.transform, _start_ani_name, true);
        _start_ani.gameObject.SetActive(false);
        _pvp_start = true;
        Invoke("PlayStartUI", 0.3f);
    }

    public void StopStartUI()
    {
        if (_start_ani == null)
        {
            return;
        }

        // Cancelling the pending call and hiding the animator stops a start animation that is
        // scheduled but has not played yet.
        CancelInvoke("PlayStartUI");
        _start_ani.gameObject.SetActive(false);
    }

    public void PlayStartUI()
    {
        if (_start_ani == null)
        {
            return;
        }

        // Cancels the pending Invoke so a direct call does not play twice. The activeSelf check
        // also makes a second call do nothing while the animation is showing.
        CancelInvoke("PlayStartUI");
        if (_start_ani.gameObject.activeSelf)
            return;
        _start_ani.gameObject.SetActive(true);
        _start_ani.Play(_start_ani_name);

        if( _pvp_start == false ) 
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.MissionBattleStart, true, 0.2f);
        }
        else
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.PvPBattleStart, true, 3.2f);
        }

    }

    /// <summary>
    /// 월드보스 전투 UI
    /// </summary>
    private void _SetWorldbossUI()
    {
        // Runs once per scene for world-boss missions, because after the first call the window is
        // no longer null.
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.WorldBoss)
        {
            return;
        }
        if (_worldboss_window != null)
        {
            return;
        }

        _go_worldboss_ui.SetActive(true);
        _worldboss_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_Worldboss>(gameObject.transform, "UIB_Battle_Worldboss", true);
        _worldboss_window.gameObject.SetActive(false);

        fcGameText.Reset();
        fcGameText.Append(_point_label);
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcBattleManager>.Instance.p_worldboss_old_point));
        _worldboss_best_point.text = fcGameText.p_temp_text;
        // The base comes from the step before the current one. Example: at step 3 the points for
        // step 2 are looked up.
        _old_step_point = fcSingleton<fcDataManager>.Instance._other_data.GetWorldbossStepPoint(fcSingleton<fcBattleManager>.Instance._mission_data._key, fcSingleton<fcBattleManager>.Instance.p_worldboss_step - 1);

        // Calling with 0 shows the base straight away and may also copy it into the best label.
        UpdateWorldbossUI(0);
    }

    public void UpdateWorldbossUI(int point)
    {
        // Example: base 1000 plus 250 gives 1250. If the previous best was 1200, the best label
        // also shows 1250 and turns orange. If the best was 1300, only the current label changes.
        _worldboss_point = _old_step_point + point;
        fcGameText.Reset();
        fcGameText.Append(_point_label);
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(_worldboss_point));
        _worldboss_get_point.text = fcGameText.p_temp_text;
        // The best label is updated when the total equals or beats the previous best, so a tie
        // also changes it.
        if (fcSingleton<fcBattleManager>.Instance.p_worldboss_old_point > _worldboss_point)
        {
            return;
        }
        _worldboss_best_point.text = fcGameText.p_temp_text;
        // The orange colour is applied only while the label is still white, so once changed it
        // stays orange.
        if (_worldboss_best_point.color == Color.white)
        {
            _worldboss_best_point.color = new Color(1f, 0.72f, 0.22f, 1f);
        }
    }

    void Event_Press(string button_name)
    {
        // Observers toggle the score board on each press, while players see it only while the
        // button is held, because Event_Up hides it again.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)
        {
            ShowBattleScore(!p_battle_state.gameObject.activeSelf);
        }
        else
        {
            ShowBattleScore(true);
        }
    }

    void Event_Up(string button_name)
    {
        if (!fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)
        {
            ShowBattleScore(false);
        }
    }

    public void OnGameResultShow()
    {
        p_battle_ui.OnGameResultShow();
        p_abnormal_info.Clear();

    }

    public List<string> PreloadBattleResource()
    {
        // Names of every prefab this class creates by name for results, start animations and the
        // boss gage, each with a .prefab suffix, for loading ahead of time.
        return new List<string>()
        {
            _boss_gage_prefab + ".prefab"
            , "BattleStart_Ani.prefab"
            , "PKStart_Ani.prefab"
            , _clear_ani + ".prefab"
            , _dead_ani + ".prefab"
        };
    }

    public void ResetNormalPlayTime()
    {
        // Only normal missions restart their clock. The next _SetNormalMissionTime then works out
        // the grade from zero elapsed time again.
        if (fcSingleton<fcBattleManager>.Instance._mission_data == null)
        {
            return;
        }
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Normal)
        {
            _normal_play_time = 0.0f;
        }
    }

    public Color GetLevelColor(int level)
    {
        // The colour depends on how far a level is above the player hero's. Example: player 30 and
        // monster 34 give a gap of 4 and orange (1, 108/255, 0). A gap of 1 or less, including
        // lower levels, gives white.
        int level_gap = (level - fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level);
        if (level_gap >= 5)
        {
            return Color.red;
        }
        else if (level_gap >= 4)
        {
            return new Color(255 / 255.0f, 108 / 255.0f, 0.0f);
        }
        else if (level_gap >= 3)
        {
            return new Color(255 / 255.0f, 180 / 255.0f, 0.0f);
        }
        else if (level_gap >= 2)
        {
            return new Color(255 / 255.0f, 222 / 255.0f, 0.0f);
        }

        return Color.white;
    }

    
    public void SetEventMessage(string message_text, float show_time = 8.0f)
    {
        // Does nothing when the label was not found. Otherwise it shows the text, plays the tween
        // forward and restarts the hide timer.
        if (_event_text == null)
            return;
        _event_text.text = message_text;

        _event_message.SetActive(true);

        if (_event_msg_tween != null)
            _event_msg_tween.Forward(null);

        _event_message_time = show_time;
    }

    public void ResetEventMessage()
    {
        // Setting zero makes Update's countdown go below zero on the next active frame, so the
        // message hides about one frame later.
        _event_message_time = 0.0f;
    }

    public void ChangeTarget()
    {
        p_battle_ui.ChangeTarget();
    }

    public void ReturnHome()
    {
        p_battle_ui.ReturnHome();
    }

    /// <summary>
    /// 연습모드 초대 UI
    /// </summary>
    public void ShowTrainingZoneInvite()
    {
        // The practice settings panel is created on first use and reused after that.
        if (_practice_setting == null)
        {
            _practice_setting = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_PracticeModeSetting>(gameObject.transform, "UIB_PracticeModeSetting", true);
        }
        _practice_setting.Show(true);
    }

    public void UpdateTrainingZoneButton()
    {
        // The invite button is shown only to the host of a training zone; for every other mission
        // it is hidden.
        bool show_invite = false;

        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
        {
            show_invite = fcSingleton<fcTrainingzoneManager>.Instance.p_is_host;
        }

        if (p_battle_ui != null && p_battle_ui.gameObject.activeSelf)
        {
            p_battle_ui.ShowInviteButton(show_invite);
        }

        if (_battle_observer != null &&
            _battle_observer.gameObject.activeSelf)
        {
            _battle_observer.ShowInviteButton(show_invite);
        }
    }


    void _UpdateTrainingPartyInfo()
    {
        // Rebuilds the list of visible teammates from the training zone manager. The party
        // dictionary reached through the UI manager's p_battle_ui is cleared along with this
        // scroll view.
        p_party_player_info.Clear();
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.Clear();

        if (p_battle_ui != null &&
            p_battle_ui.gameObject.activeSelf &&
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == false)
        {
            foreach (fcCharacter other in fcSingleton<fcTrainingzoneManager>.Instance.p_hero_list.Values)
            {
                // The player hero and heroes from the other team are skipped.
                if (other == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero) continue;

                //우리편만 표시하도록
                if (other.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id) continue;

                // Dictionary.Add throws when the key already exists, so two heroes with the same
                // name in one refresh would stop the loop there.
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.Add(other.p_name, other);
                p_party_player_info.CreatePartyPlayerInfo(other);
            }
        }
        else if (_battle_observer != null &&
                    _battle_observer.gameObject.activeSelf &&
                    fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == true)
        {
            // Observers get the observer panel's team list reset instead of the party list.
            _battle_observer.ResetTeamScroll();
        }
    }


    public void ClickObserver(fcCharacter ch)
    {
        // Switching the camera to another character is allowed only while the player hero is dead.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live)
            return;

        SetObserverParty(ch);
    }

    /// <summary>
    /// 관전자 모드에서 시점을 정해준다.
    /// </summary>
    public void SetObserverParty(fcCharacter finc_character = null)
    {
       // Points the battle camera at the given character or, with null, at the next teammate hero.
       // Without a main camera or a camera control it does nothing.
       if(Camera.main == null)
        {
            return;
        }

        if (_battle_camera == null)
        {
            _battle_camera = FindObjectOfType<fcCameraControl>();
        }

        if (_battle_camera == null)
            return;


        if (finc_character != null)
        {
            _battle_camera.SetPlayer(finc_character.m_GameObject);
            if (_battle_observer != null && _battle_observer.gameObject.activeSelf)
            {
                _battle_observer.UpdateSkillUI(finc_character);
            }
        }
        else
        {
            //자신에 다음 팀원 캐릭터를 가져옴
            bool next_my = false;
            // Goes through the character list in dictionary order and picks the teammate player
            // hero that comes right after the one the camera now follows. This order is what makes
            // repeated calls cycle through teammates.
            foreach (fcCharacter temp_ch in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
            {
                if (temp_ch.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id) continue;
                if (temp_ch.p_IsPlayerHero == false) continue;

                if (next_my)
                {
                    finc_character = temp_ch;
                    break;
                }

                if (temp_ch.m_GameObject == _battle_camera.p_player)
                {
                    next_my = true;
                }
            }

            // When the followed hero was the last one, the first living teammate hero is used
            // instead; that can be the one already followed.
            if (finc_character == null)       //팀원캐릭터 다 돌았는데 없으면 자신꺼 
            {
                foreach (fcCharacter temp_ch in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
                {
                    if (temp_ch.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id) continue;
                    if (temp_ch.p_IsPlayerHero == false) continue;
                    if (temp_ch.p_live == false) continue;

                    finc_character = temp_ch;
                    break;
                }
            }

            if (finc_character != null)
            {
                _battle_camera.SetPlayer(finc_character.m_GameObject);
            }
            else
            {
                //그래도 없으면 내 캐릭터
                _battle_camera.SetPlayer(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject);
                // If no living teammate hero is found, the camera goes back to the player's own
                // hero.
                finc_character = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
            }

            if (_battle_observer != null && _battle_observer.gameObject.activeSelf)
            {
                _battle_observer.UpdateSkillUI(finc_character);
            }
        }
    }

    public void UpdateTeamScroe(int[] score)
    {
        // Null scores are ignored. Otherwise the array needs at least two entries.
        if (score == null) return;

        // In guild battle zones the order of the entries depends on the team. Team 10 gives red
        // score[0] and blue score[1]; team 11 gives red score[1] and blue score[0]. Other modes
        // map the entries straight across.
        if (fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
        {
            //진영 index 결정.
            int idx = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id - 10;

            //배틀존의 파티정보수는 2개.
            _red_kill_count = idx == 0 ? score[0] : score[1];
            _blue_kill_count = idx == 1 ? score[0] : score[1];
        }
        else
        {
            _red_kill_count = score[0];
            _blue_kill_count = score[1];
        }

        // Writes to the kill board only in the modes that created it in _InitMatchModeUI.
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch ||
            fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone ||
            fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
        {
            _red_kill.text = _red_kill_count.ToString();
            _blue_kill.text = _blue_kill_count.ToString();
        }

        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch ||
            fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
        {
            // Guild modes show the same two counts as comma-grouped point values.
            _guildmatch_red_point.text = fcSingleton<fcGameText>.Instance.GetNumberComma(_red_kill_count);
            _guildmatch_blue_point.text = fcSingleton<fcGameText>.Instance.GetNumberComma(_blue_kill_count);
        }
    }

   public void UpdateTeamKillScroe()
    {
        // Team 10 puts the player's kills on the red label and the enemy's on the blue label; any
        // other team swaps them.
        int idx = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id - 10;
        if (idx == 0)
        {
            _guildmatch_red_kill.text = _guildmatch_hero_kill.ToString();
            _guildmatch_blue_kill.text = _guildmatch_hero_kill_enemy.ToString();
        }
        else
        {
            _guildmatch_blue_kill.text = _guildmatch_hero_kill.ToString();
            _guildmatch_red_kill.text = _guildmatch_hero_kill_enemy.ToString();
        }
    }

    public void UpdateTrainingZoneUI()
    {
        // Refreshes the practice panel only if it was opened, then rebuilds the party list.
        if (_practice_setting != null)
        {
            _practice_setting.UpdateUI();
        }

        _UpdateTrainingPartyInfo();
    }

    public void ShowBattleScore(bool active)
    {
        if(fcSingleton<fcBattleManager>.Instance._mission_data == null)
        {
            return;
        }

        // The score board appears only for PvP missions, raids and non-PvP zones; for other
        // missions the call does nothing.
        if (fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type ||
            fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Raid ||
            fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
        {
            p_battle_state.Show(active);
        }
    }

    public void ShowVictory(int team_id)
    {
        // The winner is stored first, so it is kept even when there is no mission data. Only the
        // training zone shows a result here.
        p_win_team_id = team_id;

        if(fcSingleton<fcBattleManager>.Instance._mission_data == null)
        {
            return;
        }

        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
            ResultBattle_TrainningZone(team_id);
        else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch) { }
    }

    private void ResultBattle_TrainningZone(int team_id)
    {
        // The victory UI is created on first use under BattleState and reused after that, with its
        // tween reversed so it starts hidden.
        GameObject victory_ui = fcGameObject.FindChild(gameObject, "VictoryUI");

        if (victory_ui == null)
        {
            GameObject battle_state = fcGameObject.FindChild(gameObject, "BattleState");
            victory_ui = fcSingleton<fcUIManager>.Instance.CreateUI(battle_state.transform, "VictoryUI");
            fcGameObject.FindComponent<fcUITween>(victory_ui, victory_ui.name, ref _victory_tween, true);
            _victory_tween.Reverse(null);
        }

        UILabel label = null;
        fcGameObject.FindComponent<UILabel>(victory_ui, "DescLabel", ref label, false);
        label.text = string.Empty;

        UISprite team_appeal = null;
        // Inactive included: a victory before this one hid the team sprite.
        fcGameObject.FindComponent<UISprite>(victory_ui, "Sprite", ref team_appeal, true);
        // The team sprite starts hidden each time and is shown only in the observer case below.
        team_appeal.gameObject.SetActive(false);

        // Team id 0 means a draw. Observers see the winning team's name and a Win icon, and
        // players see Win or Lose for their own team.
        string result = "Draw";
        if (team_id != 0)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer && (_battle_observer != null) && (_battle_observer.gameObject.activeSelf))
            {
                string desc = (team_id == 10) ? "GT_TrainingZone_Team_Red" : "GT_TrainingZone_Team_Blue";
                label.text = fcSingleton<fcGameText>.Instance.GetText(desc, true);

                result = "Win";
                team_appeal.gameObject.SetActive(true);
            }
            else
            {
                result = (team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id) ? "Win" : "Lose";
            }
        }

        victory_ui.SetActive(true);
        if (_victory_tween != null)
            _victory_tween.Forward(null);        

        UISprite sprite = null;
        fcGameObject.FindComponent<UISprite>(victory_ui, "ResultIcon", ref sprite, false);

        // 스프라이트 크기는 유지한채 스프라이트 설정.
        Vector3 scale = sprite.transform.localScale;
        sprite.spriteName = result;
        sprite.MakePixelPerfect();
        sprite.transform.localScale = scale;

        // Old win or lose effects are removed before the new one is added, so a new result while
        // the previous one is showing keeps only one effect.
        _DestroyVitoryEffect();

        if (result == "Lose")
        {
            _victory_lose = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.BattleLoseUI, victory_ui, 50);
        }
        else
        {
            _victory_win = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.BattleWinUI, victory_ui, 50);
        }
        // The result hides itself after five seconds through _VictoryUpdate.
        StartCoroutine(_VictoryUpdate(victory_ui));
    }


    IEnumerator _VictoryUpdate(GameObject victory_ui)
    {
        // After five seconds the tween is reversed, and only when it finishes is the UI hidden and
        // the effects destroyed. With no tween found, the UI stays up.
        yield return new WaitForSeconds(5.0f);

        if (_victory_tween != null)
        {
            _victory_tween.Reverse(() =>
            {
                victory_ui.SetActive(false);
                _DestroyVitoryEffect();
            });
        }
    }

    private void _DestroyVitoryEffect()
    {
        // The fields are nulled after Destroy, so a second call from the coroutine or from
        // ResultBattle_TrainningZone does nothing.
        if (_victory_lose != null)
        {
            Destroy(_victory_lose.gameObject);
            _victory_lose = null;
        }
        if (_victory_win != null)
        {
            Destroy(_victory_win.gameObject);
            _victory_win = null;
        }
    }

    /// <summary>
    /// 결과화면이 활성화 되어있는지 확인한다.
    /// </summary>
    public bool IsActiveResultUI()
    {
        // Returns false when the result panel or its inner UI is missing; otherwise it reports
        // whether the inner UI object is active.
        if (_result == null || _result.p_ui == null)
            return false;

        return _result.p_ui.gameObject.activeSelf;
    }
}
