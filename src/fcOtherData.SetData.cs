/*
 * Loads named settings rows into typed fields and keyed lookup tables, then answers queries
 * against them. SetData matches a row's name and copies its int, float or string columns into
 * fields. Some values are scaled from percent to fraction, multiplied into larger units, or split
 * from comma lists into collections. The Add methods fill dictionaries keyed by character type,
 * group key, shop key, stat type, grade or drop index, and report bad rows through PrintError with
 * a false result. The matching Get methods read those tables and return 0, null or a default grade
 * for anything not loaded, so rows must be loaded before the getters give real values.
 */
using System.Collections.Generic;

public partial class fcOtherData {
    /// <summary>
    /// Compares p_name against each literal in turn with exact, case-sensitive equality, and only
    /// the first matching branch runs. A name that matches nothing is ignored without any error.
    /// Scalar fields are overwritten if the same name arrives again, while the list-filling
    /// branches keep adding to what earlier calls stored.
    /// </summary>
    public void SetData(fcDataInfoOtherDataOne otherData) {
        if (otherData.p_name == "MaxHeroLevel") {
            _max_hero_level = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxPlayerLevel") {
            _max_player_level = otherData._int_data1;
        }
        else if (otherData.p_name == "SkillInitializationCash") {
            _skill_initialization_cash = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxItemReinforce") {
            _max_item_reinforce = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxArtifactReinforce") {
            _max_artifact_reinforce = otherData._int_data1;
        }
        else if (otherData.p_name == "GoldCostForCreateGuild") {
            _goldcost_for_create_guild = otherData._int_data1;
        }
        else if (otherData.p_name == "ResurrectionCost") {
            _resurrection_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "ResurrectionCostInBattlezone") {
            _resurrection_cost_in_battlezone = otherData._int_data1;
        }
        else if (otherData.p_name == "RaidInviteTime") {
            _raid_invite_time = otherData._int_data1;
        }
        else if (otherData.p_name == "SearchMonsterDistance") {
            // Distance, speed and time rows like this one read the float column. The int column of
            // the same row is not used here.
            _search_monster_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "AlertEnemyDistance") {
            _alert_enemy_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "HeroTraceTargetDistance") {
            _hero_trace_target_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "HeroTraceTargetHeroDistance") {
            _hero_trace_target_hero_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "MonsterTraceTargetDistance") {
            _monster_trace_target_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "MonsterTraceTargetDistanceInBattlezone") {
            _monster_trace_target_distance_in_battlezone = otherData._float_data1;
        }
        else if (otherData.p_name == "AddEventDistance") {
            _add_event_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "InvincibleAbnormalKey") {
            _invincible_abnormal_key = otherData._int_data1;
            // One row carries two keys: the int column, and the float column cast to int. The cast
            // truncates toward zero, so 12.9 becomes 12.
            _immunity_abnormal_key = (int)otherData._float_data1;
        }
        else if (otherData.p_name == "AddGuildmatchAbnormalKey") {
            _add_guildmatch_abnormal_key = otherData._int_data1;
        }
        else if (otherData.p_name == "ForceMoveSpeed") {
            _force_move_speed = otherData._float_data1;
        }
        else if (otherData.p_name == "DamgeAIRate") {
            _damage_ai_rate = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendGamblePoint") {
            _friend_gamble_point = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendHelpPoint") {
            _friend_help_point = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendMaximum") {
            _friend_maximum = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendRequestMaximum") {
            _friend_request_maximum = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendReceiveMaximum") {
            _friend_receive_maximum = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendRecommendMaximum") {
            _friend_recommend_maximum = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendHelpRemainTime") {
            _friend_help_remain_time = otherData._int_data1;
        }
        else if (otherData.p_name == "FriendDeleteCount") {
            _friend_delete_count = otherData._int_data1;
        }
        else if (otherData.p_name == "MonsterRecoveryHpPerSecond") {
            // The table holds a percent in the float column and the field keeps a fraction, so 150
            // becomes 1.5f.
            _monster_recovery_hp_per_second = otherData._float_data1 * 0.01f;
        }
        else if (otherData.p_name == "MonsterReturnMoveSpeed") {
            _monster_return_move_speed = otherData._float_data1;
        }
        else if (otherData.p_name == "MonsterFearMoveSpeed") {
            _monster_fear_move_speed = otherData._float_data1;
        }
        else if (otherData.p_name == "RaidRewardItemDistance") {
            // Unlike the other distance rows, this one is read from the int column, so any
            // fraction in the float column is not used.
            _raid_reward_item_distance = otherData._int_data1;
        }
        else if (otherData.p_name == "StartPotionRecoveryRate") {
            _start_potion_recovery_rate = otherData._int_data1;
        }
        else if (otherData.p_name == "AttributeResistanceValue") {
            _attribute_resistance_value = otherData._int_data1;
        }
        else if (otherData.p_name == "TutorialMapKey") {
            _tutorial_map_key = otherData._int_data1;
        }
        else if (otherData.p_name == "BattleZoneTakeGoldRate") {
            _battlezone_take_gold_rate = otherData._int_data1;
        }
        else if (otherData.p_name == "BattleZoneReturnTime") {
            _battlezone_return_time = otherData._float_data1;
        }
        else if (otherData.p_name == "DefaultInvenSlot") {
            _default_inven_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxInvenSlot") {
            _max_inven_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "InvenSlotExpandCost") {
            _inven_slot_expand_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "DefaultWarehouseSlot") {
            _default_warehouse_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxWarehouseSlot") {
            _max_warehouse_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "WarehouseSlotExpandCost") {
            _warehouse_slot_expand_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "DefaultHeroSlot") {
            _default_hero_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxHeroSlot") {
            _max_hero_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "HeroSlotExpandCost") {
            _hero_slot_expand_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "StartBoxItemKey") {
            _start_item_box_key = otherData._int_data1;
        }
        else if (otherData.p_name == "PlayCountInitValue") {
            _play_count_init_value = otherData._int_data1;
        }
        else if (otherData.p_name == "EndTutorialKeyOfMainQuestStart") {
            _end_tutorial_key_of_mainquest_start = otherData._int_data1;
        }
        else if (otherData.p_name == "AIPatrolDistance") {
            _ai_patrol_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "FearPatrolDistance") {
            _fear_patrol_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "NormalRandomShopKey") {
            _normal_random_shop_key = otherData._int_data1;
        }
        else if (otherData.p_name == "GoldBonusBGrade") {
            // The int column is a percent stored as a fraction, so 25 becomes 0.25f. The A and S
            // grade rows below follow the same rule.
            _gold_bonus_b_grade = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "GoldBonusAGrade") {
            _gold_bonus_a_grade = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "GoldBonusSGrade") {
            _gold_bonus_s_grade = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "ShopAngelStoneCountKey") {
            _shop_angelstone_count_key = otherData._int_data1;
        }
        else if (otherData.p_name == "DecomposeRewardReinforce") {
            _decompose_reward_reinforce = otherData._float_data1;
        }
        else if (otherData.p_name == "PlayerStartGold") {
            _player_start_gold = otherData._int_data1;
        }
        else if (otherData.p_name == "PlayerStartCarat") {
            _player_start_carat = otherData._int_data1;
        }
        else if (otherData.p_name == "ComputeDamageValue_Attack") {
            _compute_damage_value_attack = otherData._float_data1;
        }
        else if (otherData.p_name == "ComputeDamageValue_Divide") {
            _compute_damage_value_divide = otherData._float_data1;
        }
        else if (otherData.p_name == "ComputeDamageValue_MinDamage") {
            // The minimum damage is an int percent turned into a fraction, so 5 becomes 0.05f. The
            // attack and divide values above are used as read.
            _compute_damage_value_min_damage = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "RestrictionLevelMaking") {
            _restriction_level_making = otherData._int_data1;
        }
        else if (otherData.p_name == "RestrictionLevelGuildCreate") {
            _restriction_level_guild_create = otherData._int_data1;
        }
        else if (otherData.p_name == "RestrictionLevelAlchemy") {
            _restriction_level_alchemy = otherData._int_data1;
        }
        else if (otherData.p_name == "TutorialGambleAngelstoneCount") {
            _tutorial_gamble_angelstone_count = otherData._int_data1;
        }
        else if (otherData.p_name == "PlayerToPlayerDamageRate") {
            // Float-column percent scaled to a fraction, so 80 becomes 0.8f.
            _player_to_player_damage_rate = otherData._float_data1 * 0.01f;
        }
        else if (otherData.p_name == "UsePotionCooltime") {
            _use_potion_cooltime = otherData._float_data1;
        }
        else if (otherData.p_name == "GameTipImageRate") {
            // The number comes from the string column, so it must be parsed. If the text is not a
            // valid Int32, the error is printed and the field keeps its earlier value.
            try {
                _game_tip_image_rate = System.Convert.ToInt32(otherData._string_data1);
            } catch {
                otherData.PrintError("Param value is error", true);
            }
        }
        else if (otherData.p_name == "Score_GoogleGamePlay") {
            _score_googlegameplay = otherData._string_data1;
        }
        else if (otherData.p_name == "Score_GameCenter") {
            _score_gamecenter = otherData._string_data1;
        }
        else if (otherData.p_name == "NotSupportLanguage") {
            // Each comma-separated token must equal a fcE_LANGUAGE_TYPE member name exactly.
            // Tokens are not trimmed, so " X" with a leading space matches nothing and is dropped.
            // There is no duplicate check, so a name listed twice, or the same row loaded twice,
            // adds that language again.
            string[] datas = otherData._string_data1.Split(',');
            if (datas.Length > 0) {
                foreach (string text in datas) {
                    var langs = System.Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
                    // The loop stops at the first enum member whose name equals the token, so at
                    // most one entry is added per token.
                    foreach (fcE_LANGUAGE_TYPE lang_type in langs) {
                        if (lang_type.ToString() == text) {
                            _not_supprt_language_list.Add(lang_type);
                            break;
                        }
                    }
                }
            }
        }
        else if (otherData.p_name == "MainUI_HeroView") {
            _main_ui_heroview = otherData._string_data1;
        }
        else if (otherData.p_name == "DecomposeRewardReinforceBonus") {
            _decompose_reward_bonus = otherData._float_data1;
        }
        else if (otherData.p_name == "AutoUsePotionHpRate") {
            _auto_use_potion_hp_rate = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "AutoReturnBattlezoneHpRate") {
            _auto_return_battlezone_hp_rate = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "ReturnToSummonerDistance") {
            _return_to_summoner_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "MaxChatChannelCount") {
            _max_chat_channel_count = otherData._int_data1;
        }
        else if (otherData.p_name == "UseAutoSkillLevel") {
            _use_auto_skill_level = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxStaminaCount") {
            _max_stamina_count = otherData._int_data1;
        }
        else if (otherData.p_name == "BattlezoneResurrectionTime") {
            _battlezone_resurrection_time = otherData._float_data1;
        }
        else if (otherData.p_name == "NextTargetDistance") {
            _next_target_distance = otherData._float_data1;
        }
        else if (otherData.p_name == "CountryCode") {
            // Codes are stored as raw tokens, without trimming or validation. The Contains check
            // keeps each code only once across all calls.
            string[] datas = otherData._string_data1.Split(',');
            if (datas.Length > 0) {
                foreach (string code in datas) {
                    if (!_country_codes.Contains(code)) {
                        _country_codes.Add(code);
                    }
                }
            }
        }
        else if (otherData.p_name == "MaxFriendPoint") {
            _max_friend_point = otherData._int_data1;
        }
        else if (otherData.p_name == "NickNameChangeCost") {
            _nick_name_change_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchRankWinPoint") {
            _deathmatch_rank_win_point = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchRankLosePoint") {
            _deathmatch_rank_lose_point = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchApplyPoint") {
            _deathmatch_apply_point = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchELOGap") {
            _deathmatch_ELO_gap = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchMatchingRefreshTime") {
            _deathmatch_matching_refresh_time = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchResurrectionTime") {
            _deathmatch_resurrection_time = otherData._float_data1;
        }
        else if (otherData.p_name == "DeathMatchKillCount") {
            _deathmatch_kill_count = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchPlacementGameCount") {
            _deathmacth_placement_game_count = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchLoseApplyPoint") {
            _deathmatch_lose_apply_point = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchAddRating") {
            _deathmatch_add_rating = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxTrainingzonePlayerCount") {
            _max_trainingzone_player_count = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildNameChangeCost") {
            _guild_name_change_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "RateVeryHigh") {
            _rate_very_high = otherData._float_data1;
        }
        else if (otherData.p_name == "RateHigh") {
            _rate_high = otherData._float_data1;
        }
        else if (otherData.p_name == "RateNormal") {
            _rate_normal = otherData._float_data1;
        }
        else if (otherData.p_name == "RateLow") {
            _rate_low = otherData._float_data1;
        }
        else if (otherData.p_name == "MaxTrainingzoneMonsterCount") {
            _max_trainingzone_monster_count = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMasterChangeTime") {
            _guild_master_change_time = otherData._int_data1;
        }
        else if (otherData.p_name == "DecAbnormalTimeRate") {
            _dec_abnormal_time_rate = otherData._float_data1 * 0.01f;
        }
        else if (otherData.p_name == "MaxDecAbnormalTimeRate") {
            _max_dec_abnormal_time_rate = otherData._float_data1 * 0.01f;
        }
        else if (otherData.p_name == "RecommandRewardCarat") {
            _recommand_reward_carat = otherData._int_data1;
        }
        else if (otherData.p_name == "PlayerSkillAddHeroExpMinLevel") {
            _player_skill_add_hero_exp_min_level = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxBlockName") {
            _max_block_user_name = otherData._int_data1;
        }
        else if (otherData.p_name == "ChangeCountryCost") {
            _change_country_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchRewardWin") {
            _deathmatch_reward_win = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathMatchRewardLose") {
            _deathmatch_reward_lose = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxSkillGrade") {
            _max_skill_grade = otherData._int_data1;
        }
        else if (otherData.p_name == "AttendanceNewUserKey") {
            _attendance_new_user_key = otherData._int_data1;
        }
        else if (otherData.p_name == "AttendanceNormalUserKey") {
            _attendance_normal_user_key = otherData._int_data1;
        }
        else if (otherData.p_name == "AttendancePlayTimeKey") {
            _attendance_play_time_key = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchPlayTime") {
            _guildmatch_play_time = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchWaitTime") {
            _guildmatch_wait_time = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchRestTime") {
            _guildmatch_rest_time = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchRedMonsterKey") {
            _guildmatch_red_monster_key = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchBlueMonsterKey") {
            _guildmatch_blue_monster_key = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchNormalMonsterKey") {
            _guildmatch_normal_monster_key = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchGetPointTime") {
            _guildmatch_get_point_time = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchGetPointMonster") {
            _guildmatch_get_point_monster = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchGetPointPlayer") {
            _guildmatch_get_point_player = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchBattleZoneEndTime") {
            _guildmatch_battlezone_end_time = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchResurrectionTime") {
            _guildmatch_resurrection_time = otherData._float_data1;
        }
        else if (otherData.p_name == "GuildMatchGetRewardTime") {
            _guildmatch_get_reward_time = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMatchShowMessageTimes") {
            // Unlike CountryCode, each token is parsed as an int with no try, so a non-numeric
            // token throws out of SetData. Values added before that token stay in the list.
            // Convert.ToInt32 accepts surrounding whitespace, so "10, 20" yields 10 and 20, and
            // repeats are skipped.
            string[] buf = otherData._string_data1.Split(',');
            if (buf.Length > 0) {
                foreach (string data in buf) {
                    int time = System.Convert.ToInt32(data);
                    if (!_guildmatch_show_message_times.Contains(time)) {
                        _guildmatch_show_message_times.Add(time);
                    }
                }
            }
        }
        else if (otherData.p_name == "BattleZoneDebuffAbnormalKey") {
            // Two debuff keys come from one row: the int column, and the float column truncated to
            // int.
            _battlezone_debuff_key_1 = otherData._int_data1;
            _battlezone_debuff_key_2 = (int)otherData._float_data1;
        }
        else if (otherData.p_name == "BattleZoneDebuffStartTime") {
            _battlezone_debuff_start_time = otherData._float_data1;
        }
        else if (otherData.p_name == "BattleZoneDebuffAccumulationTime") {
            _battlezone_debuff_accumulation_time = otherData._float_data1;
        }
        else if (otherData.p_name == "HelperRequestTime") {
            _helper_request_time = otherData._int_data1;
        }
        else if (otherData.p_name == "HelperStaminaValue") {
            _helper_stamina_value = otherData._int_data1;
        }
        else if (otherData.p_name == "HelperBattlePoint") {
            _helper_battle_point = otherData._int_data1;
        }
        else if (otherData.p_name == "MaxAvatarReinforceOption") {
            _max_avatar_reinforce_option = otherData._int_data1;
        }
        else if (otherData.p_name == "ArtifactAncientMaterialKey") {
            _artifact_ancient_material_key = otherData._int_data1;
        }
        else if (otherData.p_name == "RankingPersentValue") {
            _ranking_persent_value = otherData._int_data1;
        }
        else if (otherData.p_name == "PurchaseSkipCost") {
            _purchase_skip_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "BattlePointValue") {
            // One row fills three things: a per-level value from the int column, a per-skill-level
            // value from the float column, and a list of deck names in the string column.
            _battle_point_per_player_level = otherData._int_data1;
            _battle_point_per_skill_level = otherData._float_data1;

            List<string> use_decks = string_Expension.GetSplitStringList(otherData._string_data1);
            foreach (string deck in use_decks) {
                // Deck names that GetDeckType cannot resolve come back as None and are skipped.
                // Only recognised deck types are added to the set that
                // EnableBattlePointUseDeckType checks.
                fcE_DECK_TYPE type = fcDataType.GetDeckType(deck);
                if (type != fcE_DECK_TYPE.None) {
                    _battle_point_use_deck_type.Add(type);
                }
            }
        }
        else if (otherData.p_name == "NormalFrameKey") {
            _normal_frame_key = otherData._int_data1;
        }
        else if (otherData.p_name == "RankingMatchWaitTime") {
            _rankingmatch_wait_time = otherData._int_data1;
        }
        else if (otherData.p_name == "RankingMatchRemoveWaitTimeCost") {
            _rankingmatch_remove_wait_time_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "RankingMatchMatchingMinValue") {
            _rankingmatch_matching_min_value = otherData._int_data1;
        }
        else if (otherData.p_name == "ArtifactMaxExp") {
            _artifact_max_exp = otherData._int_data1;
        }
        else if (otherData.p_name == "BuddyBoxGroupKey") {
            _buddy_box_group_key = otherData._int_data1;
        }
        else if (otherData.p_name == "ContentsRefleshTime") {
            _contents_reflesh_time = otherData._int_data1;
        }
        else if (otherData.p_name == "AutoReplayOpenTutorialKey") {
            _auto_replay_open_tutorial_key = otherData._int_data1;
        }
        else if (otherData.p_name == "EquipOptionRateBattlePoint") {
            _equip_option_rate_battle_point = otherData._int_data1;
            // The cast applies before the multiply, so the float is truncated first: 2.7 becomes
            // 2, then 20.
            _equip_option_min_rate = (int)otherData._float_data2 * 10;
        }
        else if (otherData.p_name == "FirstPurchaseReward") {
            _first_purchase_reward = otherData._int_data1;
        }
        else if (otherData.p_name == "RankingMatchDummyEquipOptionValueRate") {
            // Int percent to fraction, so 75 becomes 0.75f.
            _ranking_match_dummy_equip_option_value_rate = otherData._int_data1 * 0.01f;
        }
        else if (otherData.p_name == "RandomShopResetCost") {
            _random_shop_reset_cost = otherData._int_data1;
        }
        else if (otherData.p_name == "RandomShopTimes") {
            // Same parsing as GuildMatchShowMessageTimes. Tokens become ints with no try, and
            // repeated values are stored only once.
            string[] datas = otherData._string_data1.Split(',');
            if (datas.Length > 0) {
                foreach (string data in datas) {
                    int time = System.Convert.ToInt32(data);
                    if (!_random_shop_reset_time.Contains(time)) {
                        _random_shop_reset_time.Add(time);
                    }
                }
            }
        }
        else if (otherData.p_name == "AncientItemDecomposeRewardKey") {
            _ancient_item_decompose_reward_key = otherData._int_data1;
        }
        else if (otherData.p_name == "DismantleBoxkey") {
            _dismantle_box_key = otherData._int_data1;
        }
        else if (otherData.p_name == "ArtifactSupportBoxkey") {
            _artifact_support_box_key = otherData._int_data1;
        }
        else if (otherData.p_name == "LevelUpPackageKey") {
            _package_levelup_shop_key = otherData._int_data1;
        }
        else if (otherData.p_name == "AncientArtifactRateByCombination") {
            _ancient_artifact_rate_by_combination = otherData._float_data1;
        }
        else if (otherData.p_name == "AncientArtifactAddValuePercent") {
            _ancient_artifact_add_value_percent = otherData._float_data1;
        }
        else if (otherData.p_name == "BattlePointPerSkillReinforce") {
            // Only slots 1 to 3 are written. They take the int column and the two float columns in
            // order, and the float values are truncated.
            _battle_point_per_skill_reinforce[1] = otherData._int_data1;
            _battle_point_per_skill_reinforce[2] = (int)otherData._float_data1;
            _battle_point_per_skill_reinforce[3] = (int)otherData._float_data2;
        }
        else if (otherData.p_name == "SkillAddValuePerReinforce") {
            // Same three-slot layout as the reinforce battle points above. Slot 1 takes the int
            // column, and slots 2 and 3 take the two float columns truncated.
            _skill_add_value_per_reinforce[1] = otherData._int_data1;
            _skill_add_value_per_reinforce[2] = (int)otherData._float_data1;
            _skill_add_value_per_reinforce[3] = (int)otherData._float_data2;
        }
        else if (otherData.p_name == "SkillReinforceNeedMaterialKey") {
            _skill_reinforce_need_material_key[1] = otherData._int_data1;
            _skill_reinforce_need_material_key[2] = (int)otherData._float_data1;
            _skill_reinforce_need_material_key[3] = (int)otherData._float_data2;
        }
        else if (otherData.p_name == "MaxArtifactTranscendence") {
            _max_artifact_transcendence = otherData._int_data1;
        }
        else if (otherData.p_name == "ChangeNameFreeItemKey") {
            _change_nickname_free_item_key = otherData._int_data1;
            // The nickname and guild-name item keys share one row: the int column and the
            // truncated float column.
            _chagne_guildname_free_item_key = (int)otherData._float_data1;
        }
        else if (otherData.p_name == "TargetChangeInfo") {
            // A single row gives both the rate (int column) and the time (float column), the time
            // kept as a float.
            _target_change_rate = otherData._int_data1;
            _target_change_time = otherData._float_data1;
        }
        else if (otherData.p_name == "WarehouseMaxSlot") {
            _warehouse_max_slot = otherData._int_data1;
        }
        else if (otherData.p_name == "TradeMarketBaseInfo") {
            // The float columns are truncated to int, so 3.5 becomes 3.
            _trademarket_enter_vip_lv = otherData._int_data1;
            _trademarket_sell_charge_percent = (int)otherData._float_data1;
            _trademarket_register_charge_gold = (int)otherData._float_data2;
        }
        else if (otherData.p_name == "TradeMarketTime") {
            // The min time is stored as read, but the other two are multiplied after truncation. A
            // max of 90.5 becomes 90 * 60 = 5400, and a keep time of 2.5 becomes 2 * 60 * 60 =
            // 7200.
            _trademarket_register_min_time = otherData._int_data1;
            _trademarket_register_max_time = (int)otherData._float_data1 * 60;
            _trademarket_register_keep_time = (int)otherData._float_data2 * 60 * 60;
        }
        else if (otherData.p_name == "TradeMarketRegisterMinMax") {
            _trademarket_register_min = otherData._int_data1;
            _trademarket_register_max = (int)otherData._float_data1;
        }
        else if (otherData.p_name == "RaidAutoBuffRate") {
            _raid_auto_buff_rate = otherData._float_data1;
        }
        else if (otherData.p_name == "RecommandSkillViewCount") {
            _recommand_skill_view_count = otherData._int_data1;
        }
        else if (otherData.p_name == "DeathmatchPartyPlayerCount") {
            _deathmatch_party_player_count = otherData._int_data1;
        }
        else if (otherData.p_name == "RandomShopItemKey") {
            _randomshop_item_key = otherData._int_data1;
        }
        else if (otherData.p_name == "GuildMasterChangeTimeMember") {
            _guild_master_change_time_member = otherData._int_data1;
        }
    }

