/*
 * Holds lookup tables for drops, costs, rewards, timings, tips and feature switches, filled one
 * data row at a time and queried during play. Each Add method reads the string fields _param1 to
 * _param4 of a fcDataInfoOtherDataList row, converts them with Convert, reports a bad row through
 * PrintError and returns false, and otherwise stores the values in a dictionary or list field of
 * this partial class. The Get methods read those fields back, usually with a fixed fallback when a
 * key is missing, and the drop and combination pickers choose one entry uniformly with
 * UnityEngine.Random.Range. Rows must be added before the matching Get is used.
 * GetDecomposeRewardReinforce depends on the reinforce cost rows for the same grade, and both
 * GetReinforceCost and GetGameTip read the game contents on/off table.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

// 기타 잡다한 데이터
public partial class fcOtherData
{
    // 그룹에 출현하는 스킬 리스트
    public bool GetGroupSkillList(fcE_CHARACTER_TYPE character_type, int group_index, ref List<fcDataInfoSkill> return_item_list)
    {
        // A group index of 0 means no group here, so nothing is appended and false is returned;
        // GetOneSkill instead treats 0 as "pick from every skill".
        if (group_index != 0)
        {
            // The per-character table is an array indexed by the enum's integer value, so the
            // character type must fall inside that array's length.
            var skill_list = _drop_skill_list[(int)character_type];

            List<fcDataInfoSkill> find_list_item = null;
            if (skill_list.TryGetValue(group_index, out find_list_item))
            {
                // Appends to whatever the caller's list already holds rather than replacing it;
                // the caller gets its own list holding the same skill references.
                return_item_list.AddRange(find_list_item);
                return true;
            }
        }
        return false;
    }

    // 그룹에 출현하는 장비 리스트
    public bool GetGroupEquipItemList(fcE_CHARACTER_TYPE character_type, fcE_ITEM_GRADE item_grade, int item_group_index, ref List<fcDataInfoItem> return_item_list)
    {
        // Zero group key yields false before any table is touched.
        if (item_group_index != 0)
        {
            // The equip table is indexed by character type, then keyed by group, then holds one
            // list per item grade.
            return _GetGroupItemList(_drop_equip_item_list[(int)character_type], item_group_index, item_grade, ref return_item_list);
        }
        return false;
    }

    // 그룹에 출현하는 의상 리스트
    public bool GetGroupAvatarItemList(fcE_CHARACTER_TYPE character_type, fcE_ITEM_GRADE item_grade, int item_group_index, ref List<fcDataInfoItem> return_item_list)
    {
        if (item_group_index != 0)
        {
            // Same layout as the equip table: character type, then group key, then one list per
            // grade.
            return _GetGroupItemList(_drop_avatar_item_list[(int)character_type], item_group_index, item_grade, ref return_item_list);
        }
        return false;
    }

    // 그룹에 출현하는 유물 리스트
    public bool GetGroupArtifactItemList(fcE_ITEM_GRADE item_grade, int item_group_index, ref List<fcDataInfoItem> return_item_list)
    {
        if (item_group_index != 0)
        {
            // Artifacts have a single table that is not split by character type.
            return _GetGroupItemList(_drop_artifact_item_list, item_group_index, item_grade, ref return_item_list);
        }
        return false;
    }

    // 그룹에 출현하는 아이템 리스트
    private bool _GetGroupItemList(Dictionary<int, List<fcDataInfoItem>[]> drop_item_list, int item_group_index, fcE_ITEM_GRADE item_grade, ref List<fcDataInfoItem> return_item_list)
    {
        // Shared by the three item list getters; a zero group key gives false.
        if (item_group_index != 0)
        {
            List<fcDataInfoItem>[] find_list_item = null;
            if (drop_item_list.TryGetValue(item_group_index, out find_list_item))
            {
                // A group that exists but has no items of the requested grade is reported as
                // false, the same result as a missing group, and the caller's list is left
                // untouched. The grade is used as an array index, so it must be within the
                // per-group array.
                if (find_list_item[(int)item_grade].Count <= 0)
                {
                    return false;
                }
                // Appends the grade's items to the caller's list without clearing it first.
                return_item_list.AddRange(find_list_item[(int)item_grade]);
                return true;
            }
        }
        return false;
    }

    // 드롭 장비 뽑기
    public fcDataInfoItem GetOneEquipItem(fcE_CHARACTER_TYPE character_type, fcE_ITEM_GRADE item_grade, int item_group_index)
    {
        // Unlike GetOneSkill, a zero group key gives null here rather than picking from
        // everything.
        if (item_group_index != 0)
        {
            return _GetDropItem(_drop_equip_item_list[(int)character_type], item_group_index, item_grade);
        }
        return null;
    }

    // 드롭 의상 뽑기
    public fcDataInfoItem GetOneAvatarItem(fcE_CHARACTER_TYPE character_type, fcE_ITEM_GRADE item_grade, int item_group_index)
    {
        if (item_group_index != 0)
        {
            return _GetDropItem(_drop_avatar_item_list[(int)character_type], item_group_index, item_grade);
        }
        return null;
    }

    // 드롭 유물 뽑기
    public fcDataInfoItem GetOneArtifactItem(fcE_ITEM_GRADE item_grade, int item_group_index)
    {
        if (item_group_index != 0)
        {
            return _GetDropItem(_drop_artifact_item_list, item_group_index, item_grade);
        }
        return null;
    }

    // 드롭 스킬 뽑기
    public fcDataInfoSkill GetOneSkill(fcE_CHARACTER_TYPE character_type, int group_index)
    {
        // When the all-skills list for the character is empty, the method falls through to return
        // null.
        if (group_index == 0) // 그룹번호가 없는 경우는 모두에서 고른다.
        {
            if (_drop_all_skill_list[(int)character_type].Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so for Count 4 the
                // dice is 0, 1, 2 or 3 and every index is valid.
                int dice = UnityEngine.Random.Range(0, _drop_all_skill_list[(int)character_type].Count);
                return _drop_all_skill_list[(int)character_type][dice];
            }
        }
        else
        {
            // Skill groups are not split by grade, so the whole group list is the candidate pool.
            var skill_list = _drop_skill_list[(int)character_type];

            List<fcDataInfoSkill> find_list_item = null;
            if (skill_list.TryGetValue(group_index, out find_list_item)) // 등급에 상관없이 모두 랜덤만 돌림. ^̮^
            {
                // No count check precedes this pick, so every stored group list is expected to
                // hold at least one skill.
                int dice = UnityEngine.Random.Range(0, find_list_item.Count);
                return find_list_item[dice];
            }
        }
        return null;
    }

    // 조합 유물 뽑기
    public fcDataInfoItem GetArtifactCombinationItem(fcE_ITEM_GRADE item_grade)
    {
        List<fcDataInfoItem> find_list_item = null;
        // Combination artifacts are keyed only by grade; a missing grade gives null.
        if (_artifact_combination_item_list.TryGetValue(item_grade, out find_list_item)) // 등급에 상관없이 모두 랜덤만 돌림. ^̮^
        {
            int dice = UnityEngine.Random.Range(0, find_list_item.Count);
            return find_list_item[dice];
        }
        return null;
    }

    // 조합 고대 유물 뽑기
    public fcDataInfoItem GetAncientArtifactCombinationItem(fcE_ITEM_GRADE item_grade)
    {
        List<fcDataInfoItem> find_list_item = null;
        // Same pattern as GetArtifactCombinationItem but over the ancient artifact table.
        if (_ancient_artifact_combination_item_list.TryGetValue(item_grade, out find_list_item)) // 등급에 상관없이 모두 랜덤만 돌림. ^̮^
        {
            int dice = UnityEngine.Random.Range(0, find_list_item.Count);
            return find_list_item[dice];
        }
        return null;
    }

    // 조합 의상 뽑기
    public fcDataInfoItem GetAvatarCombinationItem(fcE_ITEM_GRADE item_grade, fcE_CHARACTER_TYPE character_type)
    {
        List<fcDataInfoItem> find_list_item = null;
        // The avatar combination table is an array indexed by character type, each element keyed
        // by grade.
        if (_avatar_combination_item_list[(int)character_type].TryGetValue(item_grade, out find_list_item)) // 등급에 상관없이 모두 랜덤만 돌림. ^̮^
        {
            int dice = UnityEngine.Random.Range(0, find_list_item.Count);
            return find_list_item[dice];
        }
        return null;
    }

    // 드롭 아이템
    private fcDataInfoItem _GetDropItem(Dictionary<int, List<fcDataInfoItem>[]> drop_item_list, int item_group_index, fcE_ITEM_GRADE item_grade)
    {
        List<fcDataInfoItem>[] find_list_item = null;
        // Shared single-item picker for the three drop getters; a missing group gives null.
        if (drop_item_list.TryGetValue(item_group_index, out find_list_item))
        {
            // An empty bucket for the grade gives null instead of calling Random.Range with an
            // empty range.
            if (find_list_item[(int)item_grade].Count <= 0)
            {
                return null;
            }

            // Uniform pick within the grade bucket: with 5 items the dice is 0 to 4.
            int dice = UnityEngine.Random.Range(0, find_list_item[(int)item_grade].Count);
            return find_list_item[(int)item_grade][dice];
        }
        return null;
    }

    // 일반 미션 클리어 보상 골드 보너스 연산
    /// <param name="gold">querry상 곱한 골드(난이도 포함)</param>
    /// <param name="grade">등급</param>
    public int GetNormalMissionClearGoldBonus(int gold, fcE_MISSION_CLEAR_GRADE grade)
    {
        // Returns only the bonus, not gold plus bonus. The product is truncated toward zero by the
        // int cast: gold 1000 with a rate of 0.15 gives 150, and gold 333 with 0.15 gives 49.
        int result = 0;
        if (grade == fcE_MISSION_CLEAR_GRADE.B)
        {
            // B 등급일 경우
            result = (int)(gold * _gold_bonus_b_grade);
        }
        else if (grade == fcE_MISSION_CLEAR_GRADE.A)
        {
            // A 등급일 경우
            result = (int)(gold * _gold_bonus_a_grade);
        }
        else if (grade == fcE_MISSION_CLEAR_GRADE.S)
        {
            // S 등급일 경우
            result = (int)(gold * _gold_bonus_s_grade);
        }
        else
        {
            // Any grade other than B, A or S earns no bonus.
            result = 0;
        }

        // The bonus rates are fields read as multipliers, so the result scales linearly with the
        // gold passed in.
        return result;
    }

    // 영웅 레벨업 천사석 보상 추가
    public bool AddHeroLevelUpAngelstoneReward(fcDataInfoOtherDataList data)
    {
        int hero_level = 0, reward_value = 0, reward_count = 0;
        // Param1 is the character type; it is not range-checked here, unlike
        // AddCreateHeroEquipItem.
        fcE_CHARACTER_TYPE character_type = fcDataType.GetCharacterType(data._param1);
        try
        {
            // Param2 is the hero level, param3 the reward value and param4 the reward count; any
            // unparsable field rejects the whole row.
            hero_level = Convert.ToInt32(data._param2);
            reward_value = Convert.ToInt32(data._param3);
            reward_count = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // 보상은 일단 천사석만 가능..
        fcRewardData reward = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
        // The reward type is always forced to AngelStone regardless of the row contents.
        reward.type = fcE_REWARD_TYPE.AngelStone;
        reward.value = reward_value;
        reward.count = reward_count;

        if (!_hero_level_up_angelstone_reward.ContainsKey(character_type))
        {
            // The first row for a character type creates that type's level dictionary.
            Dictionary<int, fcRewardData> level_reward = new Dictionary<int, fcRewardData>();
            level_reward.Add(hero_level, reward);
            _hero_level_up_angelstone_reward.Add(character_type, level_reward);
        }
        else
        {
            // Dictionary.Add throws when the same character type and level appear in two rows.
            _hero_level_up_angelstone_reward[character_type].Add(hero_level, reward);
        }

        return true;
    }

    // 영웅 레벨업 천사석 보상 데이터 가져오기
    public fcRewardData GetHeroLevelUpAngelstoneReward(fcE_CHARACTER_TYPE type, int level)
    {
        // Returns null when either the character type or the level has no entry.
        fcRewardData reward = null;
        if (_hero_level_up_angelstone_reward.ContainsKey(type))
        {
            _hero_level_up_angelstone_reward[type].TryGetValue(level, out reward);
        }

        return reward;
    }
    
    ////////////////////////////////////////////////////////////////////////////////////


    // 일일 던전 그룹 추가
    public bool AddDailyDungeon(fcDataInfoOtherDataList data)
    {
        // Param1 is the day index into the day array and param2 the dungeon group key.
        int day_index = 0;
        int group_key = 0;
        try
        {
            day_index = Convert.ToInt32(data._param1);
            group_key = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // The day index must lie in 0 to Length-1 of _daily_dungeon_group_key; with a length of 7,
        // the value 7 or -1 is rejected.
        if (day_index >= _daily_dungeon_group_key.Length || day_index < 0)
        {
            data.PrintError("out of range", true);
            return false;
        }

        // Linear scan keeps each group key at most once per day, while the same key may still be
        // listed under several days.
        bool is_same = false;
        for (int i = 0; i < _daily_dungeon_group_key[day_index].Count; ++i)
        {
            if(_daily_dungeon_group_key[day_index][i] == group_key)
            {
                is_same = true;
                break;
            }
        }

        // A duplicate row is skipped but still counts as success.
        if(!is_same)
        {
            _daily_dungeon_group_key[day_index].Add(group_key);
        }

        return true;
    }

    // 해당 그룹 던전 데이터 가져오기(초기화 당할수 있으니 복사데이터를 넣어줌)
    public bool GetDailyDungeon(int group_key, ref List<fcDataInfoMission> out_list)
    {
        // Unknown group keys return false and leave the caller's list unchanged.
        List<fcDataInfoMission> dungeon_list = null;
        if (!_daily_dungeon_mission_key.TryGetValue(group_key, out dungeon_list))
        {
            return false;
        }

        // Appends to the caller's list; the caller is expected to pass an empty list if only this
        // group is wanted.
        out_list.AddRange(dungeon_list);

        return true;
    }

    // 해당 키값을 가지고 있는 던전의 요일 데이터를 가져옴(초기화 당할수 있으니 복사데이터를 넣어줌)
    public void GetDailyDungeonWeek(int group_key, ref List<int> out_week_list)
    {
        // Visits every day bucket and records the day index wherever the group key appears;
        // because AddDailyDungeon removes duplicates, each day is added at most once.
        for (int i = 0; i < _daily_dungeon_group_key.Length; ++i)
        {
            for(int j = 0; j < _daily_dungeon_group_key[i].Count; ++j)
            {
                if(_daily_dungeon_group_key[i][j] == group_key)
                {
                    out_week_list.Add(i);
                }
            }
        }

        // 일요일(0)은 맨 뒤로 감
        out_week_list.Sort(delegate (int x, int y)
        {
            // Comparator used by the sort: equal values compare as 0, day 0 always sorts after any
            // other day, and other days keep numeric order, so [0, 2, 5] becomes [2, 5, 0].
            if (x == y)
                return 0;

            if (x == 0) 
                return 1;

            if (y == 0)
                return -1;

            // The sort covers the whole caller list, including entries it held before this call.
            return x.CompareTo(y);
        });
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 미션 초기화 비용 추가
    public bool AddMissionInitCost(fcDataInfoOtherDataList data)
    {
        fcE_SUB_MISSION_TYPE sub_mission_type = fcE_SUB_MISSION_TYPE.None;
        // The literal "All" in param1 maps to None, which GetMissionInitCost uses as the catch-all
        // table.
        if(data._param1 != "All")
        {
            sub_mission_type = fcDataType.GetSubMissionType(data._param1);
        }

        // Param2 is the group key, param3 the reset count and param4 the cost for that count.
        int group_key = 0, count = 0, cost = 0;
        try
        {
            group_key = Convert.ToInt32(data._param2);
            count = Convert.ToInt32(data._param3);
            cost = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // The table key pairs the sub mission type with the group key, so (None, 0) is the generic
        // table and (DailyDungeon, 3) a per-group table.
        KeyValuePair<fcE_SUB_MISSION_TYPE, int> data_type = new KeyValuePair<fcE_SUB_MISSION_TYPE, int>(sub_mission_type, group_key);

        // 이미 존재하면 추가하고 없으면 뉴생성
        if (!_mission_init_cost.ContainsKey(data_type))
        {
            // The first row for a key creates its count-to-cost dictionary.
            var cost_data = new Dictionary<int, int>();
            cost_data.Add(count, cost);
            _mission_init_cost.Add(data_type, cost_data);
        }
        else
        {
            // A repeated count for the same key throws from Dictionary.Add.
            _mission_init_cost[data_type].Add(count, cost);
        }
        return true;
    }

    // 미션 초기화 비용 가져오기
    public int GetMissionInitCost(fcE_SUB_MISSION_TYPE sub_mission_type, int group_key, int count)
    {
        int result = 0;

        // Only daily dungeons keep their group key; every other sub mission type is looked up with
        // group 0.
        if (sub_mission_type != fcE_SUB_MISSION_TYPE.DailyDungeon)
            group_key = 0;

        KeyValuePair<fcE_SUB_MISSION_TYPE, int> data_type = new KeyValuePair<fcE_SUB_MISSION_TYPE, int>(sub_mission_type, group_key);

        if (_mission_init_cost.ContainsKey(data_type))
        {
            if (_mission_init_cost[data_type].ContainsKey(count))
            {
                // Exact match on the reset count.
                result = _mission_init_cost[data_type][count];
            }
            else
            {
                // A count beyond the table uses the entry keyed by the number of entries, which is
                // the last step when counts are numbered 1 to N without gaps: with keys 1, 2, 3,
                // count 7 reads key 3.
                result = _mission_init_cost[data_type][_mission_init_cost[data_type].Count];
            }
        }
        else
        {
            // 그룹은 없지만 서브 데이터는 있는 경우
            if (((sub_mission_type == fcE_SUB_MISSION_TYPE.None) && (group_key > 0)) ||
                ((sub_mission_type != fcE_SUB_MISSION_TYPE.None) && (group_key == 0)))
            {
                // A key missing with exactly one of type or group set falls back to the generic
                // (None, 0) table; when that is also missing, neither condition holds and the
                // result is 0.
                return GetMissionInitCost(fcE_SUB_MISSION_TYPE.None, 0, count);
            }
            // 서브미션 타입, 그룹 다 없는 경우
            else if (sub_mission_type != fcE_SUB_MISSION_TYPE.None)
            {
                // A typed key with a group falls back to the same type with group 0 first. For
                // example DailyDungeon with group 3 tries (DailyDungeon, 3), then (DailyDungeon,
                // 0), then (None, 0), then returns 0.
                return GetMissionInitCost(sub_mission_type, 0, count);
            }
        }

        return result;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 스테미나 구매 가격 추가
    public bool AddStaminaPurchaseCost(fcDataInfoOtherDataList data)
    {
        // As with mission reset costs, "All" maps to None, the fallback table for every stamina
        // type.
        fcE_STAMINA_TYPE stamina_type = fcE_STAMINA_TYPE.None;
        if (data._param1 != "All")
        {
            stamina_type = fcDataType.GetStaminaType(data._param1);
        }

        int count = 0, cost = 0;
        try
        {
            // Param2 is the purchase count and param3 the cost for that count.
            count = Convert.ToInt32(data._param2);
            cost = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // 이미 존재하면 추가하고 없으면 뉴생성
        if (!_stamina_purchase_cost.ContainsKey(stamina_type))
        {
            // The first row for a stamina type creates its count-to-cost dictionary.
            var cost_data = new Dictionary<int, int>();
            cost_data.Add(count, cost);
            _stamina_purchase_cost.Add(stamina_type, cost_data);
        }
        else
        {
            // A repeated count for the same stamina type throws from Dictionary.Add.
            _stamina_purchase_cost[stamina_type].Add(count, cost);
        }
        return true;
    }

    // 스테미나 구매 가격 가져오기
    public int GetStaminaPurchaseCost(fcE_STAMINA_TYPE type, int count)
    {
        int result = 0;

        if (_stamina_purchase_cost.ContainsKey(type))
        {
            if (_stamina_purchase_cost[type].ContainsKey(count))
            {
                result = _stamina_purchase_cost[type][count];
            }
            else
            {
                // A count past the table reads the key equal to the entry count, so counts are
                // expected to run 1 to N; with keys 1 to 4, count 9 uses key 4.
                result = _stamina_purchase_cost[type][_stamina_purchase_cost[type].Count];
            }
        }
        else
        {
            // A missing None table ends the lookup with 0, which stops the fallback from recursing
            // again.
            if (type == fcE_STAMINA_TYPE.None)
            {
                return result;
            }
            else
            {
                // Any other missing stamina type reuses the None table with the same count.
                return GetStaminaPurchaseCost(fcE_STAMINA_TYPE.None, count);
            }
        }

        return result;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 장비 분해 보상 추가(강화포함)
    public bool AddDecomposeRewardReinforce(fcDataInfoOtherDataList data)
    {
        // The grade is taken from param1 without checking for an unknown value.
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);

        int consumable_key = 0, consumable_cnt = 0, ancient_cnt = 0;
        try
        {  
            // Param2 is the material key, param3 the base material count and param4 the extra
            // count for ancient items.
            consumable_key = Convert.ToInt32(data._param2);
            consumable_cnt = Convert.ToInt32(data._param3);
            ancient_cnt = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        fcReinforceCostInfo reinforce_reward = new fcReinforceCostInfo();
        reinforce_reward.p_grade = grade;
        reinforce_reward.p_consumable_key = consumable_key;
        reinforce_reward.p_consumable_cnt = consumable_cnt;
        reinforce_reward.p_ancient_cnt = ancient_cnt;
        // Decomposition gives materials only, so gold is stored as zero.
        reinforce_reward.p_gold = 0;

        if (!_decompose_reward_list.ContainsKey(grade))
        {
            // Only the first row per grade is kept.
            _decompose_reward_list.Add(grade, reinforce_reward);
        }
        else
        {
            // A duplicate grade is logged but the method still returns true.
            data.PrintError("Param value is exist", true);
        }

        return true;
    }

    // 장비 분해 보상 가져오기(강화 포함)
    public bool GetDecomposeRewardReinforce(fcDataInfoItem item, int reinforce_level, ref int material_key, ref int material_cnt, ref int ancient_cnt)
    {
        // Only equipment can be decomposed; other item types return false with the ref values
        // untouched.
        if (item.p_item_type != fcE_ITEM_TYPE.Equip)
        {
            return false;
        }

        fcReinforceCostInfo decompose_item_cost;
        if (!_decompose_reward_list.TryGetValue(item.p_item_grade, out decompose_item_cost))
        {
            return false;
        }

        // The ref outputs are written before the reinforce lookup, so they stay assigned even if
        // that lookup later returns false.
        material_key = decompose_item_cost.p_consumable_key;
        material_cnt = decompose_item_cost.p_consumable_cnt;
        // The ancient extra count only applies to items whose special type is Ancient; everything
        // else gets 0.
        ancient_cnt = (item._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient) ? decompose_item_cost.p_ancient_cnt : 0;

        int reinforce_material_key = 0;
        int reinforce_cost_material_cnt = 0;
        int reinforce_gold = 0;
        // Requires a reinforce cost row for the item's grade; GetReinforceCost also fails when any
        // of its values is zero, which then fails the decomposition too.
        if (!this.GetReinforceCost(item, ref reinforce_material_key, ref reinforce_cost_material_cnt, ref reinforce_gold))
        {
            return false;
        }

        // (기본 보상 갯수) + (레벨 * (강화 비용 기본 갯수 * (레벨에 비례하는 보너스 배수)))
        material_cnt = material_cnt + (int)(reinforce_cost_material_cnt * reinforce_level * _decompose_reward_bonus);

        // Example: base count 5, reinforce material count 10, reinforce level 3 and bonus 0.5 give
        // 5 + (int)(10 * 3 * 0.5) = 20. At level 0, or when MatchGameMode zeroes the reinforce
        // count, only the base count remains.
        return true;
    }

    // 장비 강화 비용 추가
    public bool AddReinforceCost(fcDataInfoOtherDataList data)
    {
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);

        int consumable_key = 0, consumable_cnt = 0, gold = 0;
        try
        {
            // Param2 is the material key, param3 the material count and param4 the gold cost.
            consumable_key = Convert.ToInt32(data._param2);
            consumable_cnt = Convert.ToInt32(data._param3);
            gold = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        fcReinforceCostInfo reinforce_info = new fcReinforceCostInfo();
        reinforce_info.p_grade = grade;
        reinforce_info.p_consumable_key = consumable_key;
        reinforce_info.p_consumable_cnt = consumable_cnt;
        reinforce_info.p_gold = gold;
        // Reinforcing has no ancient component, so that count is zero.
        reinforce_info.p_ancient_cnt = 0;

        if (!_reinforce_cost_list.ContainsKey(grade))
        {
            // Only the first row per grade is stored.
            _reinforce_cost_list.Add(grade, reinforce_info);
        }
        else
        {
            // A duplicate grade is logged, yet the method returns true and the earlier row stays.
            data.PrintError("Param value is exist", true);
        }

        return true;
    }

    // 장비 강화 비용 가져오기
    public bool GetReinforceCost(fcDataInfoItem item, ref int material_key, ref int material_cnt, ref int gold)
    {
        // Non-equipment items have no reinforce cost and return false.
        if (item.p_item_type != fcE_ITEM_TYPE.Equip)
        {
            return false;
        }

        fcReinforceCostInfo reinforce_info;
        if (!_reinforce_cost_list.TryGetValue(item.p_item_grade, out reinforce_info))
        {
            return false;
        }

        // The outputs are assigned before the checks below, so callers see them even when false is
        // returned.
        gold = reinforce_info.p_gold;
        material_key = reinforce_info.p_consumable_key;
        material_cnt = reinforce_info.p_consumable_cnt;

        // With MatchGameMode on, count and gold are zeroed and success is returned before the zero
        // check; the material key is still the table's value.
        if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
        {
            material_cnt = 0;
            gold = 0;
            return true;
        }

        // 어떤거라도 0이면 NG!
        if (gold == 0 || material_key == 0 || material_cnt == 0)
        {
            // A row with any zero among gold, key or count counts as no valid cost outside
            // MatchGameMode.
            return false;
        }
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 옵션 퍼센트에 따른 색상 추가
    public bool AddOptionColor(fcDataInfoOtherDataList data)
    {
        int percent = 0; string color = "";
        try
        {
            // Param1 is the percent threshold and param2 the color string returned for it.
            percent = Convert.ToInt32(data._param1);
            color = data._param2;
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Entries are kept in row order with no sorting, and GetOptionColor relies on that order.
        _option_color.Add(new KeyValuePair<int, string>(percent, color));

        return true;
    }

    // 옵션 퍼센트에 따른 색상 가져오기
    public string GetOptionColor(float percent)
    {
        // The default string returned when no threshold is at or below the percent.
        string result = "[FFFFFF]";

        // Every entry is checked and the last match wins, so with rows in ascending order the
        // highest threshold not above the percent is used: thresholds 0, 50, 80 with percent 65
        // give the color for 50.
        for (int i = 0; i < _option_color.Count; ++i)
        {
            if (percent >= _option_color[i].Key)
            {
                result = _option_color[i].Value;
            }
        }

        return result;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 의상 특성 강화 비용 추가
    public bool AddAvatarUpgradeCost(fcDataInfoOtherDataList data)
    {
        int cost = 0;
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        // GetItemGrade returns Count for text it does not recognise, so Count is treated as an
        // invalid grade.
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param1 is not item grade", true);
            return false;
        }

        try
        {
            cost = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("param2 value is error", true);
            return false;
        }

        // A repeated grade is ignored silently and still returns true.
        if (!_avatar_upgrade_cost.ContainsKey(grade))
        {
            _avatar_upgrade_cost.Add(grade, cost);
        }

        return true;
    }

    // 의상 특성 강화 비용 가져오기
    public int GetAvatarUpgradeCost(fcE_ITEM_GRADE grade)
    {
        int cost = 0;
        if (_avatar_upgrade_cost.TryGetValue(grade, out cost))
        {
            return cost;
        }

        // A missing grade yields 9999999 instead of 0, so an absent row never reads as a free
        // upgrade.
        return 9999999;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 의상 특성 강화 수치 추가
    public bool AddAvatarReinforceInfo(fcDataInfoOtherDataList data)
    {
        // The four ints hold, by how the getters use them: level key, success percent, fail
        // percent and gold.
        fcIntParams reinforce_info = new fcIntParams();
        try
        {
            reinforce_info._param1 = Convert.ToInt32(data._param1);
            reinforce_info._param2 = Convert.ToInt32(data._param2);
            reinforce_info._param3 = Convert.ToInt32(data._param3);
            reinforce_info._param4 = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // The first row per level is kept; later duplicates are ignored.
        if(!_avatar_reinforce_info.ContainsKey(reinforce_info._param1))
        {
            _avatar_reinforce_info.Add(reinforce_info._param1, reinforce_info);
        }

        return true;
    }

    // 의상 특성 강화 결과 가져오기
    public fcE_RESULT_TYPE GetAvatarReinforceResult(int level)
    {
        fcIntParams reinforce_info;
        if (!_avatar_reinforce_info.TryGetValue(level, out reinforce_info))
        {
            // Unknown levels yield None without rolling.
            return fcE_RESULT_TYPE.None;
        }

        // The dice runs 0 to 99.
        int dice = UnityEngine.Random.Range(0, 100);
        // The inclusive comparison gives success on p2 + 1 of the 100 outcomes: with p2 = 30, dice
        // 0 to 30 succeed.
        if(dice <= reinforce_info._param2)
        {
            return fcE_RESULT_TYPE.Success;
        }
        else if(dice <= reinforce_info._param2 + reinforce_info._param3)
        {
            // Fail covers dice above p2 up to p2 + p3; with p2 = 30 and p3 = 50 that is 31 to 80,
            // and 81 to 99 fall through to None.
            return fcE_RESULT_TYPE.Fail;
        }

        return fcE_RESULT_TYPE.None;
    }

    // 의상 특성 강화 성공 퍼센트 가져오기(UI에 표시해주기 위함)
    public int GetAvatarReinforceSuccessPercent(int level)
    {
        fcIntParams reinforce_info;
        if (!_avatar_reinforce_info.TryGetValue(level, out reinforce_info))
        {
            // Unknown levels show as 0 percent.
            return 0;
        }

        // Returns the stored success value as it is.
        return reinforce_info._param2;
    }

    // 의상 특성 강화 수치 가져오기
    public int GetAvatarReinforceGold(int level)
    {
        fcIntParams reinforce_info;
        if (!_avatar_reinforce_info.TryGetValue(level, out reinforce_info))
        {
            // An unknown level yields 99999999 as its gold cost.
            return 99999999;
        }

        return reinforce_info._param4;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 의상 특성 변경 소모량 추가
    public bool AddAvatarTransferCost(fcDataInfoOtherDataList data)
    {
        // Only _param2 (option change cost) and _param3 (shape change cost) are filled; the other
        // fields keep their defaults.
        fcIntParams cost = new fcIntParams();
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param1 is not item grade", true);
            return false;
        }

        try
        {
            // Param2 and param3 must both parse, or the row is rejected.
            cost._param2 = Convert.ToInt32(data._param2);
            cost._param3 = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (!_avatar_transfer_cost.ContainsKey(grade))
        {
            // Only the first row per grade is stored.
            _avatar_transfer_cost.Add(grade, cost);
        }

        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    
    // 의상 특성 변경 옵션 소모량 가져오기
    public int GetAvatarTransferOptionCost(fcE_ITEM_GRADE grade)
    {
        fcIntParams cost;
        if (_avatar_transfer_cost.TryGetValue(grade, out cost))
        {
            return cost._param2;
        }

        // A missing grade yields 99999999 rather than 0.
        return 99999999;
    }

    // 의상 특성 변경 외형 소모량 가져오기
    public int GetAvatarTransferShapeCost(fcE_ITEM_GRADE grade)
    {
        fcIntParams cost;
        if (_avatar_transfer_cost.TryGetValue(grade, out cost))
        {
            return cost._param3;
        }

        // Same fallback as the option cost.
        return 99999999;
    }
    
    ////////////////////////////////////////////////////////////////////////////////////

    // 미션 종류에 따른 클리어 시간 추가
    public bool AddMissionClearTime(fcDataInfoOtherDataList data)
    {
        // The sub mission type is taken from param1 without validation; param2 is the time value.
        fcE_SUB_MISSION_TYPE sub_mission_type = fcDataType.GetSubMissionType(data._param1);
        int time = 0;
        try
        {
            time = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (!_mission_clear_time.ContainsKey(sub_mission_type))
        {
            // Only the first row per sub mission type is kept.
            _mission_clear_time.Add(sub_mission_type, time);
        }

        return true;
    }

    // 미션 종류에 따른 클리어 시간 가져오기
    public int GetMissionClearTime(fcDataInfoMission data_mission)
    {
        // BattleZone missions never read the clear time table here; GetBattlezoneRewardTime reads
        // it for them instead.
        if (data_mission._mission_type == fcE_MISSION_TYPE.BattleZone)
        {
            if(data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
            {
                // Only a guild battle zone during an active guild match has a time limit.
                if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._is_guildmatch_battlezone)
                {
                    var end_time = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time;
                    // Remaining seconds between the stored end time and local now; the cast
                    // truncates fractions and the result is negative once the end time has passed.
                    TimeSpan ts = end_time - System.DateTime.Now;
                    return (int)ts.TotalSeconds;
                }
            }

            // Every other BattleZone case has no clear time.
            return 0;
        }

        if (data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildMatch)
        {
            // The guild match play time field is in minutes; 15 gives 900 seconds.
            return _guildmatch_play_time * 60;
        }

        int time;
        // Other sub mission types use the table, with 0 when absent.
        if (_mission_clear_time.TryGetValue(data_mission._sub_mission_type, out time))
        {
            return time;
        }

        return 0;
    }

    /// <summary>
    /// Returns the clear time table value for BattleZone missions only, giving 0 for any other
    /// mission type or a sub type with no row.
    /// </summary>
    public int GetBattlezoneRewardTime(fcDataInfoMission data_mission)
    {
        if (data_mission._mission_type != fcE_MISSION_TYPE.BattleZone)
        {
            return 0;
        }

        int time;
        if (_mission_clear_time.TryGetValue(data_mission._sub_mission_type, out time))
        {
            return time;
        }

        return 0;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 미션 자동 재도전 옵션 추가
    public bool AddMissionAutoFunctionActive(fcDataInfoOtherDataList data)
    {
        // Param1 is the sub mission type; param2 sets auto replay and param3 auto resurrection.
        fcE_SUB_MISSION_TYPE sub_mission_type = fcDataType.GetSubMissionType(data._param1);

        bool param1 = false, param2 = false;
        // Only the exact uppercase string "TRUE" enables a flag; "true" or any other text leaves
        // it false.
        if (data._param2 == "TRUE")
        {
            param1 = true;
        }
        
        if (data._param3 == "TRUE")
        {
            param2 = true;
        }

        if (!_mission_auto_replay.ContainsKey(sub_mission_type))
        {
            // The two tables are filled independently, and each keeps the first row for a type.
            _mission_auto_replay.Add(sub_mission_type, param1);
        }

        if (!_mission_auto_resurrection.ContainsKey(sub_mission_type))
        {
            _mission_auto_resurrection.Add(sub_mission_type, param2);
        }

        return true;
    }

    // 미션 자동 재도전 활성화 여부
    public bool GetMissionAutoReplayActive(fcE_SUB_MISSION_TYPE type)
    {
        bool result = false;
        if (_mission_auto_replay.TryGetValue(type, out result))
        {
            // A listed type returns its stored flag.
            return result;
        }

        // Types with no row have auto replay off.
        return false;
    }

    // 미션 자동 부활 활성화 여부
    public bool GetMissionAutoResurrectionActive(fcE_SUB_MISSION_TYPE type)
    {
        bool result = false;
        if (_mission_auto_resurrection.TryGetValue(type, out result))
        {
            return result;
        }

        // Types with no row have auto resurrection off.
        return false;
    }
    
    ////////////////////////////////////////////////////////////////////////////////////

    // 미션 로딩 팁 추가
    public bool AddGameTip(fcDataInfoOtherDataList data)
    {
        int level = 0;
        try
        {
            // Param1 is the minimum level at which the tip can appear.
            level = Convert.ToInt32(data._param1);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Count marks a tip with no content gate; only a non-empty param4 ties the tip to a
        // content switch.
        fcE_GAME_CONTENTS_TYPE contents_type = fcE_GAME_CONTENTS_TYPE.Count;
        if(data._param4.Length > 0)
        {
            contents_type = fcDataType.GetGameContentsType(data._param4);
        }

        // Stores the level, param2, param3 and the optional content type; rows are appended, so
        // duplicates are allowed.
        _game_tip_list.Add(new fcGameTipInfo(level, data._param2, data._param3, contents_type));

        return true;
    }

    // 미션 로딩 팁 가져오기
    public bool GetGameTip(int level, ref string text_key, ref string prefab_name)
    {
        // Chooses the image pool with probability _game_tip_image_rate percent: a rate of 30
        // matches 30 of the 100 dice values 0 to 99.
        bool is_image = UnityEngine.Random.Range(0, 100) < _game_tip_image_rate ? true : false;

        // 미션 로딩 팁 찾기
        var temp_list = _game_tip_list.FindAll(game_tip =>
        {
            // Image tips are those with a non-empty prefab name, and text tips those with an empty
            // one; the roll above decides which pool is searched.
            if (is_image)
            {
                if (game_tip.p_prefab_name.Length <= 0)
                    return false;
            }
            else
            {
                if (game_tip.p_prefab_name.Length > 0)
                    return false;
            }

            // Tips tied to a content type appear only while that content is switched on.
            if (game_tip.p_contents_type != fcE_GAME_CONTENTS_TYPE.Count)
            {
                if (!IsGameContentsOn(game_tip.p_contents_type))
                    return false;
            }

            // A tip qualifies when its minimum level is at or below the requested level.
            return game_tip.p_level <= level;
        });

        // There is no retry with the other pool, so an empty pool returns false even if the other
        // pool has tips.
        if (temp_list.Count == 0)
            return false;

        // Uniform pick among the filtered tips.
        int dice = UnityEngine.Random.Range(0, temp_list.Count);
        text_key = temp_list[dice].p_text_key;

        // prefab_name is written only for image tips, so for text tips the caller's value stays as
        // passed in.
        if (is_image)
            prefab_name = temp_list[dice].p_prefab_name;

        return true;
    }
    
    ////////////////////////////////////////////////////////////////////////////////////

    // 화폐, 이미지 아틀라스 맵핑 테이블 추가
    public bool AddCurrencyImage(fcDataInfoOtherDataList data)
    {
        // Param1 is the currency name and param2 its image name; a repeated currency is rejected
        // and the first row kept.
        if (_currency_image_list.ContainsKey(data._param1))
        {
            data.PrintError("Duplicate currency type : " + data._param1, true);
            return false;
        }

        _currency_image_list.Add(data._param1, data._param2);

        return true;
    }

    // 화폐, 이미지 아틀라스 맵핑 테이블 가져오기
    public string GetCurrencyImage(string currency)
    {
        // Unknown currencies yield an empty string.
        string result = string.Empty;
        if (_currency_image_list.TryGetValue(currency, out result))
        {
            return result;
        }

        return string.Empty;
    }
    
    ////////////////////////////////////////////////////////////////////////////////////

    // 게임 콘텐츠 온오프 체크 추가
    public bool AddGameContentsOnOff(fcDataInfoOtherDataList data)
    { 
        var contents_type = fcDataType.GetGameContentsType(data._param1);
        // Unrecognised type text is skipped without logging and returns false.
        if (contents_type == fcE_GAME_CONTENTS_TYPE.Count)
        {
            // _game_contents_onoff.xml은 여러가지 // 구분자로 설명을 달아야 해서..
            // 타입정보 얻기 실패했다면 skip
            return false;
        }

        // A repeated content type is logged and rejected; the first row wins.
        if (_game_contents_onoff_list.ContainsKey(contents_type))
        {
            data.PrintError("Duplicate game contents type : " + data._param1, true);
            return false;
        }

        // Only the exact text "TRUE" switches content on.
        bool is_game_contents_on = data._param2 == "TRUE" ? true : false;

        _game_contents_onoff_list.Add(contents_type, is_game_contents_on);

        return true;
    }

    // 게임 콘텐츠 온오프 체크
    public bool IsGameContentsOn(fcE_GAME_CONTENTS_TYPE type)
    {
        bool is_game_contents_on = false;
        // Content types with no row count as off.
        if (_game_contents_onoff_list.TryGetValue(type, out is_game_contents_on))
        {
            return is_game_contents_on;
        }

        return false;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 캐릭터 생성시 지급 아이템 추가
    public bool AddCreateHeroEquipItem(fcDataInfoOtherDataList data)
    {
        fcE_CHARACTER_TYPE character_type = fcDataType.GetCharacterType(data._param1);
        // Valid character types lie strictly between None and Count.
        if (character_type == fcE_CHARACTER_TYPE.None || character_type >= fcE_CHARACTER_TYPE.Count)
        {
            data.PrintError("[Param1] character type is error", true);
            return false;
        }

        int item_key = 0;
        try
        {
            // Param2 is the item key to hand out when the character is created.
            item_key = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Every row goes into _create_hero_man_equip_item_key_list, with "[Param2]" as the label
        // used in error messages.
        if (!this._AddCreateHeroEquipItemSex(data, character_type, _create_hero_man_equip_item_key_list, item_key, "[Param2]"))
        {
            return false;
        }

        return true;
    }

    // 캐릭터 생성시 지급 아이템 추가(성별)
    private bool _AddCreateHeroEquipItemSex(fcDataInfoOtherDataList data, fcE_CHARACTER_TYPE character_type, Dictionary<fcE_CHARACTER_TYPE, List<int>> equip_list, int item_key, string str_param)
    {
        // The item must already be loadable from the data manager's item table, so item data has
        // to be loaded before these rows.
        fcDataInfoItem item_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item_key, fcE_DATAINFO_TYPE.Item);
        if (item_info == null)
        {
            data.PrintError(str_param + " can not find item key : " + item_key.ToString(), true);
            return false;
        }

        // The item's character type must equal the row's character type.
        if (item_info.p_character_type != character_type)
        {
            data.PrintError("Character type dose not match the item", true);
            return false;
        }

        List<int> list = null;
        // The first item for a character type creates its list.
        if (!equip_list.TryGetValue(character_type, out list))
        {
            list = new List<int>();
            equip_list.Add(character_type, list);
        }

        // Keys are not checked for duplicates, so a repeated row adds the same item twice.
        list.Add(item_key);

        return true;
    }

    // 캐릭터 생성시 지급 아이템 가져오기
    public List<int> GetCreateHeroEquipItem(fcE_CHARACTER_TYPE type)
    {
        // Returns the stored list instance, or null when the character type has no items.
        List<int> result = null;
        if (!_create_hero_man_equip_item_key_list.TryGetValue(type, out result))
        {
            return null;
        }

        return result;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 캐릭터 장비 착용시 외형 스케일 추가
    public bool AddHeroCharacterViewScale(fcDataInfoOtherDataList data)
    {
        // Param1 is the view type, param2 the character type and param4 the scale; Count marks an
        // unrecognised view type.
        fcE_CHARACTER_VIEW_TYPE view_type = fcDataType.GetCharacterViewType(data._param1);
        if (view_type == fcE_CHARACTER_VIEW_TYPE.Count)
        {
            data.PrintError("[Param1] character view type is error", true);
            return false;
        }

        fcE_CHARACTER_TYPE character_type = fcDataType.GetCharacterType(data._param2);
        if (character_type == fcE_CHARACTER_TYPE.None || character_type >= fcE_CHARACTER_TYPE.Count)
        {
            data.PrintError("[Param2] character type is error", true);
            return false;
        }

        float scale = 0f;
        try
        {
            // Convert.ToSingle uses the current culture's number format.
            scale = Convert.ToSingle(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        Dictionary<fcE_CHARACTER_TYPE, float> character_view_list = null;
        // The per-view dictionary of character scales is created on first use.
        if (!this._hero_character_view_scale.TryGetValue(view_type, out character_view_list))
        {
            character_view_list = new Dictionary<fcE_CHARACTER_TYPE, float>();
            this._hero_character_view_scale.Add(view_type, character_view_list);
        }

        // Only the first scale for a view and character pair is stored; later rows are ignored
        // without an error.
        float find_scale = 1f;
        if (!character_view_list.TryGetValue(character_type, out find_scale))
        {
            character_view_list.Add(character_type, scale);
        }

        return true;
    }

    // 캐릭터 장비 착용시 외형 스케일 가져오기
    public float GetHeroCharacterViewScale(fcE_CHARACTER_VIEW_TYPE view_type, fcE_CHARACTER_TYPE character_type)
    {
        Dictionary<fcE_CHARACTER_TYPE, float> character_view_list = null;

        if (!this._hero_character_view_scale.TryGetValue(view_type, out character_view_list))
        {
            // A missing view type gives 1, the unscaled size.
            return 1f;
        }

        if (character_view_list.ContainsKey(character_type))
        {
            return character_view_list[character_type];
        }

        // A missing character type under a known view also gives 1.
        return 1f;
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // 용사의 장비, 판매 가격 추가
    public bool AddEquipItemSalePrice(fcDataInfoOtherDataList data)
    {
        int key_param2 = 0;
        // The grade comes from param1 and Count marks an unrecognised grade.
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param2 is not item grade", true);
            return false;
        }

        try
        {
            key_param2 = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param2 value is error", true);
            return false;
        }

        // The sale price must be positive; 0 or a negative number rejects the row.
        if (key_param2 <= 0)
        {
            data.PrintError("Param2 is 0", true);
            return false;
        }

        // Unlike most Add methods here, a duplicate grade is an error and returns false.
        if (!_equipItem_sales_price.ContainsKey(grade))
        {
            _equipItem_sales_price.Add(grade, key_param2);
        }
        else
        {
            data.PrintError("Param1 value is error", true);
            return false;
        }

        return true;
    }

    // 용사의 장비, 판매 가격 가져오기
    public int GetEquipItemSalePrice(fcE_ITEM_GRADE grade)
    {
        // Grades with no row sell for 0.
        int sales_price = 0;
        if (_equipItem_sales_price.ContainsKey(grade))
        {
            sales_price = _equipItem_sales_price[grade];
        }

        return sales_price;
    }
}
