/*
 * Loads table rows into fcOtherData's lookup collections and answers queries on them. Each Add
 * method parses the row's string params with Convert.ToInt32 or fcDataType lookups; on failure it
 * reports through the row's PrintError and returns false, otherwise it files the values into a
 * dictionary or list. Most keyed tables refuse a duplicate key, while some overwrite it or skip
 * it. Getters return 0, null, an empty string or false when nothing was loaded. Rows that name
 * items, characters or skills are checked against fcDataManager, so those tables must be loaded
 * before them.
 */
using System;
using System.Collections.Generic;

// 기타 리스트 데이터 (아이템, 데스매치, 유물, 길드전, 랭킹, 상점 등)
public partial class fcOtherData
{
    // 비어 있는 파라미터는 0 으로 읽는다.
    private static int _ToInt(string param)
    {
        // Only null or empty gives 0. Whitespace-only or non-numeric text makes Convert.ToInt32
        // throw, and the caller's catch turns that into a row error.
        if (string.IsNullOrEmpty(param))
            return 0;

        return Convert.ToInt32(param);
    }

    // "1,2,3" 형식의 키 목록
    private static List<int> _ToIntList(string param)
    {
        // For example, "3, 7,,9" gives [3, 7, 9]: blank entries are skipped and each entry is
        // trimmed. A non-numeric entry throws, which the caller reports as a row error.
        List<int> result = new List<int>();
        if (string.IsNullOrEmpty(param))
            return result;

        foreach (string value in param.Split(','))
        {
            if (value.Trim().Length > 0)
                result.Add(Convert.ToInt32(value.Trim()));
        }
        return result;
    }