    /// <summary>
    /// Answers only the two names below, and any other name returns 0. A 0 result therefore does
    /// not tell an unloaded value apart from an unknown name.
    /// </summary>
    public int GetData_Int1(string name)
    {
        if(name == "MaxHeroLevel")
        {
            return _max_hero_level;
        }
        else if(name == "RestrictionLevelGuildCreate")
        {
            return _restriction_level_guild_create;
        }
        return 0;
    }
    public float GetData_Float1(string name)
    {
        return 0f;
    }

    public float GetData_Float2(string name)
    {
        return 0f;
    }

    public string GetData_String1(string name)
    {
        return System.String.Empty;
    }

    public bool GetData_Bool1(string name)
    {
        return false;
    }

    /// <summary>
    /// True only for deck types that a BattlePointValue row listed and that resolved to a value
    /// other than None.
    /// </summary>
    public bool EnableBattlePointUseDeckType(fcE_DECK_TYPE type) {
        return _battle_point_use_deck_type.Contains(type);
    }

    /// <summary>
    /// Only player heroes without the _use_admin flag are registered, keyed by character type. A
    /// second such hero of the same type returns false and the first one stays. Characters that do
    /// not qualify are not stored but still return true, so true means no conflict, not that the
    /// character was added.
    /// </summary>
    public bool AddPlayerCharacter(fcDataInfoCharacter character) {
        if(character.p_IsPlayerHero &&
            !character._level_stat._use_admin) {
            if(_player_character_list.ContainsKey(character._character_type)) {
                return false;
            }
            _player_character_list.Add(character._character_type, character);
        }
        return true;
    }

