/*
 * Holds many lookup tables and tuning values as fields of one object, most created empty by their
 * field initializers so they never start null. The constructor then fills most of the collection
 * arrays, whose slots C# leaves null, with a fresh dictionary or list per slot, and resets the
 * three 33-slot stat arrays. The properties at the end return the same collection instances the
 * fields hold, so a caller that adds to one changes this object's state. Those with setters also
 * let a caller swap in a whole new collection.
 */
using System.Collections.Generic;

public partial class fcOtherData
{ 
    /// <summary>
    /// Public field with a starting value of 20; any code can overwrite it directly, since no
    /// property guards it.
    /// </summary>
    public float _force_move_speed = 20.0f;
    private Dictionary<fcE_SUB_MISSION_TYPE, int> _sub_mission_restriction_level = new Dictionary<fcE_SUB_MISSION_TYPE, int>();
    /// <summary>
    /// Starts at 30 and, like the other public fields here, is read and written without an
    /// accessor.
    /// </summary>
    public int _game_tip_image_rate = 30;
    public List<string> _channel_name_list = new List<string>();
    public string _main_ui_heroview = string.Empty;

    private Dictionary<fcE_SUB_MISSION_TYPE, List<int>> _mapkey_list = new Dictionary<fcE_SUB_MISSION_TYPE, List<int>>();

    private List<fcIntParams> _worldboss_raking_reward = new List<fcIntParams>();
    public List<int> _guildmatch_show_message_times = new List<int>();

    /// <summary>
    /// These three arrays each have 4 slots, the same bound the constructor's first loop uses. The
    /// constructor does not touch them, so every entry stays 0 until something writes it.
    /// </summary>
    public int[] _battle_point_per_skill_reinforce = new int[4];
    public int[] _skill_add_value_per_reinforce = new int[4];
    public int[] _skill_reinforce_need_material_key = new int[4];

    public List<fcE_LANGUAGE_TYPE> _not_supprt_language_list = new List<fcE_LANGUAGE_TYPE>();
    public List<string> _country_codes = new List<string>();

    private Dictionary<fcE_CHARACTER_TYPE, fcDataInfoCharacter> _player_character_list = new Dictionary<fcE_CHARACTER_TYPE, fcDataInfoCharacter>();
    private Dictionary<int, fcDataRandomGroup> _DataRandomGroupList = new Dictionary<int, fcDataRandomGroup>();
    private Dictionary<int, fcDataRandomShop> _data_random_shop_list = new Dictionary<int, fcDataRandomShop>();
    private Dictionary<fcE_ITEM_GRADE, int> _option_change_cost = new Dictionary<fcE_ITEM_GRADE, int>();
    private Dictionary<fcE_ITEM_GRADE, int> _equipItem_sales_price = new Dictionary<fcE_ITEM_GRADE, int>();
    private Dictionary<int, Dictionary<int, int>> _attendance_list = new Dictionary<int, Dictionary<int, int>>();
    private Dictionary<fcE_STAMINA_TYPE, int> _mission_info_stamina_maximum = new Dictionary<fcE_STAMINA_TYPE, int>();
    private Dictionary<fcE_STAMINA_TYPE, int> _mission_info_stamina_recovery_time = new Dictionary<fcE_STAMINA_TYPE, int>();
    /// <summary>
    /// An array of four dictionaries whose values are arrays of lists. The constructor creates only
    /// the four outer dictionaries; each List&lt;fcDataInfoItem&gt;[] stored as a value, and the
    /// lists inside it, must be created by whoever adds the entry.
    /// </summary>
    private Dictionary<int, List<fcDataInfoItem>[]>[] _drop_equip_item_list = new Dictionary<int, List<fcDataInfoItem>[]>[4];
    private Dictionary<int, List<fcDataInfoItem>[]>[] _drop_avatar_item_list = new Dictionary<int, List<fcDataInfoItem>[]>[4];
    /// <summary>
    /// Unlike the two fields above, this is a single dictionary rather than a 4-slot array, so it
    /// is ready from the initializer and the constructor leaves it alone.
    /// </summary>
    private Dictionary<int, List<fcDataInfoItem>[]> _drop_artifact_item_list = new Dictionary<int, List<fcDataInfoItem>[]>();
    private Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>> _artifact_combination_item_list = new Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>>();
    private Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>> _ancient_artifact_combination_item_list = new Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>>();
    private Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>> _all_artifact_item_list = new Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>>();
    