    private static bool _ReadIntParams(fcDataInfoOtherDataList data, fcIntParams temp_data)
    {
        try
        {
            // All five columns are optional here. A bad value in any column fails the whole row,
            // even though the columns parsed before it have already been written into temp_data.
            temp_data._param1 = _ToInt(data._param1);
            temp_data._param2 = _ToInt(data._param2);
            temp_data._param3 = _ToInt(data._param3);
            temp_data._param4 = _ToInt(data._param4);
            temp_data._param5 = _ToInt(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 아이템

    // 전설 장비 도감 목록 (직업별, 도감 정렬 번호별)
    public void AddLegendEquipItemList(fcDataInfoItem item)
    {
        // Only equipment with a positive _collection number is listed; any other item is ignored
        // without an error.
        if (item.p_item_type != fcE_ITEM_TYPE.Equip || item._collection <= 0)
            return;

        // Items are grouped by character type and then by collection number, and both levels are
        // created on first use. Adding the same item twice lists it twice.
        Dictionary<int, List<fcDataInfoItem>> sort_list = null;
        if (!_legend_item_list.TryGetValue(item.p_character_type, out sort_list))
        {
            sort_list = new Dictionary<int, List<fcDataInfoItem>>();
            _legend_item_list.Add(item.p_character_type, sort_list);
        }

        List<fcDataInfoItem> list = null;
        if (!sort_list.TryGetValue(item._collection, out list))
        {
            list = new List<fcDataInfoItem>();
            sort_list.Add(item._collection, list);
        }

        list.Add(item);
    }

    // 프레임 아이템 목록
    public void AddFrameList(fcDataInfoItem item)
    {
        // The Contains check keeps an item from appearing twice in the frame list.
        if (!_frame_list.Contains(item))
            _frame_list.Add(item);
    }

    // 판매 아이템 가격 : Param1 아이템 키, Param2 가격
    public bool AddSellItemPrice(fcDataInfoOtherDataList data)
    {
        int item_key = 0, price = 0;
        try
        {
            // Both columns are required. Convert.ToInt32 throws on an empty string, whereas _ToInt
            // maps it to 0.
            item_key = Convert.ToInt32(data._param1);
            price = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // A repeated item key fails the row, and the first price loaded is kept.
        if (_sell_item_price.ContainsKey(item_key))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _sell_item_price.Add(item_key, price);
        return true;
    }

    public int GetSellItemPrice(int item_key)
    {
        int price = 0;
        // An item with no price row reads as price 0.
        _sell_item_price.TryGetValue(item_key, out price);
        return price;
    }

    // 분해 아이템 키 : Param1 아이템 키
    public bool AddDismantleItemKey(fcDataInfoOtherDataList data)
    {
        int item_key = 0;
        try
        {
            item_key = Convert.ToInt32(data._param1);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // A repeated key is ignored, and the row still counts as loaded.
        if (!_dismantle_item_key.Contains(item_key))
            _dismantle_item_key.Add(item_key);

        return true;
    }

    // 거래소 등록 가능 아이템 : Param1 아이템 타입, Param2 등급, Param3 등록 비용
    public bool AddTradeMarketTradableItem(fcDataInfoOtherDataList data)
    {
        // Only the grade is checked against the Count sentinel; the item type is used as
        // GetItemType returns it.
        fcE_ITEM_TYPE item_type = fcDataType.GetItemType(data._param1);
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param2);
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param2 is not item grade", true);
            return false;
        }

        int cost = 0;
        try
        {
            cost = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        Dictionary<fcE_ITEM_GRADE, int> grade_list = null;
        if (!_trade_market_tradable_item.TryGetValue(item_type, out grade_list))
        {
            grade_list = new Dictionary<fcE_ITEM_GRADE, int>();
            _trade_market_tradable_item.Add(item_type, grade_list);
        }

        // Indexer assignment, so a later row for the same type and grade replaces the earlier cost
        // instead of failing.
        grade_list[grade] = cost;
        return true;
    }

    // 0 이면 거래 불가
    public int TradeMarketTradableItemCost(fcE_ITEM_TYPE item_type, fcE_ITEM_GRADE grade)
    {
        // A cost row loaded with 0 cannot be told apart from a missing row, because both return 0.
        Dictionary<fcE_ITEM_GRADE, int> grade_list = null;
        if (!_trade_market_tradable_item.TryGetValue(item_type, out grade_list))
            return 0;

        int cost = 0;
        grade_list.TryGetValue(grade, out cost);
        return cost;
    }

    // 게임 포인트 아이템 : Param1 포인트 타입, Param2 아이템 키, Param3 아이콘
    public bool AddGamePointType(fcDataInfoOtherDataList data)
    {
        // Count is treated as an unknown point type and fails the row.
        fcE_ITEM_GAMEPOINT_TYPE type = fcDataType.GetItemGamePointType(data._param1);
        if (type == fcE_ITEM_GAMEPOINT_TYPE.Count)
        {
            data.PrintError("[Param1] game point type is error", true);
            return false;
        }

        int item_key = 0;
        try
        {
            item_key = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // The item must already be loaded in fcDataManager, so the Item table has to load before
        // these rows.
        fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item_key, fcE_DATAINFO_TYPE.Item);
        if (item == null)
        {
            data.PrintError("[Param2] can not find item key : " + item_key.ToString(), true);
            return false;
        }

        // Both maps are set through the indexer, so a repeated point type overwrites the earlier
        // item and icon. Param3 is stored without any check.
        _gamepoint_type_list[type] = item;
        _gamepoint_type_icon_list[type] = data._param3;
        return true;
    }

    public fcDataInfoItem GetGamePointType(fcE_ITEM_GAMEPOINT_TYPE type)
    {
        fcDataInfoItem item = null;
        _gamepoint_type_list.TryGetValue(type, out item);
        return item;
    }

    public int GetGamePointTypeKey(fcE_ITEM_GAMEPOINT_TYPE type)
    {
        // Gives 0 when no item was registered for the type.
        fcDataInfoItem item = GetGamePointType(type);
        if (item == null)
            return 0;

        return item._key;
    }

    public string GetGamePointIcon(fcE_ITEM_GAMEPOINT_TYPE type)
    {
        string icon = null;
        if (_gamepoint_type_icon_list.TryGetValue(type, out icon))
            return icon;

        return string.Empty;
    }

    // VIP 레벨별 필요 포인트 : Param1 VIP 레벨, Param2 포인트
    public bool AddVIPPoint(fcDataInfoOtherDataList data)
    {
        int level = 0, point = 0;
        try
        {
            level = Convert.ToInt32(data._param1);
            point = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (_vip_point_list.ContainsKey(level))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _vip_point_list.Add(level, point);
        return true;
    }

    public bool GetVIPPoint(int level, out int point)
    {
        // When the level is unknown this returns false and point is 0.
        return _vip_point_list.TryGetValue(level, out point);
    }

    // 의상 강화 추가 수치 : Param1 능력치 타입, Param2 강화 레벨당 추가 수치
    public bool AddAvatarReinforceAddValue(fcDataInfoOtherDataList data)
    {
        fcE_CHARACTER_STAT_TYPE stat_type = fcDataType.GetCharacterStatType(data._param1);

        fcIntParams add_value = new fcIntParams();
        try
        {
            // Casting the stat type cannot throw; only the Param2 parse can fail the row. The stat
            // type itself is not validated.
            add_value._param1 = (int)stat_type;
            add_value._param2 = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Keyed by the stat type's int value; a second row for the same stat fails.
        if (_avatar_reinforce_add_value.ContainsKey(add_value._param1))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _avatar_reinforce_add_value.Add(add_value._param1, add_value);
        return true;
    }

    public int GetAvatarReinforceAddValue(int level, fcE_CHARACTER_STAT_TYPE stat_type)
    {
        fcIntParams add_value = null;
        if (!_avatar_reinforce_add_value.TryGetValue((int)stat_type, out add_value))
            return 0;

        // Linear in level: level 5 at 12 per level gives 60. A stat with no row gives 0 at every
        // level.
        return level * add_value._param2;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 유물

    // 유물 강화 정보 : Param1 등급, Param2 재료 1개당 강화 비용, Param3 최대 강화 레벨, Param4 승급 비용
    public bool AddArtifactReinforceCost(fcDataInfoOtherDataList data)
    {
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param1 is not item grade", true);
            return false;
        }

        // Slot layout: _param1 is the cost per material (Param2), _param2 the max reinforce level
        // (Param3), and _param3 the rank-up cost (Param4, or 0 when empty). The getters below read
        // these slots.
        fcIntParams info = new fcIntParams();
        try
        {
            info._param1 = Convert.ToInt32(data._param2);
            info._param2 = Convert.ToInt32(data._param3);
            info._param3 = _ToInt(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (_artifact_info.ContainsKey(grade))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _artifact_info.Add(grade, info);
        return true;
    }

    public int GetArtifactReinforceCost(fcE_ITEM_GRADE grade)
    {
        fcIntParams info = null;
        if (!_artifact_info.TryGetValue(grade, out info))
            return 0;

        return info._param1;
    }

    public int GetArtifactRankUpCost(fcE_ITEM_GRADE grade)
    {
        fcIntParams info = null;
        if (!_artifact_info.TryGetValue(grade, out info))
            return 0;

        return info._param3;
    }

    // 초월 단계가 있으면 그 단계의 최대 레벨, 없으면 등급의 최대 레벨
    public int GetArtifactMaxLevel(fcE_ITEM_GRADE grade, int transcendence_level)
    {
        Dictionary<int, fcIntParams> trans_list = null;
        fcIntParams trans_info = null;
        // For example, if transcendence step 2 was loaded with max 40, the result is 40. At step
        // 0, or for a step with no row, it falls back to the grade row's _param2. With no grade
        // row at all it falls back to _max_artifact_reinforce.
        if (transcendence_level > 0 && _artifact_trans_info.TryGetValue(grade, out trans_list)
            && trans_list.TryGetValue(transcendence_level, out trans_info))
        {
            return trans_info._param3;
        }

        fcIntParams info = null;
        if (_artifact_info.TryGetValue(grade, out info))
            return info._param2;

        return _max_artifact_reinforce;
    }

    // 유물 초월 : Param1 등급, Param2 초월 단계, Param3 비용, Param4 초월 후 최대 강화 레벨
    public bool AddArtifactTranscendence(fcDataInfoOtherDataList data)
    {
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param1 is not item grade", true);
            return false;
        }

        // Slot layout: _param1 is the step (Param2), _param2 the cost (Param3), and _param3 the
        // max level after this step (Param4). All three are required.
        fcIntParams info = new fcIntParams();
        try
        {
            info._param1 = Convert.ToInt32(data._param2);
            info._param2 = Convert.ToInt32(data._param3);
            info._param3 = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        Dictionary<int, fcIntParams> trans_list = null;
        if (!_artifact_trans_info.TryGetValue(grade, out trans_list))
        {
            trans_list = new Dictionary<int, fcIntParams>();
            _artifact_trans_info.Add(grade, trans_list);
        }

        // Steps are unique per grade. The per-grade dictionary is created before this check, so it
        // exists even when the row is refused.
        if (trans_list.ContainsKey(info._param1))
        {
            data.PrintError("Param2 value is exist", true);
            return false;
        }

        trans_list.Add(info._param1, info);
        return true;
    }

    public int GetArtifactTransCost(int grade, int transcendence_level)
    {
        Dictionary<int, fcIntParams> trans_list = null;
        // Takes the grade as an int and casts it for the lookup; returns 0 for an unknown grade or
        // step.
        if (!_artifact_trans_info.TryGetValue((fcE_ITEM_GRADE)grade, out trans_list))
            return 0;

        fcIntParams info = null;
        if (!trans_list.TryGetValue(transcendence_level, out info))
            return 0;

        return info._param2;
    }

    // 유물 분해 결과 : Param1 등급, Param2 기본 재료 수, Param3 강화 레벨당, Param4 초월 단계당, Param5 고대 유물 추가
    public bool AddArtifactDismantleResult(fcDataInfoOtherDataList data)
    {
        fcE_ITEM_GRADE grade = fcDataType.GetItemGrade(data._param1);
        if (grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param1 is not item grade", true);
            return false;
        }

        // Slot layout: _param1 is the base count (required), _param2 the amount per reinforce
        // level, _param3 the amount per transcendence step, and _param4 the Ancient bonus. The
        // last three are 0 when empty.
        fcIntParams info = new fcIntParams();
        try
        {
            info._param1 = Convert.ToInt32(data._param2);
            info._param2 = _ToInt(data._param3);
            info._param3 = _ToInt(data._param4);
            info._param4 = _ToInt(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (_artifact_dismantle_cost.ContainsKey(grade))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _artifact_dismantle_cost.Add(grade, info);
        return true;
    }

    public int GetArtifactDismantleResult(fcE_ITEM_GRADE grade, fcE_SPECIAL_ITEM_TYPE special_type, int transcendence_level, int reinforce_level)
    {
        fcIntParams info = null;
        if (!_artifact_dismantle_cost.TryGetValue(grade, out info))
            return 0;

        // For example, with base 10, 2 per reinforce level and 5 per step, reinforce 3 at
        // transcendence 1 gives 10 + 6 + 5 = 21. The Ancient bonus is added only for Ancient
        // items.
        int count = info._param1 + (reinforce_level * info._param2) + (transcendence_level * info._param3);
        if (special_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
            count += info._param4;

        return count;
    }

    // 유물 강화 적용 경험치 : Param1 대상 등급, Param2 재료 등급, Param3 기본 경험치, Param4 재료 강화 레벨당 경험치
    public bool AddArtifactReinforceApplyExp(fcDataInfoOtherDataList data)
    {
        fcE_ITEM_GRADE target_grade = fcDataType.GetItemGrade(data._param1);
        fcE_ITEM_GRADE material_grade = fcDataType.GetItemGrade(data._param2);
        if (target_grade == fcE_ITEM_GRADE.Count || material_grade == fcE_ITEM_GRADE.Count)
        {
            data.PrintError("Param1, Param2 is not item grade", true);
            return false;
        }

        fcIntParams info = new fcIntParams();
        try
        {
            info._param1 = Convert.ToInt32(data._param3);
            info._param2 = _ToInt(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Keyed first by the target grade and then by the material grade. A repeated pair fails
        // the row.
        Dictionary<fcE_ITEM_GRADE, fcIntParams> material_list = null;
        if (!_artifact_reinforce_apply_exp_list.TryGetValue(target_grade, out material_list))
        {
            material_list = new Dictionary<fcE_ITEM_GRADE, fcIntParams>();
            _artifact_reinforce_apply_exp_list.Add(target_grade, material_list);
        }

        if (material_list.ContainsKey(material_grade))
        {
            data.PrintError("Param2 value is exist", true);
            return false;
        }

        material_list.Add(material_grade, info);
        return true;
    }

    public int GetArtifactReinforceApplyExp(fcE_ITEM_GRADE target_grade, fcE_ITEM_GRADE material_grade, int material_reinforce_level)
    {
        Dictionary<fcE_ITEM_GRADE, fcIntParams> material_list = null;
        if (!_artifact_reinforce_apply_exp_list.TryGetValue(target_grade, out material_list))
            return 0;

        fcIntParams info = null;
        if (!material_list.TryGetValue(material_grade, out info))
            return 0;

        // For example, base 100 at 20 per level with a material at reinforce 4 gives 100 + 80 =
        // 180. A missing target or material grade gives 0.
        return info._param1 + (material_reinforce_level * info._param2);
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 각인석

    // 등급별 최대 강화 레벨 : Param1 스킬 등급, Param2 최대 강화 레벨
    public bool AddSkillReinforceMaxLevel(fcDataInfoOtherDataList data)
    {
        int grade = 0, max_level = 0;
        try
        {
            grade = Convert.ToInt32(data._param1);
            max_level = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (_skill_reinforce_max_level.ContainsKey(grade))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        // The row is stored even when max_level is 0, but only positive maxima take part in the
        // limit-grade update that follows. That update can only lower
        // _skill_reinforce_limit_grade, so it must start above every grade in the table to end at
        // the lowest reinforceable one.
        _skill_reinforce_max_level.Add(grade, max_level);

        // 강화가 가능한 가장 낮은 등급
        if (max_level > 0 && grade < _skill_reinforce_limit_grade)
            _skill_reinforce_limit_grade = grade;

        return true;
    }

    public int GetSkillReinforceMaxLevel(int grade)
    {
        int max_level = 0;
        // An unlisted grade reads as max level 0.
        _skill_reinforce_max_level.TryGetValue(grade, out max_level);
        return max_level;
    }

    // 강화 필요 재료 : Param1 강화 레벨, Param2~4 Active/Passive/Ultimate 재료 수, Param5 골드
    public bool AddSkillReinforceNeedMaterialInfo(fcDataInfoOtherDataList data)
    {
        fcSkillReinforceNeedMaterialInfo info = new fcSkillReinforceNeedMaterialInfo();
        try
        {
            info._reinforce_level = Convert.ToInt32(data._param1);
            // Each skill stone type's count goes to its enum index in the array; empty columns
            // give 0.
            info._material_count[(int)fcE_ITEM_SKILLSTONE_TYPE.Active] = _ToInt(data._param2);
            info._material_count[(int)fcE_ITEM_SKILLSTONE_TYPE.Passive] = _ToInt(data._param3);
            info._material_count[(int)fcE_ITEM_SKILLSTONE_TYPE.Ultimate] = _ToInt(data._param4);
            info._reinforce_cost = _ToInt(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // A level already present fails the row, so the first row loaded for a level is kept.
        if (GetSkillReinforceNeedMaterialInfo(info._reinforce_level) != null)
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _skill_reinforce_material_Info.Add(info);
        return true;
    }

    public fcSkillReinforceNeedMaterialInfo GetSkillReinforceNeedMaterialInfo(int reinforce_level)
    {
        // Linear search over the list; returns null for a level that was not loaded.
        return _skill_reinforce_material_Info.Find(x => x._reinforce_level == reinforce_level);
    }

    public int GetSkillReinforceAddValue(int reinforce_level, fcE_ITEM_SKILLSTONE_TYPE type)
    {
        // Indexes the per-type array by enum value; for example, level 3 at 5 per level gives 15.
        // A type outside the array's range throws IndexOutOfRangeException.
        return reinforce_level * _skill_add_value_per_reinforce[(int)type];
    }

    public int GetSkillReinforceBattlePoint(int reinforce_level, fcE_ITEM_SKILLSTONE_TYPE type)
    {
        return reinforce_level * _battle_point_per_skill_reinforce[(int)type];
    }

    // 각인석 초월 재료 : Param1 각인석 타입, Param2 재료 아이템 키
    public bool AddSkillTranscendenceMaterial(fcDataInfoOtherDataList data)
    {
        // The skill stone type is not validated; only the Param2 parse can fail the row.
        fcE_ITEM_SKILLSTONE_TYPE type = fcDataType.GetItemSkillStoneType(data._param1);

        int item_key = 0;
        try
        {
            item_key = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        if (_skill_transcendence_material.ContainsKey(type))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _skill_transcendence_material.Add(type, item_key);
        return true;
    }

    public bool GetSkillTranscendenceMaterial(fcE_ITEM_SKILLSTONE_TYPE type, ref int material_key)
    {
        // On false, material_key keeps the caller's value.
        int key = 0;
        if (!_skill_transcendence_material.TryGetValue(type, out key))
            return false;

        material_key = key;
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 데스매치, 훈련장

    // 데스매치 오픈 시간 : Param1 시작 시(서버 시간), Param2 진행 시간(시간)
    public bool AddDeathMatchOpenTime(fcDataInfoOtherDataList data)
    {
        fcIntParams open_time = new fcIntParams();
        try
        {
            // Start hour and length in hours, both required. Rows are appended with no duplicate
            // or overlap check.
            open_time._param1 = Convert.ToInt32(data._param1);
            open_time._param2 = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        _deathmatch_open_time.Add(open_time);
        return true;
    }

    // server_utc : 서버의 UTC 오프셋(초)
    public bool IsDeathmactOpenTime(int server_utc)
    {
        // Shifting UTC by the server offset makes TimeOfDay the server's wall clock, counted in
        // seconds since midnight.
        DateTime now = DateTime.UtcNow.AddSeconds(server_utc);
        int now_sec = (int)now.TimeOfDay.TotalSeconds;
        const int day_sec = 24 * 60 * 60;

        foreach (fcIntParams open_time in _deathmatch_open_time)
        {
            // For example, start 22 with length 4 gives start 79200 and end 93600. At 01:00 (3600)
            // the first test fails, but end - day_sec = 7200 > 3600, so the match counts as open.
            int start = open_time._param1 * 60 * 60;
            int end = start + (open_time._param2 * 60 * 60);

            if (now_sec >= start && now_sec < end)
                return true;

            // 자정을 넘기는 시간대
            if (end > day_sec && now_sec < end - day_sec)
                return true;
        }

        // Also false when no open times were loaded.
        return false;
    }

    // 데스매치 시작 레이팅 : Param1, Param2
    public bool DeathMatchStartRating(fcDataInfoOtherDataList data)
    {
        int key = 0, value = 0;
        try
        {
            key = Convert.ToInt32(data._param1);
            value = Convert.ToInt32(data._param2);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Pairs are appended in load order, and the same key may appear more than once.
        _deathmatch_start_rating.Add(new KeyValuePair<int, int>(key, value));
        return true;
    }

    // 데스매치 랭킹 보상 : Param1~5
    public bool AddDeathMatchRankingReward(fcDataInfoOtherDataList data)
    {
        fcIntParams reward = new fcIntParams();
        // The meaning of each param is left to whoever reads the list; rows are kept in load
        // order.
        if (!_ReadIntParams(data, reward))
            return false;

        _deathmatch_ranking_reward.Add(reward);
        return true;
    }

    // 훈련장 몬스터 : Param1 캐릭터 키
    public bool TrainingZoneMonsterList(fcDataInfoOtherDataList data)
    {
        int key = 0;
        try
        {
            key = Convert.ToInt32(data._param1);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // A repeated monster key is ignored, and the row still counts as loaded.
        if (!_training_zone_monster_key.Contains(key))
            _training_zone_monster_key.Add(key);

        return true;
    }

    public bool IsTrainingZoneMonsterList(int monster_key)
    {
        return _training_zone_monster_key.Contains(monster_key);
    }

    // 훈련장 처치 수 : Param1 처치 수
    public bool TrainingZoneKillCount(fcDataInfoOtherDataList data)
    {
        int count = 0;
        try
        {
            count = Convert.ToInt32(data._param1);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Repeated kill counts are likewise stored once.
        if (!_training_zone_kill_count.Contains(count))
            _training_zone_kill_count.Add(count);

        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 길드, 길드전

    public int GetGuildMaxLevel()
    {
        int max_level = 0;
        // Scans every GuildLevel row and takes the largest key, treating the row key as the level;
        // the result is 0 when the table is empty.
        foreach (fcDataInfoBase info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.GuildLevel].Values)
        {
            if (info._key > max_level)
                max_level = info._key;
        }
        return max_level;
    }

    public int GetGuildLevelUpPoint(int level)
    {
        // Looks the level up as a GuildLevel key; a level with no row gives 0 points.
        fcDataInfoGuildLevel info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildLevel>(level, fcE_DATAINFO_TYPE.GuildLevel);
        if (info == null)
            return 0;

        return info._point;
    }

    private fcGuildMatchMapInfo _GetGuildMatchMap(int no)
    {
        // Get-or-create, which lets two kinds of row fill the same map entry in either order.
        fcGuildMatchMapInfo info = null;
        if (!_guildmatch_map_info.TryGetValue(no, out info))
        {
            info = new fcGuildMatchMapInfo();
            info._no = no;
            _guildmatch_map_info.Add(no, info);
        }
        return info;
    }

    // 길드전 맵 : Param1 맵 번호, Param2 최소 길드 레벨, Param3 최대 길드 레벨(0 이하 : 제한 없음), Param4 사용 길드 포인트
    public bool AddGuildMatchMap(fcDataInfoOtherDataList data)
    {
        int no = 0, min_level = 0, max_level = 0, point = 0;
        try
        {
            no = Convert.ToInt32(data._param1);
            min_level = Convert.ToInt32(data._param2);
            max_level = _ToInt(data._param3);
            point = _ToInt(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // A repeated map row overwrites the earlier one, so the last row wins for the level range
        // and point.
        fcGuildMatchMapInfo info = _GetGuildMatchMap(no);
        info._min_guild_level = min_level;
        info._max_guild_level = max_level;
        info._use_guild_point = point;
        return true;
    }

    // 길드전 맵 미션 키 : Param1 맵 번호, Param2 길드전 미션 키, Param3 길드 배틀존 미션 키
    public bool AddGuildMatchMapKeyInfo(fcDataInfoOtherDataList data)
    {
        int no = 0, guildmatch_key = 0, battlezone_key = 0;
        try
        {
            no = Convert.ToInt32(data._param1);
            guildmatch_key = Convert.ToInt32(data._param2);
            battlezone_key = _ToInt(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Likewise, a later key row for the same map replaces both mission keys.
        fcGuildMatchMapInfo info = _GetGuildMatchMap(no);
        info._guildmatch_key = guildmatch_key;
        info._guildmatch_battlezone_key = battlezone_key;
        return true;
    }

    public int GetGuildMatchUseGuildPoint(int no)
    {
        fcGuildMatchMapInfo info = null;
        if (!_guildmatch_map_info.TryGetValue(no, out info))
            return 0;

        return info._use_guild_point;
    }

    // 길드전 보상 : Param1 맵 번호, Param2 승리 길드 포인트, Param3 패배 길드 포인트
    public bool AddGuildMatchReward(fcDataInfoOtherDataList data)
    {
        int no = 0;
        fcGuildMatchReward reward = new fcGuildMatchReward();
        try
        {
            no = Convert.ToInt32(data._param1);
            reward._win = Convert.ToInt32(data._param2);
            reward._lose = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // A second reward row for the same map fails, and the first one is kept.
        if (_guildmatch_reward_info.ContainsKey(no))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _guildmatch_reward_info.Add(no, reward);
        return true;
    }

    public bool GetGuildMatchReward(int no, ref int win, ref int lose)
    {
        fcGuildMatchReward reward = null;
        // On false, win and lose keep the caller's values.
        if (!_guildmatch_reward_info.TryGetValue(no, out reward))
            return false;

        win = reward._win;
        lose = reward._lose;
        return true;
    }

    // 길드전 스테이지 : Param1 참가 인원
    public bool AddGuildMatchStage(fcDataInfoOtherDataList data)
    {
        try
        {
            // Each row overwrites the single stage record, so the last row wins.
            _guildmatch_stage_info._count = Convert.ToInt32(data._param1);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }
        return true;
    }

    // 길드전 시간 : Param1 월드 번호, Param2 시간 번호, Param3 시작 시(서버 시간)
    public bool AddGuildMatchTime(fcDataInfoOtherDataList data)
    {
        int world_no = 0, time_key = 0, hour = 0;
        try
        {
            world_no = Convert.ToInt32(data._param1);
            time_key = Convert.ToInt32(data._param2);
            hour = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Times are grouped per world number, and the group is created on first use.
        fcGuildMatchTime time_info = null;
        if (!_guildmatch_time_info.TryGetValue(world_no, out time_info))
        {
            time_info = new fcGuildMatchTime();
            _guildmatch_time_info.Add(world_no, time_info);
        }

        time_info._time_list.Add(new KeyValuePair<int, int>(time_key, hour));
        return true;
    }

    public List<KeyValuePair<int, int>> GetGuildMatchTime(int world_no)
    {
        fcGuildMatchTime time_info = null;
        if (!_guildmatch_time_info.TryGetValue(world_no, out time_info))
            return null;

        // Returns the stored list itself, so a caller that changes it changes the loaded data.
        return time_info._time_list;
    }

    public int GetGuildMatchTime(int world_no, int time_key)
    {
        // 0 is returned both for a missing world or time number and for a start hour of 0, so the
        // two cases cannot be told apart.
        List<KeyValuePair<int, int>> time_list = GetGuildMatchTime(world_no);
        if (time_list == null)
            return 0;

        foreach (KeyValuePair<int, int> time in time_list)
        {
            if (time.Key == time_key)
                return time.Value;
        }
        return 0;
    }

    // 길드전 버프 : Param1 단계, Param2 필요 포인트, Param3 공격(%), Param4 방어(%)
    public bool AddGuildMatchBuffList(fcDataInfoOtherDataList data)
    {
        fcGuildMatchBuff buff = new fcGuildMatchBuff();
        try
        {
            buff._step = Convert.ToInt32(data._param1);
            buff._point = Convert.ToInt32(data._param2);
            buff._attack = _ToInt(data._param3);
            buff._deffence = _ToInt(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        _guildmatch_buff_info.Add(buff);
        // The list is re-sorted by required point after every add. List.Sort is not stable, so
        // buffs with equal points may swap places.
        _guildmatch_buff_info.Sort((x, y) => x._point.CompareTo(y._point));
        return true;
    }

    // 포인트로 도달한 버프 단계 (없으면 0)
    public int GetGuildMatchBuffInfo(int point)
    {
        // For example, with steps (1, 100), (2, 300) and (3, 600), a point of 350 gives step 2 and
        // a point of 50 gives 0.
        int step = 0;
        foreach (fcGuildMatchBuff buff in _guildmatch_buff_info)
        {
            if (point >= buff._point && buff._step > step)
                step = buff._step;
        }
        return step;
    }

    // 길드전 영웅 처치 보상 : Param1 맵 번호, Param2 단계, Param3 처치 수, Param4 코인
    public bool AddGuildMatchHeroKillReward(fcDataInfoOtherDataList data)
    {
        int no = 0;
        fcGuildMatchHeroKillReward reward = new fcGuildMatchHeroKillReward();
        try
        {
            no = Convert.ToInt32(data._param1);
            reward._step = Convert.ToInt32(data._param2);
            reward._kill = Convert.ToInt32(data._param3);
            reward._coin = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Rewards are grouped per map number in load order, with no check for repeated steps.
        List<fcGuildMatchHeroKillReward> list = null;
        if (!_guildmatch_herokill_reward_info.TryGetValue(no, out list))
        {
            list = new List<fcGuildMatchHeroKillReward>();
            _guildmatch_herokill_reward_info.Add(no, list);
        }

        list.Add(reward);
        return true;
    }

    // 길드전 타워 : Param1 타워 번호, Param2 타워 이름
    public bool AddGuildMatchTower(fcDataInfoOtherDataList data)
    {
        fcGuildMatchTower tower = new fcGuildMatchTower();
        try
        {
            tower._no = Convert.ToInt32(data._param1);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }
        // The name is taken from Param2 as is, and only after the number has parsed.
        tower._tower_name = data._param2;

        _guildmatch_tower.Add(tower);
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 랭킹

    // 랭킹 매치 더미 : Param1 순위(이 순위까지), Param2 캐릭터 키, Param3 레벨, Param4 장비/유물 아이템 키 목록, Param5 스킬 키 목록
    public bool AddRankingMatchDummy(fcDataInfoOtherDataList data)
    {
        fcRankingMatchDummy dummy = new fcRankingMatchDummy();
        List<int> item_keys = null;
        List<int> skill_keys = null;
        try
        {
            dummy._rank = Convert.ToInt32(data._param1);
            dummy._character_key = Convert.ToInt32(data._param2);
            dummy._level = Convert.ToInt32(data._param3);
            item_keys = _ToIntList(data._param4);
            skill_keys = _ToIntList(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // The first unknown character, item or skill key fails the row, and the partly filled
        // dummy is dropped.
        if (fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(dummy._character_key, fcE_DATAINFO_TYPE.Character) == null)
        {
            data.PrintError("[Param2] can not find character key : " + dummy._character_key.ToString(), true);
            return false;
        }

        foreach (int key in item_keys)
        {
            fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
            if (item == null)
            {
                data.PrintError("[Param4] can not find item key : " + key.ToString(), true);
                return false;
            }

            // Items are split into artifacts and equipment by p_is_artifact.
            if (item.p_is_artifact)
                dummy._artifacts.Add(item);
            else
                dummy._equips.Add(item);
        }

        foreach (int key in skill_keys)
        {
            fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(key, fcE_DATAINFO_TYPE.Skill);
            if (skill == null)
            {
                data.PrintError("[Param5] can not find skill key : " + key.ToString(), true);
                return false;
            }

            dummy._skills.Add(skill);
        }

        _rankingmatch_dummy_list.Add(dummy);
        // Sorting ascending by _rank makes the getter's Find pick the smallest threshold at or
        // above the asked rank.
        _rankingmatch_dummy_list.Sort((x, y) => x._rank.CompareTo(y._rank));
        return true;
    }

    // 순위에 맞는 더미 캐릭터를 만든다. battle_point 에는 더미의 전투력
    public bool GetRankingMatchDummyData(int rank, ref fcCharacter character, ref int battle_point)
    {
        // For example, with dummies at _rank 10, 50 and 100, rank 7 picks the 10 entry and rank 30
        // picks 50; rank 150 finds none and returns false.
        fcRankingMatchDummy dummy = _rankingmatch_dummy_list.Find(x => rank <= x._rank);
        if (dummy == null)
            return false;

        fcDataInfoCharacter data_character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(dummy._character_key, fcE_DATAINFO_TYPE.Character);
        if (data_character == null)
            return false;

        // A new character is built on every call, and it replaces whatever the caller's ref held.
        character = new fcCharacter(data_character);
        character.p_level = dummy._level;

        // 더미 아이템마다 다른 번호를 준다 (장비 목록은 번호로 구분함)
        ulong item_no = 0;
        foreach (fcDataInfoItem item in dummy._equips)
            character.p_equip_manager.AddItem(_MakeDummyItem(item, ++item_no));

        // Artifacts continue the same counter after the equipment, so no number repeats within one
        // dummy.
        foreach (fcDataInfoItem item in dummy._artifacts)
            character.p_equip_manager.AddItem(_MakeDummyItem(item, ++item_no));

        // Every dummy skill is added with the same fixed arguments.
        foreach (fcDataInfoSkill skill in dummy._skills)
            character.p_skill_controller.AddSkill(skill, 1, 1, 0, 0);

        // Battle point is the base battle point at the dummy's level plus the battle points of all
        // its skills. It is stored on the character and also returned.
        battle_point = character.GetBaseBattlePoint(dummy._level) + character.p_skill_controller.GetAllSkillBattlePoint();
        character.p_battle_point = battle_point;
        return true;
    }

    private static fcItemInfo _MakeDummyItem(fcDataInfoItem item, ulong item_no)
    {
        ItemProperty info = new ItemProperty();
        info.no = item_no;
        info.key = item._key;
        // The slot byte is the avatar slot type for avatar items and the equip slot type
        // otherwise.
        info.position = item.p_is_avatar ? (byte)item.p_item_avatar_type : (byte)item.p_item_equip_type;
        return new fcItemInfo(info);
    }

    // 랭킹 매치 순위 보상 : Param1~5
    public bool AddRankingMatchRankingReward(fcDataInfoOtherDataList data)
    {
        fcIntParams reward = new fcIntParams();
        if (!_ReadIntParams(data, reward))
            return false;

        _rankingmatch_ranking_reward.Add(reward);
        return true;
    }

    // 랭킹 매치 매칭 비율 : Param1 키, Param2~5
    public bool AddRankingMatchMatchingRate(fcDataInfoOtherDataList data)
    {
        fcIntParams rate = new fcIntParams();
        if (!_ReadIntParams(data, rate))
            return false;

        // Keyed by Param1, which is also kept inside the stored record; a repeated key fails the
        // row.
        if (_rankingmatch_matching_rate.ContainsKey(rate._param1))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _rankingmatch_matching_rate.Add(rate._param1, rate);
        return true;
    }

    // 랭킹 리셋 시간 : Param1 랭킹 타입, Param2 리셋 주기, Param3 시간
    public bool AddRankingResetTime(fcDataInfoOtherDataList data)
    {
        fcRankingResetTime reset_time = new fcRankingResetTime();
        // The ranking and time types are not validated; only the Param3 parse can fail the row.
        reset_time._type = fcDataType.GetRankingType(data._param1);
        reset_time._reset_type = fcDataType.GetTimeType(data._param2);
        try
        {
            reset_time._time = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // One reset time is allowed per ranking type, and the first row is kept.
        if (_ranking_reset_time.ContainsKey(reset_time._type))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _ranking_reset_time.Add(reset_time._type, reset_time);
        return true;
    }

    public bool GetRankingResetTime(fcE_RANKING_TYPE type, ref fcE_TIME_TYPE reset_type, ref int time)
    {
        fcRankingResetTime reset_time = null;
        // On false, reset_type and time keep the caller's values.
        if (!_ranking_reset_time.TryGetValue(type, out reset_time))
            return false;

        reset_type = reset_time._reset_type;
        time = reset_time._time;
        return true;
    }

    // 시간 제한 콘텐츠 : Param1 랭킹 타입, Param2 주기, Param3 시작 시간(초), Param4 종료 시간(초), Param5 정산 시간(초)
    public bool AddTimeContentsInfo(fcDataInfoOtherDataList data)
    {
        fcTimeContentsInfo info = new fcTimeContentsInfo();
        info._type = fcDataType.GetRankingType(data._param1);
        info._time_type = fcDataType.GetTimeType(data._param2);
        try
        {
            // Start, end and calculation times are all required.
            info._start_time = Convert.ToInt32(data._param3);
            info._end_time = Convert.ToInt32(data._param4);
            info._calculation_time = Convert.ToInt32(data._param5);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // One entry is allowed per ranking type; a repeated type fails the row.
        if (_time_contents_info.ContainsKey(info._type))
        {
            data.PrintError("Param1 value is exist", true);
            return false;
        }

        _time_contents_info.Add(info._type, info);
        return true;
    }

    public bool GetTimeContentInfo(fcE_RANKING_TYPE type, ref fcE_TIME_TYPE time_type, ref int start_time, ref int end_time, ref int calculation_time)
    {
        fcTimeContentsInfo info = null;
        if (!_time_contents_info.TryGetValue(type, out info))
            return false;

        time_type = info._time_type;
        start_time = info._start_time;
        end_time = info._end_time;
        calculation_time = info._calculation_time;
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 스테미나, 퀵메뉴, 퀘스트, 서버 텍스트

    // 일일 스테미나 지급 : Param1 지급 시, Param2 스테미나, Param3 수령 가능 시간(시간)
    public bool AddDailyStaminaTime(fcDataInfoOtherDataList data)
    {
        fcDailyStaminaTime stamina_time = new fcDailyStaminaTime();
        try
        {
            stamina_time._receive_time = Convert.ToInt32(data._param1);
            stamina_time._add_stamina = Convert.ToInt32(data._param2);
            stamina_time._restrict_time = Convert.ToInt32(data._param3);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }

        // Appended in load order with no duplicate check.
        _daily_stamina_time.Add(stamina_time);
        return true;
    }

    // 퀵메뉴 : Param1 "PVP" / "PVE", Param2 순서, Param3 이름, Param4 미션 키
    public bool AddQuickMenuInfo(fcDataInfoOtherDataList data)
    {
        fcQuickMenuInfo menu = new fcQuickMenuInfo();
        try
        {
            menu._index = Convert.ToInt32(data._param2);
            menu._map_key = Convert.ToInt32(data._param4);
        }
        catch
        {
            data.PrintError("Param value is error", true);
            return false;
        }
        // The name is stored before the type test, but a failed type drops the whole menu.
        menu._name = data._param3;

        // The match is exact and case-sensitive, so "pvp" or " PVP" is refused.
        if (data._param1 == "PVP")
            _pvp_menu_list.Add(menu);
        else if (data._param1 == "PVE")
            _pve_menu_list.Add(menu);
        else
        {
            data.PrintError("[Param1] menu type is error", true);
            return false;
        }

        return true;
    }

    // 퀘스트 목록 (퀘스트 타입 구간으로 서브 타입을 정함)
    public bool AddQuestList(fcDataInfoQuest data)
    {
        if (data.type < fcE_QUEST_TYPE.DailyStart || data.type >= fcE_QUEST_TYPE.Count)
        {
            data.PrintError("Quest type is error", true);
            return false;
        }

        // 퀘스트 타입은 서브 타입마다 100 단위로 시작함 (Daily 0, Weekly 100, ...)
        data.sub_type = (fcE_SUB_QUEST_TYPE)((int)data.type / 100 + (int)fcE_SUB_QUEST_TYPE.Daily);

        // For example, a type numbered 105 gives 105 / 100 = 1, one step past Daily, while a type
        // numbered 42 gives Daily. Quests are grouped by sub type and then keyed by type, and a
        // repeated type fails the row.
        Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest> quest_list = null;
        if (!_quests.TryGetValue(data.sub_type, out quest_list))
        {
            quest_list = new Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest>();
            _quests.Add(data.sub_type, quest_list);
        }

        if (quest_list.ContainsKey(data.type))
        {
            data.PrintError("Quest type is exist : " + data.type.ToString(), true);
            return false;
        }

        quest_list.Add(data.type, data);
        return true;
    }

    // 서버별 텍스트 : Param1 서비스 타입, Param2 키, Param3 텍스트
    public bool AddServerGameText(fcDataInfoOtherDataList data)
    {
        // The service type is not validated.
        fcE_SERVICE_TYPE service_type = fcDataType.GetServiceType(data._param1);

        List<KeyValuePair<string, string>> text_list = null;
        if (!_server_gametext.TryGetValue(service_type, out text_list))
        {
            text_list = new List<KeyValuePair<string, string>>();
            _server_gametext.Add(service_type, text_list);
        }

        // Pairs are appended, so the same key may be stored twice for one service type.
        text_list.Add(new KeyValuePair<string, string>(data._param2, data._param3));
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 상점

    // 상점 타입이 쓰는 상점 파트
    public fcE_UI_PART GetShopTypePart(fcE_SHOP_TYPE type)
    {
        // Returns the part of the first ShopPart row whose type matches, in the dictionary's
        // enumeration order; returns None when no row matches.
        foreach (fcDataInfoBase info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.ShopPart].Values)
        {
            fcDataInfoShopPart part = (fcDataInfoShopPart)info;
            if (part._type == type)
                return part._part;
        }
        return fcE_UI_PART.None;
    }

    // 정렬 순서가 가장 앞인 활성 상점 파트
    public fcE_UI_PART GetFirstShopType()
    {
        fcDataInfoShopPart first = null;
        foreach (fcDataInfoBase info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.ShopPart].Values)
        {
            fcDataInfoShopPart part = (fcDataInfoShopPart)info;
            if (!part._active)
                continue;

            // Strict less-than keeps the first row seen among rows with equal _sort. Inactive rows
            // are skipped, and with no active row the result is None.
            if (first == null || part._sort < first._sort)
                first = part;
        }

        if (first == null)
            return fcE_UI_PART.None;

        return first._part;
    }

    ////////////////////////////////////////////////////////////////////////////////////
    // 채팅 채널

    private const string _CHANNEL_KEY = "GT_Chat_Channel_";
    private const string _NORMAL_CHANNEL_KEY = "GT_Chat_NormalChannel";

    // 채널 목록 (채널 1 ~ 최대 채널 수의 표시 이름)
    public void SetChannelNameList()
    {
        _channel_name_list.Clear();
        // For example, a maximum of 3 builds names for GT_Chat_Channel_1 through
        // GT_Chat_Channel_3. A key that has its own text wins over the prefix-plus-number form.
        for (int i = 1; i <= _max_chat_channel_count; ++i)
        {
            _channel_name_list.Add(ConvertChannelToName(_CHANNEL_KEY + i.ToString()));
        }
    }

    // 서버 채널 이름 -> 표시 이름. 텍스트 키는 번역하고, 번호가 붙은 채널은 번호를 뒤에 붙인다.
    public string ConvertChannelToName(string channel)
    {
        if (string.IsNullOrEmpty(channel))
            return string.Empty;

        if (fcSingleton<fcGameText>.Instance.IsHasText(channel))
            return fcSingleton<fcGameText>.Instance.GetText(channel);

        // Strips trailing digits: "GT_Chat_Channel_12" gives the prefix "GT_Chat_Channel_" and the
        // number "12". If that prefix has text T, the result is "T 12".
        int index = channel.Length;
        while (index > 0 && char.IsDigit(channel[index - 1]))
            --index;

        // index 0 means the name is all digits, and index == Length means it has no digits. In
        // both cases no split is tried and the name comes back unchanged.
        if (index > 0 && index < channel.Length)
        {
            string key = channel.Substring(0, index);
            if (fcSingleton<fcGameText>.Instance.IsHasText(key))
                return fcSingleton<fcGameText>.Instance.GetText(key) + " " + channel.Substring(index);
        }

        return channel;
    }

    // 표시 이름 -> 서버 채널 이름. 정해진 채널이 아니면 입력한 이름 그대로
    public string ConvertNameToChannel(string name)
    {
        if (string.IsNullOrEmpty(name))
            return string.Empty;

        // The name is trimmed before comparing. The match is exact against the display names the
        // current text table produces, so a change in the text changes which names are recognised.
        name = name.Trim();

        if (name == ConvertChannelToName(_NORMAL_CHANNEL_KEY))
            return _NORMAL_CHANNEL_KEY;

        // Numbered channels are tried from 1 up to the maximum, and the first match wins. A name
        // matching none is returned trimmed, as typed.
        for (int i = 1; i <= _max_chat_channel_count; ++i)
        {
            string key = _CHANNEL_KEY + i.ToString();
            if (name == ConvertChannelToName(key))
                return key;
        }

        return name;
    }
}
