/*
 * Holds one mission row from the data sheet, turns it into checked mission settings, and builds
 * that mission's reward lists for display and for drops. Load reads and checks every column and
 * sets the mode flags. DoAfterLoad then links this mission to other missions and to random groups,
 * which must already be loaded. Monster drop groups are attached to
 * _monster_reward_group_data_list from outside, and DoSubAfterLoad and LoadRewardInfo read that
 * dictionary. The reward lists are built lazily by LoadRewardInfo, which the reward getters call
 * on first use. The enter-level and auto-play helpers answer runtime questions.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoMission : fcDataInfoBase
{
    #region public

    public fcE_MISSION_TYPE         _mission_type;
    public fcE_STAMINA_TYPE         _stamina_type;
    public fcE_SUB_MISSION_TYPE     _sub_mission_type;
    public fcE_DECK_TYPE            _deck_type;
    public List<int>                _condition_keys         = new List<int>();

    public fcE_MISSION_DIFFICULTY_TYPE _difficulty_type;
    /// <summary>
    /// Raw difficulty number from the sheet; _difficulty_type is only assigned from it when it is
    /// below the enum Count, so an out-of-range value leaves the type at its default while
    /// DoAfterLoad still compares this raw number.
    /// </summary>
    private int                     _difficulty;
    public int                      _stage_level;
    public int                      _mission_index;
    public int                      _exp;

    public string                   _mession_res            = string.Empty;
    public int                      _reward_gold;
    public bool                     _is_clear_reward_gold   = true;     // 클리어시 랜덤 골드 지급 여부
    public int                      _add_gold;
    public int                      _add_exp;

    public int                      _monster_level;
    public int                      _add_attack;
    public int                      _add_defense;
    public int                      _add_hp;
    public int                      _add_movespeed;

    public float                    _add_attack_rate;
    public float                    _add_defense_rate;
    public float                    _add_hp_rate;

    public int                      _stamina_value;
    public int                      _param;
    public int                      _clear_count_group_key;
    public int                      _max_clear_count;

    public bool                     _is_pvp_mission_type;
    public bool                     _is_multy_play_mission;                  
    public bool                     _is_apply_pvp_skill;
    public int                      _start_enter_level;
    public int                      _end_enter_level;
    public int                      _enter_battle_point;
    public int                      _auto_battle_point;

    public int                      _guild_point;

    public int                      _a_grade_sector_time;
    public int                      _s_grade_time;

    public int                      _map_world_size_width;
    public int                      _map_world_size_height;
    public string                   _bg_map                 = string.Empty;
    public string                   _mini_map;
    public string                   _boss_icon              = string.Empty;
    public string                   _loading_bg             = string.Empty;

    /// <summary>
    /// Stays 1 unless the mission type switch in Load or the TrainingZone branch in DoAfterLoad
    /// sets another count.
    /// </summary>
    public int                      _max_player_count       = 1;

    public int                      _recommend_battle_point;
    public int                      _recommend_angelstone_point;

    public string                   _desc                   = string.Empty;
    public string                   _desc_key               = string.Empty;

    /// <summary>
    /// Starts as None; only LoadRewardInfo changes it, and only for Normal sub missions.
    /// </summary>
    public fcRewardData             _main_reward_info       = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);

    /// <summary>
    /// Angel stone rewards grouped by the skill's character type; filled by
    /// _AddRewardAngelstoneList from DoSubAfterLoad and from LoadRewardInfo.
    /// </summary>
    private Dictionary<fcE_CHARACTER_TYPE, List<fcRewardAngelStone>> _reward_angelstone_list = new Dictionary<fcE_CHARACTER_TYPE, List<fcRewardAngelStone>>();
    private List<fcRewardItem>                                       _reward_item_list        = new List<fcRewardItem>();

    public List<int>                 _sector_index_list       = new List<int>();
    /// <summary>
    /// Monster key to the random groups it drops in this mission; entries are added by
    /// fcDataInfoMonsterDrop.DoAfterLoad, not by this class.
    /// </summary>
    public Dictionary<int, List<fcDataRandomGroup>>    _monster_reward_group_data_list  = new Dictionary<int, List<fcDataRandomGroup>>();

    /// <summary>
    /// Guards LoadRewardInfo so the map load and list building run at most once per instance.
    /// </summary>
    private bool                        _load_reward_info       = false;
    public bool                         _load_preload_angelstone_reward = false;    // 프리로드 에인절 스톤 리스트를 읽어야 하는가?
    public bool                         _is_check_inventory;

    public int                          _clear_reward_group_key;
    /// <summary>
    /// Resolved from _clear_reward_group_key in DoAfterLoad; stays null when the key is zero or
    /// negative.
    /// </summary>
    private fcDataRandomGroup           _clear_reward_group_data;

    /// <summary>
    /// Every mission sharing this _clear_count_group_key, including this one, since DoAfterLoad
    /// scans the whole mission table without skipping itself.
    /// </summary>
    public List<fcDataInfoMission>      _mission_key_list_by_group_key   = new List<fcDataInfoMission>();

    public fcDataInfoMission            _next_normal_mission;

    #endregion

    /// <summary>
    /// Reads the columns in a fixed order and returns false on the first missing one, leaving
    /// earlier fields already set. Sheet values come first; derived values (end level default,
    /// mission flags, player counts) are set after all reads because they depend on them.
    /// </summary>
    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
        {
            return false;
        }

        string type_string = string.Empty;
        if (!dataSheet.GetData("MissionType", ref type_string))
        {
            return false;
        }
        _mission_type = fcDataType.GetMissionType(type_string);

        if (!dataSheet.GetData("SubMissionType", ref type_string))
        {
            return false;
        }
        _sub_mission_type = fcDataType.GetSubMissionType(type_string);

        // Checks that the sub type belongs to the main type, for example a Raid sub type with a
        // Normal main type fails. Only the listed sub types have an explicit parent.
        switch (_sub_mission_type)
        {
            case fcE_SUB_MISSION_TYPE.MaxLevelMission:
            case fcE_SUB_MISSION_TYPE.Normal:
                {
                    if (_mission_type != fcE_MISSION_TYPE.Normal)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
            case fcE_SUB_MISSION_TYPE.Raid:
                {
                    if (_mission_type != fcE_MISSION_TYPE.Raid)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
            case fcE_SUB_MISSION_TYPE.NonePVPZone:
                {
                    if (_mission_type != fcE_MISSION_TYPE.BattleZone)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
            case fcE_SUB_MISSION_TYPE.DailyDungeon:
                {
                    if (_mission_type != fcE_MISSION_TYPE.DailyDungeon)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
            case fcE_SUB_MISSION_TYPE.GuildBattleZone:
                {
                    if (_mission_type != fcE_MISSION_TYPE.BattleZone)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
            case fcE_SUB_MISSION_TYPE.RankingMatch:
                {
                    if (_mission_type != fcE_MISSION_TYPE.RankingMatch)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
            default:
                {
                    // Any other sub type must share its underlying numeric value with the main
                    // type, so the two enums have to stay aligned for these cases.
                    if(_mission_type != (fcE_MISSION_TYPE)_sub_mission_type)
                    {
                        PrintError("It is not " + _mission_type.ToString() + " type. [sub type] : " + _sub_mission_type.ToString());
                        return false;
                    }
                }
                break;
        }

        if (!dataSheet.GetData("StaminaType", ref type_string))
        {
            return false;
        }
        this._stamina_type = fcDataType.GetStaminaType(type_string);

        if (!dataSheet.GetData("StageLevel", ref _stage_level))
        {
            return false;
        }

        if (!dataSheet.GetData("MissionIndex", ref _mission_index))
        {
            return false;
        }

        string section_list_string = string.Empty;
        if (!dataSheet.GetData("SectorIndexList", ref section_list_string))
        {
            return false;
        }
        // The sector list decides which map sectors LoadRewardInfo scans for monsters.
        this._sector_index_list = string_Expension.GetSplitIntList(section_list_string);

        if (!dataSheet.GetData("MissionRes", ref _mession_res))
        {
            return false;
        }

        if (!dataSheet.GetData("Exp", ref _exp))
        {
            return false;
        }

        if (!dataSheet.GetData("RewardGold", ref _reward_gold))
        {
            return false;
        }

        if (!dataSheet.GetData("AddGold", ref _add_gold))
        {
            return false;
        }

        if (!dataSheet.GetData("AddExp", ref _add_exp))
        {
            return false;
        }

        if (!dataSheet.GetData("MonsterLevel", ref _monster_level))
        {
            return false;
        }

        if (!dataSheet.GetData("AddAttack", ref _add_attack))
        {
            return false;
        }

        if (!dataSheet.GetData("AddDefense", ref _add_defense))
        {
            return false;
        }

        if (!dataSheet.GetData("AddHp", ref _add_hp))
        {
            return false;
        }

        if (!dataSheet.GetData("AddMovespeed", ref _add_movespeed))
        {
            return false;
        }

        if (!dataSheet.GetData("AddAttackRate", ref _add_attack_rate))
        {
            return false;
        }

        if (!dataSheet.GetData("AddDefenseRate", ref _add_defense_rate))
        {
            return false;
        }

        if (!dataSheet.GetData("AddHpRate", ref _add_hp_rate))
        {
            return false;
        }

        if (!dataSheet.GetData("StartEnterLevel", ref _start_enter_level))
        {
            return false;
        }

        if (!dataSheet.GetData("EndEnterLevel", ref _end_enter_level))
        {
            return false;
        }

        if (!dataSheet.GetData("EnterBattlePoint", ref _enter_battle_point))
        {
            return false;
        }

        if (!dataSheet.GetData("AutoBattlePoint", ref _auto_battle_point))
        {
            return false;
        }

        if (!dataSheet.GetData("GuildPoint", ref _guild_point))
        {
            return false;
        }

        if (!dataSheet.GetData("StaminaValue", ref _stamina_value))
        {
            return false;
        }

        if (!dataSheet.GetData("Param", ref _param))
        {
            return false;
        }

        if (!dataSheet.GetData("BGMap", ref _bg_map))
        {
            return false;
        }

        if (!dataSheet.GetData("BossIcon", ref _boss_icon))
        {
            return false;
        }

        if (!dataSheet.GetData("ClearCountGroupKey", ref _clear_count_group_key))
        {
            return false;
        }

        if (!dataSheet.GetData("MaxClearCount", ref _max_clear_count))
        {
            return false;
        }

        if (!dataSheet.GetData("AGradeSectorTime", ref _a_grade_sector_time))
        {
            return false;
        }

        if (!dataSheet.GetData("SGradeTime", ref _s_grade_time))
        {
            return false;
        }

        if (!dataSheet.GetData("LoadingBG", ref _loading_bg))
        {
            return false;
        }

        if (!dataSheet.GetData("MiniMap", ref _mini_map))
        {
            return false;
        }

        if (!dataSheet.GetData("MapWorldSizeWidth", ref _map_world_size_width))
        {
            return false;
        }

        if (!dataSheet.GetData("MapWorldSizeHeight", ref _map_world_size_height))
        {
            return false;
        }

        if (!dataSheet.GetData("RecommendBattlePoint", ref _recommend_battle_point))
        {
            return false;
        }

        if (!dataSheet.GetData("RecommendAngelStonPoint", ref _recommend_angelstone_point))
        {
            return false;
        }

        string deck_type_string = string.Empty;
        if (!dataSheet.GetData("DeckType", ref deck_type_string))
        {
            return false;
        }
        _deck_type = fcDataType.GetDeckType(deck_type_string);

        int mission_difficulty_level = 0;
        if (!dataSheet.GetData("DifficultyLevel", ref mission_difficulty_level))
        {
            return false;
        }
        
        // Example: DifficultyLevel 2 sets _difficulty to 2 and, if 2 is below Count,
        // _difficulty_type to the enum value 2.
        this._difficulty = mission_difficulty_level;
        if (this._difficulty < (int)fcE_MISSION_DIFFICULTY_TYPE.Count)
        {
            this._difficulty_type = (fcE_MISSION_DIFFICULTY_TYPE)this._difficulty;
        }

        string condition_key_string = string.Empty;
        if (!dataSheet.GetData("ConditionKey", ref condition_key_string))
        {
            return false;
        }

        this._condition_keys            = string_Expension.GetSplitIntList(condition_key_string);
        // A Normal sub mission may list at most one condition key here; DoAfterLoad can still
        // append the lower-difficulty mission's key afterwards.
        if (_sub_mission_type == fcE_SUB_MISSION_TYPE.Normal && this._condition_keys.Count > 1)
        {
            PrintError("ConditionKey is greater than 1");
            return false;
        }

        if (!dataSheet.GetData("ClearReward", ref _clear_reward_group_key))
        {
            return false;
        }

        // An EndLevel of 0 means no upper cap. For example, with a max hero level of 60 the
        // mission accepts levels from StartEnterLevel through 60.
        _end_enter_level = _end_enter_level == 0 ? fcSingleton<fcDataManager>.Instance._other_data._max_hero_level : _end_enter_level;
        // Normal missions record a restriction level per stage level, and the first mission loaded
        // for a stage wins; later missions of the same stage do not overwrite it.
        if (_mission_type == fcE_MISSION_TYPE.Normal && !fcSingleton<fcDataManager>.Instance._other_data._normal_mission_restriction_level.ContainsKey(this._stage_level))
        {
            fcSingleton<fcDataManager>.Instance._other_data._normal_mission_restriction_level.Add(this._stage_level, this._start_enter_level);
        }
        
        // Sets the mode flags per main type; types without a case keep the field defaults (no PvP,
        // single player, no inventory check, random clear gold on).
        switch (_mission_type)
        {
            case fcE_MISSION_TYPE.BattleZone:
                this._is_pvp_mission_type       = true;
                this._is_multy_play_mission     = true;
                this._is_check_inventory        = true;

                // Battle zones turn off the random clear gold that _is_clear_reward_gold allows by
                // default.
                this._is_clear_reward_gold      = false;

                // NonePVPZone is the only battle zone sub type without PvP: 3 players instead of
                // 6, and PvP skills stay off.
                if(_sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
                {
                    this._is_pvp_mission_type   = false;
                    this._max_player_count      = 3;
                }
                else
                {
                    this._max_player_count      = 6;
                    this._is_apply_pvp_skill    = true;
                }

                break;

            case fcE_MISSION_TYPE.Treasure:
                this._deck_type = fcE_DECK_TYPE.Treasure;
                this._is_check_inventory = true;

                this._is_clear_reward_gold = false;
                break;

            case fcE_MISSION_TYPE.Normal:
            case fcE_MISSION_TYPE.Tutorial:
                this._is_check_inventory = true;
                break;

            case fcE_MISSION_TYPE.DailyDungeon:
                this._is_check_inventory = true;
                break;

            case fcE_MISSION_TYPE.Raid:
                this._is_check_inventory        = true;
                this._is_multy_play_mission     = true;
                this._max_player_count          = 3;
                break;

            case fcE_MISSION_TYPE.WorldBoss:
                this._is_check_inventory = true;
                break;

            case fcE_MISSION_TYPE.DeathMatch:
                this._is_pvp_mission_type       = true;
                this._is_multy_play_mission     = true;
                this._is_apply_pvp_skill        = true;
                this._max_player_count          = 6;
                break;

            case fcE_MISSION_TYPE.TrainingZone:
                this._is_pvp_mission_type       = true;
                this._is_multy_play_mission     = true;
                this._is_apply_pvp_skill        = true;
                break;

            case fcE_MISSION_TYPE.EndlessDungeon:
                this._is_check_inventory        = true;
                break;

            case fcE_MISSION_TYPE.GuildMatch:
                this._is_pvp_mission_type       = true;
                this._is_multy_play_mission     = true;
                this._is_apply_pvp_skill        = true;
                break;

            case fcE_MISSION_TYPE.RankingMatch:
                this._is_pvp_mission_type       = true;
                this._is_multy_play_mission     = true;
                this._is_apply_pvp_skill        = true;
                break;
        }

        // Registration of this mission's map key runs after the flags are set, and a failure
        // rejects the whole row.
        if (!fcSingleton<fcDataManager>.Instance._other_data.AddMapkey(this))
        {
            return false;
        }
       
        // A deck type of None rejects the row; for Treasure missions the deck type was forced
        // above, so the sheet value does not matter there.
        if(this._deck_type == fcE_DECK_TYPE.None)
        {
            return false;
        }

        // Only these three sub types ask for the preloaded angel stone list.
        if(_sub_mission_type == fcE_SUB_MISSION_TYPE.Raid || 
            _sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone || 
            _sub_mission_type == fcE_SUB_MISSION_TYPE.DailyDungeon)
        {
            _load_preload_angelstone_reward = true;
        }

        return true;
    }

    /// <summary>
    /// Always returns true; the name and description keys and text are filled by the base helper.
    /// </summary>
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        this.Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._name, load_text);
        this.Load_Trans_String(dataSheet, "Desc", ref this._desc_key, ref this._desc, load_text);
        return true;
    }

    /// <summary>
    /// Runs after all rows are loaded, because it reads the random group table and the whole
    /// mission table; returning false reports this mission as invalid.
    /// </summary>
    public override bool DoAfterLoad()
    {
        // TrainingZone player count comes from the game settings, not from the mission type
        // switch: 100 when MatchGameMode is on, otherwise the configured TrainingZone limit.
        if(_mission_type == fcE_MISSION_TYPE.TrainingZone)
        {
            if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode) == true)
            {
                _max_player_count = 100;
            }
            else
            {
                _max_player_count = fcSingleton<fcDataManager>.Instance._other_data._max_trainingzone_player_count;
            }
        }

        // A first clear reward is allowed only on Normal, Raid and DailyDungeon missions, and its
        // group key must resolve.
        if (_clear_reward_group_key > 0)
        {
            if (_mission_type != fcE_MISSION_TYPE.Normal && _mission_type != fcE_MISSION_TYPE.Raid && _mission_type != fcE_MISSION_TYPE.DailyDungeon)
            {
                PrintError("Can not use [FirstClearReward]");
                return false;
            }

            _clear_reward_group_data = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData(_clear_reward_group_key);
            if (_clear_reward_group_data == null)
            {
                PrintError("OptionGroupKey can not be found. : " + _clear_reward_group_key);
                return false;
            }
        }

        bool is_condition_mission = false;
        // Example: this mission is difficulty 3 at stage 5, index 2; the scan finds the difficulty
        // 2 mission at stage 5, index 2 in the same group and adds its key to _condition_keys, so
        // that mission becomes a condition for this one.
        if (_clear_count_group_key > 0)
        {
            foreach (fcDataInfoBase value in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Mission].Values)
            {
                fcDataInfoMission data = (fcDataInfoMission)value;
                if (_clear_count_group_key == data._clear_count_group_key)
                {
                    _mission_key_list_by_group_key.Add(data);
                    // Difficulty 1 and below has no lower level to depend on.
                    if(_difficulty > 1)
                    {
                        int condition_difficulty_level = _difficulty - 1;
                        if(data._difficulty == condition_difficulty_level &&
                            data._stage_level == _stage_level &&
                            data._mission_index == _mission_index)
                        {
                            _condition_keys.Add(data._key);
                            is_condition_mission = true;
                        }
                    }
                }
            }
        }

        // A Normal sub mission above difficulty 1 must have found its lower-difficulty counterpart
        // in the same clear count group, otherwise the data is rejected.
        if (_sub_mission_type == fcE_SUB_MISSION_TYPE.Normal && _difficulty > 1 && is_condition_mission == false)
        {
            PrintError("Can not find condition mission. DificultLevel : " + (_difficulty - 1));
            return false;
        }

        // Tracks the highest endless dungeon step that a hero can reach, skipping missions whose
        // start level is above the max hero level.
        if (this._mission_type == fcE_MISSION_TYPE.EndlessDungeon && this._start_enter_level <= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
        {
            if (fcSingleton<fcDataManager>.Instance._other_data._max_endless_dungeon_step < this._mission_index)
            {
                fcSingleton<fcDataManager>.Instance._other_data._max_endless_dungeon_step = this._mission_index;
            }
        }

        return true;
    }

    /// <summary>
    /// Collects angel stones from the monster drop groups attached to this mission, so those groups
    /// must be attached before this runs or the result is empty.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        List<fcRewardAngelStone> angel_stone_list = new List<fcRewardAngelStone>();
        foreach (List<fcDataRandomGroup> random_group_list in _monster_reward_group_data_list.Values)
        {
            foreach(fcDataRandomGroup random_group in random_group_list)
            {
                random_group.GetDataInfoRandomGroupAngelstone(ref angel_stone_list);
            }
        }
        _AddRewardAngelstoneList(angel_stone_list);
        return true;
    }

    //============================================
    // Mission_Reward

    private void _AddRewardAngelstoneList(List<fcRewardAngelStone> angel_stone_list)
    {
        // Groups each stone under its skill's character type, creating the list on first use, and
        // registers this mission as a drop source on the skill. Stones are appended without
        // duplicate checks.
        for (int i = 0; i < angel_stone_list.Count; ++i)
        {
            fcDataInfoSkill skill_data          = angel_stone_list[i]._skill_data;
            List<fcRewardAngelStone> stone_list = null;
            if (_reward_angelstone_list.TryGetValue(skill_data._character_type, out stone_list) == false)
            {
                stone_list = new List<fcRewardAngelStone>();
                _reward_angelstone_list.Add(skill_data._character_type, stone_list);
            }

            stone_list.Add(angel_stone_list[i]);
            skill_data.AddDropMission(this);
        }
    }

    /// <summary>
    /// Lazily runs LoadRewardInfo and then returns the live dictionary, so callers see and can
    /// change the stored lists.
    /// </summary>
    public Dictionary<fcE_CHARACTER_TYPE, List<fcRewardAngelStone>> GetRewardAngelStoneList()
    {
        if (_load_reward_info == false)
        {
            LoadRewardInfo();
        }

        return _reward_angelstone_list;
    }

    /// <summary>
    /// Returns null when no stone exists for the character type.
    /// </summary>
    public List<fcRewardAngelStone> GetRewardAngelStoneList(fcE_CHARACTER_TYPE character_type)
    {
        if (_load_reward_info == false)
        {
            LoadRewardInfo();
        }

        List<fcRewardAngelStone> stone_list = null;
        _reward_angelstone_list.TryGetValue(character_type, out stone_list);
        return stone_list;
    }
    /// <summary>
    /// Returns the sorted, filtered list built by LoadRewardInfo.
    /// </summary>
    public List<fcRewardItem> GetRewardItemList()
    {
        if(_load_reward_info == false)
        {
            LoadRewardInfo();
        }

        return _reward_item_list;
    }

    /// <summary>
    /// Builds the display reward data from the mission map and the monster drop groups: angel
    /// stones per character, a sorted item list, and the main reward for Normal sub missions.
    /// </summary>
    public void LoadRewardInfo()
    {
        if(_load_reward_info == true)
        {
            return;
        }

        // The flag is set before any work, so a failure partway (a missing sector or monster) is
        // never retried, and a nested call returns at once.
        _load_reward_info = true;

        // Loads the map named by _mession_res to find the monsters of each listed sector.
        fcMapData mapdata = new fcMapData();
        mapdata.Load(_mession_res, true);

        List<int> monster_key_list                      = new List<int>();
        List<fcRewardAngelStone> angel_stone_list       = new List<fcRewardAngelStone>();
        List<fcRewardItem> reward_item_list             = new List<fcRewardItem>();
        // Missing sectors are logged and skipped, so the lists come only from the sectors that
        // were found.
        foreach (int sector_index in _sector_index_list)
        {
            fcMapInfoSector sector_data = null;
            sector_data = mapdata.FindSector(sector_index);
            if (sector_data == null)
            {
                PrintError("Can not find sector_index(" + sector_index + ") in mapdata(" + _mession_res + ")");
                continue;
            }

            List<int> monster_list = sector_data.GetMonsterList(false);
            foreach (int key in monster_list)
            {
                // Removes duplicate monster keys within one sector only; the list is cleared after
                // each sector, so a monster in two sectors adds its rewards twice.
                if (monster_key_list.Contains(key) == false)
                {
                    monster_key_list.Add(key);
                }
            }

            // Reads the reward groups defined on the character itself; missing characters are
            // logged and skipped.
            foreach (int monster_key in monster_key_list)
            {
                fcDataInfoCharacter character_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(monster_key, fcE_DATAINFO_TYPE.Character);

                if (character_data == null)
                {
                    PrintError("Can not find character. sector_index(" + sector_index + ") monster_key(" + monster_key + ")");
                    continue;
                }

                if (character_data._reward_random_group_data.Count > 0)
                {
                    foreach (fcDataRandomGroup random_group in character_data._reward_random_group_data)
                    {
                        random_group.GetDataInfoRandomGroupAngelstone(ref angel_stone_list);
                        random_group.GetDataInfoRandomGroupShowRewardItem(ref reward_item_list);
                    }
                }
            }
            // Cleared here so the next sector starts with an empty key list.
            monster_key_list.Clear();
        }

        _AddRewardAngelstoneList(angel_stone_list);

        // Items from mission-specific monster drops are added after the map monsters' items, but
        // their angel stones are not added here; DoSubAfterLoad handles those.
        foreach(List<fcDataRandomGroup> random_group_list in _monster_reward_group_data_list.Values)
        {
            foreach(fcDataRandomGroup  random_group in random_group_list)
            {
                random_group.GetDataInfoRandomGroupShowRewardItem(ref reward_item_list);
            }
        }

        // One flag per item grade for each category, so equip, avatar and artifact show at most
        // one item per grade.
        bool[] is_artifact_active   = new bool[(int)fcE_ITEM_GRADE.Count];
        bool[] is_avatar_active     = new bool[(int)fcE_ITEM_GRADE.Count];
        bool[] is_equip_active      = new bool[(int)fcE_ITEM_GRADE.Count];
        bool   is_gold_active       = false;
        for (int index = 0; index < (int)fcE_ITEM_GRADE.Count; ++index)
        {
            is_artifact_active[index]   = false;
            is_avatar_active[index]     = false;
            is_equip_active[index]      = false;
        }

        foreach (fcRewardItem reward_item in reward_item_list)
        {
            // The grade's integer value indexes the flag arrays, so it must be below
            // fcE_ITEM_GRADE.Count.
            int grade_index         = (int)reward_item._item_data.p_item_grade;

            if (reward_item._item_data.p_item_type == fcE_ITEM_TYPE.Equip)
            {
                // The sort point puts equip first, then avatar, artifact and consumables. Example:
                // an equip item of grade 2 gets 900000 + 2 * 10000 = 920000, which is above any
                // avatar up to grade 9.
                if (is_equip_active[grade_index] == false)
                {
                    reward_item._sort_point = 900000 + grade_index * 10000;

                    _reward_item_list.Add(reward_item);
                    is_equip_active[grade_index] = true;
                }
                continue;
            }

            if (reward_item._item_data.p_item_type == fcE_ITEM_TYPE.Avatar)
            {
                if (is_avatar_active[grade_index] == false)
                {
                    reward_item._sort_point = 800000 + grade_index * 10000;

                    _reward_item_list.Add(reward_item);
                    is_avatar_active[grade_index] = true;
                }
                continue;
            }

            if (reward_item._item_data.p_item_type == fcE_ITEM_TYPE.Artifact)
            {
                if (is_artifact_active[grade_index] == false)
                {
                    reward_item._sort_point = 700000 + grade_index * 10000;

                    _reward_item_list.Add(reward_item);
                    is_artifact_active[grade_index] = true;
                }
                continue;
            }

            if (reward_item._item_data.p_item_type == fcE_ITEM_TYPE.Consumable)
            {
                // Combine materials are all kept, ranked inside their grade by _int_param; sell
                // items collapse to one entry with sort point 0, so it sorts after the other
                // types.
                if (reward_item._item_data.p_is_combine_material == true)
                {
                    reward_item._sort_point = 600000 + grade_index * 10000 + reward_item._item_data._int_param;

                    _reward_item_list.Add(reward_item);
                }
                else if(reward_item._item_data.p_is_sell_item)
                {
                    // Only the first sell item is kept.
                    if (is_gold_active == false)
                    {
                        reward_item._sort_point = 0;
                        _reward_item_list.Add(reward_item);
                        is_gold_active = true;
                    }
                }
                else
                {
                    reward_item._sort_point = 500000 + grade_index * 10000;
                    _reward_item_list.Add(reward_item);
                }
                continue;
            }

            {
                // Other item types get 3000 plus the grade step, so they sort after consumables
                // but above the single sell item.
                reward_item._sort_point = 3000 + grade_index * 10000;

                _reward_item_list.Add(reward_item);
            }
        }

        // Sorts by descending sort point; equal points compare as 0, and List.Sort does not keep
        // their order.
        _reward_item_list.Sort((fcRewardItem x, fcRewardItem y) =>
        {
            if (x._sort_point > y._sort_point)
            {
                return -1;
            }
            if (x._sort_point < y._sort_point)
            {
                return 1;
            }
            return 0;
        });

        // The main reward priority is angel stone, then gold, then exp; if none apply the type
        // stays None.
        if (this._sub_mission_type == fcE_SUB_MISSION_TYPE.Normal)
        {
            if (this._reward_angelstone_list.Count > 0)
            {
                this._main_reward_info.type     = fcE_REWARD_TYPE.AngelStone;
                this._main_reward_info.value    = 0;
            }
            else if (this._add_gold > 0)
            {
                this._main_reward_info.type     = fcE_REWARD_TYPE.Gold;
                this._main_reward_info.value    = this._add_gold;
            }
            else if (this._add_exp > 0)
            {
                this._main_reward_info.type     = fcE_REWARD_TYPE.Exp;
                this._main_reward_info.value    = this._add_exp;
            }
        }
    }

    /// <summary>
    /// For each group of this monster that passes its IsGroupRate check, gets one reward for the
    /// character type and appends it; no entry for the monster adds nothing. The caller's list must
    /// be non-null.
    /// </summary>
    public void GetMonsterDropRewardItem(fcE_CHARACTER_TYPE character_type, int monster_key, ref List<fcRewardData> reward_data_list)
    {
        List<fcDataRandomGroup> random_group_data_list = null;
        if(_monster_reward_group_data_list.TryGetValue(monster_key, out random_group_data_list) == true)
        {
            foreach(fcDataRandomGroup random_group_data in random_group_data_list)
            {
                if(random_group_data.IsGroupRate() == false)
                {
                    continue;
                }

                fcRandomGroupParam random_group_param   = new fcRandomGroupParam(character_type);
                fcRewardData reward_data                = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
                if (random_group_data.GetData(random_group_param, ref reward_data) == false)
                {
                    continue;
                }

                reward_data_list.Add(reward_data);
            }
        }
    }

    /// <summary>
    /// Adds at most one reward, from the first clear group resolved in DoAfterLoad, and only if its
    /// IsGroupRate check passes.
    /// </summary>
    public void GetFirstClearRewardItem(fcE_CHARACTER_TYPE character_type, ref List<fcRewardData> reward_data_list)
    {
        if(_clear_reward_group_data != null)
        {
            if (_clear_reward_group_data.IsGroupRate() == true)
            {
                fcRandomGroupParam random_group_param   = new fcRandomGroupParam(character_type);
                fcRewardData reward_data                = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
                if (_clear_reward_group_data.GetData(random_group_param, ref reward_data) == true)
                {
                    reward_data_list.Add(reward_data);
                }
            }
        }
    }

    /// <summary>
    /// Levels of zero or less are refused before the range test.
    /// </summary>
    public bool CheckMissionEnterLevel(int character_level)
    {
        if (character_level <= 0)
        {
            return false;

        }

        // Both ends are inclusive. Example: start 10, end 20 accepts 10 and 20 and refuses 21.
        if (character_level >= this._start_enter_level && character_level <= this._end_enter_level)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the player's currently selected mission, not this instance's fields, so the answer
    /// depends on that selection.
    /// </summary>
    public bool IsMissionAutoRestart()
    {
        // The default is the configured auto replay setting for the selected sub mission type;
        // Normal and EndlessDungeon missions replace it below.
        bool is_auto = fcSingleton<fcDataManager>.Instance._other_data.GetMissionAutoReplayActive(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type);

        // A Normal mission allows auto restart only once it has any clear grade.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal)
        {
            fcE_MISSION_CLEAR_GRADE grade = fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key);
            if (grade != fcE_MISSION_CLEAR_GRADE.None)
            {
                is_auto = true;
            }
            else
            {
                is_auto = false;
            }
        }
        else if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
        {
            // An endless dungeon step allows auto restart only up to the player's reached step.
            // Example: reached step 7 allows mission index 7 and refuses 8.
            if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index <= fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step)
            {
                is_auto = true;
            }
            else
            {
                is_auto = false;
            }
        }

        return is_auto;
    }

    /// <summary>
    /// Also reads the player's selected mission; the answer depends only on its sub mission type
    /// setting.
    /// </summary>
    public bool MissionAutoResurrection()
    {
        return fcSingleton<fcDataManager>.Instance._other_data.GetMissionAutoResurrectionActive(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type);
    }
}