    /// <summary>
    /// Each of the four slots gets its own empty dictionary in the constructor's first loop, so
    /// indexes 0 to 3 are usable at once.
    /// </summary>
    private Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>>[] _avatar_combination_item_list = new Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>>[4];
    private Dictionary<int, List<fcDataInfoSkill>>[] _drop_skill_list = new Dictionary<int, List<fcDataInfoSkill>>[4];
    private List<fcDataInfoSkill>[] _drop_all_skill_list = new List<fcDataInfoSkill>[4];
    /// <summary>
    /// A jagged 4 by 4 array. The constructor creates the four inner arrays and all sixteen lists,
    /// so any [i][j] with both indexes in 0 to 3 is a ready empty list, and any other index throws
    /// IndexOutOfRangeException.
    /// </summary>
    private List<fcDataInfoSkill>[][] _skillstone_type_item_list = new List<fcDataInfoSkill>[4][];
    private Dictionary<fcE_CHARACTER_STAT_TYPE, List<int>> _equip_item_reinforce_value = new Dictionary<fcE_CHARACTER_STAT_TYPE, List<int>>();
    private Dictionary<fcE_CHARACTER_STAT_TYPE, List<int>> _artifact_item_reinforce_value = new Dictionary<fcE_CHARACTER_STAT_TYPE, List<int>>();
    private Dictionary<fcE_ITEM_GRADE, fcIntParams> _item_reinforce_battle_point = new Dictionary<fcE_ITEM_GRADE, fcIntParams>();
    private Dictionary<int, List<int>> _item_grade_drop_probability = new Dictionary<int, List<int>>();
    private Dictionary<fcE_CHARACTER_TYPE, List<fcDataInfoSkill>> _character_start_skill = new Dictionary<fcE_CHARACTER_TYPE, List<fcDataInfoSkill>>();
    private Dictionary<fcE_CHARACTER_TYPE, List<int>> _tutorial_skill_key = new Dictionary<fcE_CHARACTER_TYPE, List<int>>();
    private Dictionary<int, int> _skill_grade_upgrade_gold_cost = new Dictionary<int, int>();
    private Dictionary<int, int> _skill_grade_upgrade_skillstone_cost = new Dictionary<int, int>();
    private Dictionary<int, int> _skill_grade_upgrade_material_cost = new Dictionary<int, int>();
    private Dictionary<int, int> _index_restriction_level_info = new Dictionary<int, int>();
    public Dictionary<int, int> _normal_mission_restriction_level = new Dictionary<int, int>();
    /// <summary>
    /// Indexes 0 to 32 are valid in all three arrays. The constructor's second loop hard-codes the
    /// same 33, so a change to these lengths has to be made there too.
    /// </summary>
    private int[] _stat_min_value = new int[33];
    private int[] _stat_max_value = new int[33];
    private bool[] _stat_bool_value = new bool[33];
    private Dictionary<fcE_CHARACTER_TYPE, Dictionary<int, fcRewardData>> _hero_level_up_angelstone_reward = new Dictionary<fcE_CHARACTER_TYPE, Dictionary<int, fcRewardData>>();
    /// <summary>
    /// The key pairs a sub-mission type with an int. KeyValuePair compares by both fields, so a
    /// lookup hits only when both the type and the number match a stored key.
    /// </summary>
    private Dictionary<KeyValuePair<fcE_SUB_MISSION_TYPE, int>, Dictionary<int, int>> _mission_init_cost = new Dictionary<KeyValuePair<fcE_SUB_MISSION_TYPE, int>, Dictionary<int, int>>();
    private Dictionary<fcE_STAMINA_TYPE, Dictionary<int, int>> _stamina_purchase_cost = new Dictionary<fcE_STAMINA_TYPE, Dictionary<int, int>>();
    private Dictionary<string, string> _currency_image_list = new Dictionary<string, string>();
    private Dictionary<fcE_GAME_CONTENTS_TYPE, bool> _game_contents_onoff_list = new Dictionary<fcE_GAME_CONTENTS_TYPE, bool>();
    private Dictionary<fcE_CHARACTER_TYPE, List<int>> _create_hero_man_equip_item_key_list = new Dictionary<fcE_CHARACTER_TYPE, List<int>>();
    private Dictionary<fcE_CHARACTER_TYPE, Dictionary<int, List<fcDataInfoItem>>> _legend_item_list = new Dictionary<fcE_CHARACTER_TYPE, Dictionary<int, List<fcDataInfoItem>>>();
    private Dictionary<fcE_CHARACTER_VIEW_TYPE, Dictionary<fcE_CHARACTER_TYPE, float>> _hero_character_view_scale = new Dictionary<fcE_CHARACTER_VIEW_TYPE, Dictionary<fcE_CHARACTER_TYPE, float>>();
    /// <summary>
    /// Only the two-slot array itself is created here, and the constructor does not fill it, so
    /// both slots read as null until some code assigns a dictionary to them.
    /// </summary>
    private Dictionary<fcE_CHARACTER_TYPE, Dictionary<fcE_ITEM_EQUIP_TYPE, List<fcCharacterView_ReinforceEffect>>>[] _hero_character_view_reinforce_effect = new Dictionary<fcE_CHARACTER_TYPE, Dictionary<fcE_ITEM_EQUIP_TYPE, List<fcCharacterView_ReinforceEffect>>>[2];
    private Dictionary<fcE_ITEM_GRADE, fcIntParams> _artifact_info = new Dictionary<fcE_ITEM_GRADE, fcIntParams>();
    private Dictionary<fcE_ITEM_GRADE, Dictionary<int, fcIntParams>> _artifact_trans_info = new Dictionary<fcE_ITEM_GRADE, Dictionary<int, fcIntParams>>();
    private Dictionary<fcE_ITEM_GRADE, fcIntParams> _artifact_dismantle_cost = new Dictionary<fcE_ITEM_GRADE, fcIntParams>();
    private Dictionary<fcE_ITEM_GRADE, Dictionary<fcE_ITEM_GRADE, fcIntParams>> _artifact_reinforce_apply_exp_list = new Dictionary<fcE_ITEM_GRADE, Dictionary<fcE_ITEM_GRADE, fcIntParams>>();
    public Dictionary<fcE_ITEM_GAMEPOINT_TYPE, fcDataInfoItem> _gamepoint_type_list = new Dictionary<fcE_ITEM_GAMEPOINT_TYPE, fcDataInfoItem>();
    private Dictionary<fcE_ITEM_GAMEPOINT_TYPE, string> _gamepoint_type_icon_list = new Dictionary<fcE_ITEM_GAMEPOINT_TYPE, string>();
    private Dictionary<int, int> _vip_point_list = new Dictionary<int, int>();
    /// <summary>
    /// A list of pairs rather than a dictionary, so the same int may appear more than once and
    /// entries keep the order they were added in.
    /// </summary>
    private List<KeyValuePair<int, string>> _option_color = new List<KeyValuePair<int, string>>();
    private Dictionary<int, fcIntParams> _avatar_reinforce_info = new Dictionary<int, fcIntParams>();
    private Dictionary<fcE_ITEM_GRADE, int> _avatar_upgrade_cost = new Dictionary<fcE_ITEM_GRADE, int>();
    private Dictionary<fcE_ITEM_GRADE, fcIntParams> _avatar_transfer_cost = new Dictionary<fcE_ITEM_GRADE, fcIntParams>();
    private List<fcDataInfoItem> _frame_list = new List<fcDataInfoItem>();
    private List<fcIntParams> _deathmatch_open_time = new List<fcIntParams>();
    /// <summary>
    /// Stored as a list of pairs, which keeps insertion order and permits repeated keys, unlike the
    /// dictionaries around it.
    /// </summary>
    public List<KeyValuePair<int, int>> _deathmatch_start_rating = new List<KeyValuePair<int, int>>();
    public List<int> _training_zone_monster_key = new List<int>();
    public List<int> _training_zone_kill_count = new List<int>();
    public List<fcIntParams> _deathmatch_ranking_reward = new List<fcIntParams>();
    public List<fcE_DECK_TYPE> _battle_point_use_deck_type = new List<fcE_DECK_TYPE>();
    private Dictionary<int, Dictionary<int, fcIntParams>> _worldboss_step_info = new Dictionary<int, Dictionary<int, fcIntParams>>();
    private Dictionary<fcE_ITEM_GRADE, fcReinforceCostInfo> _reinforce_cost_list = new Dictionary<fcE_ITEM_GRADE, fcReinforceCostInfo>();
    private Dictionary<fcE_ITEM_GRADE, fcReinforceCostInfo> _decompose_reward_list = new Dictionary<fcE_ITEM_GRADE, fcReinforceCostInfo>();
    private Dictionary<fcE_CHARACTER_TYPE, fcCharacterStateInfo> _character_state_info = new Dictionary<fcE_CHARACTER_TYPE, fcCharacterStateInfo>();
    /// <summary>
    /// Seven slots, each given an empty list by the constructor's last loop, so indexes 0 to 6 can
    /// be added to without a null check.
    /// </summary>
    private List<int>[] _daily_dungeon_group_key = new List<int>[7];
    private Dictionary<int, List<fcDataInfoMission>> _daily_dungeon_mission_key = new Dictionary<int,List<fcDataInfoMission>>();
    private List<fcGameTipInfo> _game_tip_list = new List<fcGameTipInfo>();
    private Dictionary<int, fcIntParams> _angelstone_point = new Dictionary<int,fcIntParams>();
    private Dictionary<int, fcEndlessDungeonRewardInfo> _endless_dungeon_reward_info = new Dictionary<int, fcEndlessDungeonRewardInfo>();
    private Dictionary<int, fcGuildMatchMapInfo> _guildmatch_map_info = new Dictionary<int, fcGuildMatchMapInfo>();
    private Dictionary<int, fcGuildMatchReward> _guildmatch_reward_info = new Dictionary<int, fcGuildMatchReward>();
    private Dictionary<int, fcGuildMatchTime> _guildmatch_time_info = new Dictionary<int, fcGuildMatchTime>();
    /// <summary>
    /// A single object, created here; the property p_guildmatch_stage_info can replace it, after
    /// which earlier references point to the old instance.
    /// </summary>
    private fcGuildMatchStage _guildmatch_stage_info = new fcGuildMatchStage();
    private List<fcGuildMatchBuff> _guildmatch_buff_info = new List<fcGuildMatchBuff>();
    private Dictionary<int, List<fcGuildMatchHeroKillReward>> _guildmatch_herokill_reward_info = new Dictionary<int, List<fcGuildMatchHeroKillReward>>();
    private List<fcGuildMatchTower> _guildmatch_tower = new List<fcGuildMatchTower>();