    /// <summary>
    /// Returns the registered hero's _key, or 0 when no qualifying hero of that type was added.
    /// </summary>
    public int GetPlayerCharacterKey(fcE_CHARACTER_TYPE type) {
        fcDataInfoCharacter character = null;
        if(_player_character_list.TryGetValue(type, out character)) {
            return character._key;
        }
        return 0;
    }

    //그룹 확률 데이터
    public void AddRandomGroupData(fcDataInfoRandomGroup dataReward) {
        // Rows are bucketed by _group_key. The first row of a group creates its fcDataRandomGroup,
        // and every row, that first one included, is then handed to that bucket.
        fcDataRandomGroup data = null;
        if(!_DataRandomGroupList.TryGetValue(dataReward._group_key, out data)) {
            data = new fcDataRandomGroup();
            _DataRandomGroupList.Add(dataReward._group_key, data);
        }
        data.AddRandomGroupData(dataReward);
    }

    /// <summary>
    /// Returns null for a group key that no row has used, so callers must check before using the
    /// result.
    /// </summary>
    public fcDataRandomGroup GetRandomGroupData(int iKey) {
        fcDataRandomGroup data;
        return (_DataRandomGroupList.TryGetValue(iKey, out data) ? data : null);
    }

    /// <summary>
    /// Shop rows are grouped by _angelstone_qroup_shop_key, with a container created on first use,
    /// as in AddRandomGroupData.
    /// </summary>
    public void AddRandomShopData(fcDataInfoShop data_shop) {
        fcDataRandomShop data = null;
        if(!_data_random_shop_list.TryGetValue(data_shop._angelstone_qroup_shop_key, out data)) {
            data = new fcDataRandomShop();
            _data_random_shop_list.Add(data_shop._angelstone_qroup_shop_key, data);
        }
        data.AddProductData(data_shop);
    }

