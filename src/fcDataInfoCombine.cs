/*
 * Defines combine rows and the combine groups built from them. Each combine row names a group key,
 * an item key and a count; its DoAfterLoad resolves the item and rejects counts above 1 for
 * non-stackable items. A combine group reads a material group key and a result group key. Its own
 * DoAfterLoad then scans every loaded combine row, collecting material rows and sorting result
 * rows into four buckets by the result item's character type. The random, alchemy and equipment
 * lookups all read from those buckets.
 */
using System.Collections.Generic;

public class fcDataInfoCombine : fcDataInfoBase
{
    public int _group_key;
    public int _value_key;
    public int _count;
    public fcDataInfoItem _value_item;

    public fcDataInfoCombine()
    {
    }

    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
            return false;

        if (!dataSheet.GetData("GroupKey", ref _group_key))
            return false;

        if (!dataSheet.GetData("ValueKey", ref _value_key))
            return false;

        if (!dataSheet.GetData("Count", ref _count))
            return false;

        return true;
    }

    public override bool DoAfterLoad()
    {
        // The item table must be loaded by now; an unknown item key fails the row.
        _value_item = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(_value_key, fcE_DATAINFO_TYPE.Item);
        if (null == _value_item)
        {
            PrintError("Can not find Item by [ValueKey]. : " + _value_key);
            return false;
        }

        // Count값이 1보다 큰데, 한 Item을 여러번 생성하면 안됨. 따라서 표 상에서도 Count값이 1보다 크면 안됨
        // Stackable Item의 경우에만 예외임
        if (false == _value_item.p_is_stackable && 1 < _count)
        {
            PrintError("[Count] value must be 1. It is not stackable item : " + _value_key);
            return false;
        }
        return true;
    }
}

public class fcDataInfoCombineGroup : fcDataInfoBase
{
    /// <summary>
    /// These keys match the _group_key of combine rows and are used only in DoAfterLoad.
    /// </summary>
    int _material_group_key;
    int _result_group_key;
    public int _use_gold;

    // alchemy
    public bool _is_alchemy;
    public bool _is_alchemy_alarm;
    public int _sort_order;
    public fcE_ALCHEMY_TYPE _alchemy_type;
    public int _limit_time;

    List<fcDataInfoCombine> _material_list = new List<fcDataInfoCombine>();
    // 0 - 일반. 1 - 전사, 2 - 궁수, 3 - 법사
    List<fcDataInfoCombine>[] _result_list = new List<fcDataInfoCombine>[4];

    public fcDataInfoCombineGroup()
    {
        for (int i = 0; i < 4; ++i)
        {
            _result_list[i] = new List<fcDataInfoCombine>();
        }
    }

    // member get/set
    public List<fcDataInfoCombine> p_material_list { get { return _material_list; } }
    /// <summary>
    /// True only for alchemy groups with a positive LimitTime; non-alchemy groups never read
    /// LimitTime.
    /// </summary>
    public bool p_is_limit_time { get { return _is_alchemy && 0 < _limit_time; } }

    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
            return false;

        if (!dataSheet.GetData("MaterialGroupKey", ref _material_group_key))
            return false;

        if (!dataSheet.GetData("ResultGroupKey", ref _result_group_key))
            return false;

        if (!dataSheet.GetData("Gold", ref _use_gold))
            return false;

        // alchemy
        if (!dataSheet.GetData("IsAlchemy", ref _is_alchemy))
            return false;

        if (!dataSheet.GetData("IsAlchemyAlarm", ref _is_alchemy_alarm))
            return false;

        // SortOrder, AlchemyType and LimitTime are read only for alchemy groups; other groups keep
        // their default values.
        if (_is_alchemy)
        {
            if (!dataSheet.GetData("SortOrder", ref _sort_order))
                return false;

            string type_str = string.Empty;
            if (!dataSheet.GetData("AlchemyType", ref type_str))
                return false;
            // The text is matched exactly against the enum names Grade, Mold and Skill; anything
            // else becomes None.
            if (fcE_ALCHEMY_TYPE.Grade.ToString() == type_str)
                _alchemy_type = fcE_ALCHEMY_TYPE.Grade;
            else if (fcE_ALCHEMY_TYPE.Mold.ToString() == type_str)
                _alchemy_type = fcE_ALCHEMY_TYPE.Mold;
            else if (fcE_ALCHEMY_TYPE.Skill.ToString() == type_str)
                _alchemy_type = fcE_ALCHEMY_TYPE.Skill;
            else
                _alchemy_type = fcE_ALCHEMY_TYPE.None;

            if (!dataSheet.GetData("LimitTime", ref _limit_time))
                return false;
        }

        return true;
    }

    public override bool DoAfterLoad()
    {
        // Combine rows need their items resolved first, because result rows whose item is still
        // null are skipped. A row whose group key equals both keys is added to both lists.
        foreach (fcDataInfoBase from_data in fcDataManager.Instance._data_list[(int)fcE_DATAINFO_TYPE.Combine].Values)
        {
            fcDataInfoCombine from_data_tbl = (fcDataInfoCombine)from_data;
            if (from_data_tbl._group_key == _material_group_key)
            {
                // material item
                _material_list.Add(from_data_tbl);
            }
            if (from_data_tbl._group_key == _result_group_key)
            {
                // result item
                if (null != from_data_tbl._value_item)
                {
                    // The item's character type is used as the bucket index, so it must be 0 to 3.
                    _result_list[(int)from_data_tbl._value_item.p_character_type].Add(from_data_tbl);
                }
            }
        }

        return true;
    }

    public fcDataInfoItem GetResultItem(fcE_CHARACTER_TYPE character_type)
    {
        // Random.Range with int bounds excludes the upper bound, so with 3 entries the index is 0,
        // 1 or 2. The bucket for the given type must not be empty.
        int get_index = UnityEngine.Random.Range(0, _result_list[(int)character_type].Count);
        return _result_list[(int)character_type][get_index]._value_item;
    }

    // Alchemy는 딱! 하나만 있다
    public fcDataInfoCombine GetResultItem_Alchemy()
    {
        if (!_is_alchemy)
            return null;

        // Takes the first result in the None bucket, so that bucket must hold at least one entry.
        return _result_list[(int)fcE_CHARACTER_TYPE.None][0];
    }

    public List<fcDataInfoCombine> GetResultList(fcE_CHARACTER_TYPE character_type)
    {
        return _result_list[(int)character_type];
    }

    public fcDataInfoItem GetCombineEquipItem(fcE_CHARACTER_TYPE character_type)
    {
        // Scans the buckets from Knight up to, but not including, PlayerHero. Returns the first
        // result whose item matches the requested type, or null when none does.
        for (int cidx = (int)fcE_CHARACTER_TYPE.Knight; cidx < (int)fcE_CHARACTER_TYPE.PlayerHero; ++cidx)
        {
            List<fcDataInfoCombine> result_list = _result_list[cidx];
            if (0 < result_list.Count)
            {
                foreach (fcDataInfoCombine combine in result_list)
                {
                    if (combine._value_item == null) continue;
                    if (combine._value_item.p_character_type == character_type)
                        return combine._value_item;
                }
            }
        }

        return null;
    }
}