    private Dictionary<int, int> _skill_reinforce_max_level = new Dictionary<int, int>();
    private List<fcSkillReinforceNeedMaterialInfo> _skill_reinforce_material_Info = new List<fcSkillReinforceNeedMaterialInfo>();
    /// <summary>
    /// Starts at 9999 and is public, so other code may lower it directly.
    /// </summary>
    public int _skill_reinforce_limit_grade = 9999;
    private Dictionary<fcE_ITEM_SKILLSTONE_TYPE, int> _skill_transcendence_material = new Dictionary<fcE_ITEM_SKILLSTONE_TYPE, int>();

    /// <summary>
    /// The expression evaluates to 420 when the object is built; being public and float, it can be
    /// reassigned afterwards.
    /// </summary>
    public float _battlezone_debuff_start_time = 7 * 60;
    public float _battlezone_debuff_accumulation_time = 30;
    private Dictionary<int, int> _sell_item_price = new Dictionary<int, int>();
    private Dictionary<fcE_SUB_MISSION_TYPE, int> _mission_clear_time = new Dictionary<fcE_SUB_MISSION_TYPE, int>();
    private Dictionary<fcE_SUB_MISSION_TYPE, bool> _mission_auto_replay = new Dictionary<fcE_SUB_MISSION_TYPE, bool>();
    private Dictionary<fcE_SUB_MISSION_TYPE, bool> _mission_auto_resurrection = new Dictionary<fcE_SUB_MISSION_TYPE, bool>();
    public List<fcIntParams> _rankingmatch_ranking_reward = new List<fcIntParams>();
    private Dictionary<int, fcIntParams> _rankingmatch_matching_rate = new Dictionary<int, fcIntParams>();
    private List<fcRankingMatchDummy> _rankingmatch_dummy_list = new List<fcRankingMatchDummy>();
    private Dictionary<fcE_RANKING_TYPE, fcRankingResetTime> _ranking_reset_time = new Dictionary<fcE_RANKING_TYPE, fcRankingResetTime>();
    private Dictionary<fcE_RANKING_TYPE, fcTimeContentsInfo> _time_contents_info = new Dictionary<fcE_RANKING_TYPE, fcTimeContentsInfo>();
    private List<int> _dismantle_item_key = new List<int>();
    private List<fcDailyStaminaTime> _daily_stamina_time = new List<fcDailyStaminaTime>();
    private List<fcQuickMenuInfo> _pvp_menu_list = new List<fcQuickMenuInfo>();
    private List<fcQuickMenuInfo> _pve_menu_list = new List<fcQuickMenuInfo>();
    private List<int> _random_shop_reset_time = new List<int>();
    /// <summary>
    /// Nested by sub-quest type and then quest type, so a lookup needs both keys and the outer
    /// entry must exist before the inner one can be read.
    /// </summary>
    private Dictionary<fcE_SUB_QUEST_TYPE, Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest>> _quests = new Dictionary<fcE_SUB_QUEST_TYPE, Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest>>();
    /// <summary>
    /// Each service type maps to a list of string pairs, which keeps order and allows repeated keys
    /// within one service type.
    /// </summary>
    private Dictionary<fcE_SERVICE_TYPE, List<KeyValuePair<string, string>>> _server_gametext = new Dictionary<fcE_SERVICE_TYPE, List<KeyValuePair<string, string>>>();
    private Dictionary<fcE_ITEM_TYPE, Dictionary<fcE_ITEM_GRADE, int>> _trade_market_tradable_item = new Dictionary<fcE_ITEM_TYPE, Dictionary<fcE_ITEM_GRADE, int>>();
    private Dictionary<int, fcIntParams> _avatar_reinforce_add_value = new Dictionary<int, fcIntParams>();
    private List<fcDataInfoShop> _free_shopdata_list = new List<fcDataInfoShop>();

