/*
 * Loads one status-effect entry from a data sheet row, links it to the skills and other entries it
 * refers to, and turns it into display text. Load reads and checks the columns, decodes the
 * type-specific Param1 text into _param1 or the immunity fields, and sets classification flags
 * from the effect type. DoAfterLoad then finds the skill named by SkillKey and adds this entry to
 * that skill's list. For ConditionAbnormal, Suicide and RangeAbnormal it also resolves Value and
 * ValueLevel as keys of further entries. DoSubAfterLoad fills in a missing grade range.
 * GetAbnormalValue scales the amount by skill grade and level, ToGameText_Abnormal fills a
 * localized template's placeholders with it, and the static helpers map effect types to stats and
 * format numbers.
 */
using System.Collections.Generic;
using System;
using System.Text;

using UnityEngine;

public class fcDataInfoAbnormal : fcDataInfoBase
{
    // dataSheet
    public string _str_param1 = string.Empty;

    // development
    public fcE_ABNORMAL_TYPE _abnormal_type;
    /// <summary>
    /// Base amount of the effect. For ConditionAbnormal, Suicide and RangeAbnormal, DoAfterLoad
    /// truncates it to an int and uses it as the key of another entry. For Summon it is the key of
    /// the character to summon.
    /// </summary>
    public float _value;
    /// <summary>
    /// Per-level increment used by GetAbnormalValue. For the same three linking types, DoAfterLoad
    /// also reads it as a second entry key.
    /// </summary>
    public float _value_level;
    /// <summary>
    /// Per-grade increment, counted from _apply_start_skill_grade in GetAbnormalValue.
    /// </summary>
    public float _grade_value;
    /// <summary>
    /// Read from the sheet as an int. When non-zero it replaces _value as the starting amount and
    /// forces percent formatting of the displayed number.
    /// </summary>
    public float _rate_value;

    /// <summary>
    /// Duration. A positive value on a healing or damage-over-time type marks it as a per-second
    /// effect, and any non-zero value makes IsEnableImmunity return true.
    /// </summary>
    public float _time;
    /// <summary>
    /// Holds the decoded Param1: an int for Dispel, Suicide and RangeAbnormal, or the list-type
    /// enum value for ConditionAbnormal. Load does not set it for other types.
    /// </summary>
    public int _param1;
    /// <summary>
    /// Stored as ten times the sheet's RunRate, so a sheet value of 35 is kept as 350 and shown as
    /// 35.0.
    /// </summary>
    public int _run_rate;
    public fcE_TARGET_TYPE _target_type;

    public string _effect = string.Empty;
    public fcEffectMarker.eMarkingPosition _effect_pos = fcEffectMarker.eMarkingPosition.Top;

    public fcE_ABNORMAL_ICON_TYPE _icon_type;

    /// <summary>
    /// Set by Load only for healing or damage-over-time types with a positive _time. It selects the
    /// per-second duration wording in ToGameText_Abnormal.
    /// </summary>
    public bool _apply_per_second_abnormal;

    /// <summary>
    /// Both flags are derived from the effect type in Load. Every disabling type is also marked
    /// crowd control, but DecMoveSpeed, Provoke and Fear are crowd control without being disabling.
    /// </summary>
    public bool _is_crowd_control_abnormal;
    public bool _is_character_disable_abnormal;

    /// <summary>
    /// Inclusive grade range checked by IsEnableGrade. A zero in either bound is replaced in
    /// DoSubAfterLoad: the start becomes 1 and the end becomes the configured maximum grade.
    /// </summary>
    public int _apply_start_skill_grade;
    public int _apply_end_skill_grade;

    public bool _is_apply_live = true;		// 죽었을때 적용시켜줄지 설정

    public fcE_ABNORMAL_TYPE _apply_type;		// 우리 주변에 있는 동료들한테 적용
    public fcE_ABNORMAL_TYPE _my_apply_type;    // 나한테만 적용

    /// <summary>
    /// Values above 1 add a stack-count suffix to the display text.
    /// </summary>
    public int _stack_count;

    /// <summary>
    /// Set by Load for the Dec* stat types and DecMoveSpeed.
    /// </summary>
    public bool _is_minus_value;
    /// <summary>
    /// Set only for the four movement and attack speed types.
    /// </summary>
    public bool _send_stat_info_type;
    /// <summary>
    /// Filled by ConvertAbnormalToStat during Load. It is None when the effect type has no matching
    /// stat.
    /// </summary>
    public fcE_CHARACTER_STAT_TYPE _character_stat_type;

    /// <summary>
    /// Filled by DoAfterLoad with the entries named by _value and _value_level. ToGameText_Abnormal
    /// walks it to append their texts for ConditionAbnormal.
    /// </summary>
    public List<fcDataInfoAbnormal> _sub_abnormal_list = new List<fcDataInfoAbnormal>();

    /// <summary>
    /// Set by Load for SetValue only.
    /// </summary>
    public bool _not_remove_buff;
    public bool _buff_item_abnormal;

    public bool _is_pvp;

    /// <summary>
    /// For Immunity, holds the first Param1 token that names an immunity category. It stays None if
    /// no token does.
    /// </summary>
    public fcE_IMMUNITY_ABNORMAL_TYPE _check_immunity_abnormal_type;

    /// <summary>
    /// Used as a set of effect types: each key maps to itself. The ContainsKey check keeps
    /// duplicate Param1 tokens from throwing on Add.
    /// </summary>
    public Dictionary<fcE_ABNORMAL_TYPE, fcE_ABNORMAL_TYPE> _check_immunity_abnormal_list = new Dictionary<fcE_ABNORMAL_TYPE, fcE_ABNORMAL_TYPE>();

    /// <summary>
    /// SkillKey from the sheet. Only positive values make DoAfterLoad look up a skill and register
    /// this entry with it.
    /// </summary>
    public int _skill_key;
    /// <summary>
    /// Both skill references are resolved in DoAfterLoad. The PvP one may stay null, and then
    /// GetSkillData always falls back to _skill_data.
    /// </summary>
    fcDataInfoSkill _skill_data;
    fcDataInfoSkill _skill_pvp_data;