    /// <summary>
    /// Null when no shop row has used this key.
    /// </summary>
    public fcDataRandomShop GetRandomShopData(int iKey) {
        fcDataRandomShop data;
        return (_data_random_shop_list.TryGetValue(iKey, out data) ? data : null);
    }

    /// <summary>
    /// Checks grade (Param1), stat type (Param2) and two ints (Param3, Param4) in that order, and
    /// returns false with an error at the first failure. Neither table is touched until all four
    /// succeed, so a rejected row leaves the state as it was.
    /// </summary>
    public bool AddItemReinforceValue(fcDataInfoOtherDataList data) {
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if(grade == fcE_ITEM_GRADE.Count) {
            data.PrintError("Can not find ItemGrade[Param1] : " + data._param1, true);
            return false;
        }

        fcE_CHARACTER_STAT_TYPE type = fcDataType.GetCharacterStatType(data._param2);
        if(type == fcE_CHARACTER_STAT_TYPE.None) {
            data.PrintError("Can not find stattype[Param2] : " + data._param2, true);
            return false;
        }

        int equip_value = 0;
        int artifact_value = 0;
        try {
            equip_value = System.Convert.ToInt32(data._param3);
            artifact_value = System.Convert.ToInt32(data._param4);
        } catch {
            data.PrintError("Param3 or Param4 value is error", true);
            return false;
        }

        // Each stat type owns a six-slot list indexed by the grade's enum value, created filled
        // with zeros. For example, a stat with Param3 "15", Param4 "30" and a grade of value 2
        // sets slot 2 to 15 in the equip table and to 30 in the artifact table. A later row with
        // the same grade and stat overwrites the earlier one.
        List<int> list = null;
        // 증폭된 장비 아이템 스텟정보
        if (!_equip_item_reinforce_value.TryGetValue(type, out list)) {
            list = new List<int>();
            for (int i = 0; i < 6; ++i) {
                list.Add(0);
            }
            _equip_item_reinforce_value.Add(type, list);
        }
        list[(int)grade] = equip_value;

        // 증폭된 유물 아이템 스텟정보
        if (!_artifact_item_reinforce_value.TryGetValue(type, out list)) {
            list = new List<int>();
            for (int i = 0; i < 6; ++i) {
                list.Add(0);
            }
            _artifact_item_reinforce_value.Add(type, list);
        }
        list[(int)grade] = artifact_value;
        return true;
    }