    /// <summary>
    /// Builds the per-slot contents of the array fields. The field initializers run before this
    /// body, so the arrays already exist and only their elements are set here.
    /// </summary>
    public fcOtherData()
    {
        // The bound of 4 matches the lengths declared for the five arrays filled in this loop; a
        // longer array would keep null slots past index 3.
        for (int i = 0; i < 4; ++i)
        {
            _drop_equip_item_list[i] = new Dictionary<int, List<fcDataInfoItem>[]>();
            _drop_avatar_item_list[i] = new Dictionary<int, List<fcDataInfoItem>[]>();
            _drop_skill_list[i] = new Dictionary<int, List<fcDataInfoSkill>>();

            _drop_all_skill_list[i] = new List<fcDataInfoSkill>();
            _avatar_combination_item_list[i] = new Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>>();


            // Each outer slot gets its own 4-element inner array, and the nested loop below gives
            // every one of the 4 inner slots its own list, 16 lists in all.
            _skillstone_type_item_list[i] = new List<fcDataInfoSkill>[4];
            for (int j = 0; j < 4; ++j)
            {
                _skillstone_type_item_list[i][j] = new List<fcDataInfoSkill>();
            }
        }

        // Writes 0, 0 and false to each of the 33 slots of the three stat arrays. These are the
        // values new arrays already hold, so after construction every stat slot reads as zero or
        // false.
        for (int i = 0; i < 33; ++i)
        {
            _stat_min_value[i] = 0;
            _stat_max_value[i] = 0;
            _stat_bool_value[i] = false;
        }
       
        // Seven iterations, matching the length of _daily_dungeon_group_key, each giving its slot
        // a separate empty list.
        for(int i = 0; i < 7; ++i)
        {
            _daily_dungeon_group_key[i] = new List<int>();
        }
    }