    public fcDataInfoAbnormal()
    {
    }

    /// <summary>
    /// Returns the PvP skill only when is_pvp is requested and a PvP skill was found. Every other
    /// combination yields the regular skill, which stays null if SkillKey was not positive.
    /// </summary>
    public fcDataInfoSkill GetSkillData( bool is_pvp = false )
    {
        if( _skill_pvp_data == null )
        {
            return _skill_data;
        }

        if( is_pvp )
        {
            return _skill_pvp_data;
        }

        return _skill_data;
    }

    /// <summary>
    /// True for the three SkillIcon_* kinds, whether auto, buff or debuff.
    /// </summary>
    public bool p_is_skill_icon
	{
		get
		{
			if( this._icon_type == fcE_ABNORMAL_ICON_TYPE.SkillIcon_Auto ||
				this._icon_type == fcE_ABNORMAL_ICON_TYPE.SkillIcon_Buff ||
                this._icon_type == fcE_ABNORMAL_ICON_TYPE.SkillIcon_Debuff )
			{
				return true;
			}

			return false;
		}
	}

    /// <summary>
    /// True for both auto kinds, skill icon or abnormal icon.
    /// </summary>
    public bool p_is_auto_icon
    {
        get
        {
            if ( _icon_type == fcE_ABNORMAL_ICON_TYPE.SkillIcon_Auto ||
                _icon_type == fcE_ABNORMAL_ICON_TYPE.AbnormalIcon_Auto )
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// True for both buff kinds. Debuff and auto icons yield false.
    /// </summary>
    public bool p_is_buff_icon
	{
		get
		{
            if( _icon_type == fcE_ABNORMAL_ICON_TYPE.SkillIcon_Buff ||
                _icon_type == fcE_ABNORMAL_ICON_TYPE.AbnormalIcon_Buff )
			{
				return true;
			}

			return false;
		}
	}

    // call when data load
    public override bool Load( fcDataSheet dataSheet )
	{
        // Base columns are read first. A failure there stops this entry before any of its own
        // columns are read.
        if( !base.Load( dataSheet ) )
        {
            return false;
        }

        // load value

        string str = string.Empty;

        // 부가 효과 타입
        if( !dataSheet.GetData<string>( "AbnormalType", ref str, false ) )
        {
            return false;
        }
        // The name is mapped to an enum, and both None and Count reject the row, so the type must
        // map to a real value.
        _abnormal_type = fcDataType.GetAbnormalType( str );

        if( _abnormal_type == fcE_ABNORMAL_TYPE.None ||
            _abnormal_type == fcE_ABNORMAL_TYPE.Count )
        {
            PrintError( "AbnormalType is None", true );
            return false;
        }

        // Each required column aborts the load on a read failure, and fields assigned before that
        // point keep their values.
        if( !dataSheet.GetData<float>( "Value", ref _value, false ) )
        {
            return false;
        }

        if( !dataSheet.GetData<float>( "ValueLevel", ref _value_level, false ) )
        {
            return false;
        }

        if( !dataSheet.GetData<float>( "GradeValue", ref _grade_value, false ) )
        {
            return false;
        }


        int temp_rate_value = 0;    // 퍼센트 적용일 경우
        if( !dataSheet.GetData<int>( "RateValue", ref temp_rate_value, false ) )
        {
            return false;
        }

        // RateValue is an int in the sheet. It is widened to float so GetAbnormalValue can combine
        // it with the other amounts.
        _rate_value = (float)temp_rate_value;


        if( !dataSheet.GetData<float>( "Time", ref _time, false ) )
        {
            return false;
        }

        if( !dataSheet.GetData<int>( "StackCount", ref _stack_count, false ) )
        {
            return false;
        }

        if( !dataSheet.GetData<string>( "IconType", ref str, false ) )
        {
            return false;
        }
        _icon_type = fcDataType.GetAbnormalIcon( str );

        // 타입
        if( !dataSheet.GetData<string>( "ApplyType", ref str, false ) )
        {
            return false;
        }
        // ApplyType and MyApplyType reuse the abnormal-type mapping. ToGameText_Abnormal treats
        // None as no extra text and removes the matching placeholder.
        _apply_type = fcDataType.GetAbnormalType( str );


        if( !dataSheet.GetData<string>( "MyApplyType", ref str, false ) )
        {
            return false;
        }
        _my_apply_type = fcDataType.GetAbnormalType( str );

        if( !dataSheet.GetData<string>( "EffectFile", ref _effect, false ) )
        {
            return false;
        }

		if( !dataSheet.GetData<string>( "EffectPosition", ref str, false ) )
		{
			return false;
		}
			
        // 이펙트 마킹 포지션
        foreach ( fcEffectMarker.eMarkingPosition e in Enum.GetValues(typeof(fcEffectMarker.eMarkingPosition)))
        {
            // Names are compared exactly, and the loop does not break. If no name matches,
            // _effect_pos keeps its current value, which is Top on a new instance.
            if( str == e.ToString() )
            {
                _effect_pos = e;
            }
        }

        if( !dataSheet.GetData<int>( "StartSkillGrade", ref _apply_start_skill_grade, false ) )
        {
            return false;
        }

        if( !dataSheet.GetData<int>( "EndSkillGrade", ref _apply_end_skill_grade, false ) )
        {
            return false;
        }

        if( !dataSheet.GetData<string>( "Param1", ref _str_param1, false ) )
        {
            return false;
        }

        // Param1 means something different for each type, so it is decoded here after the shared
        // columns are read. Types not listed keep the raw text only.
        switch( _abnormal_type )
        {
            case fcE_ABNORMAL_TYPE.Dispel:
            case fcE_ABNORMAL_TYPE.Suicide:
                {
                    // Param1 is optional for these two. A parse failure only logs, so _param1 is
                    // left unchanged and the load continues.
                    if( _str_param1.Length > 0 )
                    {
                        try
                        {
                            _param1 = Convert.ToInt32( _str_param1 );
                        }
                        catch
                        {
                            PrintError( "Param value is error", true );
                        }
                    }
                }
                break;

            case fcE_ABNORMAL_TYPE.ConditionAbnormal:
                {
                    // The text names a list type. Count acts as the rejection value and fails the
                    // load.
                    fcE_ABNORMAL_LIST_TYPE list_type = fcDataType.GetAbnormalListType( _str_param1 );

                    if( list_type == fcE_ABNORMAL_LIST_TYPE.Count )
                    {
                        PrintError( "ConditionAbnormal error!!!", true );
                        return false;
                    }

                    // Stored as the enum's integer, so ToGameText_Abnormal can build a text key
                    // from it.
                    _param1 = (int)list_type;
                }
                break;

            case fcE_ABNORMAL_TYPE.RangeAbnormal:
                {
                    // Unlike Dispel and Suicide, RangeAbnormal requires Param1. An empty or
                    // non-numeric value fails the load, and so does a number of 0 or below such as
                    // -2.
                    try
                    {
                        _param1 = Convert.ToInt32( _str_param1 );
                    }
                    catch
                    {
                        PrintError( "Param value is error", true );
                        return false;
                    }

                    if( _param1 <= 0 )
                    {
                        PrintError( "Param value must be above 0.", true );
                        return false;
                    }

                    // Only RangeAbnormal turns this flag off. Every other type keeps the
                    // initializer's true.
                    _is_apply_live = false;
                }
                break;

            case fcE_ABNORMAL_TYPE.Immunity:
                {
                    if( _str_param1.Length > 0 )
                    {
                        // Tokens are split on commas without trimming, so spaces around a name
                        // become part of the token passed to the lookups.
                        string[] str_array = _str_param1.Split( ',' );

                        try
                        {
                            foreach( string str_param1 in str_array )
                            {
                                fcE_IMMUNITY_ABNORMAL_TYPE immu_ab = fcE_IMMUNITY_ABNORMAL_TYPE.None;

                                // Only the first token that names an immunity category is taken as
                                // the category. Once it is set, every later token is treated as an
                                // effect type. For "X,Stun,Stun", where X is a category name, X
                                // sets the category and Stun is added once.
                                if( _check_immunity_abnormal_type == fcE_IMMUNITY_ABNORMAL_TYPE.None )
                                {
                                    immu_ab = fcDataType.GetImmunityAbnormalType( str_param1 );

                                    if ( immu_ab != fcE_IMMUNITY_ABNORMAL_TYPE.None )
                                    {
                                        _check_immunity_abnormal_type = immu_ab;
                                    }
                                }

                                if( immu_ab == fcE_IMMUNITY_ABNORMAL_TYPE.None )
                                {
                                    fcE_ABNORMAL_TYPE ab_type = fcDataType.GetAbnormalType( str_param1 );

                                    // An unknown effect name only logs. The remaining tokens are
                                    // still processed and the load does not fail here.
                                    if( ab_type != fcE_ABNORMAL_TYPE.None )
                                    {
                                        if( !_check_immunity_abnormal_list.ContainsKey( ab_type ) )
                                        {
                                            _check_immunity_abnormal_list.Add( ab_type, ab_type );
                                        }
                                    }
                                    else
                                        PrintError( "abnormal type is error[Param1]", true );
                                }
                                
                            }

                        }
                        catch
                        {
                            // Any exception while processing the tokens rejects the row.
                            PrintError( "[Param1] value is error", true );
                            return false;
                        }
                    }


                }
                break;
        }

        // 적용 확률
        if( !dataSheet.GetData<int>( "RunRate", ref _run_rate, false ) )
        {
            return false;
        }

        // Scaled by 10 for storage. ToGameText_Abnormal multiplies by 0.1 to display it, so 35
        // becomes 350 here and 35.0 on screen.
        _run_rate *= 10;

        if( !dataSheet.GetData<int>( "SkillKey", ref _skill_key, false ) )
        {
            return false;
        }


        if( !dataSheet.GetData<string>( "Target", ref str, false ) )
        {
            return false;
        }
        // The target enum's name later forms the GT_ITEM_ABNORMAL_TAGET_ text key.
        _target_type = fcDataType.GetTargetType( str );


        // Only the four speed types are flagged to send stat info. The stat mapping on the next
        // step covers many more types.
        switch( _abnormal_type )
        {
            case fcE_ABNORMAL_TYPE.IncMoveSpeed:        // 이속 증가
            case fcE_ABNORMAL_TYPE.DecMoveSpeed:        // 이속 감소
            case fcE_ABNORMAL_TYPE.IncAttackSpeed:      // 공속 증가
            case fcE_ABNORMAL_TYPE.DecAttackSpeed:      // 공속 감소

                _send_stat_info_type = true;
                break;
        }
        _character_stat_type = ConvertAbnormalToStat( _abnormal_type );

        // Sets classification flags by type. Flags are only ever set to true here, so they rely on
        // the false defaults of a new instance. Cases with an empty body need no flag. A type that
        // is not listed reaches default, which logs an error but still lets Load return true.
        switch( _abnormal_type )
        {
            case fcE_ABNORMAL_TYPE.IncMoveSpeed:                        // 이속 %
            case fcE_ABNORMAL_TYPE.IncAttack:                           // 공격력 %
            case fcE_ABNORMAL_TYPE.IncAttackSpeed:                      // 공속
            case fcE_ABNORMAL_TYPE.IncDefense:                          // 방어력 %
            case fcE_ABNORMAL_TYPE.IncPoisonResistance:                 // 중독 저항
            case fcE_ABNORMAL_TYPE.IncBleedingResistance:               // 출혈 저항
            case fcE_ABNORMAL_TYPE.IncBurnResistance:                   // 화상 저항
            case fcE_ABNORMAL_TYPE.IncCurseResistance:                  // 저주 저항
                break;

            case fcE_ABNORMAL_TYPE.DecAttack:                           // 공격력 감소 %
            case fcE_ABNORMAL_TYPE.DecAttackSpeed:                      // 공속 감소 %
            case fcE_ABNORMAL_TYPE.DecDefense:                          // 방어력 %
            case fcE_ABNORMAL_TYPE.DecPoisonResistance:                 // 중독 저항
            case fcE_ABNORMAL_TYPE.DecBleedingResistance:               // 출혈 저항
            case fcE_ABNORMAL_TYPE.DecBurnResistance:                   // 화상 저항
            case fcE_ABNORMAL_TYPE.DecCurseResistance:                  // 저주 저항
                _is_minus_value = true;
                break;

            case fcE_ABNORMAL_TYPE.DecMoveSpeed:                        // 이동 속도 감소 %
                _is_minus_value = true;
                _is_crowd_control_abnormal = true;
                break;

            case fcE_ABNORMAL_TYPE.CriticalChance:                      // 치명타 확률
                break;

            case fcE_ABNORMAL_TYPE.CriticalDamage:                      // 치명타 데미지
                break;

            case fcE_ABNORMAL_TYPE.NormalEvade:                         // 회피
                break;

            case fcE_ABNORMAL_TYPE.DecSkillCooltime:                    // 스킬 쿨타임 감소     PVE Only
                break;

            case fcE_ABNORMAL_TYPE.DecShortDamage:                      // 근거리 피해 감소
                break;

            case fcE_ABNORMAL_TYPE.DecLongDamage:                       // 원거리 피해 감소
                break;

            case fcE_ABNORMAL_TYPE.DecCCAbnormalTime:                   // 군중 제어 시간 감소  PVE Only
                break;

            case fcE_ABNORMAL_TYPE.HP:                                  // HP
                break;

            case fcE_ABNORMAL_TYPE.Mana:                                // 원기
                break;

            case fcE_ABNORMAL_TYPE.RecoveryMana:                        // 원기 회복
                break;

            case fcE_ABNORMAL_TYPE.DecUseMana:                          // 소모 원기 감소
                break;

            case fcE_ABNORMAL_TYPE.DefensePenetration:                  // 방어력 무시
                break;

            case fcE_ABNORMAL_TYPE.CriticalChanceResistance:            // 치명타 확률 저항
                break;

            case fcE_ABNORMAL_TYPE.CriticalDamageResistance:            // 치명타 데미지 저항
                break;

            case fcE_ABNORMAL_TYPE.PoisonAddDamage:                     // 중독 데미지 증가
                break;

            case fcE_ABNORMAL_TYPE.BleedingAddDamage:                   // 출혈 데미지 증가
                break;

            case fcE_ABNORMAL_TYPE.BurnAddDamage:                       // 화상 데미지 증가
                break;

            case fcE_ABNORMAL_TYPE.CurseAddDamage:                      // 저주 데미지 증가
                break;

            case fcE_ABNORMAL_TYPE.AddHeroDamage:                       // 플레이어 피해 증가     PVE Only
                break;

            case fcE_ABNORMAL_TYPE.DecHeroDamage:                       // 플레이어 피해 감소     PVE Only
                break;

            case fcE_ABNORMAL_TYPE.AttributeCriticalChance:             // 전체 속성 치명타 확률
                break;

            case fcE_ABNORMAL_TYPE.AttributeCriticalDamage:             // 전체 속성 치명타 데미지
                break;

            case fcE_ABNORMAL_TYPE.AddMonsterDamage:                    // 몬스터 피해 증가       PVE Only
                break;

            case fcE_ABNORMAL_TYPE.DecMonsterDamage:                    // 몬스터 피해 감소       PVE Only
                break;

			case fcE_ABNORMAL_TYPE.Snare:                               // 속박
            case fcE_ABNORMAL_TYPE.Blind:                               // 혼란
            case fcE_ABNORMAL_TYPE.Silence:                             // 침묵
            case fcE_ABNORMAL_TYPE.Sleep:                               // 수면
            case fcE_ABNORMAL_TYPE.Stun:                                // 기절
            case fcE_ABNORMAL_TYPE.Ice:                                 // 동결
                _is_character_disable_abnormal = true;
                _is_crowd_control_abnormal = true;
                break;

            case fcE_ABNORMAL_TYPE.PlusHp:                              // HP 회복
            case fcE_ABNORMAL_TYPE.PlusMana:                            // 원기 회복
            case fcE_ABNORMAL_TYPE.DotDamage:                           // 피해 받는 상태
            case fcE_ABNORMAL_TYPE.Poison:                              // 중독
            case fcE_ABNORMAL_TYPE.Bleeding:                            // 출혈
            case fcE_ABNORMAL_TYPE.Burn:                                // 화상
            case fcE_ABNORMAL_TYPE.Curse:                               // 저주
                // The per-second flag needs a positive duration. With _time at 0 or below, these
                // types are not flagged.
                if (_time > 0)
                {
                    _apply_per_second_abnormal = true;
                }
                break;



            case fcE_ABNORMAL_TYPE.Summon:                               // 소환
            case fcE_ABNORMAL_TYPE.Dispel:                              // 해제
            case fcE_ABNORMAL_TYPE.ConditionAbnormal:                   // 상태에 걸려있으면
            case fcE_ABNORMAL_TYPE.Invincible:                          // 무적
            case fcE_ABNORMAL_TYPE.Immunity:                            // 면역
            case fcE_ABNORMAL_TYPE.RangeAbnormal:                       // 주변에
            case fcE_ABNORMAL_TYPE.AIOrder:                             // AI 명령
            case fcE_ABNORMAL_TYPE.Suicide:                             // 자살
            case fcE_ABNORMAL_TYPE.AddAggro:                            // 어그로 증가     PVE Only
                break;

            case fcE_ABNORMAL_TYPE.Provoke:                             // 도발     PVE Only

                _is_crowd_control_abnormal = true;
                break;

            case fcE_ABNORMAL_TYPE.SetValue:                            // 수치 고정       PVE Only

                _not_remove_buff = true;
                break;

            case fcE_ABNORMAL_TYPE.SetAgentObject:                      // 에이전트 변경     PVE Only
                break;

            case fcE_ABNORMAL_TYPE.Hide:                                // 투명
                break;

            case fcE_ABNORMAL_TYPE.Fear:

                _is_crowd_control_abnormal = true;
                break;

            default:

                    {
                        PrintError( "Can not find abnormal type : " + _abnormal_type.ToString(), true );
                    }
                    break;
        }

        return true;
    }

    // 면역 가능한 효과인지(because of 도트뎀) 적용 시간이 있거나(기절, 공속감소 같은 released 가 없는 것)
    public bool IsEnableImmunity()
    {
        // A non-zero duration, positive or negative, always allows immunity.
        if( this._time != 0.0f )
        {
            return true;
        }

        // With no duration, only the five damage-over-time types are excluded. A zero-time Poison
        // returns false, while a zero-time Stun returns true.
        if ( this._abnormal_type != fcE_ABNORMAL_TYPE.DotDamage &&
            this._abnormal_type != fcE_ABNORMAL_TYPE.Poison &&
            this._abnormal_type != fcE_ABNORMAL_TYPE.Bleeding &&
            this._abnormal_type != fcE_ABNORMAL_TYPE.Burn &&
            this._abnormal_type != fcE_ABNORMAL_TYPE.Curse )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Starts from _value, or from _rate_value when that is non-zero. The grade bonus is
    /// (skill_grade - _apply_start_skill_grade) * _grade_value. Example: _value 10, _value_level 2,
    /// _grade_value 1, start grade 1, grade 3, level 4 gives a bonus of 2 and a result of 10 + (2 +
    /// 2) * 3 = 22. With _rate_value 5 instead, the result is 5 + 2 + 2 * 3 = 13.
    /// </summary>
    public float GetAbnormalValue( int skill_grade, int skill_level )
    {
        float abValue = _value;

        if(_rate_value != 0)
        {
            abValue = _rate_value;
        }

        if( _grade_value != 0.0f || _value_level != 0.0f )
        {
            float gradeValue = 0;

            if( _grade_value != 0.0f )
            {
                gradeValue = (skill_grade - _apply_start_skill_grade)*_grade_value;
            }

            if(_rate_value != 0)
            {
                // In rate mode the grade bonus is added once, not per level, and only _value_level
                // is multiplied by the levels above 1.
                abValue += gradeValue;

                if(_value_level != 0)
                {
                    abValue += (_value_level * (skill_level - 1));
                }
            }
            else
            {
                // Here the grade bonus is multiplied by the level term. At skill level 1, neither
                // grade nor level changes the result.
                abValue += ((_value_level+gradeValue) * (skill_level - 1));
            }
        }

        return abValue;
    }

    /// <summary>
    /// Both bounds are inclusive. A range of 2 to 4 accepts grades 2, 3 and 4.
    /// </summary>
    public bool IsEnableGrade( int grade )
    {
        if( grade >= _apply_start_skill_grade && grade <= _apply_end_skill_grade )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks a template by type or by entry key, then fills its placeholders with Replace calls. A
    /// placeholder missing from the template is left as it is. It returns an empty string when no
    /// text results, and prefixes the lozenge emoticon only when use_lozenge is true.
    /// </summary>
    public string ToGameText_Abnormal(int hero_level, int skill_level = 1, int skill_grade = 1, bool use_lozenge = true)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        if (this._abnormal_type == fcE_ABNORMAL_TYPE.Dispel)
        {
            // _param1 == 1 selects the first Dispel text. Any other value, including 0, uses the
            // second key.
            if (this._param1 == 1)
            {
                sb.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_ABNORMAL_TYPE_Dispel_Bed", true ) );
            }
            else
            {
                sb.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_ABNORMAL_TYPE_Dispel_Good", true ) );
            }
        }
        else if (this._abnormal_type == fcE_ABNORMAL_TYPE.ConditionAbnormal)
        {
            if (this._time > 0)
            {
                // The {Time} placeholder in this template is filled now with one decimal, before
                // the sub-entry texts are appended.
                sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_ConditionAbnormal_" + this._param1.ToString() + "_time", true));
                sb.Replace("{Time}", this._time.ToString("F1"));
            }
            else
            {
                sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_ConditionAbnormal_" + this._param1.ToString(), true) + " ");
            }

            // Sub-entry texts come from the same method without a lozenge and already have their
            // own placeholders filled. Only sub-entries whose grade range includes skill_grade are
            // added.
            foreach (fcDataInfoAbnormal abnormal in this._sub_abnormal_list)
            {
                if (abnormal.IsEnableGrade(skill_grade))
                {
                    sb.Append(abnormal.ToGameText_Abnormal(hero_level, skill_level, skill_grade, false));
                }

            }
        }
        else if (this._abnormal_type == fcE_ABNORMAL_TYPE.Summon)
        {
            string monster_text = string.Empty;
            // Summon text is built from the summoned character's first skill, and the PvP list is
            // never used from here. A failed lookup leaves the builder empty, so the method later
            // returns an empty string.
            if (this.ToGameText_Summon(skill_level, skill_grade, false, use_lozenge, ref monster_text))
            {
                sb.Append(monster_text);
            }
        }
        else if ( fcSingleton<fcGameText>.Instance.IsHasText( "GT_ITEM_ABNORMAL_TYPE_" + this._key.ToString() ) )
        {
            // A text keyed by this entry's own key takes precedence over the generic per-type
            // text.
            sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_TYPE_" + this._key.ToString(), true));
        }
        else
        {
            sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_TYPE_" + this._abnormal_type.ToString(), true));
        }



        // Grade 0 is treated as 1 before the value is computed, so the grade bonus is measured as
        // if grade 1 were passed.
        if (skill_grade == 0)
        {
            skill_grade = 1;
        }

        float abValue = GetAbnormalValue(skill_grade, skill_level);

        // A non-zero _rate_value forces percent formatting. Otherwise the stat type decides.
        string value = GetValueString(this._abnormal_type, abValue, !(_rate_value == 0.0f));

        // Because && binds tighter than ||, the value is highlighted when it scales by level or
        // grade, or when both range bounds differ from 1 and the maximum grade.
        if (this._value_level != 0.0f || _grade_value != 0.0f || this._apply_start_skill_grade != 1 && this._apply_end_skill_grade != fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
        {
            // The value is wrapped in colour markup tags for the UI text.
            sb.Replace("{Value}", "[00ff00]" +value + "[-]");
        }
        else
        {
            sb.Replace("{Value}", value);
        }

        // Fills any {Time} still present with the absolute duration in default formatting. The
        // timed ConditionAbnormal template was already filled with one decimal.
        sb.Replace("{Time}", Mathf.Abs(this._time).ToString());

        // For None, the placeholder is removed instead of being left visible.
        if (this._my_apply_type != fcE_ABNORMAL_TYPE.None)
        {
            sb.Replace("{MyApplyType}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_MYAPPLY_" + this._my_apply_type.ToString(), true));
        }
        else
        {
            sb.Replace("{MyApplyType}", string.Empty);
        }

        if (this._apply_type != fcE_ABNORMAL_TYPE.None)
        {
            sb.Replace("{ApplyType}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_APPLY_" + this._apply_type.ToString(), true));
        }
        else
        {
            sb.Replace("{ApplyType}", string.Empty);
        }

        // Per-second effects use the damage-over-time duration wording, and other effects use the
        // generic seconds wording. With no positive duration the placeholder is dropped.
        if (this._time > 0)
        {
            if( _apply_per_second_abnormal )
            {
                sb.Replace("{InTime}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_DOT_TIME", true).Replace("{Time}", Mathf.Abs(this._time).ToString()));
            }
            else if( this._abnormal_type != fcE_ABNORMAL_TYPE.Summon )
            {
                sb.Replace("{InTime}", fcSingleton<fcGameText>.Instance.GetText("GT_InTime_Seconds", true).Replace("{Value}", Mathf.Abs(this._time).ToString()));
            }
        }
        else
        {
            sb.Replace("{InTime}", string.Empty);
        }

        sb.Replace("{Target}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_TAGET_" + this._target_type.ToString(), true));

        // Undoes the x10 storage scaling from Load, so 350 becomes 35.0.
        float rate = this._run_rate * 0.1f;

        // Below 100 the chance is shown with one decimal, for example 35.0. At 100 or more the
        // placeholder is simply removed.
        if( rate < 100.0f )
        {
            sb.Replace("{Run_Rate}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_RUN_RATE", true).Replace("{Rate}", rate.ToString("F1")));
        }
        else
        {
            sb.Replace("{Run_Rate}", string.Empty);
        }

