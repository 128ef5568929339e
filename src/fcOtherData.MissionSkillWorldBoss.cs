/*
 * Builds and serves lookup tables from parsed data rows for missions, items, skills, skillstones,
 * world bosses, endless dungeons, stats and tutorials. Each Add method takes one row, converts its
 * string params with System.Convert, reports bad rows through PrintError and returns false, and
 * stores good values in dictionaries, lists or arrays on this partial class. The Get methods read
 * those tables back and return 0, 1, null or false when nothing matches. Some Add methods look up
 * skills, missions or characters in the data manager, so those tables must be loaded before those
 * rows are parsed. DoAfterLoad runs after all rows are added: it resolves stored keys into data
 * objects, sorts lists, derives per-mission-type values and applies match-mode overrides.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class fcOtherData
{
    /// <summary>
    /// True when the probability list stored for this index has a positive entry at the grade's
    /// position; the list is indexed by the grade's enum value. An unknown index gives false.
    /// </summary>
    public bool IsItemRandomGrade(int index, fcE_ITEM_GRADE grade)
    {
        List<int> list = null;

        if (_item_grade_drop_probability.TryGetValue(index, out list))
        {
            // A grade of 0 probability means that grade never rolls, so only strictly positive
            // values count.
            return list[(int)grade] > 0;
        }

        return false;
    }

    /// <summary>
    /// Param1 names the stamina type, param2 is its maximum and param3 its recovery time. Both
    /// values are stored together or not at all, which keeps the maximum and recovery-time
    /// dictionaries holding the same set of types.
    /// </summary>
    public bool AddMissionInfo(fcDataInfoOtherDataList data)
    {
        int maximum = 0;
        int recovery_time = 0;

        // The type is resolved before the numeric params are parsed, but it is only checked
        // against the dictionaries below, not against any invalid value.
        fcE_STAMINA_TYPE stamina_type = fcDataType.GetStaminaType(data._param1);

        try
        {
            maximum = System.Convert.ToInt32(data._param2);
            recovery_time = System.Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        // A type already present in either dictionary rejects the whole row, so a second row for
        // the same stamina type fails rather than overwriting the first.
        if (!_mission_info_stamina_maximum.ContainsKey(stamina_type)
            && !_mission_info_stamina_recovery_time.ContainsKey(stamina_type))
        {
            _mission_info_stamina_maximum.Add(stamina_type, maximum);
            _mission_info_stamina_recovery_time.Add(stamina_type, recovery_time);
        }
        else
        {
            data.PrintError("Param Type value is error");
            return false;
        }


        return true;
    }

    /// <summary>
    /// An unregistered stamina type gives 0, because TryGetValue sets the out value to its default
    /// on a miss.
    /// </summary>
    public int GetMissionInfoStaminaMaximum(fcE_STAMINA_TYPE stamina_type)
    {
        int result = 0;
        _mission_info_stamina_maximum.TryGetValue(stamina_type, out result);

        return result;
    }

    /// <summary>
    /// Same lookup as the maximum: an unregistered stamina type gives 0.
    /// </summary>
    public int GetMissionInfoStaminaRecoveryTime(fcE_STAMINA_TYPE stamina_type)
    {
        int result = 0;
        _mission_info_stamina_recovery_time.TryGetValue(stamina_type, out result);

        return result;
    }

    /// <summary>
    /// Param1 is an item grade and param2 the cost of changing an option on items of that grade;
    /// the cost must be a positive integer and each grade may appear only once.
    /// </summary>
    public bool AddOptionChangeCost(fcDataInfoOtherDataList data)
    {
        int cost = 0;

        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        // Count is treated as the answer for text that does not name a grade, so such rows are
        // rejected here.
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param2 is not item grade");
            return false;
        }

        try
        {
            cost = System.Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param2 value is error");
            return false;
        }

        // Zero and negative costs are both rejected, so every stored cost is at least 1.
        if (cost <= 0)
        {
            data.PrintError("Param2 is 0");
            return false;
        }

        // A second row for a grade is rejected and the first cost stays.
        if (!_option_change_cost.ContainsKey(grade))
        {
            _option_change_cost.Add(grade, cost);
        }
        else
        {
            data.PrintError("Param1 value is error");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the option change cost for the item's grade, or 0 when match mode is on, when the
    /// grade has no entry, or when the stored cost is not positive.
    /// </summary>
    public int GetOptionChangeCost(fcDataInfoItem item)
    {
        // Match mode makes option changes free regardless of the table.
        if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
            return 0;

        int result = 0;
        if (_option_change_cost.ContainsKey(item.p_item_grade) == true)
            result = _option_change_cost[item.p_item_grade];

        // Stored costs are already positive, so this only guards the default 0 from a missing
        // grade.
        if (result <= 0)
            return 0;

        return result;
    }

    /// <summary>
    /// Adds the item once for each of its group indexes; a group gets an array with one list per
    /// item grade on first use, and the item goes into the list at its own grade. An item with
    /// groups 3 and 7 therefore appears in both group 3 and group 7.
    /// </summary>
    void _AddDropItemList(ref Dictionary<int, List<fcDataInfoItem>[]> drop_list, fcDataInfoItem item)
    {
        List<fcDataInfoItem>[] grade_List = null;

        // 아이템의 그룹 인덱스 만큼 돌리면서 search
        foreach (int group in item._group_index)
        {
            // 존재하지 않으면 create
            if (drop_list.TryGetValue(group, out grade_List) == false)
            {
                // 등급 list
                grade_List = new List<fcDataInfoItem>[(int)fcE_ITEM_GRADE.Count];
                // All grade lists are created up front so later adds can index any grade without a
                // null check.
                for (int i = 0; i < (int)fcE_ITEM_GRADE.Count; i++)
                    grade_List[i] = new List<fcDataInfoItem>();

                // The newly created array is stored before the item is added, so the add below
                // lands in the stored array.
                drop_list.Add(group, grade_List);
            }

            // 등급에 맞춰 리스트에 넣는다.
            grade_List[(int)item.p_item_grade].Add(item);
        }
    }

    /// <summary>
    /// Files the item into the drop and combination tables by kind. The branches are checked in
    /// order equip, avatar, artifact, so an item matching an earlier branch is not filed under a
    /// later one, and an item matching none is not stored.
    /// </summary>
    public void AddDropItemList(fcDataInfoItem item)
    {
        // Items of the Admin special type are kept out of every drop and combination list.
        if (item._special_item_type == fcE_SPECIAL_ITEM_TYPE.Admin)
            return;

        // Equip and avatar drop tables are arrays indexed by character type, so each character
        // type has its own group-to-grade lists.
        if (item.p_item_type == fcE_ITEM_TYPE.Equip)
        {
            _AddDropItemList(ref _drop_equip_item_list[(int)item.p_character_type], item);
        }
        else if (item.p_is_avatar)
        {
            _AddDropItemList(ref _drop_avatar_item_list[(int)item.p_character_type], item);

            // Ancient avatars drop normally but are not added to the avatar combination list for
            // their grade.
            if (item._special_item_type != fcE_SPECIAL_ITEM_TYPE.Ancient)
            {
                List<fcDataInfoItem> item_list = null;
                if (_avatar_combination_item_list[(int)item.p_character_type].TryGetValue(item.p_item_grade, out item_list) == false)
                {
                    item_list = new List<fcDataInfoItem>();
                    _avatar_combination_item_list[(int)item.p_character_type].Add(item.p_item_grade, item_list);
                }
                item_list.Add(item);
            }
        }
        else if (item.p_is_artifact)
        {
            // Artifacts share one drop table across all character types, unlike equip and avatar
            // items.
            _AddDropItemList(ref _drop_artifact_item_list, item);


            List<fcDataInfoItem> item_list = null;

            // 모든 유물 리스트.
            if (_all_artifact_item_list.TryGetValue(item.p_item_grade, out item_list) == false)
            {
                item_list = new List<fcDataInfoItem>();
                _all_artifact_item_list.Add(item.p_item_grade, item_list);
            }
            item_list.Add(item);


            // Every artifact also lands in the all-artifact list for its grade, and then in
            // exactly one of the two combination lists: ancient artifacts in one, all others in
            // the other.
            if (item._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
            {
                item_list = null;
                if (_ancient_artifact_combination_item_list.TryGetValue(item.p_item_grade, out item_list) == false)
                {
                    item_list = new List<fcDataInfoItem>();
                    _ancient_artifact_combination_item_list.Add(item.p_item_grade, item_list);
                }
                item_list.Add(item);
            }
            else
            {
                item_list = null;
                if (_artifact_combination_item_list.TryGetValue(item.p_item_grade, out item_list) == false)
                {
                    item_list = new List<fcDataInfoItem>();
                    _artifact_combination_item_list.Add(item.p_item_grade, item_list);
                }
                item_list.Add(item);
            }
        }
    }

    /// <summary>
    /// Registers a skillstone under its character type and skillstone type. Skills with an order of
    /// 0 or less and character types from PlayerHero upward are skipped.
    /// </summary>
    public void AddSkillstoneTypeList(fcDataInfoSkill skillstone)
    {
        if (skillstone._order <= 0)
            return;

        // Types at or past PlayerHero fall outside the per-character arrays, so they are skipped
        // rather than indexed.
        if ((int)skillstone._character_type >= (int)fcE_CHARACTER_TYPE.PlayerHero)
            return;

        // The lists are filled in row order; DoAfterLoad sorts each one by order afterwards.
        _skillstone_type_item_list[(int)skillstone._character_type][(int)skillstone._item_skillstone_type].Add(skillstone);
    }

    /// <summary>
    /// Returns the stored list itself, so callers see the order-sorted version only after
    /// DoAfterLoad and any change they make alters the table. Character types at or past PlayerHero
    /// are not guarded here.
    /// </summary>
    public List<fcDataInfoSkill> GetSkillstoneTypeList(fcE_CHARACTER_TYPE character_type, fcE_ITEM_SKILLSTONE_TYPE skillstone_type)
    {
        return _skillstone_type_item_list[(int)character_type][(int)skillstone_type];
    }

    /// <summary>
    /// Files a skill into its character type's drop table once per group index, using the same
    /// order and character-type filters as the skillstone list.
    /// </summary>
    public void AddDropSkillList(fcDataInfoSkill skill)
    {
        if (skill._order <= 0)
            return;

        if ((int)skill._character_type >= (int)fcE_CHARACTER_TYPE.PlayerHero)
            return;

        // The dictionary is fetched once by reference, so adds to it update the stored table
        // directly.
        Dictionary<int, List<fcDataInfoSkill>> drop_list = _drop_skill_list[(int)skill._character_type];

        // 스킬의 그룹 인덱스 만큼 돌리면서 search
        foreach (int group in skill._group_index)
        {
            List<fcDataInfoSkill> skill_list = null;

            // 존재하지 않으면 create
            if (drop_list.TryGetValue(group, out skill_list) == false)
            {
                skill_list = new List<fcDataInfoSkill>();
                drop_list.Add(group, skill_list);
            }

            skill_list.Add(skill);
        }
    }

    /// <summary>
    /// Returns the stored list of droppable skills for the character type and group, or null when
    /// that group has no skills.
    /// </summary>
    public List<fcDataInfoSkill> GetDropSkillList(fcE_CHARACTER_TYPE character_type, int group_index)
    {
        Dictionary<int, List<fcDataInfoSkill>> drop_list = _drop_skill_list[(int)character_type];

        List<fcDataInfoSkill> skill_list = null;
        if (drop_list.TryGetValue(group_index, out skill_list) == true)
            return skill_list;

        return null;
    }

    /// <summary>
    /// Builds a two-level table: table key, then time, then group key. A new table key starts its
    /// own time map; a repeated time under the same table key is rejected.
    /// </summary>
    public bool AddAttendanceList(fcDataInfoAttendance data)
    {


        // The first row for a table key creates its inner dictionary with this row's time already
        // in it.
        if (_attendance_list.ContainsKey(data._table_key) == false)
        {

            Dictionary<int, int> timegroup_list = new Dictionary<int, int>();
            timegroup_list.Add(data._time, data._group_key);
            _attendance_list.Add(data._table_key, timegroup_list);
        }
        else
        {
            // Times must be unique within one table key but may repeat across different table
            // keys.
            if (_attendance_list[data._table_key].ContainsKey(data._time) == true)
            {
                data.PrintError("time value is error");
                return false;
            }
            else
                _attendance_list[data._table_key].Add(data._time, data._group_key);
        }
        return true;
    }

    /// <summary>
    /// Param1 names a hero character type and param2 a skill key; the skill must exist, have a
    /// positive order and belong to that same type. Several rows per type are allowed and kept in
    /// row order.
    /// </summary>
    public bool AddCharacterStartSkill(fcDataInfoOtherDataList data)
    {
        fcE_CHARACTER_TYPE type = fcDataType.GetCharacterType(data._param1);
        int skill_key = 0;

        try
        {
            skill_key = System.Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }
        // None and types from PlayerHero upward are rejected because start skills exist only for
        // the hero types below PlayerHero.
        if (type == fcE_CHARACTER_TYPE.None || type >= fcE_CHARACTER_TYPE.PlayerHero)
        {
            data.PrintError("Character Type value is None or not HeroType !!!");
            return false;
        }

        fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);
        if (skill == null)
        {
            data.PrintError("Can not find skill by [Param2]. : " + skill_key);
            return false;
        }

        // An order of 0 or less marks a skill that this code does not treat as usable, matching
        // the filter in the drop and skillstone lists.
        if (skill._order <= 0)
        {
            data.PrintError("can not use skill[Param2]. key : "+skill_key);
            return false;
        }

        if (skill._character_type != type)
        {
            data.PrintError("CharacterType of [Param1] and [Param2] are different.");
            return false;
        }

        // The first skill for a type creates the list; later rows append to it.
        if (_character_start_skill.ContainsKey(type) == false)
        {
            List<fcDataInfoSkill> skill_list = new List<fcDataInfoSkill>();
            skill_list.Add(skill);

            _character_start_skill.Add(type, skill_list);
        }
        else
        {
            _character_start_skill[type].Add(skill);
        }

        return true;
    }

    /// <summary>
    /// Returns the start skills for a hero type, or null for None, for non-hero types, or when no
    /// row named that type.
    /// </summary>
    public List<fcDataInfoSkill> GetCharacterStartSkill(fcE_CHARACTER_TYPE character_type)
    {
        if (character_type == fcE_CHARACTER_TYPE.None || (int)character_type >= (int)fcE_CHARACTER_TYPE.PlayerHero)
            return null;

        if (_character_start_skill.ContainsKey(character_type) == false)
            return null;

        return _character_start_skill[character_type];
    }

    /// <summary>
    /// Param1 is a skillstone index and param2 the hero level at which it becomes available. Each
    /// index is stored once; a repeated index keeps the level already stored and logs an error.
    /// </summary>
    public bool AddSkillstoneIndexRestrictionLevelInfo(fcDataInfoOtherDataList data)
    {
        int index_no = 0;
        int level = 0;

        try
        {
            index_no = System.Convert.ToInt32(data._param1);
            level = System.Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        if (_index_restriction_level_info.ContainsKey(index_no) == false)
        {
            _index_restriction_level_info.Add(index_no, level);
        }
        else
        {
            data.PrintError("Param value is error");
        }

        return true;
    }

    /// <summary>
    /// Returns 0 when the hero may use the index, otherwise the level required. With a restriction
    /// of 30, hero level 25 returns 30 and hero level 30 returns 0; an index with no restriction
    /// always returns 0.
    /// </summary>
    public int CheckSkillstoneIndexRestrictionLevel(int index_no, int hero_level)
    {
        int restrict_level = 0;
        if (_index_restriction_level_info.TryGetValue(index_no, out restrict_level) == true)
        {
            if (hero_level >= restrict_level)
                return 0;
            else
                return restrict_level;
        }

        return 0;
    }

    /// <summary>
    /// Param1 is a skill grade, param2 the skillstone count, param3 the gold cost and param4 the
    /// material count for upgrading that grade.
    /// </summary>
    public bool AddSkillstoneReinforceAndGradeUpgradeGoldCost(fcDataInfoOtherDataList data)
    {
        int skill_grade = 0;
        int skillstone_count = 0;
        int gold_cost = 0;
        int material_count = 0;

        try
        {
            skill_grade = System.Convert.ToInt32(data._param1);
            skillstone_count = System.Convert.ToInt32(data._param2);
            gold_cost = System.Convert.ToInt32(data._param3);
            material_count = System.Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("AddSkillstoneReinforceAndGradeUpgradeGoldCost Param value is error");
            return false;
        }

        // All three dictionaries must lack the grade before any is written, so they always hold
        // the same set of grades.
        if (_skill_grade_upgrade_gold_cost.ContainsKey(skill_grade) == false && _skill_grade_upgrade_skillstone_cost.ContainsKey(skill_grade) == false
            && _skill_grade_upgrade_material_cost.ContainsKey(skill_grade) == false)
        {
            _skill_grade_upgrade_skillstone_cost.Add(skill_grade, skillstone_count);
            _skill_grade_upgrade_gold_cost.Add(skill_grade, gold_cost);
            _skill_grade_upgrade_material_cost.Add(skill_grade, material_count);
        }
        else
        {
            data.PrintError("AddSkillstoneReinforceAndGradeUpgradeGoldCost Param value is error");
            return false;
        }

        return true;
    }

    public int GetSkillGradeUpgradeSkillstoneCost(int skill_grade)
    {
        int result = 0;
        if (_skill_grade_upgrade_skillstone_cost.TryGetValue(skill_grade, out result) == false)
        {
            return 0;
        }

        return result;
    }

    /// <summary>
    /// On a miss TryGetValue sets gold to 0 and this returns false, so the ref value is overwritten
    /// either way.
    /// </summary>
    public bool GetSkillGradeUpgradeGoldCost(int skill_grade, ref int gold)
    {
        if (_skill_grade_upgrade_gold_cost.TryGetValue(skill_grade, out gold) == false)
        {
            return false;
        }

        return true;
    }

    public bool GetSkillGradeUpgradeMaterialCost(int skill_grade, ref int count)
    {
        if (_skill_grade_upgrade_material_cost.TryGetValue(skill_grade, out count) == false)
        {
            return false;
        }

        return true;
    }
    #region worldboss info
    /// <summary>
    /// Step entries are keyed by map key, then step level; param4 of an entry holds the boss
    /// character key. A missing map or step gives 0.
    /// </summary>
    public int GetWorldBossKey(int map_key, int step_level)
    {
        Dictionary<int, fcIntParams> step_info = null;
        if(_worldboss_step_info.TryGetValue(map_key, out step_info)==false)
        {
            return 0;
        }

        fcIntParams info = null;
        if(step_info.TryGetValue(step_level, out info)==false)
        {
            return 0;
        }

        // Param4 is the character key checked against the character table in AddWorldBossStepInfo.
        return info._param4;
    }

    /// <summary>
    /// Returns the boss level for a step from param5, defaulting to 1 instead of 0 when the map or
    /// step is missing.
    /// </summary>
    public int GetWorldBossLevel(int map_key, int step_level)
    {
        Dictionary<int, fcIntParams> step_info = null;
        if (_worldboss_step_info.TryGetValue(map_key, out step_info) == false)
        {
            return 1;
        }

        fcIntParams info = null;
        if (step_info.TryGetValue(step_level, out info) == false)
        {
            return 1;
        }

        return info._param5;
    }

    #endregion

    #region mission keylist

    /// <summary>
    /// Records a mission key under its sub-mission type. Missions whose start level is above the
    /// maximum hero level are skipped but still reported as success; a key already listed for that
    /// type returns false.
    /// </summary>
    public bool AddMapkey(fcDataInfoMission data)
    {
        // The maximum hero level is read from the data manager's other data, so it must be loaded
        // before missions are added.
        if(data._start_enter_level> fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
        {
            return true;
        }

        List<int> map_list = null;

        // The first mission of a sub-mission type creates its key list.
        if(_mapkey_list.TryGetValue(data._sub_mission_type, out map_list))
        {
            if(map_list.Contains(data._key))
                return false;
        }
        else
        {
            map_list = new List<int>();
            _mapkey_list.Add(data._sub_mission_type, map_list);
        }
        // Only keys are stored; mission data is fetched again from the data manager each time the
        // list is read.
        map_list.Add(data._key);

        return true;
    }

    /// <summary>
    /// Returns the mission with the lowest mission index among those of the type that fit the hero
    /// level, or null when none fit; a hero level of 0 disables the level filter.
    /// </summary>
    public fcDataInfoMission GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE sub_mission_type, int hero_level = 0)
    {
        List<fcDataInfoMission> map_list = new List<fcDataInfoMission>();
        if (GetMapKeyByHeroLevelList(sub_mission_type, ref map_list, hero_level) == true)
        {
            return map_list[0];
        }

        return null;
    }

    /// <summary>
    /// Appends matching missions to the given list and sorts it by mission index. The list is not
    /// cleared first, so earlier entries are also sorted and counted in the result.
    /// </summary>
    public bool GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE sub_mission_type, ref List<fcDataInfoMission> map_list, int hero_level = 0)
    {
        List<int> mission_key_list = null;
        if (_mapkey_list.TryGetValue(sub_mission_type, out mission_key_list) == false)
            return false;

        // Keys whose mission no longer resolves in the data manager are skipped.
        for (int i = 0; i < mission_key_list.Count; i++)
        {
            fcDataInfoMission data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key_list[i], fcE_DATAINFO_TYPE.Mission);

            if (data == null)
                continue;

            // The level range is inclusive at both ends: with start 10 and end 20, hero levels 10
            // through 20 pass and 9 or 21 do not.
            if (hero_level > 0)
            {
                if (data._start_enter_level > hero_level)
                    continue;
                if (data._end_enter_level < hero_level)
                    continue;
            }

            map_list.Add(data);
        }


        // Sorting by mission index is what lets GetMapKeyByHeroLevelOne take the first entry as
        // the lowest index.
        if (map_list.Count > 0)
        {
            map_list.Sort(delegate (fcDataInfoMission x, fcDataInfoMission y)
            {
                return x._mission_index.CompareTo(y._mission_index);
            });
        }

        return map_list.Count > 0 ? true : false;
    }

    #endregion

    #region char stat value
    /// <summary>
    /// Param1 names a stat, param2 and param3 its minimum and maximum, and param4 a flag that is
    /// true only when the text is exactly TRUE. A later row for the same stat overwrites an earlier
    /// one, since the values go into arrays by stat index.
    /// </summary>
    public bool AddStatMinMaxValue(fcDataInfoOtherDataList data)
    {
        fcE_CHARACTER_STAT_TYPE stattype = fcDataType.GetCharacterStatType(data._param1);
        int min = 0;
        int max = 0;
        bool bool_value = false;

        try
        {
            min = System.Convert.ToInt32(data._param2);
            max = System.Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        // The comparison is case-sensitive, so true or True leaves the flag false.
        if(data._param4 == "TRUE")
        {
            bool_value = true;
        }

        if(stattype == fcE_CHARACTER_STAT_TYPE.None)
        {
            data.PrintError("stat type[Param1] is error");
            return false;
        }

        // Critical chance and normal evade must have a positive maximum.
        if(stattype == fcE_CHARACTER_STAT_TYPE.CriticalChance && max<=0)
        {
            data.PrintError("CriticalChance MaxValue[Param3] is 0");
            return false;
        }

        if (stattype == fcE_CHARACTER_STAT_TYPE.NormalEvade && max <= 0)
        {
            data.PrintError("NormalEvade MaxValue[Param3] is 0");
            return false;
        }

        // Attack and defense must have a maximum of exactly 0.
        if(stattype == fcE_CHARACTER_STAT_TYPE.Attack && max !=0)
        {
            data.PrintError("Attack MaxValue[Param3] is not 0");
            return false;
        }

        if (stattype == fcE_CHARACTER_STAT_TYPE.Defense && max != 0)
        {
            data.PrintError("Defense MaxValue[Param3] is not 0");
            return false;
        }

        // All three arrays are written together so the minimum, maximum and flag for a stat always
        // come from the same row.
        _stat_min_value[(int)stattype] = min;
        _stat_max_value[(int)stattype] = max;
        _stat_bool_value[(int)stattype] = bool_value;

        return true;
    }

    public int GetStatMinValue(fcE_CHARACTER_STAT_TYPE stat_type)
    {
        return _stat_min_value[(int)stat_type];
    }

    public int GetStatMaxValue(fcE_CHARACTER_STAT_TYPE stat_type)
    {
        return _stat_max_value[(int)stat_type];
    }

    public bool GetStatBool(fcE_CHARACTER_STAT_TYPE stat_type)
    {
        return _stat_bool_value[(int)stat_type];
    }

    #endregion

    #region WorldBossRanking

    /// <summary>
    /// Appends one reward tier holding five integers: rank, point, key, count and carat, in that
    /// order. Tiers keep row order and duplicates are not checked.
    /// </summary>
    public bool AddWorldBossRankingReward(fcDataInfoOtherDataList data)
    {
        fcIntParams temp_data = new fcIntParams();

        try
        {
            temp_data._param1 = System.Convert.ToInt32(data._param1);
            temp_data._param2 = System.Convert.ToInt32(data._param2);
            temp_data._param3 = System.Convert.ToInt32(data._param3);
            temp_data._param4 = System.Convert.ToInt32(data._param4);
            temp_data._param5 = System.Convert.ToInt32(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        _worldboss_raking_reward.Add(temp_data);

        return true;
    }

    /// <summary>
    /// Copies the tier at the index into the five ref values; an index outside the list returns
    /// false and leaves them unchanged.
    /// </summary>
    public bool GetWorldBossRankingReward(int index, ref int rank, ref int point, ref int key, ref int count, ref int carat)
    {
        if (index < 0 || index >= _worldboss_raking_reward.Count)
            return false;

        rank = _worldboss_raking_reward[index]._param1;
        point = _worldboss_raking_reward[index]._param2;
        key = _worldboss_raking_reward[index]._param3;
        count = _worldboss_raking_reward[index]._param4;
        carat = _worldboss_raking_reward[index]._param5;

        return true;
    }

    /// <summary>
    /// Number of ranking reward tiers, the valid upper bound for the index passed to
    /// GetWorldBossRankingReward.
    /// </summary>
    public int GetWorldbossRankingSize()
    {
        return _worldboss_raking_reward.Count;
    }

    // 월드보스 step 점수 계산
    public int GetWorldbossStepPoint(int map_key, int step_level)
    {
        int result_point = 0;
        fcCharacterStat check_stat = new fcCharacterStat();
        // Sums boss HP over steps 1 through step_level. With HP 1000, 2000 and 3000 for three
        // steps the result is 6000.
        for (int i = 1; i <= step_level; i++)
        {
            // The stat object is reused; SetStates reloads it for each step's boss character and
            // level.
            int idx = GetWorldBossKey(map_key, i);
            int levle = GetWorldBossLevel(map_key, i);

            fcDataInfoCharacter check_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(idx, fcE_DATAINFO_TYPE.Character);
            // The first step whose character is not found ends the sum early, so steps after it
            // add nothing.
            if (check_data == null)
                return result_point;

            check_stat.SetStates(check_data, levle);
            result_point += (int)check_stat.GetStatValue(fcE_CHARACTER_STAT_TYPE.HP);
        }

        return result_point;
    }

    #endregion

    #region WorldBoss StepInfo

    /// <summary>
    /// Param1 is the step, param2 the map (mission) key, param3 the reward group key, param4 the
    /// boss character key and param5 the boss level.
    /// </summary>
    public bool AddWorldBossStepInfo(fcDataInfoOtherDataList data)
    {
        fcIntParams temp_data = new fcIntParams();

        try
        {
            temp_data._param1 = System.Convert.ToInt32(data._param1);
            temp_data._param2 = System.Convert.ToInt32(data._param2);
            temp_data._param3 = System.Convert.ToInt32(data._param3);
            temp_data._param4 = System.Convert.ToInt32(data._param4);
            temp_data._param5 = System.Convert.ToInt32(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        // Both the mission and the character must exist in the data manager, so those tables must
        // be loaded first.
        fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(temp_data._param2, fcE_DATAINFO_TYPE.Mission);
        fcDataInfoCharacter character_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(temp_data._param4, fcE_DATAINFO_TYPE.Character);
        if(mission_info == null || character_info == null)
        {
            data.PrintError("Param value is error");
            return false;
        }
        // World boss missions must use a WorldBoss character; every other mission type must use a
        // Boss character.
        if(mission_info._mission_type == fcE_MISSION_TYPE.WorldBoss)
        {
            if(character_info._character_type != fcE_CHARACTER_TYPE.WorldBoss)
            {
                data.PrintError("Param value is error");
                return false;
            }
        }
        else
        {
            if(character_info._character_type != fcE_CHARACTER_TYPE.Boss)
            {
                data.PrintError("Param value is error");
                return false;
            }
        }
        // Steps are grouped per map key; a repeated step for the same map keeps the entry already
        // stored and logs an error.
        if (_worldboss_step_info.ContainsKey(temp_data._param2) == false)
        {
            Dictionary<int, fcIntParams> data_list = new Dictionary<int, fcIntParams>();
            data_list.Add(temp_data._param1, temp_data);
            _worldboss_step_info.Add(temp_data._param2, data_list);
        }
        else if (_worldboss_step_info[temp_data._param2].ContainsKey(temp_data._param1) == false)
        {
            _worldboss_step_info[temp_data._param2].Add(temp_data._param1, temp_data);
        }
        else
        {
            data.PrintError("Param1 value is error");
        }
        return true;
    }

    /// <summary>
    /// Looks up the step's reward group key in param3 and hands it to GetGroupKeyRewardOne; a
    /// missing map or step returns false.
    /// </summary>
    public bool GetWorldBossStepClearReward(fcE_CHARACTER_TYPE type, int mapkey, int step, ref fcRewardData data)
    {
        if(_worldboss_step_info.ContainsKey(mapkey)==false)
        {
            return false;
        }
        if(_worldboss_step_info[mapkey].ContainsKey(step)==false)
        {
            return false;
        }

        // Param3 was stored as the reward group key when the step row was added.
        int group_key = _worldboss_step_info[mapkey][step]._param3;

        return GetGroupKeyRewardOne(type, group_key, ref data);
    }

    /// <summary>
    /// Returns how many steps are stored for the map, not the largest step number; these match only
    /// when the steps run 1 to n without gaps.
    /// </summary>
    public int GetWorldbossMaxStep(int mapkey)
    {
        if (_worldboss_step_info.ContainsKey(mapkey) == false)
            return 0;

        return _worldboss_step_info[mapkey].Count;
    }

    #endregion

    #region EndlessDungeon
    /// <summary>
    /// Param1 is the step, param2 the map key and param3 the reward group key; one entry is kept
    /// per map key.
    /// </summary>
    public bool AddEndlessDungeonStepClearReward(fcDataInfoOtherDataList data)
    {
        int step = 0;
        int mapkey = 0;
        int group_key = 0;
        try
        {
            step = System.Convert.ToInt32(data._param1);
            mapkey = System.Convert.ToInt32(data._param2);
            group_key = System.Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        fcEndlessDungeonRewardInfo info = new fcEndlessDungeonRewardInfo();
        info._step = step;
        info._group_key = group_key;

        // A repeated map key keeps the entry already stored and logs an error.
        if (_endless_dungeon_reward_info.ContainsKey(mapkey) == false)
            _endless_dungeon_reward_info.Add(mapkey, info);
        else
        {
            data.PrintError("param2 value is error");
        }
        return true;
    }

    /// <summary>
    /// Uses only the group key stored for the map; the stored step is not consulted here.
    /// </summary>
    public bool GetEndlessDungeonClearReward(fcE_CHARACTER_TYPE type, int mapkey, ref fcRewardData data)
    {
        if(_endless_dungeon_reward_info.ContainsKey(mapkey)==false)
        {
            return false;
        }

        fcEndlessDungeonRewardInfo info = _endless_dungeon_reward_info[mapkey];

        return GetGroupKeyRewardOne(type, info._group_key, ref data);
    }

    /// <summary>
    /// Takes the first random group entry that yields rewards for the character type and returns
    /// the first reward in it. Returns false when the group key is unknown or no entry yields
    /// rewards.
    /// </summary>
    public bool GetGroupKeyRewardOne(fcE_CHARACTER_TYPE type, int group_key, ref fcRewardData data)
    {
        fcDataRandomGroup random_group = GetRandomGroupData(group_key);
        if (random_group == null)
        {
            return false;
        }

        List<fcDataInfoRandomGroup> random_list = new List<fcDataInfoRandomGroup>();
        random_group.GetDataInfoRandomGroupList(ref random_list);

        // Entries are tried in the order GetDataInfoRandomGroupList returns them, and the loop
        // stops at the first success.
        foreach (fcDataInfoRandomGroup irandom_group in random_list)
        {
            List<fcRewardData> reward_list = new List<fcRewardData>();

            
            if (irandom_group.GetRewardInfoList(type, ref reward_list) == false)
            {
                continue;
            }
            // Only the first reward of the matching entry is returned; any others are ignored.
            data = reward_list[0];
            return true;
        }

        return false;
    }

    #endregion

    // 각성석 레벨별 획득 점수
    public bool AddAngelstonePoint(fcDataInfoOtherDataList data)
    {
        // Param1 is keyed as a skill grade, param2 the endless dungeon point rate and param3 the
        // battle point for that grade.
        fcIntParams temp_data = new fcIntParams();

        try
        {
            temp_data._param1 = System.Convert.ToInt32(data._param1);
            temp_data._param2 = System.Convert.ToInt32(data._param2);
            temp_data._param3 = System.Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        // A repeated grade is rejected and the first row stays.
        if (_angelstone_point.ContainsKey(temp_data._param1) == false)
        {
            _angelstone_point.Add(temp_data._param1, temp_data);
        }
        else
        {
            data.PrintError("Param1 value is error");
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns param2 for the grade, or 0 when the grade has no row.
    /// </summary>
    public int GetEndlessDungeonAngelstonePointRate(int skill_grade)
    {
        fcIntParams result;
        if (_angelstone_point.TryGetValue(skill_grade, out result) == true)
        {
            return result._param2;
        }
        return 0;
    }
    /// <summary>
    /// Returns param3 for the grade, or 0 when the grade has no row.
    /// </summary>
    public int GetAngelstoneBattlePoint(int skill_grade)
    {
        fcIntParams result;
        if (_angelstone_point.TryGetValue(skill_grade, out result) == true)
        {
            return result._param3;
        }
        return 0;
    }

    /// <summary>
    /// Same checks as AddCharacterStartSkill except that the skill's order is not checked, and only
    /// the skill key is stored.
    /// </summary>
    public bool AddTutorialSkillKey(fcDataInfoOtherDataList data)
    {
        fcE_CHARACTER_TYPE type = fcDataType.GetCharacterType(data._param1);
        int skill_key = 0;

        try
        {
            skill_key = System.Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }
        // Only hero types below PlayerHero may have tutorial skills.
        if (type == fcE_CHARACTER_TYPE.None || type >= fcE_CHARACTER_TYPE.PlayerHero)
        {
            data.PrintError("Character Type value is None or not HeroType !!!");
            return false;
        }


        fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);
        if (skill == null)
        {
            data.PrintError("Can not find skill by [Param2]. : " + skill_key);
            return false;
        }

        // The skill must belong to the character type named in param1.
        if (skill._character_type != type)
        {
            data.PrintError("CharacterType of [Param1] and [Param2] are different.");
            return false;
        }

        // Keys are appended in row order under each type.
        if (_tutorial_skill_key.ContainsKey(type) == false)
        {
            List<int> skill_list = new List<int>();
            skill_list.Add(skill_key);

            _tutorial_skill_key.Add(type, skill_list);
        }
        else
        {
            _tutorial_skill_key[type].Add(skill_key);
        }

        return true;
    }

    /// <summary>
    /// Returns the tutorial skill keys for a hero type, or null for None, non-hero types or types
    /// with no rows.
    /// </summary>
    public List<int> GetTutorialSkillKey(fcE_CHARACTER_TYPE character_type)
    {
        if (character_type == fcE_CHARACTER_TYPE.None || (int)character_type >= (int)fcE_CHARACTER_TYPE.PlayerHero)
            return null;

        if (_tutorial_skill_key.ContainsKey(character_type) == false)
            return null;

        return _tutorial_skill_key[character_type];
    }

    /// <summary>
    /// Runs once all rows are loaded. It resolves stored keys into data objects, sorts skillstone
    /// lists, builds the all-skill drop list and per-mission-type values, sorts reinforce material
    /// info and applies match-mode overrides. It returns false early if either battlezone debuff or
    /// the normal random shop is missing, leaving the later steps undone.
    /// </summary>
    public bool DoAfterLoad()
    {
        // The ancient material, invincible and immunity lookups are not checked for null here.
        _artifact_ancient_material = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_artifact_ancient_material_key, fcE_DATAINFO_TYPE.Item);

        _invincible_data_abnormal = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(_invincible_abnormal_key, fcE_DATAINFO_TYPE.Abnormal);

        _immunity_data_abnormal = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(_immunity_abnormal_key, fcE_DATAINFO_TYPE.Abnormal);

        // The guild match abnormal is resolved only for a positive key, so a key of 0 or less
        // leaves that field unset.
        if (_add_guildmatch_abnormal_key > 0)
            _add_guildmatch_data_abnormal = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(_add_guildmatch_abnormal_key, fcE_DATAINFO_TYPE.Abnormal);

        _battlezone_debuff_abnormal_1 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(_battlezone_debuff_key_1, fcE_DATAINFO_TYPE.Abnormal);
        if (_battlezone_debuff_abnormal_1 == null)
            return false;

        _battlezone_debuff_abnormal_2 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(_battlezone_debuff_key_2, fcE_DATAINFO_TYPE.Abnormal);
        if (_battlezone_debuff_abnormal_2 == null)
            return false;

        // Sorts every character type's skillstone lists by ascending order, the order
        // GetSkillstoneTypeList returns them in.
        for (int i = 0; i < (int)fcE_CHARACTER_TYPE.PlayerHero; i++)
        {
            for (int j = 0; j < (int)fcE_ITEM_SKILLSTONE_TYPE.Count; j++)
            {
                if (_skillstone_type_item_list[i][j].Count > 0)
                {
                    _skillstone_type_item_list[i][j].Sort(delegate (fcDataInfoSkill x, fcDataInfoSkill y)
                    {
                        return x._order.CompareTo(y._order);
                    });
                }
            }
        }

        // The normal random shop must resolve or loading fails.
        _normal_random_shop = GetRandomShopData(_normal_random_shop_key);
        if (_normal_random_shop == null)
            return false;

        // Skills with a positive order that are shown in the shop or dropped in missions are
        // collected per character type.
        foreach (fcDataInfoBase info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Skill].Values)
        {
            fcDataInfoSkill skill = info as fcDataInfoSkill;
            if (skill._order > 0)
            {
                if (skill._show_shop || skill._is_drop_mission)
                    _drop_all_skill_list[(int)skill._character_type].Add(skill);
            }
        }

        // For each mission this records the lowest start level seen per sub-mission type and
        // builds the daily dungeon and normal stage values.
        foreach (fcDataInfoBase info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Mission].Values)
        {
            fcDataInfoMission mission_info = info as fcDataInfoMission;

            int limit_level = 0;
            // Keeps the minimum: start levels 10, 5 and 20 for one type leave 5 stored.
            if (_sub_mission_restriction_level.TryGetValue(mission_info._sub_mission_type, out limit_level) == true)
            {
                if (mission_info._start_enter_level < limit_level)
                {
                    _sub_mission_restriction_level[mission_info._sub_mission_type] = mission_info._start_enter_level;
                }
            }
            else
            {
                _sub_mission_restriction_level.Add(mission_info._sub_mission_type, mission_info._start_enter_level);
            }

            switch (mission_info._sub_mission_type)
            {
                case fcE_SUB_MISSION_TYPE.DailyDungeon:
                    {
                        List<fcDataInfoMission> list = null;
                        // Daily dungeon missions are grouped by their clear count group key.
                        if (_daily_dungeon_mission_key.TryGetValue(mission_info._clear_count_group_key, out list) == false)
                        {
                            list = new List<fcDataInfoMission>();
                            _daily_dungeon_mission_key.Add(mission_info._clear_count_group_key, list);
                        }

                        list.Add(mission_info);
                        // The group is re-sorted after each insert, by stage level and then
                        // mission index, so it is always in that order.
                        list.Sort(delegate (fcDataInfoMission x, fcDataInfoMission y)
                        {
                            int sort = x._stage_level.CompareTo(y._stage_level);
                            if (sort != 0)
                                return sort;

                            return x._mission_index.CompareTo(y._mission_index);
                        });

                        // Each daily dungeon mission overwrites this, so it ends with the max
                        // clear count of the last one visited.
                        _daily_max_count = mission_info._max_clear_count;
                    }
                    break;
                case fcE_SUB_MISSION_TYPE.Normal:
                    // Only normal missions enterable at the maximum hero level count. The highest
                    // stage level and highest mission index are tracked separately and may come
                    // from different missions.
                    if(mission_info._start_enter_level<= _max_hero_level)
                    {
                        if(mission_info._stage_level>_last_normal_stage_index)
                        {
                            _last_normal_stage_index = mission_info._stage_level;
                        }
                        if (mission_info._mission_index > _last_normal_mission_index)
                        {
                            _last_normal_mission_index = mission_info._mission_index;
                        }
                    }
                    break;
            }
        }

        // Sorts the reinforce material entries by ascending reinforce level.
        _skill_reinforce_material_Info.Sort(delegate (fcSkillReinforceNeedMaterialInfo x, fcSkillReinforceNeedMaterialInfo y)
        {
            return x._reinforce_level.CompareTo(y._reinforce_level);
        });

        // 매치 모드의 경우, 재화 비용, 인벤 소모에 대한 부분 처리 (캐릭터 교체, 닉네임 변경, 스킬초기화, 길드 생성, 인벤슬롯, 부활)
        if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode) == true)
        {
            // In match mode these costs become 0, so country change, nickname change, skill reset,
            // guild creation and resurrection are free.
            _change_country_cost = 0;
            _nick_name_change_cost = 0;
            _skill_initialization_cash = 0;
            _goldcost_for_create_guild = 0;
            // Match mode starts inventories at the maximum slot count.
            _default_inven_slot = _max_inven_slot;
            _resurrection_cost = 0;
            _resurrection_cost_in_battlezone = 0;
            // Match mode turns off the NonePVPZone and Avatar contents.
            _game_contents_onoff_list[fcE_GAME_CONTENTS_TYPE.NonePVPZone] = false;
            _game_contents_onoff_list[fcE_GAME_CONTENTS_TYPE.Avatar] = false;
        }

        return true;
    }

    /// <summary>
    /// Returns the lowest start level found among missions of the type, or the maximum hero level
    /// when no mission of that type was seen in DoAfterLoad.
    /// </summary>
    public int GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE mission_type)
    {
        int result_value = 0;
        if(_sub_mission_restriction_level.TryGetValue(mission_type, out result_value) == true)
        {
            return result_value;
        }

        // Falling back to the maximum hero level puts a sub-mission type with no missions at the
        // top of the level range.
        return _max_hero_level;
    }

    /// <summary>
    /// Param1 names a character type and params 2 to 4 are attack, defence and difficulty as
    /// percentages; each type is accepted once.
    /// </summary>
    public bool AddCharacterStateInfo(fcDataInfoOtherDataList data)
    {
        fcE_CHARACTER_TYPE type = fcDataType.GetCharacterType(data._param1);
        float attack, defence, difficulty;

        try
        {
            attack = System.Convert.ToSingle(data._param2);
            defence = System.Convert.ToSingle(data._param3);
            difficulty = System.Convert.ToSingle(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error");
            return false;
        }

        if (_character_state_info.ContainsKey(type) == false)
        {
            // Values are divided by 100 when stored, so 75 becomes 0.75.
            fcCharacterStateInfo champ_data = new fcCharacterStateInfo(attack / 100f, defence / 100f, difficulty / 100f);
            _character_state_info.Add(type, champ_data);
        }
        else
        {
            data.PrintError("Param value is error");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Copies the stored fractions into the ref values; on a miss it returns false and leaves them
    /// unchanged.
    /// </summary>
    public bool GetCharacterStateInfo(fcE_CHARACTER_TYPE type, ref float attack, ref float defence, ref float difficulty)
    {
        fcCharacterStateInfo champ_data;
        if (_character_state_info.TryGetValue(type, out champ_data) == false)
        {
            // 데이터 못찾았으면 리턴
            return false;
        }

        // These are the values already divided by 100 in AddCharacterStateInfo.
        attack = champ_data.p_attack;
        defence = champ_data.p_defence;
        difficulty = champ_data.p_difficulty;

        return true;
    }
}
