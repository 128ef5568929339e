/*
 * Models one battle character: its table data and runtime info, layered stats, abnormal-state
 * counters, equipment and deck lists, a path followed from server moves, and the Unity object that
 * shows it. A constructor loads the AI file and creates the AI, skill and abnormal controllers;
 * Init or InitBattle then calls _InitStat, which clears every stat layer and counter, rebuilds
 * base, item and queued buff values, and ends in ComputeTotalStates. Each frame Update drives the
 * controllers and the potion cooldown. CreateGameObject builds the visible model and attaches
 * equipment meshes, either at once or through async load callbacks. Many getters fall back to the
 * stored server position and rotation while no GameObject exists.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;


public class fcCharacter
{
	/// <summary>
	/// Base animation clip names. Attack clips are numbered from 1 by appending the index to
	/// BASE_ANI_ATTACK, so the first three are looked up as "Att1", "Att2" and "Att3" in
	/// LoadAsyncFrameData and ComputeSpeedAnimation.
	/// </summary>
	public const string BASE_ANI_RUN = "BattleRun";
	public const string BASE_ANI_IDLE = "BattleIdle";
	public const string BASE_ANI_ATTACK = "Att";
	public const string BASE_ANI_DEATH = "Death";
	public const string BASE_ANI_DAMAGE = "Damage";
	public const string BASE_ANI_SKILL_WAIT = "SkillWait";
	public const string BASE_ANI_STUN = "Stun";
	public const string BASE_ANI_STARTIDLE = "StartIdle";
	public const string BASE_ANI_SPAWN = "Spawn";
	public const string BASE_ANI_RETURN = "ReTurn";

	/// <summary>
	/// Marker effects created at the Root marker in CreateGameObject: the first for allied non-hero
	/// characters, the second for enemies whose character type is at or above Boss.
	/// </summary>
	public const string _effect_marker_summon = "abnormal_seal00";
	public const string _effect_marker_boss = "abnormal_Boss01";

	/// <summary>
	/// Null until CreateGameObject loads the model and again after DestroyGameObject; p_Position,
	/// p_dir, p_Rotation and p_vecHeightPos fall back to server values or identity while it is
	/// null.
	/// </summary>
	public GameObject m_GameObject;
	
	/// <summary>
	/// Set only when the root object's Collider is a CapsuleCollider; it supplies the height offset
	/// and the bounds centre used by p_ObjectCenter.
	/// </summary>
	public CapsuleCollider _collider;
	
	public fcAnimationController m_AnimationController;

    protected fcAIController _ai_controller;

	private short _player_level;

	/// <summary>
	/// Replaced with a copy of the passed info in Init; all hp, mana, level, team and id properties
	/// read and write through it.
	/// </summary>
	protected fcCharacterInfo _Info = new fcCharacterInfo();

	/// <summary>
	/// Stat layers. Base comes from the data table for the current level, add holds flat bonuses
	/// from items, buffs and abnormals, rate holds percent bonuses, and total is rebuilt from them
	/// in ComputeTotalStates. All are reset in _InitStat.
	/// </summary>
	protected fcCharacterStat _stat_base = new fcCharacterStat();
	protected fcCharacterStat _stat_total = new fcCharacterStat();
	protected fcCharacterStat _stat_add = new fcCharacterStat();
	protected fcCharacterStat _stat_rate = new fcCharacterStat();
	protected fcCharacterStat _stat_multi = new fcCharacterStat();

	private bool _destroy_object = false;

	private bool _is_other_player = false;

	protected fcSkillController _skill_controller;

	protected int _base_skill_level = 1;
	protected int _base_skill_grade = 1;

	private int _summoner_id = 0;

	protected fcAbnormalController _abnormal_controller;
	/// <summary>
	/// One counter per abnormal type; a type is active while its count is above zero. The array is
	/// handed out by reference through p_abnormal_ref_count, so other classes change counts
	/// directly, and _InitStat zeroes it.
	/// </summary>
	private int[] _abnormal_ref_count = new int[(int)fcE_ABNORMAL_TYPE.Count];

	private fcShadowTextureRenderer _shadow_texture_renderer;

	/// <summary>
	/// Collider height and a world-space offset whose y is set once in CreateGameObject;
	/// p_vecHeightPos adds the offset to the current position.
	/// </summary>
	private float _fHeightSize = 0.0f;
	private Vector3 _vecHeightPos = new Vector3();
    /// <summary>
    /// Server coordinates on the ground plane: x maps to world x and y maps to world z. The default
    /// rotation (0, 1) faces world +z.
    /// </summary>
    protected Vector2 _server_position = Vector2.zero;
    protected Vector2 _server_rotation = new Vector2(0.0f, 1.0f);

    /// <summary>
    /// Counts up from 0 to p_max_potion_cooltime; a potion is usable once it has reached the
    /// maximum again.
    /// </summary>
    protected float _current_potion_cooltime = 0.0f;

	/// <summary>
	/// Written only by SetMoveAndAttackSpeed. A value of zero or less disables moving or attacking
	/// in IsDisableMove and IsDisableAttack and skips animation speed scaling.
	/// </summary>
	protected float _play_attack_speed;
	protected float _play_move_speed;

    /// <summary>
    /// Abnormal effect objects keyed by effect name. Several abnormals sharing one effect name
    /// share one entry, and its ref_count decides when the objects are destroyed.
    /// </summary>
    private Dictionary<string, fcAbnormalEffectInfo> _effect_object_list = new Dictionary<string, fcAbnormalEffectInfo>();

    /// <summary>
    /// Per-reason disable counters indexed by fcE_CHARACTER_DISABLE_TYPE; a value above zero blocks
    /// that action.
    /// </summary>
    private int[] _character_disable = new int[(int)fcE_CHARACTER_DISABLE_TYPE.Count];

    private string _ice_animation_name = string.Empty;

    /// <summary>
    /// Equipped items (equipment, artifacts and avatars) and carried items are kept in separate
    /// managers; ChangeItemDeck moves items between them.
    /// </summary>
    protected fcItemManager _equip_manager = new fcItemManager(fcItemManager.eListType.equip);
    private fcItemManager _inven_item_manamger = new fcItemManager(fcItemManager.eListType.invne);

    /// <summary>
    /// The active deck and, for each deck type, the uids of items that deck equips. The deck
    /// dictionary only has keys after ClearItemDeck fills them, and EquipItem adds a uid only when
    /// the current deck has a key.
    /// </summary>
    private fcE_ITEM_DECK_TYPE _cur_deck_type = fcE_ITEM_DECK_TYPE.None;
    /// <summary>
    /// Dictionary<fcE_ITEM_DECK_TYPE, List<ulong>>
    /// </summary>
    private Dictionary<fcE_ITEM_DECK_TYPE, List<ulong>> _item_deck_list = new Dictionary<fcE_ITEM_DECK_TYPE, List<ulong>>();

    private int _vip = 0;

    /// <summary>
    /// Frame number and battle point are plain values set by callers; nothing in this class
    /// computes them into these fields.
    /// </summary>
    private int _frame_no = 0;
    private int _battle_point = 0;

    protected fcAIFileInfo _ai_info;

    /// <summary>
    /// A queued stat bonus. The list survives _InitStat and is reapplied there by _ApplyBuffStates,
    /// but Init clears it before adding player skill buffs again.
    /// </summary>
    private struct fcAddBuff
    {
        public fcE_CHARACTER_STAT_TYPE _stat_type;
        public bool _is_percent;
        public float _value;
    }
    private List<fcAddBuff> _add_buff_list = new List<fcAddBuff>();

    /// <summary>
    /// Shared effect objects for one effect name; ref_count starts at 1 because the creating
    /// abnormal is the first holder.
    /// </summary>
    private class fcAbnormalEffectInfo
    {
        public int ref_count;
        public List<fcEffectObject> eo_list = new List<fcEffectObject>();

        public fcAbnormalEffectInfo()
        {
            ref_count = 1;
        }
    }
    
    
    /// <summary>
    /// Builds a character without table data or AI file; Init returns early until _Info has
    /// character data.
    /// </summary>
    public fcCharacter()
	{
        _ai_controller = new fcAIController(this);
        _skill_controller = new fcSkillController(this);
	  	_abnormal_controller = new fcAbnormalController(this);

        ResetCharacterDisable();
	}

	/// <summary>
	/// The data must be stored before LoadAIFile, which reads the AI file name from
	/// p_data_character, and before the controllers are created with this character.
	/// </summary>
	public fcCharacter(fcDataInfoCharacter dataCharacter)
	{
		_Info._data_character = dataCharacter;
		_Info._name = dataCharacter.p_name;

        LoadAIFile();

        _ai_controller = new fcAIController(this);
        _skill_controller = new fcSkillController(this);
		_abnormal_controller = new fcAbnormalController(this);

        ResetCharacterDisable();
	}

    public short p_player_level
    {
        get { return _player_level; }
        set { _player_level = value; }
    }

    public fcCharacterStat p_stat_base
    {
        get { return _stat_base; }
    }
	public fcCharacterStat p_stat_add
	{
		get { return _stat_add; }
	}
	public fcCharacterStat p_stat_rate
	{
		get { return _stat_rate; }
	}

	public int p_base_skill_level
	{
		get { return _base_skill_level; }
	}

	public int p_base_skill_grade
	{
		get { return _base_skill_grade; }
	}

    public bool p_destroy_object
    {
        get { return _destroy_object; }
        set { _destroy_object = value; }
    }

    public bool p_is_other_player
    {
        get { return _is_other_player; }
        set { _is_other_player = value; }
    }

    public fcSkillController p_skill_controller
    {
        get { return _skill_controller; }
    }

    public int p_summoner_id
    {
        get { return _summoner_id; }
        set { _summoner_id = value; }
    }

    public fcAbnormalController p_abnormal_controller
    {
        get { return _abnormal_controller; }
    }

	public int[] p_abnormal_ref_count
	{
		get { return _abnormal_ref_count; }
	}

    public int[] p_character_disable
    {
        get { return _character_disable; }
    }

    public string p_ice_animation_name
    {
        get { return _ice_animation_name; }
        set { _ice_animation_name = value; }
    }

    /// <summary>
    /// With only_check_disable the move counter alone decides. Otherwise a move speed of zero or
    /// less or a skill monster also counts as unable to move.
    /// </summary>
    public bool IsDisableMove(bool only_check_disable = false)
    {
        if (only_check_disable)
            return (_character_disable[(int)fcE_CHARACTER_DISABLE_TYPE.Move] > 0);

        return ((_character_disable[(int)fcE_CHARACTER_DISABLE_TYPE.Move] > 0) || (p_play_move_speed <= 0) || p_is_skill_monster);
    }
    /// <summary>
    /// Besides the attack counter, the full check also blocks attacks when attack speed or attack
    /// distance is zero or less.
    /// </summary>
    public bool IsDisableAttack(bool only_check_disable = false)
    {
        if (only_check_disable)
            return (_character_disable[(int)fcE_CHARACTER_DISABLE_TYPE.Attack] > 0);

        return ((_character_disable[(int)fcE_CHARACTER_DISABLE_TYPE.Attack] > 0) || (p_play_attack_speed <= 0) || (p_attack_distance <= 0));
    }
    public bool IsDisableSkill()
    {
        return (_character_disable[(int)fcE_CHARACTER_DISABLE_TYPE.Skill] > 0);
    }

    /// <summary>
    /// Any AI state other than None counts as playing; CreateGameObject hides the object while the
    /// state is None.
    /// </summary>
    public bool p_is_playing
    {
        get
        {
            if (p_current_ai_state == fcE_AI_STATE.None)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Invincible when not playing, while the Invincible abnormal is active, or for a non-hero
    /// moving with the Encircle parameter while not patrolling. IsPatrol(true) also treats Fear as
    /// patrolling, so a feared encircling monster can be hit.
    /// </summary>
    public bool p_is_invincible
    {
        get
        {
            if (!p_is_playing || IsAbnormalState(fcE_ABNORMAL_TYPE.Invincible))
                return true;

            if (!p_IsPlayerHero)
            {
                if (p_current_ai_state == fcE_AI_STATE.Move && p_ai_param1 == (float)fcAIStateParamType.Encircle && !IsPatrol(true))
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Returns true (the abnormal is blocked) when not playing or in the same non-hero encircle
    /// move as p_is_invincible. Otherwise it blocks only when the abnormal allows immunity, the
    /// Immunity abnormal is active, and the abnormal controller reports this abnormal as covered.
    /// </summary>
    public bool IsImmunity(fcDataInfoAbnormal apply_abnormal)
    {
        if (!p_is_playing)
            return true;

        if(!p_IsPlayerHero)
        {
            if (p_current_ai_state == fcE_AI_STATE.Move && p_ai_param1 == (float)fcAIStateParamType.Encircle && !IsPatrol(true))
                return true;
        }

        if (apply_abnormal.IsEnableImmunity())
        {
            if (IsAbnormalState(fcE_ABNORMAL_TYPE.Immunity))
            {
                if (_abnormal_controller.IsImmunityAbnormal(apply_abnormal))
                    return true;
            }
        }

        return false;
    }
   
    /// <summary>
	/// 비정상 상태 여부
	/// </summary>
	/// <param name="abn_type"></param>
	/// <returns></returns>
	public bool IsAbnormalState(fcE_ABNORMAL_TYPE abn_type)
	{
		return (_abnormal_ref_count[(int)abn_type] > 0);
	}

	public fcCharacterInfo p_Info
	{
		get { return _Info; }
	}

	public UInt64 p_Uid
	{
		get { return _Info._serial_no; }
		set { _Info._serial_no = value; }
	}

	public int p_team_id
	{
		get { return _Info._team_id; }
		set { _Info._team_id = value; }
	}

	public int p_battle_uid
	{
		get { return _Info._battle_uid; }
        set { _Info._battle_uid = value; }
	}

	/// <summary>
	/// Alive means hp above zero; OnDead sets hp to 0.
	/// </summary>
	public bool p_live
	{
		get { return (_Info._hp > 0); }
	}

    public Dictionary<int, fcSkill> p_skill_list
    {
        // Both skill lists return null instead of throwing when no skill controller exists.
        get { return _skill_controller == null ? null : _skill_controller.p_skill_list; }
    }

    public Dictionary<int, fcSkill> p_battle_skill_list
    {
        get { return _skill_controller == null ? null : _skill_controller.GetBattleSkillList(); }
    }
    
    public fcDataInfoCharacter p_data_character
	{
		get { return _Info._data_character; }
	}

	public string p_model
	{
        get { return _Info._data_character.p_model;}
	}

    public string p_basebody
    {
        get { return _Info._data_character.p_basebody; }
    }

	public bool p_IsPlayerHero
	{
		get { return _Info._data_character.p_IsPlayerHero; }
	}

	public bool p_IsBossMonster
	{
		get { return _Info._data_character.p_IsBossMonster; }
	}

	public bool p_IsWorldBoss
	{
		get { return _Info._data_character.p_IsWorldBoss; }
	}

    public bool p_is_skill_monster
    {
        get { return _Info._data_character.p_is_skill_monster; }
    }

    public Vector2 p_server_position
	{
        get{ return _server_position; }
	}

    public Vector2 p_server_rotation
	{
        get { return _server_rotation; }
	}

	public float p_damage_time
	{
		get { return _Info._data_character._damage_time; }
	}

	public bool p_is_start_idle
	{
		get { return _Info._data_character._is_start_idle; }
	}

	public float p_spawn_time
	{
		get { return _Info._data_character._spawn_time; }
	}

    public UInt32 p_info_max_inven
    {
        get { return _Info._max_inven_slot; }
        set { _Info._max_inven_slot = value; }
    }

    /// <summary>
    /// Formats "count / max" for the inventory. When full, the literal color code is prefixed: 30
    /// items in 30 slots gives "[FF0000]30 / 30", while 12 items gives "12 / 30".
    /// </summary>
    public string GetInvenSlotText()
    {
        string str_value = string.Format("{0}{1} / {2}", IsInvneFull() ? "[FF0000]" : string.Empty, p_inven_item_manamger.p_item_count, p_info_max_inven);
        return str_value;
    }
    public bool IsInvneFull()
    {
        // Full when the item count has reached or passed the slot count, so a count above the
        // maximum also counts as full.
        return (p_info_max_inven <= p_inven_item_manamger.p_item_count) ? true : false;
    }
    /// <summary>
    /// With the flag set, the check uses the largest slot count the data tables allow instead of
    /// the current one. Example: 50 slots holding 48 items accepts add_count 2 (50 &gt;= 50) and
    /// rejects 3.
    /// </summary>
    public bool CheckInvneSlotSize(int add_count, bool is_check_max_expend_inven_count = false)
    {
        int inven_slot_size = is_check_max_expend_inven_count ? fcSingleton<fcDataManager>.Instance._other_data._max_inven_slot : (int)p_info_max_inven;
        return (inven_slot_size >= (p_inven_item_manamger.p_item_count + add_count)) ? true : false;
    }
    
    
    /// <summary>
    /// Both overloads read the total layer, so values reflect the last ComputeTotalStates call and
    /// not later layer changes.
    /// </summary>
    public float GetStatValue(fcE_CHARACTER_STAT_TYPE stat_type)
    {
        return _stat_total.GetStatValue(stat_type);
    }
    public float GetStatValue(int stat_type)
    {
        return _stat_total.GetStatValue(stat_type);
    }
    /// <summary>
    /// Clamping applies only to MoveSpeed and AttackSpeed for non-heroes, and to every stat for
    /// heroes. A table bound of zero means no bound. Because of the else-if, a value raised to the
    /// minimum is not checked against the maximum. Example: a hero attack speed of 0.3 with a table
    /// minimum of 0.5 returns 0.5.
    /// </summary>
    public float GetStatApplyMinMaxValue(fcE_CHARACTER_STAT_TYPE stat_type)
    {
        float value = _stat_total.GetStatValue(stat_type);
        if (stat_type != fcE_CHARACTER_STAT_TYPE.MoveSpeed && stat_type != fcE_CHARACTER_STAT_TYPE.AttackSpeed
            && !p_IsPlayerHero)
            return value;

        float min_value = 0.0f;
        float max_value = 0.0f;
        min_value = fcSingleton<fcDataManager>.Instance._other_data.GetStatMinValue(stat_type);

        if (p_IsPlayerHero)
            max_value = fcSingleton<fcDataManager>.Instance._other_data.GetStatMaxValue(stat_type);

        if (min_value != 0 && value < min_value)
            value = min_value;
        else if(max_value != 0 && value > max_value)
            value = max_value;

        return value;
    }


    public float p_current_potion_cooltime
    {
        get { return _current_potion_cooltime; }
    }

    public float p_max_potion_cooltime
	{
        get { return fcSingleton<fcDataManager>.Instance._other_data._use_potion_cooltime; }
	}

    /// <summary>
    /// Ready when the counter is within 0.01 of the maximum, which allows for float error after
    /// UpdatePotionCooltime clamps it.
    /// </summary>
    public bool IsUsePotionTime()
    {
        bool result = (Mathf.Abs(p_max_potion_cooltime - p_current_potion_cooltime) <= 0.01f);
        return result;
    }

    /// <summary>
    /// use=true starts the cooldown from zero after drinking; false fills it, which _InitStat does
    /// for heroes at battle start so the first potion is ready.
    /// </summary>
    public void ResetPotionCooltime(bool use = false)
    {
        if (use)
        {
            _current_potion_cooltime = 0;
        }
        else
        {
            _current_potion_cooltime = p_max_potion_cooltime;
        }
    }

    /// <summary>
    /// Advances by frame time and clamps at the maximum so IsUsePotionTime stays true until the
    /// next use.
    /// </summary>
    public void UpdatePotionCooltime()
    {
        _current_potion_cooltime += Time.deltaTime;
        if (_current_potion_cooltime > p_max_potion_cooltime)
            _current_potion_cooltime = p_max_potion_cooltime;
    }

	public int p_hp
	{
		get { return _Info._hp; }
		set { _Info._hp = value; }
	}

	/// <summary>
	/// Max hp and max mana come from the total stat layer. Their setters go through SetMaxState
	/// with 0 passed for the other value.
	/// </summary>
	public int p_max_hp
	{
		get { return (int)GetStatValue(fcE_CHARACTER_STAT_TYPE.HP); }
		set { SetMaxState(value, 0); }
	}

    public int p_mana
    {
        get { return _Info._mana; }
        set { _Info._mana = value; }
    }

    public int p_max_mana
    {
        get { return (int)GetStatValue(fcE_CHARACTER_STAT_TYPE.Mana); }
        set { SetMaxState(0, value); }
    }

	public float p_play_attack_speed
	{
		get { return _play_attack_speed; }
	}

    public float p_play_move_speed
    {
        get { return _play_move_speed; }
    }

	/// <summary>
	/// Fills the current value to the computed maximum; ComputeTotalStates(true) calls both after
	/// rebuilding stats.
	/// </summary>
	public void ApplyMaxHp()
	{
        _Info._hp = p_max_hp;
	}
    public void ApplyMaxMana()
    {
        _Info._mana = p_max_mana;
    }

    /// <summary>
    /// 캐릭터가 장착중인 아이템(장비+아바타)
    /// </summary>
    public fcItemManager p_equip_manager
    {
        get { return _equip_manager; }
    }

    /// <summary>
    /// 캐릭터가 소지한 장비 아이템(단 장착중인 아이템은 포함 안됨)
    /// </summary>
    public fcItemManager p_inven_item_manamger
    {
        get { return _inven_item_manamger; }
    }

    public fcE_ITEM_DECK_TYPE p_cur_deck_type
    {
        get { return _cur_deck_type; }
        set { _cur_deck_type = value; }
    }

    public Dictionary<fcE_ITEM_DECK_TYPE, List<ulong>> p_item_deck_list
    {
        get { return _item_deck_list; }
    }
      
	public int p_CharacterKey
	{
		get { return _Info._data_character._key; }
	}
    
	public fcE_CHARACTER_TYPE p_character_type
	{
		get { return _Info._data_character._character_type; }
	}
    
	public bool p_is_long_attack
	{
        get { return _Info._data_character._is_long_attack; }
	}

	public float p_attack_distance
	{
        get { return _Info._data_character._attack_distance; }
	}

    /// <summary>
    /// 1초당 이미 한번의 이동모션
    /// </summary>
    public float p_move_ani_speed
    {
        get { return _Info._data_character._move_ani_speed; }
    }

    public virtual string p_name
    {
        get { return _Info._name; }
        set { _Info._name = value; }
    }

    /// <summary>
    /// The coloured name is built by the UI manager from the name and the VIP level.
    /// </summary>
    public string p_color_name
    {
        get { return fcSingleton<fcUIManager>.Instance.GetNameColor(_Info._name, _vip); }
    }

    public int p_level
    {
        get { return _Info._level; }
        set { _Info._level = value; }
    }

    public UInt32 p_exp
    {
        get { return _Info._exp; }
    }

    public UInt32 p_max_exp
    {
        get { return _Info._max_exp; }
    }

    public int p_vip
    {
        get { return _vip; }
        set { _vip = value; }
    }

    public int p_frame_no
    {
        get { return _frame_no; }
        set { _frame_no = value; }
    }

    public int p_battle_point
    {
        get { return _battle_point; }
        set { _battle_point = value; }
    }

    /// <summary>
    /// Only queues the bonus. It reaches the stats at the next _InitStat, where _ApplyBuffStates
    /// adds it to the flat layer with is_set true.
    /// </summary>
    public void AddBuff(fcE_CHARACTER_STAT_TYPE stat_type, float value)
	{
        fcAddBuff add_buff = new fcAddBuff(); ;
        add_buff._stat_type = stat_type;
        add_buff._value = value;
        add_buff._is_percent = false;
        
        _add_buff_list.Add(add_buff);
	}

	/// <summary>
	/// Queued like AddBuff, but reapplied through AddPercentStat, which routes it to the flat or
	/// the rate layer depending on the stat.
	/// </summary>
	public void AddPercentBuff(fcE_CHARACTER_STAT_TYPE stat_type, float value)
	{
        fcAddBuff add_buff = new fcAddBuff(); ;
        add_buff._stat_type = stat_type;
        add_buff._value = value;
        add_buff._is_percent = true;

        _add_buff_list.Add(add_buff);
	}

	/// <summary>
	/// 캐릭터 아이콘 파일명
	/// </summary>
	/// <returns></returns>
	public string p_strIcon
	{
		get
		{
			// Heroes use "UI_" followed by their character-type enum name; other characters use
			// the icon name from their data row.
			if (p_IsPlayerHero == true)
			{
				fcE_CHARACTER_TYPE type = p_data_character._character_type;
				return "UI_" + type.ToString();
			}
			return _Info._data_character._icon;
		}
	}

	/// <summary>
	/// Bullet values come from the character data row's bullet info.
	/// </summary>
	public float p_bullet_speed
	{
		get { return _Info._data_character._bullet_info._bullet_speed; }
	}
	public float p_bullet_launch_angle
	{
		get { return _Info._data_character._bullet_info._launch_angle; }
	}

    public fcAIFileInfo p_ai_info
    {
        get { return _ai_info; }
    }

    /// <summary>
    /// These AI-file flags read false when the character has no AI file.
    /// </summary>
    public bool p_is_no_rotation
    {
        get { return (_ai_info != null) ? _ai_info.p_is_no_rotation : false; }
    }

    public bool p_is_not_pass
    {
        get { return (_ai_info != null) ? _ai_info.p_is_not_pass : false; }
    }

    public bool p_is_no_reward
    {
        get
        {
            // Skill monsters never give rewards and never show create effects, whatever their AI
            // file says.
            if (p_is_skill_monster)
                return true;

            return (_ai_info != null) ? _ai_info.p_is_no_reward : false; 
        }
    }

    public bool p_not_create_effect
    {
        get 
        {
            if (p_is_skill_monster)
                return true;
            
            return (_ai_info != null) ? _ai_info.p_not_create_effect : false; 
        }
    }

    /// <summary>
    /// With check_fear the Fear abnormal forces patrol behaviour; otherwise only the AI file flag
    /// decides, and false without an AI file.
    /// </summary>
    public bool IsPatrol(bool check_fear = true)
    {
        if (check_fear)
        {
            if(IsAbnormalState(fcE_ABNORMAL_TYPE.Fear))
                return true;
        }

        return (_ai_info != null) ? _ai_info.p_is_patrol : false;
    }
    
    /// <summary>
    /// Both extra skill lists are null without an AI file, so callers must check before iterating.
    /// </summary>
    public List<fcDataInfoSkill> p_add_skill_list
    {
        get { return (_ai_info != null) ? _ai_info.p_add_skill_list : null; }
    }

    public List<fcDataInfoSkill> p_add_pvp_skill_list
    {
        get { return (_ai_info != null) ? _ai_info.p_add_pvp_skill_list : null; }
    }
    
    /// <summary>
    /// Checks run in order: dead, skill monster, AI-file no-target flag, Hide (only with
    /// check_hide), then the check_ai rules. With check_ai, agent-object characters, characters in
    /// StartIdle or Spawn that the AI file does not mark as respawn targets, and characters not
    /// playing are excluded.
    /// </summary>
    public bool IsTarget(bool check_ai = false, bool check_hide = false)
	{
		if (p_live == false)
			return false;

        if (p_is_skill_monster)
            return false;

        if (_ai_info != null && _ai_info.p_is_no_target)
            return false;

        if(check_hide && IsAbnormalState(fcE_ABNORMAL_TYPE.Hide))
            return false;

        if (check_ai)
        {
            if (IsAbnormalState(fcE_ABNORMAL_TYPE.SetAgentObject))
                return false;
        }

		if (check_ai == true)
		{
			if (p_current_ai_state == fcE_AI_STATE.StartIdle || p_current_ai_state == fcE_AI_STATE.Spawn)
			{
                if(_ai_info != null)
                {
                    //스폰리스폰 대상(돌무더기(조각상) 등은 제외되는 OBJECT)
                    if (!_ai_info.p_respawn_target)
                        return false;
                }
                else
                {
                    return false;
                }
			}
		}
		if (check_ai == true && p_is_playing == false)
			return false;

		return true;
	}

	/// <summary>
	/// Target, target position, current skill, AI state and parameters are read live from the AI
	/// controller.
	/// </summary>
	public fcCharacter p_Target
	{
        get { return _ai_controller.p_target; }
	}

    public Vector3 p_target_position
    {
        get { return _ai_controller.p_target_position; }
    }

    public fcSkill p_use_skill
    {
        get { return _ai_controller.p_skill; }
    }

    public fcE_AI_STATE p_current_ai_state
    {
        get { return _ai_controller.GetCurrentAIState(); }
    }

    public float p_ai_param1
    {
        get { return _ai_controller.p_param1; }
    }
    public float p_ai_param2
    {
        get { return _ai_controller.p_param2; }
    }

    /// <summary>
    /// 서버로부터 이동명령 경로를 받았을때 이동하기 위한 좌표 리스트.
    /// </summary>
    private List<Vector2> _path_positions = new List<Vector2>();
    /// <summary>
    /// Path follow state: the index of the current segment's start point, the distance travelled
    /// along that segment, and that segment's length. MoveToTarget passes speed times frame time,
    /// so _path_time holds distance, not seconds.
    /// </summary>
    private int _path_index;
    private float _path_time;
    private float _path_length;

    /// <summary>
    /// The path list is returned by reference; UpdatePath clears it when the end is reached.
    /// </summary>
    public List<Vector2> p_path_positions
    {
        get { return _path_positions; }
    }

    public int p_path_position_count
    {
        get { return _path_positions.Count; }
    }
    
	public float p_fHeightSize
	{
		get { return _fHeightSize; }
	}

	public float p_fRadiusSize
	{
		// Collision radius from data scaled by the model scale; targeting, rings and bullet starts
		// use it.
		get { return _Info._data_character._radius * _Info._data_character._scale; }
	}

    /// <summary>
    /// Uses the collider's world bounds centre when both exist; otherwise falls back to p_Position.
    /// </summary>
    public Vector3 p_ObjectCenter
    {
        get
        {
            if(m_GameObject != null && _collider != null)
                return _collider.bounds.center;

            return p_Position;
        }
    }

	/// <summary>
	/// The offset's y is the creation-time y plus the collider height, added to the current
	/// position. Example: created at y 0 with height 2, a character now at (3, 0, 4) gives (3, 2,
	/// 4).
	/// </summary>
	public Vector3 p_vecHeightPos
	{
        get { return ((m_GameObject != null) ? (m_GameObject.transform.position + _vecHeightPos) : p_Position); }
	}

	/// <summary>
	/// Without a GameObject the server position is lifted to 3D with y 0.
	/// </summary>
	public Vector3 p_Position
	{
        get { return ((m_GameObject != null) ? m_GameObject.transform.position : new Vector3(_server_position.x, 0, _server_position.y)); }
	}

	public Quaternion p_Rotation
	{
		get { return ((m_GameObject != null) ? m_GameObject.transform.rotation : Quaternion.identity); }
	}

	public Vector3 p_dir
	{
        get { return ((m_GameObject != null) ? m_GameObject.transform.forward : new Vector3(_server_rotation.x, 0, _server_rotation.y)); }
	}

	public float p_Scale
	{
		get { return _Info._data_character._scale; }
	}

	/// <summary>
	/// A team id equal to 100 marks an observer; SetHide fades hidden characters instead of hiding
	/// them when the local hero is one.
	/// </summary>
	public bool p_is_observer
	{
		get { return (p_team_id == 100); }
	}

    /// <summary>
    /// Dead characters never report reservable, orderable or returnable; the AI controller decides
    /// for living ones.
    /// </summary>
    public bool IsReserveAIState()
    {
        if (!p_live)
            return false;

        return _ai_controller.IsReserveAIState();
    }
    public bool IsOrderEnable(bool check_provoke = true)
    {
        if (!p_live)
            return false;
        
        return _ai_controller.IsOrderEnable(check_provoke);
    }

    public bool IsReturnEnable()
    {
        if (!p_live)
            return false;

        return _ai_controller.IsReturnEnable();
    }

    /// <summary>
    /// Non-heroes skip mana checks. For heroes the mana returned by GetUseSkillMana is added to
    /// current mana, and use is refused when the sum is negative. Example: 30 mana and a return of
    /// -40 gives -10, so false.
    /// </summary>
    public bool IsUseSkillMana(fcSkill skill)
    {
        if (!p_IsPlayerHero)
            return true;

        // 1. 마나량부족하면 사용 불가
        if (p_mana + GetUseSkillMana(skill.p_data_skill) < 0)
        {
            return false;
        }

        return (true);
    }

    /// <summary>
    /// 스킬에 리턴된 마나값 : 0일때도 리턴
    /// </summary>
    public int GetUseSkillMana(fcDataInfoSkill data_skill)
    {
        // Reduces the skill's mana value by the DecUseMana percent, truncating the reduction to
        // int. Example: _use_mana -50 with DecUseMana 10 gives -50 - (int)(-5.0) = -45; with
        // DecUseMana 0 the value is unchanged.
        return data_skill._use_mana - (int)(data_skill._use_mana * GetStatApplyMinMaxValue(fcE_CHARACTER_STAT_TYPE.DecUseMana) * 0.01f);
    }

    /// <summary>
    /// An empty AI file name leaves _ai_info as it was, which is null for a new character.
    /// </summary>
    public void LoadAIFile()
    {
        if (p_data_character._ai_file.Length > 0)
        {
            _ai_info = fcSingleton<fcAIFileManager>.Instance.Load(p_data_character._ai_file);
        }
    }

    /// <summary>
    /// Clears all disable counters; called by both constructors and _InitStat.
    /// </summary>
    public void ResetCharacterDisable()
    {
        for (int i = 0; i < _character_disable.Length; i++)
            _character_disable[i] = 0;
    }

    public void SetMaxState(int max_hp, int max_mana)
    {
        _stat_total.SetMaxState(max_hp, max_mana);
    }

    private void _ResetMaxState()
    {
        _stat_total.ResetMaxState();
    }

    public void SetMoveAndAttackSpeed(float move_speed, float attack_speed)
    {
        _play_move_speed = move_speed;
        _play_attack_speed = attack_speed;
    }

    /// <summary>
    /// Sets team and battle ids before rebuilding stats. _InitStat(true) ends by filling hp and
    /// mana to their maximums.
    /// </summary>
    public virtual void InitBattle(int team_id, int battle_id)
    {
        _Info._team_id = team_id;
        _Info._battle_uid = battle_id;

        _ApplyBattleStates();
        _InitStat(true);
    }

    /// <summary>
    /// Server info overwrites _Info first. hp and mana are restored from it after _InitStat,
    /// because _InitStat fills both to maximum. An empty name is replaced with the dummy game text.
    /// </summary>
    public virtual void InitBattle(CharacterBattleInfo info)
    {
        _Info.Set(info);

        _ApplyBattleStates();
        _InitStat(true);

        _Info._hp = info.hp;
        _Info._mana = info.mana;

        if (p_name.Length <= 0)
            p_name = fcSingleton<fcGameText>.Instance.GetText("GT_DummyName", true);
    }

    /// <summary>
    /// Without info the current _Info is kept. Player skill buffs are queued again before the
    /// non-battle stat rebuild, and hp and mana are then restored from the passed info; without
    /// info they stay at the maximum set by ComputeTotalStates.
    /// </summary>
    public void Init(fcCharacterInfo info = null)
    {
        if (info != null)
        {
            _Info = info.Copy();
        }

        if (_Info._data_character == null)
            return;

        _add_buff_list.Clear();
        
        ApplyPlayerSkillStates();

        _InitStat(false);

        if(info != null)
        {
            _Info._hp = info._hp;
            _Info._mana = info._mana;
        }
    }

	/// <summary>
	/// Rebuilds all stats from scratch. The order matters: counters and layers are cleared, base
	/// stats come from the table, item stats apply to heroes only, queued buffs are added, battle
	/// skills are set up or reset, and totals are computed last so every layer is included.
	/// </summary>
	protected void _InitStat(bool is_battle = true, bool resurrection = false)
	{
        // Max state is reset only outside battle; a battle rebuild keeps any maximums already set
        // on the total layer.
        if (!is_battle)
        {
            _ResetMaxState();
        }

		// 상태이상 리셋
		for (int i = 0; i < (int)fcE_ABNORMAL_TYPE.Count; ++i)
			_abnormal_ref_count[i] = 0;

		_abnormal_controller.Reset();
        ResetCharacterDisable();

		_stat_total.Reset();
		_stat_add.Reset();
        _stat_rate.Reset();
        _stat_multi.Reset();

		_stat_base.SetStates(_Info._data_character, p_level);
        
        if (p_IsPlayerHero)
            _ApplyAllItemStates();
        
        _ApplyBuffStates();
        
		if (is_battle == true)
		{
			// This placeholder is overwritten by ComputeTotalStates(true) below, which sets hp to
			// the new maximum.
			p_hp = 1;

            if (p_IsPlayerHero)
                ResetPotionCooltime(false);
            
            fcDataInfoMission mission_info = _GetApplyBattleSkillMissionType();
            // On resurrection the battle skill setup from the start of battle is kept, but
            // ApplyBattleSkill still runs after the layers were cleared.
            if (!resurrection)
            {
                // 스킬체인지 패시브 같은 경우 톰에서 스킬 이펙트 리스트를 또 리로드가 되어야 하기 때문에 합쳐버림
                _skill_controller.InitBattleSkill(mission_info);
            }
            _skill_controller.ApplyBattleSkill();
		}
        else
        {
            _skill_controller.Reset();
        }

        ComputeTotalStates(true);

        // Max exp is looked up for the current level each time stats are rebuilt.
        _Info._max_exp = fcSingleton<fcDataManager>.Instance.GetCharacterMaxExp(p_level);
	}

    /// <summary>
    /// Replays every queued buff on the freshly cleared layers; called from _InitStat after item
    /// stats.
    /// </summary>
    private void _ApplyBuffStates()
    {
        foreach(fcAddBuff add_buff in _add_buff_list)
        {
            if (add_buff._is_percent)
            {
                AddPercentStat(add_buff._stat_type, add_buff._value, true);
            }
            else
            {
                AddItemStat(add_buff._stat_type, add_buff._value, true);
            }
        }
    }

    /// <summary>
    /// Runs only for heroes that already have a serial number. Each player skill type below
    /// EndCharacterStatType with a positive value is queued as a buff. The cast assumes those
    /// player skill values match fcE_CHARACTER_STAT_TYPE values one to one.
    /// </summary>
    public void ApplyPlayerSkillStates()
    {
        if (!p_IsPlayerHero)
            return;

        // server connect가 끝나지 않았으면 리턴
        if (_Info._serial_no == 0)
            return;
        
        float value = 0.0f;
        for (int i = 0; i < (int)fcE_PLAYERSKILL_TYPE.Count; ++i)
        {
            fcE_PLAYERSKILL_TYPE skill_type = (fcE_PLAYERSKILL_TYPE)i;
            bool is_percent = false;
            value = fcSingleton<fcPlayerInfo>.Instance.GetPlayerSkillValue(skill_type, this, ref is_percent);
            if (value > 0.0f && (int)skill_type < (int)fcE_PLAYERSKILL_TYPE.EndCharacterStatType)
            {
                if (is_percent)
                {
                    AddPercentBuff((fcE_CHARACTER_STAT_TYPE)skill_type, value);
                }
                else
                {
                    AddBuff((fcE_CHARACTER_STAT_TYPE)skill_type, value);
                }
            }
        }
    }

	protected void _ApplyBattleStates()
	{
	}

    /// <summary>
    /// Virtual so subclasses can pick which mission's rules decide the battle skills; the default
    /// reads the battle manager's current mission.
    /// </summary>
    protected virtual fcDataInfoMission _GetApplyBattleSkillMissionType()
    {
        return fcSingleton<fcBattleManager>.Instance._mission_data;
    }

    /// <summary>
    /// Applies equipped items by type: equipment, then artifacts, then avatars. Each item goes
    /// through ApplyItemStates with is_equip true.
    /// </summary>
    private void _ApplyAllItemStates()
	{
        fcItemManager item_list = p_equip_manager;

		fcItemInfo[] array = item_list.GetItemArray(fcE_ITEM_TYPE.Equip);
		for (int i = 0; i < array.Length; ++i)
		{
			fcItemInfo item_info = array[i];
			ApplyItemStates(item_info);
		}

		List<int> artifact_item_list = new List<int>();
		array = item_list.GetItemArray(fcE_ITEM_TYPE.Artifact);
		for (int i = 0; i < array.Length; ++i)
		{
			fcItemInfo item_info = array[i];
			ApplyItemStates(item_info);

			artifact_item_list.Add(item_info.p_key);
		}

		array = item_list.GetItemArray(fcE_ITEM_TYPE.Avatar);
		for (int i = 0; i < array.Length; ++i)
		{
			fcItemInfo item_info = array[i];
			ApplyItemStates(item_info);
		}
	}

    /// <summary>
    /// Adds one item's stats. Its base ability plus reinforce value goes to the flat layer, then
    /// the first value of its option data, then for artifacts every option-group option and the
    /// ancient bonus, then each rolled option. is_equip is passed as is_set to every add. Example:
    /// ability 100 with reinforce 20 adds 120.
    /// </summary>
    public void ApplyItemStates(fcItemInfo item_info, bool is_equip = true)
    {
        if (item_info.p_data._ability_value > 0)
        {
            _stat_add.AddStat(item_info.p_data._ability_type, item_info.p_data._ability_value + item_info.p_reinforce_value, is_equip);
        }

        if (item_info.p_data._item_option_data != null)
        {
            this.AddItemStat(item_info.p_data._item_option_data._option_type, item_info.p_data._item_option_data.GetValue(0), is_equip);
        }

        // 유물이면 아이템 옵션 팩터까지 다 합쳐주기
        if (item_info.p_data.p_is_artifact)
        {
            if (item_info.p_data._option_group != null)
            {
                List<fcDataInfoItemOption> item_option_list = new List<fcDataInfoItemOption>();

                item_info.p_data._option_group.GetItemOptionList(ref item_option_list);
                foreach (fcDataInfoItemOption item_option in item_option_list)
                {
                    this.AddItemStat(item_option._option_type, item_option.GetValue(0), is_equip);
                }
            }
            // 고대의 유물이면 전체스텟을 20% 올려준다.
            if (item_info.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
            {
                // The ancient bonus percent comes from the data tables and goes through
                // AddPercentStat for Attack, Defense and HP.
                this.AddPercentStat(fcE_CHARACTER_STAT_TYPE.Attack, fcSingleton<fcDataManager>.Instance._other_data._ancient_artifact_add_value_percent, is_equip);
                this.AddPercentStat(fcE_CHARACTER_STAT_TYPE.Defense, fcSingleton<fcDataManager>.Instance._other_data._ancient_artifact_add_value_percent, is_equip);
                this.AddPercentStat(fcE_CHARACTER_STAT_TYPE.HP, fcSingleton<fcDataManager>.Instance._other_data._ancient_artifact_add_value_percent, is_equip);
            }
        }

        // 옵션
        if (item_info.p_options != null)
        {
            foreach (fcItemOption item_option in item_info.p_options)
            {
                if (item_option.p_data_itemoption != null)
                {
                    this.AddItemStat(item_option.p_data_itemoption._option_type, item_option.p_value, is_equip);
                }
            }
        }
    }

    /// <summary>
    /// Total equals base plus flat, and the rate layer is then applied with that sum as input, so
    /// percents also scale flat item bonuses. With is_apply_max_hp set, current hp and mana are
    /// filled to the new maximums.
    /// </summary>
    public void ComputeTotalStates(bool is_apply_max_hp = false)
    {
        _stat_total.Reset();

        _stat_total.ApplyAddStates(_stat_base);
        _stat_total.ApplyAddStates(_stat_add);
        _stat_total.ApplyRateStates(_stat_total, _stat_rate);

        _stat_total.SetNetworkValue();

        if (is_apply_max_hp)
        {
            ApplyMaxHp();
            ApplyMaxMana();
        }
    }

    /// <summary>
    /// Does nothing to the model if a GameObject already exists, but still copies the battle uid to
    /// the animation controller. Loads the model, reads collider height, makes sure an animation
    /// controller is present, assembles hero parts, adds team and boss markings, sets scale, and
    /// hides the object while the AI state is None.
    /// </summary>
    public void CreateGameObject()
	{
        if (m_GameObject == null)
        {
            m_GameObject = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(_Info._data_character.p_model);
			if (m_GameObject != null)
			{
                if (!_Info._data_character.p_IsPlayerHero)
                {
                    // Non-hero objects are named after the character; hero objects keep the
                    // prefab's name.
                    m_GameObject.name = _Info._name;
                }
				_collider = m_GameObject.GetComponent<Collider>() as CapsuleCollider;
				if (_collider != null)
				{
					_fHeightSize = _collider.height;
					Vector3 vecPosition = this.p_Position;
					_vecHeightPos.y = vecPosition.y + _fHeightSize;
				}
				m_AnimationController = m_GameObject.GetComponent<fcAnimationController>();
				if (m_AnimationController == null)
				{
					m_AnimationController = m_GameObject.AddComponent<fcAnimationController>();
				}

                // object 가 꺼져있을 때 찍히지 않는 문제가 있어서 일단 이렇게 스크립트가 찾은 후에 저장함..
                _shadow_texture_renderer = m_GameObject.GetComponentInChildren<fcShadowTextureRenderer>();
                if (_shadow_texture_renderer)
                {
                    _shadow_texture_renderer.Initialize();
                }

				if (p_IsPlayerHero == true)
				{
                    // Hero parts are assembled only when the uniform-quality option is off or this
                    // is the local player's hero; otherwise the base model is shown as loaded.
                    if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_uniform == false
                        || this == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero) 
                    {
                        bool exist_cloth = false;
                        System.Array EquipItems = System.Enum.GetValues(typeof(fcE_ITEM_EQUIP_TYPE));

                        bool hide_helmet = false;
                        if (this == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero && fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet)
                            hide_helmet = true;

                        // One prefab name per slot index. Equipment fills it first, avatars write
                        // to the same indices and so replace equipment in matching slots, and
                        // tutorial default items replace both. The array length is the equipment
                        // enum's value count.
                        string[] _changeObject = new string[EquipItems.Length];

                        foreach (fcE_ITEM_EQUIP_TYPE equip_type in EquipItems)
                        {
                            fcItemInfo item = p_equip_manager.FindItem((byte)equip_type, fcE_ITEM_TYPE.Equip);
                            if (item == null)
                                continue;

                            // With helmets hidden, only the local hero skips helmet meshes; other
                            // heroes always show them.
                            if (hide_helmet == true)
                            {
                                if (item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Helmet)
                                    continue;
                            }

                            // Any chest item, from equipment, avatar or tutorial defaults,
                            // suppresses the base body mesh below.
                            if (item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Chest)
                            {
                                exist_cloth = true;
                            }

                            string str_model = item.p_data.p_model + ".prefab";
                            _changeObject[(int)equip_type] = str_model;
                        }

                        EquipItems = System.Enum.GetValues(typeof(fcE_ITEM_AVATAR_TYPE));
                        foreach (fcE_ITEM_AVATAR_TYPE avatar_type in EquipItems)
                        {
                            fcItemInfo item = p_equip_manager.FindItem((byte)avatar_type, fcE_ITEM_TYPE.Avatar);
                            if (item == null)
                                continue;

                            if (hide_helmet == true)
                            {
                                if (item.p_data.p_item_avatar_type == fcE_ITEM_AVATAR_TYPE.Helmet)
                                    continue;
                            }

                            if (item.p_data.p_item_avatar_type == fcE_ITEM_AVATAR_TYPE.Chest)
                            {
                                exist_cloth = true;
                            }

                            // Avatar slots with no model name are skipped, unlike equipment slots,
                            // which append ".prefab" without checking.
                            string str_model = item.p_data.p_model;
                            if (string.IsNullOrEmpty(str_model)) continue;
                            str_model += ".prefab";
                            _changeObject[(int)avatar_type] = str_model;
                        }

                        // 미션이 튜토리얼이면 기본 장비 착용하기
                        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null &&
                            fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial)
                        {
                            // In tutorial missions the default creation items for the hero's class
                            // are laid over the slots by their equipment type.
                            List<int> model_item_key_list = fcSingleton<fcDataManager>.Instance._other_data.GetCreateHeroEquipItem(p_data_character._character_type);
                            foreach (int item_key in model_item_key_list)
                            {
                                fcDataInfoItem item_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item_key, fcE_DATAINFO_TYPE.Item);
                                if (item_info == null)
                                    continue;

                                if (hide_helmet == true)
                                {
                                    if (item_info.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Helmet)
                                        continue;
                                }

                                if (item_info.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Chest)
                                {
                                    exist_cloth = true;
                                }

                                string str_model = item_info.p_model + ".prefab";
                                _changeObject[(int)item_info.p_item_equip_type] = str_model;
                            }
                        }

                        // Without any chest item the bare base body mesh is attached. A preloaded
                        // prefab is attached at once; otherwise an async load attaches it later
                        // and refreshes the shadow buffer, with a gray silhouette for the local
                        // hero, a green outline and silhouette for allies in BattleZone, and
                        // nothing more for others.
                        if (!exist_cloth)
                        {
                            string basebody = _Info._data_character.p_basebody + ".prefab";
                            if (fcSingleton<fcResourceManager>.Instance.IsPreload(basebody))
                            {
                                GameObject load_object = fcSingleton<fcResourceManager>.Instance.LoadPrefab(basebody);
                                if (load_object != null)
                                {
                                    CombineCharacter.Change_BaseParts(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>());
                                }
                            }
                            else
                            {
                                if (this == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero)
                                {
                                    fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(basebody, delegate (string strUpperName, UnityEngine.Object obj, object param)
                                    {
                                        GameObject load_object = obj as GameObject;
                                        if (load_object != null)
                                        {
                                            CombineCharacter.Change_BaseParts(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>());
                                        }

                                        if (_shadow_texture_renderer)
                                        {
                                            _shadow_texture_renderer.UpdateCommandBuffer();
                                        }
                                        fcCharacter_OutLine.EanbleSilhouette(m_GameObject, Color.gray);
                                    }, null, true);
                                }
                                else if (p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id
                                    && fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
                                {
                                    fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(basebody, delegate (string strUpperName, UnityEngine.Object obj, object param)
                                    {
                                        GameObject load_object = obj as GameObject;
                                        if (load_object != null)
                                        {
                                            CombineCharacter.Change_BaseParts(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>());
                                        }

                                        if (_shadow_texture_renderer)
                                        {
                                            _shadow_texture_renderer.UpdateCommandBuffer();
                                        }
                                        fcCharacter_OutLine.EanbleOutLine(m_GameObject, Color.green, 0.0015f);
                                        fcCharacter_OutLine.EanbleSilhouette(m_GameObject, Color.green);
                                    }, null, true);
                                }
                                else
                                {
                                    fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(basebody, delegate (string strUpperName, UnityEngine.Object obj, object param)
                                    {
                                        GameObject load_object = obj as GameObject;
                                        if (load_object != null)
                                        {
                                            CombineCharacter.Change_BaseParts(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>());
                                        }

                                        if (_shadow_texture_renderer)
                                        {
                                            _shadow_texture_renderer.UpdateCommandBuffer();
                                        }
                                    }, null, true);
                                }
                            }
                        }

                        // Attaches each slot's mesh the same way as the base body: at once if
                        // preloaded, or in an async callback that also refreshes shadows and
                        // outline styling for the same three cases.
                        for (int i = 0; i < _changeObject.Length; i++)
                        {
                            if (string.IsNullOrEmpty(_changeObject[i])) continue;

                            string link_model = _changeObject[i];

                            if (fcSingleton<fcResourceManager>.Instance.IsPreload(link_model))
                            {
                                GameObject load_object = fcSingleton<fcResourceManager>.Instance.LoadPrefab(link_model);
                                if (load_object != null)
                                {
                                    CombineCharacter.Equip(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>(), true);
                                }
                            }
                            else
                            {
                                if (this == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero)
                                {
                                    fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(link_model, delegate (string strUpperName, UnityEngine.Object obj, object param)
                                    {
                                        GameObject load_object = obj as GameObject;
                                        if (load_object != null)
                                        {
                                            CombineCharacter.Equip(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>(), true);
                                        }
                                        if (_shadow_texture_renderer)
                                        {
                                            _shadow_texture_renderer.UpdateCommandBuffer();
                                        }
                                        fcCharacter_OutLine.EanbleSilhouette(m_GameObject, Color.gray);
                                    }, null, true);
                                }
                                else if (p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id
                                    && fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
                                {
                                    fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(link_model, delegate (string strUpperName, UnityEngine.Object obj, object param)
                                    {
                                        GameObject load_object = obj as GameObject;
                                        if (load_object != null)
                                        {
                                            CombineCharacter.Equip(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>(), true);
                                        }
                                        if (_shadow_texture_renderer)
                                        {
                                            _shadow_texture_renderer.UpdateCommandBuffer();
                                        }
                                        fcCharacter_OutLine.EanbleOutLine(m_GameObject, Color.green, 0.0015f);
                                        fcCharacter_OutLine.EanbleSilhouette(m_GameObject, Color.green);
                                    }, null, true);
                                }
                                else
                                {
                                    fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(link_model, delegate (string strUpperName, UnityEngine.Object obj, object param)
                                    {
                                        GameObject load_object = obj as GameObject;
                                        if (load_object != null)
                                        {
                                            CombineCharacter.Equip(ref m_GameObject, load_object.GetComponent<SkinnedMeshRenderer>(), true);
                                        }
                                        if (_shadow_texture_renderer)
                                        {
                                            _shadow_texture_renderer.UpdateCommandBuffer();
                                        }
                                    }, null, true);
                                }
                            }
                        }
                    }

                    // Refreshes shadows for meshes attached at once, then queues frame data loads.
                    // LoadAsyncFrameData needs the animation controller found above and the skill
                    // controller's battle skill list.
                    if (_shadow_texture_renderer)
                    {
                        _shadow_texture_renderer.UpdateCommandBuffer();
                    }

                    LoadAsyncFrameData();
				}

                // The local hero gets a gray silhouette and, if missing, an AudioListener on its
                // object.
                if (this == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero)
                {
                    fcCharacter_OutLine.EanbleSilhouette(m_GameObject, Color.gray);

                    AudioListener cam_audio_listener = m_GameObject.GetComponent<AudioListener>();
                    if (cam_audio_listener == null)
                        cam_audio_listener = m_GameObject.AddComponent<AudioListener>();
                }
                else
                {
                    // Allied heroes get a green target ring, plus an outline in BattleZone. Allied
                    // non-heroes get a blue ring and the summon marker unless create effects are
                    // off. Enemies get the boss marker when their type is at or above Boss in the
                    // enum order.
                    if(p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
                    {
                        if (p_IsPlayerHero == true)
                        {
                            fcTagetCircle.SetTagetCircle(m_GameObject, Color.green, p_fRadiusSize);
                            if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
                            {
                                fcCharacter_OutLine.EanbleOutLine(m_GameObject, Color.green, 0.0015f);
                                fcCharacter_OutLine.EanbleSilhouette(m_GameObject, Color.green);
                            }
                        }
                        else
                        {
                            if (!p_not_create_effect)
                            {
                                fcTagetCircle.SetTagetCircle(m_GameObject, Color.blue, p_fRadiusSize);

                                CreateEffect_Maker(fcEffectMarker.eMarkingPosition.Root, _effect_marker_summon);
                            }
                        }
                    }
                    else if (_Info._data_character._character_type >= fcE_CHARACTER_TYPE.Boss)
                    {
                        CreateEffect_Maker(fcEffectMarker.eMarkingPosition.Root, _effect_marker_boss);
                    }
                }

				// Uniform scale from data; p_fRadiusSize uses the same scale.
				m_GameObject.transform.localScale = new Vector3(_Info._data_character._scale, _Info._data_character._scale, _Info._data_character._scale);

                // Characters without an AI state stay inactive until something activates the
                // object.
                if (_ai_controller.GetCurrentAIState() == fcE_AI_STATE.None)
                {
                    m_GameObject.SetActive(false);
                }
			}
		}
		if (m_AnimationController != null)
		{
			m_AnimationController.p_BattleUid = this.p_battle_uid;
		}
	}

    /// <summary>
    /// Returns null if the object is null or has no fcFrameData component. The frame XML is parsed
    /// and sorted once per object name and cached in the frame data manager. Callers get a clone of
    /// the cached entry rather than the cached instance.
    /// </summary>
    private static fcFrameCharacter _GetFrameCharacter(GameObject load_object)
    {
        if (load_object == null)
            return null;

        fcFrameData frame_data = load_object.GetComponent<fcFrameData>() as fcFrameData;
        if (frame_data == null)
            return null;

        fcFrameCharacter character = fcSingleton<fcFrameDataManager>.Instance.GetFrameCharacter(load_object.name);
        if (character == null)
        {
            character = new fcFrameCharacter();
            character.LoadXml(frame_data.m_strFrameXml);
            character.CollectFrameSort();
            fcSingleton<fcFrameDataManager>.Instance.AddFrameCharacter(load_object.name, character);
        }

        return character.Clone() as fcFrameCharacter;
    }

    /// <summary>
    /// Queues an async load without a callback for each file not already preloaded; files already
    /// present are skipped.
    /// </summary>
    private static void _AddAsyncFrameDataPreload(List<string> preload_list)
    {
        foreach (string file_name in preload_list)
        {
            if (!fcSingleton<fcResourceManager>.Instance.IsPreload(file_name))
            {
                fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(file_name, null, null, false);
            }
        }
    }
    /// <summary>
    /// Static variant for any loaded object; it always requests the full preload list.
    /// </summary>
    public static void LoadAsyncFrameData(GameObject load_object)
    {
        fcFrameCharacter character = _GetFrameCharacter(load_object);
        if (character == null)
            return;

        _AddAsyncFrameDataPreload(character.GetPreloadListAll());
    }

    /// <summary>
    /// Adds a clip only if the animation controller actually has it, always with frame index 0.
    /// </summary>
    private void _AddFramePreloadList(string find_name, List<fcFramePreloadInfo> out_list)
    {
        AnimationState animation = m_AnimationController.FindAnimation(find_name);
        if (animation != null)
        {
            out_list.Add(new fcFramePreloadInfo(animation.name, 0));
        }
    }

    /// <summary>
    /// Heroes preload only frame files for clips they can play: numbered attacks, the base clips
    /// and each battle skill's animation. Other characters request everything the frame data lists.
    /// </summary>
    public void LoadAsyncFrameData()
    {
        fcFrameCharacter character = _GetFrameCharacter(m_GameObject);
        if (character == null)
            return;

        if (p_IsPlayerHero == true)
        {
            List<fcFramePreloadInfo> preload_list = new List<fcFramePreloadInfo>();
            for (int i = 0; i < m_AnimationController.p_attack_ani_count; ++i)
            {
                _AddFramePreloadList(BASE_ANI_ATTACK + (i + 1).ToString(), preload_list);
            }
            _AddFramePreloadList(BASE_ANI_DAMAGE, preload_list);
            _AddFramePreloadList(BASE_ANI_DEATH, preload_list);
            _AddFramePreloadList(BASE_ANI_IDLE, preload_list);
            _AddFramePreloadList(BASE_ANI_RETURN, preload_list);
            _AddFramePreloadList(BASE_ANI_RUN, preload_list);
            _AddFramePreloadList(BASE_ANI_SKILL_WAIT, preload_list);
            _AddFramePreloadList(BASE_ANI_SPAWN, preload_list);
            _AddFramePreloadList(BASE_ANI_STARTIDLE, preload_list);
            _AddFramePreloadList(BASE_ANI_STUN, preload_list);
            foreach (fcSkill skill in _skill_controller.GetBattleSkillList().Values)
            {
                _AddFramePreloadList(skill.p_data_skill._ani_name, preload_list);
            }

            _AddAsyncFrameDataPreload(character.GetPreloadList(preload_list));
        }
        else
        {
            _AddAsyncFrameDataPreload(character.GetPreloadListAll());
        }
    }
	
    /// <summary>
    /// Allies are always non-pickable. Enemies that fail IsTarget with AI and hide checks are
    /// non-pickable. Pickable enemies of the four boss types move to the boss layer, along with
    /// direct children on the character layer and every particle system anywhere below.
    /// </summary>
    public void UpdateLayerGameObject()
    {
        if (m_GameObject != null)
        {
            if (p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
            {
                m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_not_picking;
            }
            else
            {
                if (!IsTarget(true, true))
                {
                    m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_not_picking;
                }
                else
                {
                    m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_character;

                    fcE_CHARACTER_TYPE character_type = p_data_character._character_type;
                    switch (character_type)
                    {
                        case fcE_CHARACTER_TYPE.MidBoss:
                        case fcE_CHARACTER_TYPE.Boss:
                        case fcE_CHARACTER_TYPE.BigBoss:
                        case fcE_CHARACTER_TYPE.WorldBoss:

                            m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_boss;
                            // Iterating a Transform visits only its direct children, so deeper
                            // non-particle objects keep their layer.
                            foreach (Transform childTransform in m_GameObject.transform)
                            {
                                if (childTransform.gameObject.layer == fcSingleton<fcLayer>.Instance.p_character)
                                {
                                    childTransform.gameObject.layer = fcSingleton<fcLayer>.Instance.p_boss;
                                }
                            }
                            ParticleSystem[] particle_system_components = m_GameObject.GetComponentsInChildren<ParticleSystem>();
                            foreach (ParticleSystem particle_system_component in particle_system_components)
                            {
                                particle_system_component.gameObject.layer = fcSingleton<fcLayer>.Instance.p_boss;
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// False while no GameObject exists; otherwise true only when the object sits on the
    /// non-pickable layer.
    /// </summary>
    public bool p_is_not_picking
    {
        get { return (m_GameObject == null) ? false : (m_GameObject.layer == fcSingleton<fcLayer>.Instance.p_not_picking); }
    }

	/// <summary>
	/// Effects are destroyed before the object so no effect objects stay behind. References are
	/// cleared afterwards so getters fall back to server values.
	/// </summary>
	public void DestroyGameObject()
	{
        _RemoveEffectObjectList();
        p_destroy_object = false;

		if (m_GameObject != null)
		{
			GameObject.DestroyObject(m_GameObject);

			m_GameObject = null;
			m_AnimationController = null;
			_collider = null;
		}
	}

	/// <summary>
	/// Always records the server position. The visible object is placed on the terrain height when
	/// the stage manager finds one, or kept at its current y otherwise.
	/// </summary>
	public virtual void SetPosition(float pos_x, float pos_z, bool is_set_agent = false)
	{
        _server_position.Set(pos_x, pos_z);

        if (m_GameObject != null)
        {
            Vector3 vecNewPos = new Vector3(pos_x, m_GameObject.transform.position.y, pos_z);
            Vector3 vecTeerainPos = Vector3.zero;

            if ((fcSingleton<fcStageManager>.Instance.GetTerrainPosition(vecNewPos, out vecTeerainPos) == true))
            {
                m_GameObject.transform.position = vecTeerainPos;
            }
            else
            {
                m_GameObject.transform.position = vecNewPos;
            }
        }
	}

    public void SetPositionV3(Vector3 position, bool is_set_agent = false)
    {
        SetPosition(position.x, position.z, is_set_agent);
    }

    public void SetPositionV2(Vector2 position, bool is_set_agent = false)
    {
        SetPosition(position.x, position.y, is_set_agent);
    }

    /// <summary>
    /// The stored rotation's x and y become world forward x and z; it applies to the object
    /// immediately if one exists.
    /// </summary>
    public void SetRotation(float dir_x, float dir_z)
    {
        _server_rotation.Set(dir_x, dir_z);
        if (m_GameObject != null)
            m_GameObject.transform.forward = new Vector3(_server_rotation.x, 0, _server_rotation.y);
    }

    /// <summary>
    /// Ice stops only the AI controller; skills and abnormals keep updating, so timers still run
    /// out while frozen. Heroes also advance the potion cooldown here.
    /// </summary>
    public virtual void Update()
    {
        if (!IsAbnormalState(fcE_ABNORMAL_TYPE.Ice))
        {
            _ai_controller.Update();
        }

        _skill_controller.UpdateBattleSkill();

        _abnormal_controller.Update();

        if (p_IsPlayerHero)
        {
            UpdatePotionCooltime();
        }
    }

    public void SetAIState(fcE_AI_STATE stateType, fcAIStateParam param, bool bSend = true, float fDelayTime = 0f)
    {
        _ai_controller.SetAIState(stateType, param, bSend, fDelayTime);
    }

    public void Play(string strAniName, string strNextAniName = "", int frame_index = 1, float fFadeTime = 0.2f)
    {
        if (m_AnimationController != null)
        {
            m_AnimationController.Play(strAniName, strNextAniName, frame_index, fFadeTime);
        }
    }

    public void SetAnimationSpeed(string ani_name, float speed)
    {
        if (m_AnimationController != null)
        {
            m_AnimationController.SetAnimationSpeed(ani_name, speed);
        }
    }

    /// <summary>
    /// Target mode succeeds only when the target has a live GameObject. Position mode always
    /// succeeds, even when the stored position is zero.
    /// </summary>
    private bool _GetTargetPosition(bool bTarget, out Vector3 target_position)
    {
        target_position = Vector3.zero;

        if (bTarget)
        {
            if (p_Target != null && p_Target.m_GameObject != null)
            {
                target_position = p_Target.m_GameObject.transform.position;
                return true;
            }
        }
        else
        {
            target_position = p_target_position;
            return true;
        }
        return false;
    }

    public virtual void SetTargetDir(bool bTarget, bool bDirect = true, bool reverse_dir = false)
	{
        if (m_GameObject == null)
            return;

		Vector3 vecPos;
        if (_GetTargetPosition(bTarget, out vecPos))
        {
            SetTargetPositionDir(vecPos, bDirect, reverse_dir);
        }
	}

    /// <summary>
    /// Works on the ground plane only. Direct mode snaps forward unless the direction is zero.
    /// Otherwise it turns up to 16 radians per second from the current forward, so a 90 degree turn
    /// at 60 frames per second takes about six frames. Needs a GameObject.
    /// </summary>
    public void SetTargetPositionDir(Vector3 target_position, bool bDirect = true, bool reverse_dir = false)
    {
        Vector3 dir = new Vector3(target_position.x, 0.0f, target_position.z) - new Vector3(m_GameObject.transform.position.x, 0, m_GameObject.transform.position.z);
        dir.Normalize();
        dir *= reverse_dir ? -1.0f : 1.0f;

        if (bDirect == true)
        {
            if (dir != Vector3.zero)
            {
                m_GameObject.transform.forward = dir;
            }
        }
        else
        {
            Vector3 vecPrevDir = new Vector3(m_GameObject.transform.forward.x, 0, m_GameObject.transform.forward.z);
            float angle = Vector3.Angle(vecPrevDir, dir);
            m_GameObject.transform.forward = Vector3.RotateTowards(vecPrevDir, dir, 16.0f * Time.deltaTime, angle / 360.0f);
        }
    }

    /// <summary>
    /// A speed of 0 means the current move speed. The character moves straight toward the AI target
    /// position, and the server position is kept in sync. It reports arrival once within about 0.32
    /// units (squared distance under 0.1). A zero target position returns true without moving.
    /// </summary>
    public virtual bool ForceMoveToPosition(float move_speed = 0, bool target_dir = true)
    {
        if (move_speed == 0)
            move_speed = p_play_move_speed;

        if (target_dir)
        {
            SetTargetDir(false, false);
        }

        Vector3 target_position = p_target_position;
        float distance_by_time = Time.deltaTime * move_speed;

        if (target_position != Vector3.zero)
        {
            m_GameObject.transform.position = Vector3.MoveTowards(m_GameObject.transform.position, target_position, distance_by_time);
            SetPosition(m_GameObject.transform.position.x, m_GameObject.transform.position.z);

            float dx = target_position.x - m_GameObject.transform.position.x;
            float dz = target_position.z - m_GameObject.transform.position.z;
            float distance2 = dx * dx + dz * dz;

            return (distance2 < 0.1f);
        }
		return (true);
	}
    
    /// <summary>
    /// Follows the path set by SetMovePath rather than a target. The distance for this frame is
    /// speed times frame time, and the character turns smoothly toward the end of its current
    /// segment. Once UpdatePath clears the finished path, fewer than two points remain and no turn
    /// happens.
    /// </summary>
    public virtual bool MoveToTarget(bool bTarget, float move_speed = 0, bool no_check_agent = false)
	{
		if (move_speed == 0)
			move_speed = p_play_move_speed;

		float distance_by_time = 0.0f;
        Vector2 dir = Vector2.zero;

        distance_by_time = Time.deltaTime * move_speed;

        bool arrive_path_end = UpdatePath(distance_by_time, ref dir);

        if (_path_positions.Count >= 2)
        {
            Vector3 target_position = new Vector3(_path_positions[_path_index + 1].x, 0f, _path_positions[_path_index + 1].y);
            SetTargetPositionDir(target_position, false);
        }

        return (arrive_path_end);
	}
    
    /// <summary>
    /// 내 캐릭터 반경등을 계산해서 두 캐릭터 사이의 거리로 체크 한다.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public virtual bool EnableTargetDistance(fcCharacter target, Vector3 target_position, float distance)
	{
		// A zero distance always counts as in range. Only the target's radius is subtracted, not
		// this character's. Example: a target 5 units away with radius 1 and distance 4.5 gives 4
		// < 4.5, so true. Needs a GameObject.
		if (distance == 0.0f)
			return true;

        Vector3 vecTargetPos = Vector3.zero;
        float target_radius = 0.0f;

        if(target != null)
        {
            vecTargetPos = target.p_Position;
            target_radius = target.p_fRadiusSize;
        }
        else
        {
            vecTargetPos = target_position;
        }
        
		if ((vecTargetPos - m_GameObject.transform.position).magnitude - target_radius < distance)
			return true;

		return false;
	}
    
    /// <summary>
    /// Zeroes hp and mana, lets the abnormal controller clean up, and shows the AI file's death
    /// message for 8 seconds when there is one and a battle UI exists.
    /// </summary>
    public virtual void OnDead(fcCharacter attacker = null)
    {
        p_hp = 0;
        p_mana = 0;

        if (p_abnormal_controller != null)
        {
            p_abnormal_controller.OnDeadAbnoraml();
        }

        if(_ai_info != null)
        {
            if (_ai_info.p_die_message.Length > 0 && fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.SetEventMessage(fcSingleton<fcGameText>.Instance.GetText(_ai_info.p_die_message, true), 8.0f);
            }
        }
    }
    
    /// <summary>
    /// Scales every numbered attack clip to the attack speed and the run clip by move speed over
    /// animation move speed. Example: move speed 6 with animation speed 3 plays Run at 2x. Zero
    /// values skip scaling.
    /// </summary>
    public void ComputeSpeedAnimation()
    {
        if (m_AnimationController != null)
        {
            if (p_play_attack_speed > 0)
            {
                for (int i = 0; i < m_AnimationController.p_attack_ani_count; ++i)
                {
                    _CheckAttackSpeed(BASE_ANI_ATTACK + (i + 1).ToString(), p_play_attack_speed);
                }
            }

            if (p_play_move_speed > 0 && p_move_ani_speed > 0)
            {
                m_AnimationController.SetAnimationSpeed(BASE_ANI_RUN, p_play_move_speed / p_move_ani_speed);
            }
        }
    }
    
    /// <summary>
    /// att_speed is compared with the clip length in seconds. A shorter value speeds the clip up to
    /// fit: length 1.2 with 0.6 plays at 2.0. Longer values play at normal speed, so clips are
    /// never slowed.
    /// </summary>
    private void _CheckAttackSpeed(string ani_name, float att_speed)
    {
        if (m_AnimationController == null)
            return;

        AnimationState animation = m_AnimationController.FindAnimation(ani_name);
        if (animation == null)
            return;

        if (att_speed < animation.length)
        {
            m_AnimationController.SetAnimationSpeed(ani_name, animation.length / att_speed);
        }
        else
        {
            m_AnimationController.SetAnimationSpeed(ani_name, 1.0f);
        }
    }
    
    /// <summary>
    /// 레벨및 경험치치 셋팅.
    /// </summary>
    /// <param name="level"></param>
    /// <param name="exp"></param>
    public void SetLevelAndExp(int level, UInt32 exp, bool is_apply_max_hp = false)
    {
        // Base stats and totals are rebuilt for the new level before exp is stored; maximums are
        // filled only when is_apply_max_hp is set.
        _Info._level = level;
        _Info._max_exp = fcSingleton<fcDataManager>.Instance.GetCharacterMaxExp(level);

        _stat_base.SetStates(p_data_character, p_level);

        ComputeTotalStates(is_apply_max_hp);

        _Info._exp = exp;
    }
    

    /// <summary>
    /// Collects the data keys of equipped artifacts.
    /// </summary>
    public List<int> GetArtifactItemKeyList()
    {
        List<int> artifact_items = new List<int>();
        fcItemInfo[] artifact_item_list = _equip_manager.GetItemArray(fcE_ITEM_TYPE.Artifact);
        foreach (fcItemInfo item_info in artifact_item_list)
        {
            artifact_items.Add(item_info.p_key);
        }
        return artifact_items;
    }

    /// <summary>
    /// Returns false when no equipped item has this uid.
    /// </summary>
    public bool UnEquipItem(ulong item_uid)
    {
        fcItemInfo item_info = _equip_manager.FindItem(item_uid);
        if (item_info == null)
            return false;

        return UnEquipItem(item_info);
    }

    /// <summary>
    /// Removes the uid from the current deck's list, clears the item's deck flag, and removes it
    /// from the equip manager, returning that removal's result. The item is not added to the
    /// inventory here.
    /// </summary>
    public bool UnEquipItem(fcItemInfo item_info)
    {
        if (_item_deck_list.ContainsKey(_cur_deck_type))
        {
            if (_item_deck_list[_cur_deck_type].Contains(item_info.p_uid))
            {
                _item_deck_list[_cur_deck_type].Remove(item_info.p_uid);
            }
        }

        item_info.SetItemDeck(_cur_deck_type, false);
        return _equip_manager.RemoveItem(item_info, 1);
    }

    /// <summary>
    /// Adds to the equip manager, clears the new-item mark, and records the uid once in the current
    /// deck when that deck has a key. It then sets the item's deck flag and refreshes UI
    /// notifications if the base view exists.
    /// </summary>
    public void EquipItem(fcItemInfo item_info)
    {
        _equip_manager.AddItem(item_info);

        item_info.p_is_new_item = false;

        if (_item_deck_list.ContainsKey(_cur_deck_type))
        {
            if (!_item_deck_list[_cur_deck_type].Contains(item_info.p_uid))
            {
                _item_deck_list[_cur_deck_type].Add(item_info.p_uid);
            }
        }

        item_info.SetItemDeck(_cur_deck_type, true);

        if (fcSingleton<fcUIManager>.Instance.p_base_view != null)
        {
            fcSingleton<fcUIManager>.Instance.p_base_view.Check_Notify();
        }
    }

    /// <summary>
    /// Rebuilds the deck dictionary with an empty list for every deck type except None and values
    /// at or above Equip_Deck_Count.
    /// </summary>
    public void ClearItemDeck()
    {
        _item_deck_list.Clear();

        // fcE_ITEM_DECK_TYPE에서 덱 종류를 한번에 체크하기 위해 갯수 기준으로 반복문을 돌린다.
        // fcE_ITEM_DECK_TYPE의 인덱스가 변경되면 반복문도 변경해줘야 한다.
        foreach (fcE_ITEM_DECK_TYPE enum_type in System.Enum.GetValues(typeof(fcE_ITEM_DECK_TYPE)))
        {
            if (enum_type == fcE_ITEM_DECK_TYPE.None || enum_type >= (fcE_ITEM_DECK_TYPE)fcE_ITEM_DECK_TYPE.Equip_Deck_Count)
                continue;

            if (!_item_deck_list.ContainsKey(enum_type))
            {
                _item_deck_list.Add(enum_type, new List<ulong>());
            }
        }
    }

    /// <summary>
    /// Moves every equipped item to the inventory with position 0 and tells the hero view to
    /// unequip it. Removal from the equip list waits until after the loop so the indexed loop is
    /// not disturbed. The new deck's items are then moved back from the inventory to their data
    /// positions; uids not found in the inventory are skipped.
    /// </summary>
    public void ChangeItemDeck(fcE_ITEM_DECK_TYPE type)
    {
        List<fcItemInfo> deck_change_list = new List<fcItemInfo>();
        for (int i = 0; i < _equip_manager.p_item_count; i++)
        {
            fcItemInfo cur_equip_info = _equip_manager.p_item_list[i];
            cur_equip_info.p_position = 0;
            _inven_item_manamger.AddItem(cur_equip_info);

            fcSingleton<fcUIManager>.Instance.HeroViewEquip(cur_equip_info.p_data, false);

            deck_change_list.Add(cur_equip_info);
        }

        foreach (fcItemInfo equip_info in deck_change_list)
        {
            _equip_manager.RemoveItem(equip_info, 1);
        }

        _cur_deck_type = type;

        if (_item_deck_list.ContainsKey(_cur_deck_type))
        {
            for (int i = 0; i < _item_deck_list[_cur_deck_type].Count; i++)
            {
                fcItemInfo inven_info = _inven_item_manamger.FindItem(_item_deck_list[_cur_deck_type][i]);
                if (inven_info == null)
                {
                    continue;
                }
                inven_info.p_position = inven_info.p_data.GetItemPosition();
                inven_info._show_equip_effect = true;
                _inven_item_manamger.RemoveItem(inven_info, 1);
                _equip_manager.AddItem(inven_info);
                fcSingleton<fcUIManager>.Instance.HeroViewEquip(inven_info.p_data, true);
            }
        }
    }

    // 다른 장비슬롯에 하나의 아이템을 장착할때
    public void ChangeItemDeck_OneItem(UInt64 old_uid, UInt64 new_uid)
    {
        // Replaces the old uid with the new one in every deck containing it, and marks the new
        // item as in that deck.
        foreach(var pair in _item_deck_list)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (old_uid == pair.Value[i])
                {
                    pair.Value[i] = new_uid;
                    fcItemInfo equip_item = fcSingleton<fcPlayerInfo>.Instance.FindItem(new_uid);
                    if (equip_item != null)
                    {
                        equip_item.SetItemDeck(pair.Key, true);
                    }
                }
            }
        }
    }

	/// <summary>
	/// The table value for this grade and skill level is multiplied by the stack count; zero adds
	/// nothing. Abnormals with a nonzero rate value go to the rate layer, others to the flat layer.
	/// Example: a value of 5 with 3 stacks adds 15.
	/// </summary>
	public void AddStatAbnormal(fcDataInfoAbnormal data_abnormal, int skill_level, int grade, bool is_set, int stack_count = 1)
	{
        float abnormal_value = data_abnormal.GetAbnormalValue(grade, skill_level) * stack_count;
        if(abnormal_value != 0)
        {
            fcE_CHARACTER_STAT_TYPE character_stat_type = data_abnormal._character_stat_type;
            if (data_abnormal._rate_value != 0)
            {
                _stat_rate.AddStat(character_stat_type, abnormal_value, is_set);
            }
            else
            {
                _stat_add.AddStat(character_stat_type, abnormal_value, is_set);
            }
        }
    }

    public void AddItemStat(fcE_CHARACTER_STAT_TYPE stat_type, float stat_value, bool is_set)
    {
        _stat_add.AddStat(stat_type, stat_value, is_set);
    }

    /// <summary>
    /// Stats the data manager marks as percent-valued are already percentages, so the value is
    /// added to the flat layer; all other stats get it as a rate.
    /// </summary>
    public void AddPercentStat(fcE_CHARACTER_STAT_TYPE stat_type, float add_value, bool is_set)
	{
        if (fcDataManager.IsPercentValue(stat_type))
        {
            _stat_add.AddStat(stat_type, add_value, is_set);
        }
        else
        {
            _stat_rate.AddStat(stat_type, add_value, is_set);
        }
	}

	/// <summary>
	/// The cooldown restarts immediately for skills without a ready time or when called for a
	/// waiting skill; condition completion runs in every case.
	/// </summary>
	public virtual void StartSkill(fcSkill skill, bool is_wait = false)
	{
        if (skill.p_data_skill._ready_time <= 0 || is_wait)
        {
            skill.ResetCooltime(true);
        }
        skill.CompleteConditionSkill();
	}

    /// <summary>
    /// Passive abnormals change stats only when they name a stat type, and always as a single
    /// stack.
    /// </summary>
    public virtual void ApplySkillPassiveAbnormal(fcDataInfoAbnormal data_abnormal, int skill_level, int grade)
	{
        if (data_abnormal._character_stat_type != fcE_CHARACTER_STAT_TYPE.None)
        {
            AddStatAbnormal(data_abnormal, skill_level, grade, true);
        }
	}

    /// <summary>
    /// An empty path is ignored, and a new path needs at least two points. A new path replaces the
    /// old one and resets segment state; otherwise the points are appended. With a GameObject, the
    /// start of a new path is adjusted to the character's current position as described below.
    /// </summary>
    public void SetMovePath(Vector2[] path_pos, bool is_start)
    {
        if (path_pos.Length == 0)
            return;

        if (is_start && path_pos.Length <= 1)
            return;
        
        Vector2 dir = Vector2.zero;

        if (m_GameObject != null)
        {
            Vector2 my_pos = new Vector2(this.p_Position.x, this.p_Position.z);
            if (is_start)
            {
                // 이 위치로 먼저 가고 다음 위치로 달리도록 서버에 알려줬기 때문에 이동 중인 경로(0번째와 1번째 경로)와 비교해서 처리해야 한다.
                if (this.m_AnimationController.p_CurrentAnimName.Contains(fcCharacter.BASE_ANI_RUN) && (_path_index + 1 < _path_positions.Count))
                {
                    path_pos[0] = new Vector2(this.p_Position.x, this.p_Position.z);
                    dir = _path_positions[_path_index + 1] - _path_positions[_path_index];
                    dir.Normalize();

                    List<Vector2> cutting_list = new List<Vector2>();
                    cutting_list.Add(path_pos[0]);
                    bool is_check_dot = false;
                    for (int i = 1; i < path_pos.Length - 1; i++)
                    {
                        if (!is_check_dot)
                        {
                            Vector2 next_dir = path_pos[i] - my_pos; 
                            // 아직 달려야 할 이동 경로 다음 위치가 현재 위치보다 뒤쪽에 있다면 dot 체크해서 끊어버림
                            if (next_dir.sqrMagnitude > 1f)
                            {
                                is_check_dot = true;
                                cutting_list.Add(path_pos[i]);
                            }
                            else
                            {
                                next_dir.Normalize();
                                if (Vector2.Dot(next_dir, dir) > 0)
                                {
                                    is_check_dot = true;
                                    cutting_list.Add(path_pos[i]);
                                }
                            }
                        }
                        else
                        {
                            cutting_list.Add(path_pos[i]);
                        }
                    }

                    cutting_list.Add(path_pos[path_pos.Length - 1]);
                    path_pos = cutting_list.ToArray();
                }
                else
                {
                    // When not running, a first point within 1.2 units is replaced by the current
                    // position. Example: 0.8 units away starts from where the character stands,
                    // with no small correction step.
                    float my_distance = (my_pos - path_pos[0]).magnitude;
                    // 몬스터가 서버에서는 이미 참조 캐릭터 반경 안으로 들어섰다고 간주하고 더이상 추적하지 않지만
                    // 클라이언트에서는 참조 캐릭터까지 가려다가 참조 캐릭터 약간 앞에 서게 되었을 때
                    // 8.0f(반경) - 1.0f(protocol_speed * share_time) 해서 7.0f까지는 가려 함
                    // 그래서 추적할지 말지 판단하면 몬스터는 추적을 했고 서버에서 전송한 몬스터의 첫 번째 좌표대로라면 몬스터는 클라이언트에서 속도 바꿔버림
                    if (my_distance < 1.2f)
                    {
                        path_pos[0] = new Vector2(this.p_Position.x, this.p_Position.z);
                    }
                }
            }
        }
        
        if (is_start)
        {
            _path_positions.Clear();
        }
        
        _path_positions.AddRange(path_pos);
        if (is_start)
        {
            _path_index = 0;
            _path_time = 0f;
            _path_length = 0f;

            // The first segment's length is measured so UpdatePath can turn travelled distance
            // into a ratio.
            dir = _path_positions[_path_index + 1] - _path_positions[_path_index];
            _path_length = dir.magnitude;
        }
    }

    /// <summary>
    /// Fewer than two points counts as arrived. Travelled distance is added and divided by the
    /// segment length, and a zero-length segment counts as done. On overflow it moves at most one
    /// segment per call, carrying the excess. Example: segments of 2 and 3 at 1.8 plus 0.5 move to
    /// the second segment at 0.3, ratio 0.1. On the last segment it snaps to the end, clears the
    /// path and returns true.
    /// </summary>
    public virtual bool UpdatePath(float delta_time, ref Vector2 dir)
    {
        if (_path_positions.Count < 2)
        {
            return true;
        }

        Vector2 position = Vector2.zero;
        
        _path_time += delta_time;
        float ratio = (_path_length > 0f) ? _path_time / _path_length : 1.0f;
        if (ratio >= 1.0f)
        {
            int next_index = _path_index + 2;
            if (next_index < _path_positions.Count)
            {
                _path_index++;
                _path_time = _path_time - _path_length;
                dir = _path_positions[_path_index + 1] - _path_positions[_path_index];
                _path_length = dir.magnitude;
                ratio = (_path_length > 0f) ? _path_time / _path_length : 1.0f;
            }
            else
            {
                ratio = 1.0f;
                if (_path_index + 1 >= _path_positions.Count - 1)
                {
                    position = _path_positions[_path_index + 1];
                    SetPositionV2(position, true);
                    _path_positions.Clear();
                    return true;
                }
            }
        }

        dir = _path_positions[_path_index + 1] - _path_positions[_path_index];
        dir.Normalize();
        // Vector2.Lerp clamps the ratio to 0..1, so an overflow larger than the next segment stops
        // at that segment's end for this frame.
        position = Vector2.Lerp(_path_positions[_path_index], _path_positions[_path_index + 1], ratio);
        SetPositionV2(position, true);

        return false;
    }
    
    /// <summary>
    /// The abnormal's own effect name and position win. Otherwise the effect manager's default for
    /// the abnormal type is used, and with no default the name is empty and the position Top.
    /// </summary>
    private void GetAbnormalEffect(fcAbnormal abn, out string effect, out fcEffectMarker.eMarkingPosition pos)
    {
        if (abn.p_data_abnormal._effect.Length > 0)
        {
            effect = abn.p_data_abnormal._effect;
            pos = abn.p_data_abnormal._effect_pos;
        }
        else
        {
            fcAbnormalEffctInfo info = fcSingleton<fcEffectManager>.Instance.GetAbnormalEffectInfo(abn.p_data_abnormal._abnormal_type);
            if (info == null)
            {
                effect = string.Empty;
                pos = fcEffectMarker.eMarkingPosition.Top;
            }
            else
            {
                effect = info.buff_effect;
                pos = info.pos;
            }
        }
    }
    /// <summary>
    /// Every fcEffectMarker under the object is asked to run the effect at the given position; an
    /// empty name does nothing. Needs a GameObject.
    /// </summary>
    public void CreateEffect_Maker(fcEffectMarker.eMarkingPosition maker_pos, string effect)
    {
        if (string.IsNullOrEmpty(effect))
            return;

        fcEffectMarker[] effect_marker = m_GameObject.GetComponentsInChildren<fcEffectMarker>() as fcEffectMarker[];
        foreach (fcEffectMarker marker in effect_marker)
        {
            if (marker != null)
            {
                marker.ExecuteEffectMarker((int)maker_pos, effect);
            }
        }
    }

    public void RemoveEffect_Maker(fcEffectMarker.eMarkingPosition maker_pos, string effect)
    {
        if (string.IsNullOrEmpty(effect))
            return;

        fcEffectMarker[] effect_marker = m_GameObject.GetComponentsInChildren<fcEffectMarker>() as fcEffectMarker[];
        foreach (fcEffectMarker marker in effect_marker)
        {
            if (marker != null)
            {
                marker.DestroyEffectMarker((int)maker_pos, effect);
            }
        }
    }
    
    /// <summary>
    /// Stun and Sleep start the stun animation each time. If objects for this effect name already
    /// exist, only the count rises. Otherwise each marker creates the effect, the returned objects
    /// are kept, and the entry is stored with a count of 1.
    /// </summary>
    public void CreateAbnormalEffect(fcAbnormal abn)
    {           
        string effect;
        fcEffectMarker.eMarkingPosition pos;
        
        GetAbnormalEffect(abn, out effect, out pos);

        if (abn.p_data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Stun || abn.p_data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Sleep)
        {
            Play(fcCharacter.BASE_ANI_STUN);
        }
        
        fcAbnormalEffectInfo info = null;
        _effect_object_list.TryGetValue(effect, out info);
        if (info != null)
        {
            ++info.ref_count;
            return;
        }
                
        fcAbnormalEffectInfo effect_info = new fcAbnormalEffectInfo();
        fcEffectMarker[] effect_marker = m_GameObject.GetComponentsInChildren<fcEffectMarker>() as fcEffectMarker[];
        foreach (fcEffectMarker marker in effect_marker)
        {
            if (marker != null && effect.Length > 0)
            {
                fcEffectObject eo = marker.ExecuteEffectMarker((int)pos, effect);
                if (eo != null)
                {
                    effect_info.eo_list.Add(eo);
                }
            }
        }
        
        _effect_object_list.Add(effect, effect_info);
    }

    /// <summary>
    /// Returns to idle only if the character is alive and still playing the stun clip, so a death
    /// or other clip is not overridden. Each call lowers the shared count, and the last one
    /// destroys the objects and removes the entry.
    /// </summary>
    public void RemoveAbnormalEffect(fcAbnormal abn)
    {
        string effect;
        fcEffectMarker.eMarkingPosition pos;
        
        GetAbnormalEffect(abn, out effect, out pos);
        
        if (abn.p_data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Stun || abn.p_data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Sleep)
        {
            if (this.p_live && m_AnimationController != null && m_AnimationController.p_CurrentAnimName == BASE_ANI_STUN)
            {
                Play(BASE_ANI_IDLE);
            }
        }
        
        fcAbnormalEffectInfo info = null;
        _effect_object_list.TryGetValue(effect, out info);
        if (info != null)
        {
            if (info.ref_count > 1)
            {
                --info.ref_count;
                return;
            }

            foreach (fcEffectObject eo in info.eo_list)
            {
                fcSingleton<fcEffectManager>.Instance.DestroyEffect(eo);
            }
            _effect_object_list.Remove(effect);
        }
    }

    /// <summary>
    /// Destroys every tracked effect object regardless of ref counts and empties the dictionary.
    /// </summary>
    private void _RemoveEffectObjectList()
    {
        if (_effect_object_list.Count > 0)
        {
            foreach (fcAbnormalEffectInfo info in _effect_object_list.Values)
            {
                if (info != null)
                {
                    foreach (fcEffectObject eo in info.eo_list)
                    {
                        fcSingleton<fcEffectManager>.Instance.DestroyEffect(eo);
                    }
                }
            }

            _effect_object_list.Clear();
        }
    }

    /// <summary>
    /// Abnormals are cleaned up as on death, stats are rebuilt for battle without setting battle
    /// skills up again, and hp and mana are filled. The character is then placed and set to Wait
    /// without sending the state change.
    /// </summary>
    public virtual void Resurrection(Vector3 pos)
    {
        if (p_abnormal_controller != null)
        {
            p_abnormal_controller.OnDeadAbnoraml();
        }

        _InitStat(true, true);
        SetPosition(pos.x, pos.z, true);
		SetAIState(fcE_AI_STATE.Wait, new fcAIStateParam(null, null, Vector3.zero), false);
    }

    /// <summary>
    /// Bullets start at the body centre pushed out along the facing direction by the collision
    /// radius.
    /// </summary>
    public Vector3 BulletStartPos()
    {
		return p_ObjectCenter + p_dir * p_fRadiusSize;
    }

    public string GetStatValueString(fcE_CHARACTER_STAT_TYPE stat_type)
    {
        return fcDataInfoAbnormal.GetStatValueString(stat_type, GetStatValue(stat_type));
    }

    /// <summary>
    /// The AI file's creation message is shown even when create effects are off. Only summon and
    /// monster respawns spawn an effect, sized by the collision radius.
    /// </summary>
    public void ShowCreateEffect()
    {
        if (m_GameObject != null)
        {
            if (_ai_info != null)
            {
                if (_ai_info.p_create_message.Length > 0 && fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_battle_ui.SetEventMessage(fcSingleton<fcGameText>.Instance.GetText(_ai_info.p_create_message, true), 8.0f);
                }
            }

            if (p_not_create_effect)
                return;
            
            if (_Info._create_type == fcE_CREATE_CHARACTER_TYPE.SummonRespawn)
            {
                fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.CreateSummon, m_GameObject.transform.position, Quaternion.identity, p_fRadiusSize);
            }
            else if (_Info._create_type == fcE_CREATE_CHARACTER_TYPE.MonsterRespawn)
            {
                fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.CreateMonster, m_GameObject.transform.position, Quaternion.identity, p_fRadiusSize);
            }
        }
    }

    /// <summary>
    /// Uses the bullet info of the first frame attack of the clip; no attacks or an empty effect
    /// name means no bullet. Skills aim at the current target only when they use one, plain attacks
    /// always do, and the bullet is stored on the skill.
    /// </summary>
    public void CreateBullet(string ani_name, fcSkill skill, Vector2 target_position)
    {
        List<fcFrameAttack> attack_list = m_AnimationController.GetFrameAttack(ani_name);
        if (attack_list.Count > 0)
        {
            fcBulletInfo bullet_info = attack_list[0].p_bullet_info;
            if (bullet_info._effect_name.Length > 0)
            {
                fcCharacter target = null;
                if (skill != null)
                {
                    if (skill.IsUseTarget())
                        target = p_Target;
                }
                else
                {
                    target = p_Target;
                }

                fcAttackInfo attack_info = new fcAttackInfo(this, target, skill, target_position);
                fcBullet bullet = fcSingleton<fcBattleManager>.Instance.CreateBullet(attack_info, bullet_info, p_Scale);
                if (skill != null)
                {
                    skill.p_bullet = bullet;
                }
            }
        }
    }

    /// <summary>
    /// Each point sum returns 0 unless the equip manager is an equip list, and counts only items of
    /// its own category.
    /// </summary>
    public int GetEquipPoint()
    {
        if (_equip_manager.p_list_type != fcItemManager.eListType.equip)
            return 0;

        int equip_point = 0;
        foreach (fcItemInfo item_info in _equip_manager.p_item_list)
        {
            if (item_info.p_data.p_is_equip_item)
            {
                equip_point += item_info.GetEquipPoint();
            }
        }
        return equip_point;
    }

    public int GetArtifactPoint()
    {
        if (_equip_manager.p_list_type != fcItemManager.eListType.equip)
            return 0;

        int artifact_point = 0;
        foreach (fcItemInfo item_info in _equip_manager.p_item_list)
        {
            if (item_info.p_data.p_is_artifact)
            {
                artifact_point += item_info.p_data.GetArtifactPoint(item_info.p_reinforce_level);
            }
        }
        return artifact_point;
    }

    public int GetAvatarPoint()
    {
        if (_equip_manager.p_list_type != fcItemManager.eListType.equip)
            return 0;

        int avatar_point = 0;
        foreach (fcItemInfo item_info in _equip_manager.p_item_list)
        {
            if (item_info.p_data.p_is_avatar)
            {
                avatar_point += item_info.p_data.GetAvatarPoint(item_info.p_reinforce_level);
            }
        }
        return avatar_point;
    }

    /// <summary>
    /// Sums equipment and artifact points, avatar points when that content is on, and level times
    /// the per-level value. Example: 1000 + 200 with no avatars at level 10 and 5 per level gives
    /// 1250.
    /// </summary>
    public int GetBaseBattlePoint(int player_level)
    {
        int battle_point = GetEquipPoint();
        int artifact_point = GetArtifactPoint();
        battle_point += artifact_point;

        if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Avatar))
        {
            battle_point += GetAvatarPoint();
        }

        battle_point += (player_level * fcSingleton<fcDataManager>.Instance._other_data._battle_point_per_player_level);

        return battle_point;
    }

    /// <summary>
    /// A given deck type uses that deck's skill points; None picks the best deck allowed for battle
    /// point.
    /// </summary>
    public int GetBattlePoint(int player_level, fcE_DECK_TYPE deck_type = fcE_DECK_TYPE.None)
    {
        int battle_point = GetBaseBattlePoint(player_level);
        int skill_point = 0;
        if (deck_type != fcE_DECK_TYPE.None)
        {
            skill_point = p_skill_controller.GetSkillDeckBattlePoint(deck_type);
        }
        else
        {
            fcE_DECK_TYPE best_deck_type = fcE_DECK_TYPE.None;
            skill_point = GetBestSkillDeckBattlePoint(ref best_deck_type);
        }
        battle_point += skill_point;
        return battle_point;
    }

    /// <summary>
    /// Same base value, with skill points taken from the passed skill slot list.
    /// </summary>
    public int GetBattlePoint(int player_level, ref List<fcSkillSlotInfo> skill_list)
    {
        int battle_point = GetBaseBattlePoint(player_level);
        int skill_point = p_skill_controller.GetSkillListBattlePoint(ref skill_list);
        battle_point += skill_point;
        return battle_point;
    }

    /// <summary>
    /// Checks decks from Normal up to but not including Development. Only a strictly higher score
    /// replaces the best, so ties keep the earlier deck, and if no deck scores above 0 the result
    /// is None with 0.
    /// </summary>
    public int GetBestSkillDeckBattlePoint(ref fcE_DECK_TYPE best_deck_type)
    {
        int best_skill_point = 0;
        best_deck_type = fcE_DECK_TYPE.None;
        for (fcE_DECK_TYPE index = fcE_DECK_TYPE.Normal; index < fcE_DECK_TYPE.Development; ++index)
        {
            if (fcSingleton<fcDataManager>.Instance._other_data.EnableBattlePointUseDeckType(index))
            {
                int cur_skill_point = p_skill_controller.GetSkillDeckBattlePoint(index);
                if (cur_skill_point > best_skill_point)
                {
                    best_skill_point = cur_skill_point;
                    best_deck_type = index;
                }
            }
        }
        return best_skill_point;
    }

    /// <summary>
    /// Only skills with a grade above 0 count. Each skill's battle point is scaled by the grade's
    /// rate percent and truncated. Example: 400 at 25 percent adds 100.
    /// </summary>
    public int GetAngleStoneScore()
    {
        int total_point = 0;
        int skill_point = 0;

        foreach(fcSkill skill in p_skill_list.Values)
        {
            if(skill.p_skill_grade > 0)
            {
                int base_point = skill.GetSkillBattlePoint();
                float percent = fcSingleton<fcDataManager>.Instance._other_data.GetEndlessDungeonAngelstonePointRate(skill.p_skill_grade) *0.01f;
                skill_point = (int)(base_point *percent);
                total_point += skill_point;
            }
        }

        return total_point;
    }

    /// <summary>
    /// Returns an empty string without an AI file or without an entry for the skill key.
    /// </summary>
    public string GetUseSkillMessage(int skill_key)
    {
        if (_ai_info == null)
            return string.Empty;

        fcSkillEnableInfo skill_info = _ai_info.FindSkillEnableInfo(skill_key);
        if (skill_info == null)
            return string.Empty;
        
        return skill_info.use_message;
    }

    /// <summary>
    /// For the viewer's own team, or when the local hero is an observer, hiding starts an alpha
    /// timer instead of removing the character, and unhiding starts the return timer. For enemies,
    /// each direct child object is deactivated or reactivated.
    /// </summary>
    public void SetHide(bool is_my_team, bool set)
    {     
        if(is_my_team || fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)
        {
            if(set)
            {
                fcTimer_CharacterAlpha.Begin(m_GameObject, 0.5f, 0.4f);
            }
            else
            {
                fcTimer_CharacterAlpha_Return.Begin(m_GameObject, 0.3f, 1.0f);
            }
        }
        else
        {
            foreach (Transform childTransform in m_GameObject.transform)
            {
                if (set)
                    childTransform.gameObject.SetActive(false);
                else
                    childTransform.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Deck에 장착한 아이템인지 체크한다.
    /// </summary>
    /// <param name="item_no"></param>
    /// <returns>true: 장착, false: 미장착</returns>
    public bool IsDeckItem(ulong item_no)
    {
        // Searches every deck, not only the current one, so an item in any deck counts.
        foreach (var item in _item_deck_list.Values)
        {
            if (item.Contains(item_no))
            {
                return true;
            }
        }
        return false;
    }
}