    /// <summary>
    /// Picks the equip or artifact table by item type, and any other type returns 0. It then looks
    /// up the item's _ability_type and indexes by grade. A grade slot no row has filled still holds
    /// its initial 0.
    /// </summary>
    public int GetAddReinforceValue(fcDataInfoItem data_item) {
        Dictionary<fcE_CHARACTER_STAT_TYPE, List<int>> data = null;
        if (data_item.p_item_type == fcE_ITEM_TYPE.Equip) {
            data = _equip_item_reinforce_value;
        } else if(data_item.p_item_type == fcE_ITEM_TYPE.Artifact) {
            data = _artifact_item_reinforce_value;
        } else {
            return 0;
        }
        List<int> list = null;
        if(!data.TryGetValue(data_item._ability_type, out list)) {
            return 0;
        }
        return list[(int)data_item.p_item_grade];
    }

    /// <summary>
    /// Stores per-grade battle points: Param2 is the value for equipment and Param3 the value for
    /// artifacts, as GetItemReinforceBattlePoint reads them. Both must parse and be greater than
    /// zero.
    /// </summary>
    public bool AddItemReinforceBattlePoint(fcDataInfoOtherDataList data) {
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if(grade == fcE_ITEM_GRADE.Count) {
            data.PrintError("Can not find ItemGrade[Param1] : " + data._param1, true);
            return false;
        }

        fcIntParams param = new fcIntParams();
        try {
            param._param2 = System.Convert.ToInt32(data._param2);
            param._param3 = System.Convert.ToInt32(data._param3);
        } catch {
            data.PrintError("Param value is error", true);
            return false;
        }

        if(param._param2 <= 0 || param._param3 <= 0) {
            data.PrintError("Param2 or Param3 value is 0", true);
            return false;
        }

        // The first row for a grade wins. A repeat prints an error but still returns true, and its
        // values are discarded.
        if (!_item_reinforce_battle_point.ContainsKey(grade)) {
            _item_reinforce_battle_point.Add(grade, param);
        } else {
            data.PrintError("Param1 value is exist", true);
        }

        return true;
    }

