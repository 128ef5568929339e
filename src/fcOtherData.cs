public partial class fcOtherData
{
	/// <summary>
	/// No field in this class has an initializer, so a new instance holds zero in every int and
	/// float field and null in every string and object field until something assigns it. Every
	/// field except the two private debuff keys is public and can be written from any code.
	/// </summary>
	public int _max_hero_level;
	public int _max_player_level;
	public int _skill_initialization_cash;
	public int _max_item_reinforce;
	public int _max_artifact_reinforce;
	public int _max_avatar_reinforce_option;
	public int _max_artifact_transcendence;
	public int _goldcost_for_create_guild;
	public int _resurrection_cost;
	public int _resurrection_cost_in_battlezone;
	public float _search_monster_distance;
	public float _alert_enemy_distance;
	public float _hero_trace_target_distance;
	public float _hero_trace_target_hero_distance;
	public float _monster_trace_target_distance;
	public float _monster_trace_target_distance_in_battlezone;
	public float _add_event_distance;
	/// <summary>
	/// Each key here is a plain int, and the matching fcDataInfoAbnormal field below is a separate
	/// reference. No code in this class ties them together, so assigning a key leaves its object
	/// unchanged.
	/// </summary>
	public int _invincible_abnormal_key;
	public int _immunity_abnormal_key;
	public int _add_guildmatch_abnormal_key;
	/// <summary>
	/// Stays null until assigned, so code reading it must be ready for null on an instance where it
	/// was never set.
	/// </summary>
	public fcDataInfoAbnormal _invincible_data_abnormal;
	public fcDataInfoAbnormal _immunity_data_abnormal;
	public fcDataInfoAbnormal _add_guildmatch_data_abnormal;
	public int _raid_invite_time;
	/// <summary>
	/// An int, so any rate it holds is a whole number, unlike float rates such as
	/// _player_to_player_damage_rate.
	/// </summary>
	public int _damage_ai_rate;
	public int _friend_gamble_point;
	public int _friend_help_point;
	public int _friend_maximum;
	public int _friend_request_maximum;
	public int _friend_receive_maximum;
	public int _friend_recommend_maximum;
	public int _friend_help_remain_time;
	public int _friend_delete_count;
	public float _monster_recovery_hp_per_second;
	public float _monster_return_move_speed;
	public float _monster_fear_move_speed;
	public int _raid_reward_item_distance;
	public int _start_potion_recovery_rate;
	public int _attribute_resistance_value;
	public int _max_endless_dungeon_step;
	public int _tutorial_map_key;
	public int _battlezone_take_gold_rate;
	/// <summary>
	/// Time values here use mixed types. This one and several others are floats and can hold
	/// fractions, while fields such as the guild match times are ints and hold whole numbers only.
	/// </summary>
	public float _battlezone_return_time;
	/// <summary>
	/// Default and maximum counts are independent ints, and this class does not check that a
	/// default is at or below its maximum.
	/// </summary>
	public int _default_inven_slot;
	public int _max_inven_slot;
	public int _inven_slot_expand_cost;
	public int _default_warehouse_slot;
	public int _max_warehouse_slot;
	public int _warehouse_slot_expand_cost;
	public int _default_hero_slot;
	public int _max_hero_slot;
	public int _hero_slot_expand_cost;
	public int _max_stage_count;
	public int _mission_clear_grade_a;
	public int _mission_clear_grade_s;
	public int _start_item_box_key;
	public int _play_count_init_value;
	public int _end_tutorial_key_of_mainquest_start;
	public float _ai_patrol_distance;
	public float _fear_patrol_distance;
	public int _normal_random_shop_key;
	/// <summary>
	/// A reference field that, like the other object fields, starts null until it is assigned; the
	/// key above it is only a number.
	/// </summary>
	public fcDataRandomShop _normal_random_shop;
	public float _gold_bonus_b_grade;
	public float _gold_bonus_a_grade;
	public float _gold_bonus_s_grade;
	public int _shop_angelstone_count_key;
	public float _decompose_reward_reinforce;
	public int _player_start_gold;
	public int _player_start_carat;
	public float _compute_damage_value_attack;
	public float _compute_damage_value_divide;
	public float _compute_damage_value_min_damage;
	public int _restriction_level_making;
	public int _restriction_level_guild_create;
	public int _restriction_level_alchemy;
	public int _tutorial_gamble_angelstone_count;
	public float _player_to_player_damage_rate;
	public float _use_potion_cooltime;
	public int _last_normal_stage_index;
	public int _last_normal_mission_index;
	public float _decompose_reward_bonus;
	public float _auto_use_potion_hp_rate;
	public float _auto_return_battlezone_hp_rate;
	public float _return_to_summoner_distance;
	public int _max_chat_channel_count;
	public int _use_auto_skill_level;
	public int _max_stamina_count;
	public float _battlezone_resurrection_time;
	public float _next_target_distance;
	public int _nick_name_change_cost;
	public int _guild_name_change_cost;
	public int _max_trainingzone_player_count;
	public int _max_trainingzone_monster_count;
	/// <summary>
	/// Four independent floats; the class itself imposes no ordering among them.
	/// </summary>
	public float _rate_very_high;
	public float _rate_high;
	public float _rate_normal;
	public float _rate_low;
	public int _guildmatch_red_monster_key;
	public int _guildmatch_blue_monster_key;
	public int _guildmatch_normal_monster_key;
	public int _guildmatch_get_point_time;
	public int _guildmatch_get_point_monster;
	public int _guildmatch_get_point_player;
	public int _guildmatch_play_time;
	public int _guildmatch_wait_time;
	public int _guildmatch_rest_time;
	public int _guildmatch_battlezone_end_time;
	public float _guildmatch_resurrection_time;
	public int _guildmatch_get_reward_time;
	public int _max_friend_point;
	public int _guild_master_change_time;
	public int _guild_master_change_time_member;
	public float _dec_abnormal_time_rate;
	public float _max_dec_abnormal_time_rate;
	/// <summary>
	/// Strings default to null rather than empty when unassigned.
	/// </summary>
	public string _score_googlegameplay;
	public string _score_gamecenter;
	public int _change_country_cost;
	public int _attendance_new_user_key;
	public int _attendance_normal_user_key;
	public int _attendance_play_time_key;
	public int _helper_request_time;
	public int _helper_stamina_value;
	public int _helper_battle_point;
	public int _artifact_ancient_material_key;
	/// <summary>
	/// The object counterpart of the key above; it holds null until set.
	/// </summary>
	public fcDataInfoItem _artifact_ancient_material;
	public int _normal_frame_key;
	public int _ranking_persent_value;
	public int _package_levelup_shop_key;
	public float _ancient_artifact_rate_by_combination;
	/// <summary>
	/// A separate field from _max_warehouse_slot above; each is read and written on its own, so
	/// setting one does not change the other.
	/// </summary>
	public int _warehouse_max_slot;
	public float _ancient_artifact_add_value_percent;
	public int _deathmatch_rank_win_point;
	public int _deathmatch_rank_lose_point;
	public int _deathmatch_apply_point;
	public int _deathmatch_ELO_gap;
	public int _deathmatch_matching_refresh_time;
	public float _deathmatch_resurrection_time;
	public int _deathmatch_kill_count;
	public int _deathmacth_placement_game_count;
	public int _deathmatch_lose_apply_point;
	public int _deathmatch_add_rating;
	public int _deathmatch_reward_win;
	public int _deathmatch_reward_lose;
	public int _max_skill_grade;
	public int _recommand_reward_carat;
	public int _player_skill_add_hero_exp_min_level;
	public int _max_block_user_name;
	public int _purchase_skip_cost;
	public int _battle_point_per_player_level;
	public float _battle_point_per_skill_level;
	public int _rankingmatch_wait_time;
	public int _rankingmatch_remove_wait_time_cost;
	public int _rankingmatch_matching_min_value;
	public int _buddy_box_group_key;
	public int _artifact_max_exp;
	public int _contents_reflesh_time;
	public int _auto_replay_open_tutorial_key;
	public int _equip_option_rate_battle_point;
	public int _equip_option_min_rate;
	public int _first_purchase_reward;
	public float _ranking_match_dummy_equip_option_value_rate;
	public int _random_shop_reset_cost;
	public int _ancient_item_decompose_reward_key;
	public int _dismantle_box_key;
	public int _artifact_support_box_key;
	public int _change_nickname_free_item_key;
	public int _chagne_guildname_free_item_key;
	public int _target_change_rate;
	public float _target_change_time;
	public int _trademarket_enter_vip_lv;
	/// <summary>
	/// Stored as an int, so only whole-number percentages fit; a value like 7.5 cannot be held
	/// here.
	/// </summary>
	public int _trademarket_sell_charge_percent;
	public int _trademarket_register_charge_gold;
	public int _trademarket_register_min_time;
	public int _trademarket_register_max_time;
	public int _trademarket_register_keep_time;
	public int _trademarket_register_min;
	public int _trademarket_register_max;
	public int _recommand_skill_view_count;
	public int _deathmatch_party_player_count;
	public int _randomshop_item_key;
	public int _daily_max_count;

	/// <summary>
	/// Private, so only members of fcOtherData can read or set these two keys, while the abnormal
	/// objects that follow are public and can be assigned from anywhere.
	/// </summary>
	private int _battlezone_debuff_key_1;

	private int _battlezone_debuff_key_2;

	/// <summary>
	/// Public, so outside code can assign it directly without going through the private key above.
	/// </summary>
	public fcDataInfoAbnormal _battlezone_debuff_abnormal_1;

	public fcDataInfoAbnormal _battlezone_debuff_abnormal_2;

	/// <summary>
	/// A float, unlike int rate fields such as _damage_ai_rate, so it can carry fractional values.
	/// </summary>
	public float _raid_auto_buff_rate;
}
