/*
 * Loads a character row: combat stats, a required level-stat record, up to five base skills with
 * their PvP variants, model and sound names, and a basic-attack bullet spec. It then registers the
 * character with the shared other-data store. Reward random-group keys are only collected during
 * Load and are resolved to group data later in DoAfterLoad, once those groups exist.
 * GetStrongAttributeString builds a comma-joined text list of strong resistances from the linked
 * level-stat record.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class fcDataInfoCharacter : fcDataInfoBase
{
    public fcE_CHARACTER_TYPE _character_type;
    public int _attack;
    public int _defense;
    public int _hp;
    public float _attack_speed;
    public float _set_attack_time1;
    public float _set_attack_time2;
    public float _move_speed;
    public float _move_ani_speed = 4.0f;
    public float _damage_time;
    public bool _is_start_idle;
    public float _spawn_time;
    public bool _is_long_attack;
    public float _attack_distance;	
    public fcDataInfoCharacterLevelStat _level_stat;
    public float _radius;
    public float _scale = 1.0f;
    public fcE_UNIT_SIZE_TYPE _unit_size_type = fcE_UNIT_SIZE_TYPE.Count; // Unit Size
    public string _ai_file = string.Empty;
    public bool _not_force_move;    // 공격당하면 강제로 움직이는가 여부
    public string _icon;
    public Texture2D _icon_texture;
    /// <summary>
    /// Stays 5 when the GageCount cell is empty.
    /// </summary>
    public int _gage_count = 5; // 한줄 분노 게이지

    /// <summary>
    /// Filled in Load with positive keys only, then resolved into _reward_random_group_data by
    /// DoAfterLoad.
    /// </summary>
    List<int> _reward_random_group_key = new List<int>();
    public List<fcDataRandomGroup> _reward_random_group_data = new List<fcDataRandomGroup>();
    public List<fcDataInfoSkill> _base_skill_list = new List<fcDataInfoSkill>();
    /// <summary>
    /// Parallel to _base_skill_list: each base skill adds exactly one entry here, either its PvP
    /// version or the skill itself.
    /// </summary>
    public List<fcDataInfoSkill> _base_pvp_skill_list = new List<fcDataInfoSkill>(); // pvp 무저항 스킬 리스트

    public fcDataBullet _bullet_info = new fcDataBullet(); // Skill 공격이 없는 유닛용 Dummy

    public List<string> _hit_sound_name_list = new List<string>();


    protected string _model;
    protected string _basebody;

    StringBuilder _str_temp = new StringBuilder();

    // member get/set

    public string p_model { get { return _model; } }
    public string p_basebody { get { return _basebody; } }
    
    /// <summary>
    /// Relies on enum order: every type declared before PlayerHero counts as a player hero.
    /// </summary>
    public bool p_IsPlayerHero { get { return _character_type < fcE_CHARACTER_TYPE.PlayerHero; } }
    /// <summary>
    /// Also relies on enum order: MidBoss and every type declared after it count as bosses.
    /// </summary>
    public bool p_IsBossMonster { get { return _character_type >= fcE_CHARACTER_TYPE.MidBoss; } }
    public bool p_IsWorldBoss { get { return _character_type == fcE_CHARACTER_TYPE.WorldBoss; } }
	public bool p_is_skill_monster { get { return _character_type == fcE_CHARACTER_TYPE.SkillMonster; } }

    public override bool Load(fcDataSheet dataSheet)
    {
	    if (base.Load(dataSheet) == false)
	    {
            return false;
	    }
	    
        string str = string.Empty;

        if (false == dataSheet.GetData("CharacterType", ref str)) return false;
	    _character_type = str.GetCharacterType();

        int temp = 0;
        // Both reward columns must exist. A value of 0 or below means no group and is not stored.
        if (false == dataSheet.GetData("RewardRandomGroupKey1", ref temp)) return false;
        if (temp > 0) _reward_random_group_key.Add(temp);
        if (false == dataSheet.GetData("RewardRandomGroupKey2", ref temp)) return false;
        if (temp > 0) _reward_random_group_key.Add(temp);

        if (false == dataSheet.GetData("Attack", ref _attack)) return false;
        if (false == dataSheet.GetData("Defense", ref _defense)) return false;
        if (false == dataSheet.GetData("HP", ref _hp)) return false;

        if (false == dataSheet.GetData("SetAttackTime1", ref _set_attack_time1)) return false;
        if (false == dataSheet.GetData("SetAttackTime2", ref _set_attack_time2)) return false;
        if (false == dataSheet.GetData("AttSpeed", ref _attack_speed)) return false;
        if (false == dataSheet.GetData("MoveSpeed", ref _move_speed)) return false;
        if (false == dataSheet.GetData("DamageTime", ref _damage_time)) return false;
        if (false == dataSheet.GetData("StartIdle", ref _is_start_idle)) return false;
        if (false == dataSheet.GetData("SpawnTime", ref _spawn_time)) return false;
        if (false == dataSheet.GetData("IsLongAttack", ref _is_long_attack)) return false;
        if (false == dataSheet.GetData("AttDistance", ref _attack_distance)) return false;
        int level_stat_key = 0;
        if (false == dataSheet.GetData("LevelStatKey", ref level_stat_key)) return false;
	    // The level-stat table must already be loaded, because the record is looked up here and a
	    // missing key fails the row.
	    _level_stat = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacterLevelStat>(level_stat_key, fcE_DATAINFO_TYPE.CharacterLevelStat);
	    if (_level_stat == null)
	    {
		    PrintError("Can not find [LevelStatKey]. : " + level_stat_key);
		    return false;
	    }
        if (false == dataSheet.GetData("Radius", ref _radius)) return false;
        if (false == dataSheet.GetData("Scale", ref _scale)) return false;
        if (false == dataSheet.GetData("UnitSize", ref str)) return false;
        _unit_size_type = str.GetUnitSizeType();

        
	    
        int skill_key = 0;
        // Columns BaseSkill1 to BaseSkill5 are all required, but a key of 0 or below leaves that
        // slot out, so the lists can hold fewer than five skills.
        for (int i = 0; i < 5; ++i)
        {
            if (false == dataSheet.GetData("BaseSkill" + (i + 1), ref skill_key)) return false;
            if (skill_key > 0)
            {
                fcDataInfoSkill skill_data = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);
                if (skill_data != null)
                {
                    // For player heroes, each skill must belong to the same character type;
                    // monsters may use any skill.
                    if (p_IsPlayerHero)
                    {
	                    if (skill_data._character_type != _character_type)
	                    {
		                    PrintError("[CharacterType] of Character and Skill do not match each other. : BaseSkill key - " + skill_key);
		                    return false;
	                    }
                    }
                    _base_skill_list.Add(skill_data);

	                // Falling back to the base skill keeps both lists the same length and aligned
	                // by index.
	                fcDataInfoSkill pvpSkill = fcDataManager.Instance.GetDataInfoPVPSkill(skill_key);
	                if (pvpSkill != null)
		                _base_pvp_skill_list.Add(pvpSkill);
	                else
		                _base_pvp_skill_list.Add(skill_data);
                }
                else
                {
	                PrintError("Can not find skill. : BaseSkill key - " + skill_key);
	                return false;
                }
            }
        }

        if (false == dataSheet.GetData("AI", ref _ai_file)) return false;
        if (false == dataSheet.GetData("NotForceMove", ref _not_force_move)) return false;

        if (false == dataSheet.GetData("Model", ref _model)) return false;
        if (false == dataSheet.GetData("BaseBody_Male", ref _basebody)) return false;
        if (false == dataSheet.GetData("Icon", ref _icon)) return false;

        // Negative values are replaced by 4 just as 0 is.
        if (false == dataSheet.GetData("MoveAniSpeed", ref _move_ani_speed)) return false;
	    // 0일 경우 기본 4로 처리
	    if (_move_ani_speed <= 0.0f)
		    _move_ani_speed = 4.0f;

	    // 기본 공격 스펙
        if (false == _bullet_info.Load(dataSheet, false)) return false;	// 기본 공격이므로 Skill이 아니다

        if (false == dataSheet.GetData("HitSoundMain", ref str)) return false;
        // An empty cell keeps the list already held; otherwise the list is replaced by the split
        // names.
        if (str.Length > 0) _hit_sound_name_list = str.GetSplitStringList();

        // Registration comes after all the columns above have loaded. A refusal is reported as a
        // duplicate character type.
        if (false == fcDataManager.Instance._other_data.AddPlayerCharacter(this))
        {
	        PrintError("Duplicate the [CharacterType] of player. : " + _character_type.ToString());
            return false;
        }

        string val = string.Empty;
        if (false == dataSheet.GetData("GageCount", ref val)) return false;
        // An empty cell keeps the default 5. Any other text goes through int.Parse, which throws
        // on non-numeric text instead of returning false.
        if(val.Length > 0)  _gage_count = int.Parse(val);

	    return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // Reads the Name key into _name_key and its text into _name, and returns true whatever the
        // lookup returns.
        Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);
        return true;
    }

    /// <summary>
    /// Runs after all tables are loaded and resolves each stored reward key through the other-data
    /// store. A key with no group is reported and skipped, and the method still returns true.
    /// </summary>
    public override bool DoAfterLoad()
    {
        // 보상 Random Group 셋팅
        if (_reward_random_group_key.Count > 0)
        {
            foreach (int group_key in _reward_random_group_key)
            {
                fcDataRandomGroup group_info = fcDataManager.Instance._other_data.GetRandomGroupData(group_key);
                if (group_info == null)
                {
                    PrintError("Can not find [RewardRandomGroupKey]. key - " + group_key);
                    continue;
                }
                _reward_random_group_data.Add(group_info);
            }
        }

        return true;
    }

    /// <summary>
    /// Lists each resistance whose base value in the level-stat record is 70 or more, in the order
    /// poison, bleeding, burn, curse, separated by commas with no spaces. For example, poison 80,
    /// bleeding 10, burn 70 and curse 0 give the poison text and the burn text joined by one comma.
    /// Needs _level_stat, which a successful Load guarantees.
    /// </summary>
    public string GetStrongAttributeString()
    {
	    _str_temp.Reset();
        if (_level_stat._base_poison_resistance >= 70.0f)
        {
	        // A comma is added only when text already comes before it, so no leading separator
	        // appears.
	        if(_str_temp.Length > 0) _str_temp.Append(",");
            _str_temp.Append(fcGameText.Instance.GetText("GT_Poison"));
        }

	    if (_level_stat._base_bleeding_resistance >= 70.0f)
        {
		    if(_str_temp.Length > 0) _str_temp.Append(",");
            _str_temp.Append(fcGameText.Instance.GetText("GT_Bleeing"));
        }

	    if (_level_stat._base_burn_resistance >= 70.0f)
        {
		    if(_str_temp.Length > 0) _str_temp.Append(",");
            _str_temp.Append(fcGameText.Instance.GetText("GT_Burn"));
        }

	    if (_level_stat._base_curse_resistance >= 70.0f)
        {
		    if(_str_temp.Length > 0) _str_temp.Append(",");
            _str_temp.Append(fcGameText.Instance.GetText("GT_Curse"));
        }

        return _str_temp.ToString();
    }
}