        // Checked before the suffixes are appended, so an empty template never gains stack text,
        // crowd-control text or the lozenge.
        if (sb.Length <= 0)
        {
            return string.Empty;
        }

        // Only counts above 1 are mentioned, and {count} is replaced across the whole text.
        if (this._stack_count > 1)
        {
            sb.Append(" ");
            sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SKILL_ABNORMAL_STATCK", true));
            sb.Replace("{count}", this._stack_count.ToString());
        }

        if (this._is_crowd_control_abnormal)
        {
            sb.Append(" ");
            sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ABNORMAL_CROWD_CONTROL", true));
        }

        // The lozenge is added once at the front. Recursive calls pass false, so sub-entry texts
        // do not repeat it.
        return (use_lozenge ? fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) : string.Empty) + sb.ToString();
    }

    /// <summary>
    /// Each increase/decrease pair maps to the same stat, so the direction is not carried in the
    /// result. The remaining stat types map one-to-one by name, and every other effect type yields
    /// None.
    /// </summary>
    public static fcE_CHARACTER_STAT_TYPE ConvertAbnormalToStat( fcE_ABNORMAL_TYPE abn_type )
    {
        fcE_CHARACTER_STAT_TYPE result = fcE_CHARACTER_STAT_TYPE.None;

        switch (abn_type)
        {
            case fcE_ABNORMAL_TYPE.IncMoveSpeed:
            case fcE_ABNORMAL_TYPE.DecMoveSpeed:
                {
                    result = fcE_CHARACTER_STAT_TYPE.MoveSpeed;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncAttack:
            case fcE_ABNORMAL_TYPE.DecAttack:
                {
                    result = fcE_CHARACTER_STAT_TYPE.Attack;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncAttackSpeed:
            case fcE_ABNORMAL_TYPE.DecAttackSpeed:
                {
                    result = fcE_CHARACTER_STAT_TYPE.AttackSpeed;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncDefense:
            case fcE_ABNORMAL_TYPE.DecDefense:
                {
                    result = fcE_CHARACTER_STAT_TYPE.Defense;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncPoisonResistance:
            case fcE_ABNORMAL_TYPE.DecPoisonResistance:
                {
                    result = fcE_CHARACTER_STAT_TYPE.PoisonResistance;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncBleedingResistance:
            case fcE_ABNORMAL_TYPE.DecBleedingResistance:
                {
                    result = fcE_CHARACTER_STAT_TYPE.BleedingResistance;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncBurnResistance:
            case fcE_ABNORMAL_TYPE.DecBurnResistance:
                {
                    result = fcE_CHARACTER_STAT_TYPE.BurnResistance;
                }
                break;

            case fcE_ABNORMAL_TYPE.IncCurseResistance:
            case fcE_ABNORMAL_TYPE.DecCurseResistance:
                {
                    result = fcE_CHARACTER_STAT_TYPE.CurseResistance;
                }
                break;


            case fcE_ABNORMAL_TYPE.CriticalChance:
                result = fcE_CHARACTER_STAT_TYPE.CriticalChance;
                break;

            case fcE_ABNORMAL_TYPE.CriticalDamage:
                result = fcE_CHARACTER_STAT_TYPE.CriticalDamage;
                break;

            case fcE_ABNORMAL_TYPE.NormalEvade:
                result = fcE_CHARACTER_STAT_TYPE.NormalEvade;
                break;

            case fcE_ABNORMAL_TYPE.DecSkillCooltime:
                result = fcE_CHARACTER_STAT_TYPE.DecSkillCooltime;
                break;

            case fcE_ABNORMAL_TYPE.DecShortDamage:
                result = fcE_CHARACTER_STAT_TYPE.DecShortDamage;
                break;

            case fcE_ABNORMAL_TYPE.DecLongDamage:
                result = fcE_CHARACTER_STAT_TYPE.DecLongDamage;
                break;

            case fcE_ABNORMAL_TYPE.DecCCAbnormalTime:
                result = fcE_CHARACTER_STAT_TYPE.DecCCAbnormalTime;
                break;

            case fcE_ABNORMAL_TYPE.HP:
                result = fcE_CHARACTER_STAT_TYPE.HP;
                break;

            case fcE_ABNORMAL_TYPE.Mana:
                result = fcE_CHARACTER_STAT_TYPE.Mana;
                break;

            case fcE_ABNORMAL_TYPE.RecoveryMana:
                result = fcE_CHARACTER_STAT_TYPE.RecoveryMana;
                break;

            case fcE_ABNORMAL_TYPE.DecUseMana:
                result = fcE_CHARACTER_STAT_TYPE.DecUseMana;
                break;

            case fcE_ABNORMAL_TYPE.DefensePenetration:
                result = fcE_CHARACTER_STAT_TYPE.DefensePenetration;
                break;

            case fcE_ABNORMAL_TYPE.CriticalChanceResistance:
                result = fcE_CHARACTER_STAT_TYPE.CriticalChanceResistance;
                break;

            case fcE_ABNORMAL_TYPE.CriticalDamageResistance:
                result = fcE_CHARACTER_STAT_TYPE.CriticalDamageResistance;
                break;

            case fcE_ABNORMAL_TYPE.PoisonAddDamage:
                result = fcE_CHARACTER_STAT_TYPE.PoisonAddDamage;
                break;

            case fcE_ABNORMAL_TYPE.BleedingAddDamage:
                result = fcE_CHARACTER_STAT_TYPE.BleedingAddDamage;
                break;

            case fcE_ABNORMAL_TYPE.BurnAddDamage:
                result = fcE_CHARACTER_STAT_TYPE.BurnAddDamage;
                break;

            case fcE_ABNORMAL_TYPE.CurseAddDamage:
                result = fcE_CHARACTER_STAT_TYPE.CurseAddDamage;
                break;

            case fcE_ABNORMAL_TYPE.AddHeroDamage:
                result = fcE_CHARACTER_STAT_TYPE.AddHeroDamage;
                break;

            case fcE_ABNORMAL_TYPE.DecHeroDamage:
                result = fcE_CHARACTER_STAT_TYPE.DecHeroDamage;
                break;

            case fcE_ABNORMAL_TYPE.AttributeCriticalChance:
                result = fcE_CHARACTER_STAT_TYPE.AttributeCriticalChance;
                break;

            case fcE_ABNORMAL_TYPE.AttributeCriticalDamage:
                result = fcE_CHARACTER_STAT_TYPE.AttributeCriticalDamage;
                break;

            case fcE_ABNORMAL_TYPE.AddMonsterDamage:
                result = fcE_CHARACTER_STAT_TYPE.AddMonsterDamage;
                break;

            case fcE_ABNORMAL_TYPE.DecMonsterDamage:
                result = fcE_CHARACTER_STAT_TYPE.DecMonsterDamage;
                break;
        }

        return result;

    }

    /// <summary>
    /// Only the magnitude is formatted. Types with no stat mapping are shown as an integer
    /// truncated toward zero regardless of apply_percent_value, so -12.7 becomes "12".
    /// </summary>
    public static string GetValueString( fcE_ABNORMAL_TYPE abn_type, float value , bool apply_percent_value = false)
    {
        fcE_CHARACTER_STAT_TYPE stat_type = ConvertAbnormalToStat( abn_type );

        //스킬 데이터에는 -로 되어 있을수 도 있기 때문에 +로 변환
        value = Mathf.Abs(value);

        if (stat_type != fcE_CHARACTER_STAT_TYPE.None)
        {
            return GetStatValueString(stat_type, value, apply_percent_value);
        }

        return ((int)value).ToString();
    }

    /// <summary>
    /// Overload for callers that already have a stat type. It skips the mapping and formats only
    /// the magnitude.
    /// </summary>
    public static string GetValueString(fcE_CHARACTER_STAT_TYPE stat_type, float value, bool apply_percent_value = false)
    {
        //스킬 데이터에는 -로 되어 있을수 도 있기 때문에 +로 변환
        value = Mathf.Abs(value);

        return GetStatValueString(stat_type, value, apply_percent_value);

    }

    /// <summary>
    /// Percent output uses one decimal, so 12.34 gives "12.3%". Otherwise the value is truncated
    /// toward zero, so 12.9 gives "12".
    /// </summary>
    public static string GetStatValueString(fcE_CHARACTER_STAT_TYPE stat_type, float stat_value, bool apply_percent_value = false)
    {
        if (apply_percent_value || fcDataManager.IsPercentValue(stat_type))
        {
            System.Text.StringBuilder strTemp = new System.Text.StringBuilder();
            strTemp.Append(stat_value.ToString("F1"));
            strTemp.Append("%");
            return strTemp.ToString();
        }

        return ((int)stat_value).ToString();
    }

    /// <summary>
    /// Formats percent_value with one decimal and a percent sign, so 7.26 gives "7.3%".
    /// </summary>
    public static string GetPercentValueString(fcE_CHARACTER_STAT_TYPE stat_type, int value, float percent_value)
    {
        System.Text.StringBuilder strTemp = new System.Text.StringBuilder();
        strTemp.Append(percent_value.ToString("F1"));
        strTemp.Append("%");
        return strTemp.ToString();
    }

    /// <summary>
    /// Resolves keys through the data manager, so the skill and abnormal tables it reads from must
    /// already be loaded. It returns false when a referenced skill or sub-entry is missing or not
    /// allowed.
    /// </summary>
    public override bool DoAfterLoad()
    {
        // 연관 스킬 찾기

        if (this._skill_key > 0)
        {
            // A null PvP skill is accepted. Only a missing regular skill rejects the entry.
            this._skill_pvp_data = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPSkill(_skill_key);
            this._skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skill_key, fcE_DATAINFO_TYPE.Skill);

            if (this._skill_data == null)
            {
                PrintError("Can not find [SkillKey]. : " + _skill_key, true);
                return false;
            }


            // Non-PvP entries register with the regular skill, replacing any entry with the same
            // _key so that repeated loads do not duplicate it.
            if ( !_is_pvp )
            {
                // Duplicate check
                fcDataInfoAbnormal tempAbnormalInfo = _skill_data._abnormal_list.Find( ( item ) => { return item._key == _key; } );
                if ( tempAbnormalInfo != null )
                {
                    _skill_data._abnormal_list.Remove( tempAbnormalInfo );
                }
                _skill_data._abnormal_list.Add( this );
            }

            // Whenever a PvP skill exists, this entry is registered in its list too, whether or
            // not _is_pvp is set, again replacing any entry with the same _key.
            if( _skill_pvp_data != null )
            {
                // Duplicate check
                fcDataInfoAbnormal tempAbnormalInfoPVP = _skill_pvp_data._abnormal_list.Find( ( item ) => { return item._key == _key; } );
                if ( tempAbnormalInfoPVP != null )
                {
                    _skill_pvp_data._abnormal_list.Remove( tempAbnormalInfoPVP );
                }
                _skill_pvp_data._abnormal_list.Add( this );
            }
        }

        // For these three types, _value and _value_level hold keys of other entries, truncated to
        // int. A key of 0 or less means no sub-entry for that column.
        if (this._abnormal_type == fcE_ABNORMAL_TYPE.ConditionAbnormal || this._abnormal_type == fcE_ABNORMAL_TYPE.Suicide || _abnormal_type == fcE_ABNORMAL_TYPE.RangeAbnormal)
        {
            if (this._value > 0)
            {
                fcDataInfoAbnormal abnormalInfo = null;

                // PvP entries look in the PvP table first and fall back to the regular table when
                // the key is not found there.
                if ( _is_pvp )
                {
                    abnormalInfo = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPAbnormal( (int)this._value );
                }

                if( abnormalInfo == null )
                {
                    abnormalInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>( (int)this._value, fcE_DATAINFO_TYPE.Abnormal );
                }

                if (abnormalInfo == null)
                {
                    PrintError("[Value][AbnormalKey] can not be found. : " + ((int)this._value), true);
                    return false;
                }

                // A sub-entry must not itself be attached to a skill, and such a reference fails
                // the load.
                if (abnormalInfo._skill_data != null)
                {
                    PrintError("[Value][AbnormalKey] can not have skill data. : " + ((int)this._value), true);
                    return false;
                }

                // The _value entry is added before the _value_level entry, which fixes the order
                // in which their texts are appended.
                this._sub_abnormal_list.Add(abnormalInfo);

            }

            if ((int)this._value_level > 0)
            {
                fcDataInfoAbnormal abnormalInfo = null;

                if ( _is_pvp )
                {
                    abnormalInfo = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPAbnormal( (int)this._value_level );
                }

                if( abnormalInfo == null )
                {
                    abnormalInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>( (int)this._value_level, fcE_DATAINFO_TYPE.Abnormal );
                }
    
                if (abnormalInfo == null)
                {
                    PrintError("[ValueLevel][AbnormalKey] can not be found. : " + ((int)this._value_level), true);
                    return false;
                }

                if (abnormalInfo._skill_data != null)
                {
                    PrintError("[ValueLevel][AbnormalKey] can not have skill data. : " + ((int)this._value_level), true);
                    return false;
                }

                this._sub_abnormal_list.Add(abnormalInfo);

            }

            // Equal keys only log an error. Both lookups still added the same entry, so it appears
            // twice in _sub_abnormal_list.
            if ( this._value > 0 && (int)this._value == (int)this._value_level)
            {
                PrintError("[Value] and [RateValue] are same.", true);
            }

        }

        return true;
    }

    // 마지막에 call 되는 함수
    public override bool DoSubAfterLoad()
    {
        // A zero bound means unset: start becomes 1 and end becomes the maximum grade, so an entry
        // with both bounds at 0 applies to every grade.
        if( _apply_start_skill_grade == 0 )
        {
            _apply_start_skill_grade = 1;
        }

        if( _apply_end_skill_grade == 0 )
        {
            _apply_end_skill_grade = fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade;
        }

        return true;
    }

    /// <summary>
    /// Returns false only when the type is not Summon or the character key in _value is not found,
    /// and then return_string is left untouched. Otherwise it returns true, with an empty string
    /// when the character is not a skill monster or has no base skills.
    /// </summary>
    public bool ToGameText_Summon( int skill_level, int skill_grade, bool is_pvp, bool use_lozenge, ref string return_string )
    {
        System.Text.StringBuilder monster_text = new System.Text.StringBuilder();
        if ( _abnormal_type != fcE_ABNORMAL_TYPE.Summon )
            return false;

        fcDataInfoCharacter summon_monster_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( (int)_value, fcE_DATAINFO_TYPE.Character );
        if ( summon_monster_info == null )
            return false;

        // The is_pvp flag only chooses which base skill list of the summoned character is read.
        List<fcDataInfoSkill> skill_data_list = is_pvp? summon_monster_info._base_pvp_skill_list : summon_monster_info._base_skill_list;
        if ( summon_monster_info.p_is_skill_monster && skill_data_list.Count > 0 )
        {
            // Only the first base skill is described. skill_level is passed for both level
            // arguments, and _time is forwarded unchanged.
            string skill_text = skill_data_list[ 0 ].ToGameText_SkillMonster( skill_level, skill_level, skill_grade, _time );
            if ( skill_text.Length > 0 )
            {
                if( use_lozenge )
                    monster_text.Append( fcSingleton<fcUIManager>.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Lozenge ) );

                monster_text.Append( skill_text );
                // Each described summon ends with a newline.
                monster_text.Append( "\n" );
            }
        }

        return_string = monster_text.ToString();
        return true;
    }
}