    /// <summary>
    /// Non-equip, non-artifact items and grades with no row both give 0.
    /// </summary>
    public int GetItemReinforceBattlePoint(fcDataInfoItem data_item) {
        if(data_item.p_item_type != fcE_ITEM_TYPE.Equip && data_item.p_item_type != fcE_ITEM_TYPE.Artifact) {
            return 0;
        }
        fcIntParams param = new fcIntParams();
        if(!_item_reinforce_battle_point.TryGetValue(data_item.p_item_grade, out param)) {
            return 0;
        }
        // Equipment reads _param2 and artifacts read _param3, matching the column order in
        // AddItemReinforceBattlePoint.
        if(data_item.p_item_type == fcE_ITEM_TYPE.Equip) {
            return param._param2;
        } else {
            return param._param3;
        }
    }

    /// <summary>
    /// True once any AddItemGradeDropProbability row has used this index.
    /// </summary>
    public bool IsItemGradeDropExist(int index) {
        return _item_grade_drop_probability.ContainsKey(index);
    }

    /// <summary>
    /// Each row sets one grade's weight in the six-slot list for a drop index. Param1 is the index
    /// and must be positive, Param2 is the grade and Param3 is the weight. An unknown grade returns
    /// false without printing an error, unlike the other checks. The weight is not range-checked.
    /// </summary>
    public bool AddItemGradeDropProbability(fcDataInfoOtherDataList data) {
        int probability = 0;
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param2);
        int index = 0;
        try {
            index = System.Convert.ToInt32(data._param1);
            probability = System.Convert.ToInt32(data._param3);
        } catch {
            data.PrintError("Param value is error", true);
            return false;
        }
        if(index <= 0) {
            data.PrintError("Param1 value is 0", true);
            return false;
        }
        if(grade == fcE_ITEM_GRADE.Count) {
            return false;
        }