    /// <summary>
    /// The getter hands back the live nested dictionary. Callers can change its contents but, with
    /// no setter, cannot replace the instance.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> p_attendance_list { get { return _attendance_list; } }
	public Dictionary<fcE_ITEM_GRADE, List<fcDataInfoItem>> p_all_artifact_item_list   { get { return _all_artifact_item_list; } }
	/// <summary>
	/// The setter swaps the whole dictionary. Any caller still holding the reference from an
	/// earlier get keeps the old one and no longer sees updates made through this property.
	/// </summary>
	public Dictionary<fcE_CHARACTER_TYPE, Dictionary<int, List<fcDataInfoItem>>> p_legend_item_list { get { return _legend_item_list; } set { _legend_item_list = value; } }
    public Dictionary<int, int> p_vip_point_list { get { return _vip_point_list; } set { _vip_point_list = value; } }
    public List<fcDataInfoItem> p_frame_list { get { return _frame_list; } set { _frame_list = value; } }
    public List<fcIntParams> p_deathmatch_open_time { get { return _deathmatch_open_time; } }
    public Dictionary<int, fcEndlessDungeonRewardInfo> p_endless_dungeon_reward_info { get { return _endless_dungeon_reward_info; } set { _endless_dungeon_reward_info = value; } }
	public Dictionary<int, fcGuildMatchMapInfo> p_guildmatch_map_info { get {return _guildmatch_map_info;} set{_guildmatch_map_info = value;}}
	public fcGuildMatchStage p_guildmatch_stage_info { get {return _guildmatch_stage_info;} set{_guildmatch_stage_info = value;}}
	public List<fcGuildMatchBuff> p_guildmatch_buff_info { get {return _guildmatch_buff_info;} set{_guildmatch_buff_info = value;}}
	public Dictionary<int, List<fcGuildMatchHeroKillReward>> p_guildmatch_herokill_reward_info { get {return _guildmatch_herokill_reward_info;}set{_guildmatch_herokill_reward_info = value;}}
	public List<fcGuildMatchTower> p_guildmatch_tower { get {return _guildmatch_tower;}set{_guildmatch_tower = value;}}
    /// <summary>
    /// Getter only: the list can be added to or cleared through the returned reference, but the
    /// field always keeps the instance made at construction.
    /// </summary>
    public List<int> p_dismantle_item_key_list { get { return _dismantle_item_key; } }
    public List<fcDailyStaminaTime> p_daily_stamina_time { get { return _daily_stamina_time; } }
    public List<fcQuickMenuInfo> p_pvp_menu_list { get { return _pvp_menu_list; } }
    public List<fcQuickMenuInfo> p_pve_menu_list { get { return _pve_menu_list; } }
    public List<int> p_random_shop_reset_time { get { return _random_shop_reset_time; } }
    public Dictionary<fcE_SUB_QUEST_TYPE, Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest>> p_quests { get { return _quests; } }
    /// <summary>
    /// The setter replaces the list instance; code that cached the earlier list is left with the
    /// old one.
    /// </summary>
    public List<fcDataInfoShop> p_free_shopdata { get { return _free_shopdata_list; }set{_free_shopdata_list=value;} }
}
