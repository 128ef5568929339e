using UnityEngine;
using System;
using System.Collections.Generic;

public class fcCharacterStat
{
	float			_max_hp ;
	float			_max_mana ;

	// 계산에 의해 변화되는 옵션값은 별도의 Class로 ;
	float[]		_stat_list = new float[(int)fcE_CHARACTER_STAT_TYPE.Count];

	public fcCharacterStat()
	{
		Reset() ;	// float 형식은 기본값으로 0으로 초기화

		_max_hp = 0.0f ;
		_max_mana = 0.0f ;
	}

	public float GetStatValue( fcE_CHARACTER_STAT_TYPE stat_type )
	{
		return _stat_list[ ( int )stat_type ] ;
	}

	public float GetStatValue( int stat_type )
	{
		return _stat_list[ stat_type ] ;
	}

	public fcCharacterStat Copy()
	{
		fcCharacterStat cs = ( fcCharacterStat )MemberwiseClone() ;
		// MemberwiseClone would share the array with the source, so the copy gets its own array
		// before the values are copied in.
		cs._stat_list = new float[(int)fcE_CHARACTER_STAT_TYPE.Count];
		_stat_list.CopyTo( cs._stat_list, 0 ) ;

		return cs ;
	}

	public void Reset()
	{
		for( int loop = 0 ; loop < _stat_list.Length ; ++loop )
		{
			_stat_list[ loop ] = 0.0f ;
		}
	}

	// 기본 설정값 적용
	public void SetStates( fcDataInfoCharacter data_character ,int level )
	{
		// The list is cleared first, so every slot not set below ends at zero and earlier bonuses
		// are lost.
		Reset() ;

		// Level 1 gets the raw data values. Each further level adds one per-level step, so hp 100
		// with 20 per level at level 5 gives 100 + 20 * 4 = 180.
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.HP]	= data_character._hp + ( data_character._level_stat._hp_per_level * ( level - 1 ) ) ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.Mana] = data_character._level_stat._base_mana ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.RecoveryMana] = data_character._level_stat._base_recovery_mana ;
		
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.Attack] = data_character._attack + ( data_character._level_stat._attack_per_level * ( level - 1 ) ) ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.Defense] = data_character._defense + ( data_character._level_stat._defense_per_level * ( level - 1 ) ) ;
		// CriticalRate and HitRate start at a fixed 100 here rather than coming from the character
		// data.
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.CriticalRate] = 100.0f ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.HitRate] = 100.0f ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.CriticalChance] = data_character._level_stat._base_critical_chance ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.CriticalDamage] = data_character._level_stat._base_critical_damage ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.DecShortDamage] = data_character._level_stat._base_dec_short_damage ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.DecLongDamage] = data_character._level_stat._base_dec_long_damage ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.PoisonResistance] = data_character._level_stat._base_poison_resistance ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.BleedingResistance] = data_character._level_stat._base_bleeding_resistance ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.BurnResistance] = data_character._level_stat._base_burn_resistance ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.CurseResistance] = data_character._level_stat._base_curse_resistance ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.AttributeCriticalChance] = data_character._level_stat._base_attribute_critical_chance ;
		_stat_list[(int)fcE_CHARACTER_STAT_TYPE.AttributeCriticalDamage] = data_character._level_stat._base_attribute_critical_damage ;
	}

	// 옵션을 적용
	public void ApplyAddStates( fcCharacterStat add_stat )
	{
		// Adds slot by slot with no scaling. Calling this twice with the same source doubles the
		// bonus.
		for( int loop = 0 ; loop < _stat_list.Length ; ++loop )
		{
			_stat_list[ loop ] += add_stat.GetStatValue( loop ) ;
		}
	}

	public void AddStat( fcE_CHARACTER_STAT_TYPE stat_type , float stat_value , bool is_set )
	{
		// With is_set false the value is subtracted, so the same call with the same value undoes
		// an earlier add.
		if( !is_set )
		{
			stat_value = -stat_value ;
		}

		_stat_list[ ( int )stat_type ] += stat_value ;
	}

	public void SetStat( fcE_CHARACTER_STAT_TYPE stat_type , float stat_value )
	{
		_stat_list[ ( int )stat_type ] = stat_value ;
	}

	// Base Stat을 포함해 비율을 계산후 적용
	// 즉, stat의 값은 비율의 크기로 누적되어 BaseStat에 곱해서 적용
	public void ApplyRateStates( fcCharacterStat base_stat, fcCharacterStat rate_stat )
	{
		// The rates are read from rate_stat but scaled by base_stat, so base_stat should hold the
		// values before any bonuses are applied. A zero rate leaves the slot untouched.
		for( int loop = 0 ; loop < _stat_list.Length ; ++loop )
		{
			fcE_CHARACTER_STAT_TYPE		stat_type = ( fcE_CHARACTER_STAT_TYPE )loop ; 
			float		fRate = rate_stat.GetStatValue( loop ) ;

			if( fRate != 0.0f )
			{
				if( fcDataManager.IsPercentValue( stat_type ) )
				{
					_stat_list[ loop ] += fRate ;
				}
				else
				{
					// Non-percent stats add the rate as a percent of the base value, rounded up.
					// Example: base Attack 250 with rate 10 adds CeilToInt(25.0) = 25, and base
					// 255 adds CeilToInt(25.5) = 26. Percent-type stats take the rate as a flat
					// addition instead.
					_stat_list[ loop ] += Mathf.CeilToInt( base_stat.GetStatValue( loop ) * fRate * 0.01f ) ;
				}
				
			}
		}
	}
	
	public void SetMaxState( float max_hp , float max_mana )
	{
		// A value of zero or below means "keep the current maximum", so either stat can be set on
		// its own.
		if( max_hp > 0.0f )
		{
			// Max Hp설정 및 Base Hp는 맥스로 설정하여 게임중 휘발되도록 조정
			_stat_list[(int)fcE_CHARACTER_STAT_TYPE.HP] = max_hp ;
			_max_hp = max_hp ;			// 옵션개편으로 옵션 장착/ 해제시 최대값을 따로 보관
		}
		
		if( max_mana > 0.0f )
		{
			// Max Mana설정 및 Base Mana는 맥스로 설정하여 게임중 휘발되도록 조정	
			_stat_list[(int)fcE_CHARACTER_STAT_TYPE.Mana] = max_mana ;
			_max_mana = max_mana ;		// 옵션개편으로 옵션 장착/ 해제시 최대값을 따로 보관
		}
	}

	public void ResetMaxState()
	{
		_max_hp = 0.0f ;		// 옵션개편으로 옵션 장착/ 해제시 최대값을 따로 보관
		_max_mana = 0.0f ;		// 옵션개편으로 옵션 장착/ 해제시 최대값을 따로 보관
	}

	// 적이 나타 났을때 Hp등이 네트워크 값으로 설정되어있는 경우 변경하기 위한 함수
	public void SetNetworkValue()
	{
		if( _max_hp > 0.0f )
		{
			// Only a stored value above zero is put back. After ResetMaxState both values are
			// zero, so this call changes nothing until SetMaxState runs again.
			_stat_list[(int)fcE_CHARACTER_STAT_TYPE.HP] = _max_hp ;
		}
		
		if( _max_mana > 0.0f )
		{
			_stat_list[(int)fcE_CHARACTER_STAT_TYPE.Mana] = _max_mana ;
		}
	}
}
