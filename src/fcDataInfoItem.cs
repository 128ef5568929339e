/*
 * Defines one item record that is loaded from a data-sheet row and then answers gameplay and UI
 * queries about it. Load reads the raw columns into enums, keys and numbers, stores SubType in the
 * one sub-type field that matches ItemType, and registers the item in lists held by the data
 * manager's _other_data. Load_Trans then fills the name and description texts. DoAfterLoad turns
 * the stored integer keys into references to other records and rejects the row if any of them
 * cannot be found, so those records must already be retrievable through the data manager. The
 * remaining methods read this resolved state to compute points, prices, option rolls, box contents
 * and tagged description strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// Overrides the base loading hooks Load, Load_Trans, DoAfterLoad and DoSubAfterLoad; a false
/// return from Load or DoAfterLoad rejects the row, usually after PrintError reports why.
/// </summary>
public class fcDataInfoItem : fcDataInfoBase {

    /////////////////////////////////
    //가공하기전 데이터로 로드
    /////////////////////////////////
    protected fcE_ITEM_TYPE _item_type;
    public fcE_ITEM_TYPE p_item_type { get { return _item_type; } }

    protected fcE_ITEM_EQUIP_TYPE _item_equip_type;
    public fcE_ITEM_EQUIP_TYPE p_item_equip_type { get { return _item_equip_type; } }

    protected fcE_ITEM_AVATAR_TYPE _item_avatar_type;
    public fcE_ITEM_AVATAR_TYPE p_item_avatar_type { get { return _item_avatar_type; } }

    protected fcE_ITEM_CONSUMABLE_TYPE _item_consumable_type;
    public fcE_ITEM_CONSUMABLE_TYPE p_item_consumable_type { get { return _item_consumable_type; } }

    protected fcE_ITEM_ARTIFACT_TYPE _item_artifact_type;
    public fcE_ITEM_ARTIFACT_TYPE p_item_artifact_type { get { return _item_artifact_type; } }

    protected fcE_ITEM_USE_TYPE _item_use_type;
    public fcE_ITEM_USE_TYPE p_item_use_type { get { return _item_use_type; } }

    /// <summary>
    /// Starts at Count until Load reads the ItemGrade column.
    /// </summary>
    protected fcE_ITEM_GRADE _item_grade = fcE_ITEM_GRADE.Count;
    public fcE_ITEM_GRADE p_item_grade { get { return _item_grade; } }

    private fcE_CHARACTER_TYPE _character_type;
    public fcE_CHARACTER_TYPE p_character_type { get { return _character_type; } }

    /// <summary>
    /// Every predicate below is derived on each read from the type and sub-type fields, so none of
    /// them can disagree with the loaded data.
    /// </summary>
    public bool p_is_equip_item { get { return _item_type == fcE_ITEM_TYPE.Equip; } }
    public bool p_is_use_item { get { return _item_type == fcE_ITEM_TYPE.Use; } }
    public bool p_is_use_enter_mission { get { return _item_type == fcE_ITEM_TYPE.Use && _item_use_type == fcE_ITEM_USE_TYPE.EnterMission; } }
    public bool p_is_use_select_box { get { return _item_type == fcE_ITEM_TYPE.Use && _item_use_type == fcE_ITEM_USE_TYPE.SelectBox; } }
    public bool p_is_use_box { get { return _item_type == fcE_ITEM_TYPE.Use && _item_use_type == fcE_ITEM_USE_TYPE.Box; } }
    public bool p_is_use_buff_item { get { return _item_type == fcE_ITEM_TYPE.Use && _item_use_type == fcE_ITEM_USE_TYPE.Buff; } }
    /// <summary>
    /// True for Equip, Artifact and Avatar items, the same three types that DoAfterLoad accepts for
    /// a non-buff ItemOptionKey.
    /// </summary>
    public bool p_has_itemoption { get { return _item_type == fcE_ITEM_TYPE.Equip || p_is_artifact || p_is_avatar; } }
    public bool p_is_normal_consumable { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Normal; } }
    public bool p_is_combine_material { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.CombineMaterial; } }
    public bool p_is_sell_item { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Sell; } }
    /// <summary>
    /// Normal consumables and combine materials; GetItemSalesPrice prices these, and Sell items,
    /// through GetSellItemPrice by item key.
    /// </summary>
    public bool p_is_divide_sell_item { get { return p_is_normal_consumable || p_is_combine_material; } }
	public bool p_is_point_item { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Point; } }
    public bool p_is_free_item { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Free; } }
    public bool p_is_alchemy_item { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Alchemy; } }
    public bool p_is_frame_item { get { return _item_type == fcE_ITEM_TYPE.Consumable && _item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Frame; } }    
    public bool p_is_other_item { get { return p_is_point_item || p_is_free_item || p_is_frame_item; } }
    public bool p_is_artifact { get { return _item_type == fcE_ITEM_TYPE.Artifact; } }
    public bool p_is_avatar { get { return _item_type == fcE_ITEM_TYPE.Avatar; } }
    /// <summary>
    /// Requires CharacterType None and one of: a normal consumable, a Use item other than Box, a
    /// combine material, or an alchemy consumable. For example, a Box use item with no character
    /// type is not a warehouse item.
    /// </summary>
    public bool p_is_warehouse_item { get { return p_character_type == fcE_CHARACTER_TYPE.None && (p_is_normal_consumable || (p_is_use_item && !p_is_use_box) || p_is_combine_material || p_is_alchemy_item); } }
    /// <summary>
    /// Only Sell consumables and Box use items are excluded, whatever their character type.
    /// </summary>
    public bool p_is_can_move_warehouse { get { return !p_is_sell_item && !p_is_use_box; } }

    private bool _is_tradable;
    public bool p_is_tradable { get { return _is_tradable; } }

    /// <summary>
    /// Read by GetEquipPoint, which returns 0 when the value is not positive, and by
    /// GetReinforceValue for avatars, which passes the type to the lookup.
    /// </summary>
    public fcE_CHARACTER_STAT_TYPE _ability_type;
    public int _ability_value;

    /// <summary>
    /// Resolved into _option_group by DoAfterLoad. The same group is used as the random option pool
    /// for gear and as the content list for boxes and select boxes.
    /// </summary>
    public int _option_group_key;
    public fcDataRandomGroup _option_group;

    /// <summary>
    /// Base point from the EquipPoint column; the three point getters return 0 whenever it is not
    /// positive.
    /// </summary>
    private int _equip_point;

    public int _item_option_key;
    /// <summary>
    /// Only one of this field and _item_buff_data is filled by DoAfterLoad: buff Use items resolve
    /// the key as an abnormal record, and all other items resolve it as an item option.
    /// </summary>
    public fcDataInfoItemOption _item_option_data;//아이템 옵션키 - 장비나 예술품만 사용
    public fcDataInfoAbnormal _item_buff_data;//아이템 옵션키 - 버프아이템만 사용

    public int _change_item_key;
    public fcDataInfoItem _change_item_data;

    /// <summary>
    /// For Artifact items, Load moves a positive value from this key into _combine_item_key and
    /// sets this one to zero, so an artifact resolves it as an item key and not as a combine group.
    /// </summary>
    public int _item_combine_group_key;
    public fcDataInfoCombineGroup _item_combine_group;

    public int _combine_item_key;
    public fcDataInfoItem _combine_item_data;

    /// <summary>
    /// Parsed from Param only for buff, enter-mission and combine-material items. For an
    /// enter-mission item it is the mission key; for a buff item it replaces {time} in the
    /// description.
    /// </summary>
    public int _int_param;
    public fcDataInfoMission _enter_data_mission;

    /// <summary>
    /// Ancient adds an extra line to the equipment and artifact sub-descriptions.
    /// </summary>
    public fcE_SPECIAL_ITEM_TYPE _special_item_type;
    public fcE_SPECIAL_ITEM_TYPE p_special_item_type { get { return _special_item_type; } }


    public string _desc = string.Empty;
    public string _desc_key = string.Empty;

    /// <summary>
    /// Filled by LoadGroupIndex from the GroupIndex column.
    /// </summary>
    public List<int> _group_index = new List<int>();

    /// <summary>
    /// Set true only for Consumable and Use items; every other type stays non-stackable.
    /// </summary>
    private bool _is_stackable;
    public bool p_is_stackable {  get { return _is_stackable; } }

	public string _resouce_icon;
    protected string _model;

    public string p_model { get { return _model; } }

    /// <summary>
    /// Computed once in DoAfterLoad by GetAddReinforceValue and used for the linear reinforce
    /// bonus.
    /// </summary>
    int _add_reinforce_value;

    public int p_add_reinforce_value { get { return _add_reinforce_value; } }
    /// <summary>
    /// Avatars take their per-level value from a table keyed by level and ability type. Other items
    /// grow linearly: at level 5 with an add value of 12 the result is 5 * 12 = 60, and level 0
    /// gives 0.
    /// </summary>
    public int GetReinforceValue(int level)
    {
        if (p_is_avatar)
            return fcSingleton<fcDataManager>.Instance._other_data.GetAvatarReinforceAddValue(level, _ability_type);

        return level * _add_reinforce_value;
    }

    /// <summary>
    /// An avatar whose Model column is null or empty counts as having no visible model.
    /// </summary>
    public bool p_is_transparent_avatar_model { get { return string.IsNullOrEmpty(p_model); } }

    public int _stack_count_max;

    public int _collection;

    /// <summary>
    /// Records that p_name has already decorated _name, so the suffix is added only once.
    /// </summary>
    private bool _make_name_ok;

    /// <summary>
    /// On the first read, an avatar whose grade string is non-empty gets " (" + grade letter +
    /// localized slot text + ")" appended to _name, and later reads return the stored result. The
    /// grade letter comes from (int)_item_grade + 1, so enum value 0 maps to 1, which gives "C",
    /// and value 5 maps to 6, which gives an empty string and no suffix. Non-avatar names are
    /// returned unchanged.
    /// </summary>
    public override string p_name
    {
        get
        {
            if(_make_name_ok)
                return _name;

            if (_item_type == fcE_ITEM_TYPE.Avatar)
            {
                string str = GetAvatarGradeString((int)_item_grade + 1);
                if (str.Length > 0)
                {
                    _name += " (";
                    _name += str;
                    _name += fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP_TYPE_" + _item_avatar_type.ToString());
                    _name += ")";
                }
            }
            _make_name_ok = true;
            return _name;
        }
        set { _name = value; }
    }


    /// <summary>
    /// Returns 0 if either the base point or the ability value is not positive, and the base alone
    /// at level 0 or below. Otherwise it adds the per-level battle point times the level: base 100,
    /// per-level 8 and level 3 give 100 + 24 = 124.
    /// </summary>
    public int GetEquipPoint(int reinforce_level)
    {
        if (_equip_point <= 0 || _ability_value <= 0)
            return 0;

        if (reinforce_level <= 0)
            return _equip_point;

        return _equip_point + fcSingleton<fcDataManager>.Instance._other_data.GetItemReinforceBattlePoint(this) * reinforce_level;
    }

    /// <summary>
    /// Same formula as GetEquipPoint, except that the ability value is not checked.
    /// </summary>
    public int GetArtifactPoint(int reinforce_level)
    {
        if (_equip_point <= 0)
            return 0;

        if(reinforce_level <= 0)
            return _equip_point;

        return _equip_point + fcSingleton<fcDataManager>.Instance._other_data.GetItemReinforceBattlePoint(this) * reinforce_level;
    }

    /// <summary>
    /// The per-level bonus here is the ceiling of 10% of the base and does not come from a table.
    /// Base 95 gives ceil(9.5) = 10, so at level 4 the result is 95 + 40 = 135.
    /// </summary>
    public int GetAvatarPoint(int reinforce_level)
    {
        if (_equip_point <= 0)
            return 0;

        if (reinforce_level <= 0)
            return _equip_point;

        return _equip_point + (int)Mathf.Ceil(_equip_point * 0.1f) * reinforce_level;
    }

    /// <summary>
    /// Converts whichever slot sub-type applies to a byte. Consumable and Use items, and any other
    /// type, give 0.
    /// </summary>
    public byte GetItemPosition()
    {
        byte pos = 0;
        if (_item_type == fcE_ITEM_TYPE.Equip)
            pos = (byte)_item_equip_type;
        else if (_item_type == fcE_ITEM_TYPE.Avatar)
            pos = (byte)_item_avatar_type;
        else if (_item_type == fcE_ITEM_TYPE.Artifact)
            pos = (byte)_item_artifact_type;
        return pos;
    }

    /// <summary>
    /// Reads columns in a fixed order, and any missing column stops the load with false. The base
    /// row data must load first. Registration with the drop and grade lists happens here, before
    /// DoAfterLoad resolves any keys.
    /// </summary>
    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
            return false;

        // One buffer is reused for every string column, and each GetData overwrites it before it
        // is converted to an enum.
        string type_str = string.Empty;

        if (!dataSheet.GetData<string>("ItemType", ref type_str))
            return false;

        _item_type = fcDataType.GetItemType(type_str);
        
        if (!dataSheet.GetData<string>("SpecialItemType", ref type_str))
            return false;

        _special_item_type = fcDataType.GetSpecialItemType(type_str);

        if (!dataSheet.GetData<string>("SubType", ref type_str))
            return false;

        // SubType is read for every row but is stored only for the five types handled here;
        // Consumable and Use also switch on stacking.
        if (_item_type == fcE_ITEM_TYPE.Equip)
            _item_equip_type = fcDataType.GetItemEquipType(type_str);
        else if (_item_type == fcE_ITEM_TYPE.Consumable)
        {
            _item_consumable_type = fcDataType.GetItemConsumableType(type_str);
            _is_stackable = true;
        }
        else if (_item_type == fcE_ITEM_TYPE.Use)
        {
            _item_use_type = fcDataType.GetItemUseType(type_str);
            _is_stackable = true;
        }
        else if(_item_type == fcE_ITEM_TYPE.Artifact)
            _item_artifact_type = fcDataType.GetArtifactType(type_str);
        else if (_item_type == fcE_ITEM_TYPE.Avatar)
            _item_avatar_type = fcDataType.GetItemAvatarType(type_str);

        if (!dataSheet.GetData<string>("ItemGrade", ref type_str))
            return false;

        _item_grade = fcDataType.GetItemGrade(type_str);
        if (!dataSheet.GetData<int>("EquipPoint", ref _equip_point))
            return false;

        if (!dataSheet.GetData<string>("CharacterType", ref type_str))
            return false;

        _character_type = fcDataType.GetCharacterType(type_str);
        
        if (!LoadGroupIndex(dataSheet, "GroupIndex", ref _group_index))
            return false;

        if (!dataSheet.GetData<string>("AbilityType", ref type_str))
            return false;

        _ability_type = fcDataType.GetCharacterStatType(type_str);
        if (!dataSheet.GetData<int>("AbilityValue", ref _ability_value))
            return false;

        if (!dataSheet.GetData<int>("OptionGroupKey", ref _option_group_key))
            return false;

        if (!dataSheet.GetData<int>("ItemOptionKey", ref _item_option_key))
            return false;

        if (!dataSheet.GetData<int>("ChangeItemKey", ref _change_item_key))
            return false;

        if (!dataSheet.GetData<int>("ItemCombineGroupKey", ref _item_combine_group_key))
            return false;

        // An artifact stores an item key in the combine-group column. Clearing the group key keeps
        // DoAfterLoad from looking it up as a combine group.
        if (_item_combine_group_key > 0 && _item_type == fcE_ITEM_TYPE.Artifact)
        {
            _combine_item_key = _item_combine_group_key;
            _item_combine_group_key = 0;
        }

        if (!dataSheet.GetData<int>("StackCountMax", ref _stack_count_max))
            return false;

        string param = string.Empty;

        if (!dataSheet.GetData<string>("Param", ref param))
            return false;

        // Param is converted only for these three kinds and is ignored otherwise. Convert.ToInt32
        // throws on non-numeric text, on an empty string and on values outside the int range, so
        // any of these rejects the row.
        if (p_is_use_buff_item || p_is_use_enter_mission || p_is_combine_material)
        {
            try
            {
                _int_param = Convert.ToInt32(param);
            }
            catch
            {
                PrintError("[Param] value is error");
				return false;
            }
        }

        if (!dataSheet.GetData<string>("Model", ref _model))
            return false;

        if (!dataSheet.GetData<string>("Icon", ref _resouce_icon))
            return false;

        if (!dataSheet.GetData<int>("CollectionSort", ref _collection))
            return false;

        // Consumables join the drop list only when they are combine materials or Sell items;
        // Equip, Artifact and Avatar items always join it.
        if (_item_type == fcE_ITEM_TYPE.Consumable)
        {
            if(p_is_combine_material || p_is_sell_item)
                fcSingleton<fcDataManager>.Instance._other_data.AddDropItemList(this);
        }
        else if(_item_type == fcE_ITEM_TYPE.Equip || _item_type == fcE_ITEM_TYPE.Artifact || _item_type == fcE_ITEM_TYPE.Avatar)
            fcSingleton<fcDataManager>.Instance._other_data.AddDropItemList(this);
        
        // The check compares the grade only, so any item type at Grade_R or above is added to this
        // list.
        if(_item_grade >= fcE_ITEM_GRADE.Grade_R)
            fcSingleton<fcDataManager>.Instance._other_data.AddLegendEquipItemList(this);
        
        if (_item_consumable_type == fcE_ITEM_CONSUMABLE_TYPE.Frame)
            fcSingleton<fcDataManager>.Instance._other_data.AddFrameList(this);

        return true;
    }

    /// <summary>
    /// Loads the localized name and description along with their text keys. It always returns true,
    /// so a missing text does not reject the row here.
    /// </summary>
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);

        Load_Trans_String(dataSheet, "Desc", ref _desc_key, ref _desc, load_text);

        return true;
    }

    /// <summary>
    /// A key that is zero or negative means the reference is unused and is skipped. A positive key
    /// must resolve, or the row fails with an error naming the key. The checks run in a fixed
    /// order, and the first failure stops the method.
    /// </summary>
    public override bool DoAfterLoad()
    {
        if (_option_group_key > 0)
        {
            // Option groups are allowed only on Equip, Use, Artifact and Avatar items; a
            // consumable with a group fails here.
            if (_item_type != fcE_ITEM_TYPE.Equip && _item_type != fcE_ITEM_TYPE.Use && _item_type != fcE_ITEM_TYPE.Artifact && _item_type != fcE_ITEM_TYPE.Avatar)
            {
                PrintError("This item type can not use [OptionGroupKey] : " + _option_group_key.ToString());
                return false;
            }

            _option_group = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData(_option_group_key);

            if (_option_group == null)
            {
                PrintError("OptionGroupKey can not be found. : " + _option_group_key.ToString());
                return false;
            }
        }

        if (_change_item_key > 0)
        {
            _change_item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_change_item_key, fcE_DATAINFO_TYPE.Item);

            if (_change_item_data == null)
            {
                PrintError("ChangeItemKey can not be found. : " + _change_item_key.ToString());
                return false;
            }
        }

        if (_item_combine_group_key > 0)
        {
            _item_combine_group = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCombineGroup>(_item_combine_group_key, fcE_DATAINFO_TYPE.CombineGroup);

            if (_item_combine_group == null)
            {
                PrintError("ItemCombineGroupKey can not be found. : " + _item_combine_group_key.ToString());
                return false;
            }

            // A combine group marked as alchemy is rejected even though it was found.
            if(_item_combine_group._is_alchemy)
            {
                PrintError("ItemCombineGroupKey is Alchemy GroupKey : " + _item_combine_group_key.ToString());
                return false;
            }
        }

        // For artifacts this key was copied from the combine-group column in Load, so here it is
        // resolved as an item.
        if(_combine_item_key > 0)
        {
            _combine_item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_combine_item_key, fcE_DATAINFO_TYPE.Item);

            if (_combine_item_data == null)
            {
                PrintError("Item can not be found.[ItemCombineGroupKey] : " + _combine_item_key.ToString());
                return false;
            }
        }

        if(_item_option_key > 0)
        {
            // The option key is read as an abnormal record for buff items and as an item option
            // for everything else.
            if(p_is_use_buff_item)
            {
                _item_buff_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(_item_option_key, fcE_DATAINFO_TYPE.Abnormal);
                if (_item_buff_data == null)
                {
                    PrintError("[ItemOptionKey] can not be found in Abnormal. : " + _item_option_key.ToString());
                    return false;
                }

                // A buff item's abnormal must have a time of 0 and a stat type. The record is then
                // marked with _buff_item_abnormal, which changes the shared abnormal record
                // itself.
                if (_item_buff_data._time > 0.0f)
                {
                    PrintError("Abnormal time is not 0. abnormal key: " + _item_option_key.ToString());
                    return false;
                }

                if (_item_buff_data._character_stat_type == fcE_CHARACTER_STAT_TYPE.None)
                {
                    PrintError("Can not use abnormal type. abnormal key: " + _item_option_key.ToString());
                    return false;
                }
                _item_buff_data._buff_item_abnormal = true;
            }
            else
            {
                _item_option_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItemOption>(_item_option_key, fcE_DATAINFO_TYPE.ItemOption);

                if (_item_option_data == null)
                {
                    PrintError("[ItemOptionKey] can not be found in ItemOption. : " + _item_option_key.ToString());
                    return false;
                }

                // A fixed item option must have min equal to max, so its value does not depend on
                // a roll.
                if (_item_option_data._min_value != _item_option_data._max_value)
                {
                    PrintError("item option min and max value are different!. : " + _item_option_key.ToString());
                    return false;
                }

                if (_item_type != fcE_ITEM_TYPE.Equip && _item_type != fcE_ITEM_TYPE.Artifact && _item_type != fcE_ITEM_TYPE.Avatar)
                {
                    PrintError("[ItemOptionKey] is only used by [Equip or Artifact item]. : " + _item_option_key.ToString());
                    return false;
                }
            }
        }

        // The link has to hold both ways: Param must name a mission, and that mission's _param
        // must equal this item's key.
        if (p_is_use_enter_mission)
        {
            _enter_data_mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(_int_param, fcE_DATAINFO_TYPE.Mission);

            if (_enter_data_mission == null)
            {
                PrintError("Can not find mission key : " + _int_param.ToString());
                return false;
            }

            if (_key != _enter_data_mission._param)
            {
                PrintError("Enter mission item value is not match : " + _int_param.ToString());
                return false;
            }
        }

        // Cached here rather than read on every call by GetReinforceValue.
        _add_reinforce_value = fcSingleton<fcDataManager>.Instance._other_data.GetAddReinforceValue(this);

        // Only gear types can be tradable, and only when the market cost for the type and grade is
        // positive. All other types keep the default value false.
        switch(_item_type)
        {
            case fcE_ITEM_TYPE.Equip:
            case fcE_ITEM_TYPE.Artifact:
            case fcE_ITEM_TYPE.Avatar:
                _is_tradable = fcSingleton<fcDataManager>.Instance._other_data.TradeMarketTradableItemCost(_item_type, _item_grade) > 0;
                break;
        }

        return true;
    }

    /// <summary>
    /// This item type needs no work after the second pass and always reports success.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        return true;
    }

    public int GetOptionCount()
    {
        return GetOptionCount(_item_type, _item_grade);
    }

    /// <summary>
    /// Equip gets 3 options at Grade_R or above, 2 at A and 1 at B. Avatar gets 3 at Grade_SR or
    /// above, 2 at R or A, and 1 at Grade_C or below. Any grade not matched, and any other type,
    /// gives 0.
    /// </summary>
    public int GetOptionCount(fcE_ITEM_TYPE item_type, fcE_ITEM_GRADE grade)
    {
        if (item_type == fcE_ITEM_TYPE.Equip)
        {
            if (grade >= fcE_ITEM_GRADE.Grade_R)
                return 3;
            else if (grade == fcE_ITEM_GRADE.Grade_A)
                return 2;
            else if (grade == fcE_ITEM_GRADE.Grade_B)
                return 1;
        }
        else if(item_type == fcE_ITEM_TYPE.Avatar)
        {
            if (grade >= fcE_ITEM_GRADE.Grade_SR)
                return 3;
            else if (grade == fcE_ITEM_GRADE.Grade_R)
                return 2;
            else if (grade == fcE_ITEM_GRADE.Grade_A)
                return 2;
            else if (grade <= fcE_ITEM_GRADE.Grade_C)
                return 1;
        }
        return 0;
    }

    public string GetString_ItemType()
    {
        // Text keys are built from enum member names, for example the prefix GT_ITEM_TYPE_
        // followed by the type name.
        return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_TYPE_" + _item_type.ToString());
    }

    public string GetString_EquipType()
    {
        if (_item_type == fcE_ITEM_TYPE.Equip)
            return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP_TYPE_" + _item_equip_type.ToString());
        if (_item_type == fcE_ITEM_TYPE.Consumable)
            return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_CONSUMABLE_" + _item_consumable_type.ToString());
        if (_item_type == fcE_ITEM_TYPE.Artifact)
            return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ARTIFACT_" + _item_artifact_type.ToString());
        // The avatar slot text uses the same GT_ITEM_EQUIP_TYPE_ prefix as equipment, which p_name
        // also uses.
        if (_item_type == fcE_ITEM_TYPE.Avatar)
            return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP_TYPE_" + _item_avatar_type.ToString());

        return string.Empty;
    }

    public string GetString_ConsumableType()
    {
        return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_CONSUMABLE_" + _item_consumable_type.ToString());
    }

    /// <summary>
    /// Grade text exists only for Equip, Artifact and Avatar items; all other items get an empty
    /// string.
    /// </summary>
    public string GetString_GradeType()
    {
        if(_item_type == fcE_ITEM_TYPE.Equip || _item_type == fcE_ITEM_TYPE.Artifact || _item_type == fcE_ITEM_TYPE.Avatar)
            return fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + _item_grade.ToString());

        return string.Empty;
    }

    public string GetString_CharacterType()
    {
        return fcSingleton<fcGameText>.Instance.GetText("GT_CHARACTER_TYPE_" + _character_type.ToString());
    }

    /// <summary>
    /// Gear is priced by grade, and sellable or divide-sell consumables by item key; anything else
    /// costs 0. The unit price is multiplied by count, so 50 each for 3 items gives 150.
    /// </summary>
    public int GetItemSalesPrice(int count)
    {
        int price = 0;
        if (_item_type == fcE_ITEM_TYPE.Equip || _item_type == fcE_ITEM_TYPE.Artifact || _item_type == fcE_ITEM_TYPE.Avatar)
            price = fcSingleton<fcDataManager>.Instance._other_data.GetEquipItemSalePrice(_item_grade);
        else if(p_is_sell_item || p_is_divide_sell_item)
            price = fcSingleton<fcDataManager>.Instance._other_data.GetSellItemPrice(_key);

        return price * count;
    }

    /// <summary>
    /// Builds text with colour tags such as [ffffff] and the closing [-]. A header, plus the roll
    /// rate when options exist, comes first. Then every option in the item's group is listed:
    /// rolled ones are coloured by their quality, and unrolled ones are shown in grey at value 0. A
    /// line for the unrolled slots and an optional Ancient note come last.
    /// </summary>
    public string GetString_EquipSubDesc(fcItemInfo item, fcItemInfo compare_item = null)
    {
        StringBuilder builder = new StringBuilder();

        builder.AppendFormat("[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Random") + "[-]");
        if (item.p_option_count > 0)
        {
            // The rate is placed into the {Rate} slot with one decimal and is also passed to
            // GetOptionColor to pick the colour.
            float rate = item.GetOptionRate();

            string temp = " " + fcSingleton<fcDataManager>.Instance._other_data.GetOptionColor(rate) + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Rate");
            temp = temp.Replace("{Rate}", rate.ToString("F1"));
            temp += "[-]";

            builder.Append(temp);
        }
        builder.Append("\n");

        List<fcDataInfoItemOption> option_list = new List<fcDataInfoItemOption>();
        if (item.p_data._option_group != null)
            item.p_data._option_group.GetItemOptionList(ref option_list);

        // The order follows the group's option list, not the order of the item's rolled options. A
        // rolled option is matched to a group entry by comparing record references.
        foreach (fcDataInfoItemOption option_data in option_list)
        {
            bool found = false;
            for (int i = 0; i < item.p_option_count; ++i)
            {
                if (option_data == item.p_options[i].p_data_itemoption)
                {
                    found = true;
                    string value_color = string.Empty;
                    if (item.p_options[i].p_data_itemoption._max_value > 0.0f)
                    {
                        // The value is rounded to one decimal before the ratio is taken, so the
                        // colour matches the displayed number. 7.46 becomes 7.5, and against a max
                        // of 10 it gives 75.
                        float o_value = float.Parse(item.p_options[i].p_value.ToString("F1"));
                        value_color = fcSingleton<fcDataManager>.Instance._other_data.GetOptionColor((o_value / item.p_options[i].p_data_itemoption._max_value) * 100.0f);
                    }

                    builder.AppendFormat("{0}{1}{2}\n",
                        value_color,
                        item.p_options[i].ToGameText_ItemOption(true),
                        item.p_options[i].GetCompairValue(compare_item));
                    break;
                }
            }

            if (!found)
                builder.AppendFormat("{0}{1}\n", "[777777]", option_data.ToGameText_Option(0.0f, true));
        }

        // Slots still to be filled equal the grade's option count minus the rolled count. Three
        // slots with one rolled gives a lozenge line ending in "x2".
        if (item.p_data.GetOptionCount() - item.p_option_count > 0)
        {
            builder.AppendFormat("{2}{0} x{1}\n",
                fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_OPTION_TYPE_Unknow"),
                item.p_data.GetOptionCount() - item.p_option_count,
                fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge));
        }

        if (item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
        {
            builder.Append("\n");
            builder.Append("[FFFF00]" + fcSingleton<fcGameText>.Instance.GetText("GT_PVP_Equip_Desc"));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Lists every option in this artifact's group in one colour and appends comparison text when
    /// the other item also has a group. Ancient artifacts add one line that places the same
    /// percentage into {Att}, {Def} and {Hp}.
    /// </summary>
    public string GetString_ArtifactSubDesc(int reinforce_level, fcDataInfoItem compare_item = null, int compare_reinforce_level = 0)
    {
        StringBuilder builder = new StringBuilder();

        if (_option_group != null)
        {
            List<fcDataInfoItemOption> tmpList = new List<fcDataInfoItemOption>();
            _option_group.GetItemOptionList(ref tmpList);

            if (tmpList.Count > 0)
            {
                builder.AppendFormat("[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Artifact") + "\n");
                if (compare_item != null && compare_item._option_group != null)
                {
                    List<fcDataInfoItemOption> comapreList = new List<fcDataInfoItemOption>();
                    compare_item._option_group.GetItemOptionList(ref comapreList);

                    for (int i = 0; i < tmpList.Count; ++i)
                    {
                        builder.AppendFormat("[7d7aff]{0}{1}\n",
                            tmpList[i].ToGameText_Option(true),
                            tmpList[i].GetCompairValue(comapreList));
                    }
                }
                else
                {
                    for (int i = 0; i < tmpList.Count; ++i)
                        builder.AppendFormat("[7d7aff]{0}\n", tmpList[i].ToGameText_Option(true));
                }
                builder.Append("\n");
            }
        }
        if (_special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
        {
            float add_value = fcSingleton<fcDataManager>.Instance._other_data._ancient_artifact_add_value_percent;

            string temp = fcSingleton<fcGameText>.Instance.GetText("GT_Ancient_Artifact_Add_Value");
            temp = temp.Replace("{Att}", add_value.ToString("F1"));
            temp = temp.Replace("{Def}", add_value.ToString("F1"));
            temp = temp.Replace("{Hp}", add_value.ToString("F1"));
            builder.AppendFormat("[ed841a]{0}\n", temp);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Lists each rolled avatar option with comparison text, then adds a lozenge line with the
    /// number of unrolled slots, worked out the same way as for equipment.
    /// </summary>
    public string GetString_AvataSubDesc(fcItemInfo item, fcItemInfo compare_item = null)
    {
        StringBuilder builder = new StringBuilder();

        builder.Append("[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Option") + "\n");
        for (int i = 0; i < item.p_option_count; ++i)
            builder.AppendFormat("{0}{1}{2}\n",
                "[7d7aff]",
                item.p_options[i].ToGameText_ItemOption(true),
                item.p_options[i].GetCompairValue(compare_item));

        if (item.p_data.GetOptionCount() - item.p_option_count > 0)
        {
            builder.AppendFormat("{2}{0} x{1}\n",
                fcSingleton<fcGameText>.Instance.GetText("GT_Avatar_Option"),
                item.p_data.GetOptionCount() - item.p_option_count,
                fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge));
        }

        return builder.ToString();
    }
    /// <summary>
    /// Only Use items count. A Box counts the Item entries of its group whose item exists and
    /// belongs to the given character type or to None. A RandomBox always counts 1, and other use
    /// types count 0.
    /// </summary>
    public int GetUseBoxItemCount(fcE_CHARACTER_TYPE charater_type)
    {
        if (_item_type != fcE_ITEM_TYPE.Use)
            return 0;

        if (_item_use_type == fcE_ITEM_USE_TYPE.Box)
        {
            int count = 0;
            if (_option_group != null)
            {
                List<fcDataInfoRandomGroup> tmpList = new List<fcDataInfoRandomGroup>();

                _option_group.GetDataInfoRandomGroupList(ref tmpList);

                foreach (var info in tmpList)
                {
                    if (info._type == fcE_RANDOM_GROUP_TYPE.Item)
                    {
                        fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(info._value_key, fcE_DATAINFO_TYPE.Item);
                        if (item_data != null)
                        {
                            if (item_data.p_character_type == charater_type
                                || item_data.p_character_type == fcE_CHARACTER_TYPE.None)
                                ++count;
                        }
                    }
                }
            }
            return count;
        }
        else if (_item_use_type == fcE_ITEM_USE_TYPE.RandomBox)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Appends every entry of the group to reward_list without clearing the list first. The
    /// character type is not applied here; GetUseItemInfo passes it on to GetRandomGroupString.
    /// </summary>
    public void GetUseBoxItemList(fcE_CHARACTER_TYPE charater_type, ref List<fcDataInfoRandomGroup> reward_list)
    {
        if (_item_type != fcE_ITEM_TYPE.Use)
            return;
        if (_option_group != null)
        {
            List<fcDataInfoRandomGroup> tmpList = new List<fcDataInfoRandomGroup>();

            _option_group.GetDataInfoRandomGroupList(ref tmpList);

            foreach (var info in tmpList)
                reward_list.Add(info);
        }
    }

    /// <summary>
    /// Maps grades 1 through 5 to letters for avatars only. Grade 6, any other number and any
    /// non-avatar item give an empty string.
    /// </summary>
    public string GetAvatarGradeString(int grade)
    {
        if (!p_is_avatar)
            return string.Empty;

        if (grade == 1) return "C";
        if (grade == 2) return "B";
        if (grade == 3) return "A";
        if (grade == 4) return "S";
        if (grade == 5) return "SS";
        if (grade == 6) return string.Empty;
        return string.Empty;
    }

    /// <summary>
    /// Only Equip and Avatar items are filled. If the group holds exactly as many options as the
    /// grade allows, all of them are taken at their level value. Otherwise options are rolled one
    /// by one, each roll excluding keys already chosen, until the list reaches the count or a roll
    /// yields no key. A list that is already partly filled counts toward the target.
    /// </summary>
    public void GetItemOption(ref List<fcItemOptionValue> option_list, int reinforce_level = 0)
    {
        
            if (_item_type == fcE_ITEM_TYPE.Equip || _item_type == fcE_ITEM_TYPE.Avatar)
            {
                int count = GetOptionCount();
                if (count > 0)
                {
                    int temp_count = _option_group.GetItemOptionCount();

                    if (count == temp_count)
                    {
                        List<fcDataInfoItemOption> temp_list = new List<fcDataInfoItemOption>();
                        _option_group.GetItemOptionList(ref temp_list);

                        foreach (var option in temp_list)
                        {
                            fcItemOptionValue op = new fcItemOptionValue();
                            op._key = option._key;
                            op._value = option.GetValue(reinforce_level);
                            option_list.Add(op);
                        }
                    }
                    else
                    {
                        List<int> other_key = new List<int>();
                        // With 3 slots and a group of 5 options, this loop makes up to three
                        // rolls, and each one skips the keys already added.
                        while (option_list.Count < count)
                        {
                            fcItemOptionValue op = GetOneItemOption(other_key, reinforce_level);
                            if (op._key > 0)
                            {
                                option_list.Add(op);
                                other_key.Add(op._key);
                            }
                            else
                                break;
                        }
                    }
                }
            }
        
    }

    /// <summary>
    /// Rolls once from the option group while excluding the given keys. Only an ItemOption result
    /// that resolves to a record sets the key and the value at the given level. Callers treat a
    /// non-positive key as a failed roll.
    /// </summary>
    public fcItemOptionValue GetOneItemOption(List<int> except_option_list, int level = 0)
    {
        fcItemOptionValue op = new fcItemOptionValue();

        if (_option_group != null)
        {
            fcRandomGroupParam param = new fcRandomGroupParam();
            fcRandomGroupData data = new fcRandomGroupData();

            if (_option_group.GetData(param, ref data, except_option_list))
            {
                if (data.type == fcE_RANDOM_GROUP_TYPE.ItemOption)
                {
                    fcDataInfoItemOption option_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItemOption>(data.value, fcE_DATAINFO_TYPE.ItemOption);

                    if (option_data != null)
                    {
                        op._key = data.value;
                        op._value = option_data.GetValue(level);
                    }
                }
            }
        }
        return op;
    }

    /// <summary>
    /// Builds the body first and then puts the header text in front of it. Enter-mission items skip
    /// the content list, so count stays 0. For other items, the number of listed entries chooses
    /// between the single-item text and the Box or RandomBox plural texts.
    /// </summary>
    public string GetUseItemInfo(fcE_CHARACTER_TYPE type, bool is_popup_item_info = false)
    {
        int count = 0;
        StringBuilder builder = new StringBuilder();
        if (!p_is_use_enter_mission)
        {
            List<fcDataInfoRandomGroup> tmpList = new List<fcDataInfoRandomGroup>();
            GetUseBoxItemList(type, ref tmpList);

            string sub_desc = fcSingleton<fcDataManager>.Instance.GetRandomGroupString(_item_use_type == fcE_ITEM_USE_TYPE.RandomBox, ref tmpList, type, _item_use_type == fcE_ITEM_USE_TYPE.RandomBox, true, false);
            builder.Append(sub_desc);
            count = tmpList.Count;
        }
        string desc = string.Empty;
        if (p_is_use_buff_item)
        {
            desc = fcSingleton<fcGameText>.Instance.GetText("GT_USE_BUFF_ITEM_DESC");
            // The buff duration shown to the player is Param, which was parsed into _int_param
            // during Load.
            desc = desc.Replace("{time}", _int_param.ToString());
            if (_item_buff_data != null)
                builder.AppendFormat("[ed841a]{0}", _item_buff_data.ToGameText_Abnormal(1, 1, 1, true));

            if (is_popup_item_info)
            {
                builder.Append("\n");
                builder.Append(fcSingleton<fcGameText>.Instance.GetText("GT_USE_BUFF_ITEM_DESC2"));
            }
        }
        else if (p_is_use_enter_mission)
        {
            if (_enter_data_mission != null)
            {
                desc = fcSingleton<fcGameText>.Instance.GetText("GT_USE_BOX_DESC_ENTER_MISSION");
                desc = desc.Replace("{mission}", _enter_data_mission.p_name);
            }
        }
        else if (p_is_use_select_box)
        {
            desc = fcSingleton<fcGameText>.Instance.GetText("GT_USE_SELECT_BOX_DESC");
        }
        else if (count <= 1)
        {
            desc = fcSingleton<fcGameText>.Instance.GetText("GT_USE_BOX_DESC_ONE");
        }
        else
        {
            if (p_item_use_type == fcE_ITEM_USE_TYPE.Box)
                desc = fcSingleton<fcGameText>.Instance.GetText("GT_USE_BOX_DESC");
            else if (p_item_use_type == fcE_ITEM_USE_TYPE.RandomBox)
                desc = fcSingleton<fcGameText>.Instance.GetText("GT_USE_RANDOM_BOX_DESC");
        }

        // A popup gets a blank line and an opening colour tag after the header; other views get a
        // single line break.
        if (is_popup_item_info)
            desc += "\n\n[7d7aff]";
        else
            desc += "\n";
        // Inserting at index 0 places the header above the content that was appended earlier.
        builder.Insert(0, desc);

        return builder.ToString();
    }
    
    /// <summary>
    /// Each group entry adds its own rewards for the character type through GetRewardInfoList. The
    /// result is true whenever the list ends up non-empty, including entries the caller added
    /// before the call.
    /// </summary>
    public bool GetRewardListInSelectBox(fcE_CHARACTER_TYPE character_type, ref List<fcRewardData> reward_list)
    {
        if (_option_group != null)
        {
            List<fcDataInfoRandomGroup> tmpList = new List<fcDataInfoRandomGroup>();

            _option_group.GetDataInfoRandomGroupList(ref tmpList);

            foreach (var info in tmpList)
            {
                info.GetRewardInfoList(character_type, ref reward_list);
            }
        }

        return reward_list.Count > 0 ? true : false;
    }
}