        List<int> list = null;
        if (!_item_grade_drop_probability.TryGetValue(index, out list)) {
            list = new List<int>();
            for (int i = 0; i < 6; ++i) {
                list.Add(0);
            }
            _item_grade_drop_probability.Add(index, list);
        }

        // The slot is the grade's enum value. A later row for the same index and grade replaces
        // the weight.
        list[(int)grade] = probability;
        return true;
    }

    /// <summary>
    /// Rolls an integer in 0 to 99, since Unity's int Range excludes its max, then walks the six
    /// grade slots in order and adds up the positive weights. The first grade whose running total
    /// passes the roll is returned. With weights {0,0,50,30,20,0}, a roll of 0 to 49 gives grade
    /// value 2, 50 to 79 gives 3, and 80 to 99 gives 4. An unknown index, or a roll at or above the
    /// sum of the weights, returns Grade_C.
    /// </summary>
    public fcE_ITEM_GRADE GetItemRandomGrade(int index) {
        fcE_ITEM_GRADE grade = fcE_ITEM_GRADE.Grade_C;
        List<int> list = null;
        int[] extra_probabilities = new int[6] { 0,0,0,0,0,0 };
        if(_item_grade_drop_probability.TryGetValue(index, out list)) {
            int probability = UnityEngine.Random.Range(0, 100);
            int total_probability = 0;
            for(int i = 0; i < 6; ++i) {
                int temp = list[i];
                if(temp <= 0) continue;
                temp += extra_probabilities[i];
                if(temp <= 0) continue;

                total_probability += temp;
                if (probability < total_probability) {
                    grade = (fcE_ITEM_GRADE)i;
                    break;
                }
            }
        }
        return grade;
    }
}
