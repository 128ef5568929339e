/*
 * Holds record types filled from data sheet rows: an item option that rolls, clamps, formats and
 * compares stat values, and a main quest that loads its texts and registers itself once loading is
 * done. Each Load first runs the base load, then reads named columns in order and returns false on
 * the first column it cannot read. Item option values come from a min/max range plus a per-level
 * increment, and the text methods drop those values into game text templates. Two small holders at
 * the end pair skill or item data with a count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class fcDataInfoItemOption : fcDataInfoBase
{
	public fcE_CHARACTER_STAT_TYPE			_option_type;
	
	public float			_min_value;
	public float			_max_value;
	public float			_value_level;

	public string			_resouce_icon;
	public fcE_ITEM_OPTION_TYPE		_item_option_type;

	/// <summary>
	/// The same local string is reused for the second column, so the stat type is converted before
	/// it gets overwritten.
	/// </summary>
	public override bool Load( fcDataSheet dataSheet )
	{
		if ( base.Load( dataSheet ) == false )
			return false;
		
		string		option_type = string.Empty;
		if( !dataSheet.GetData<string>( "OptionType", ref option_type ) ) return false;
		_option_type = fcDataType.GetCharacterStatType( option_type );
		
		if( !dataSheet.GetData<string>( "ItemOptionType", ref option_type ) ) return false;
		_item_option_type = fcDataType.GetItemOptionType( option_type );
		
		if( !dataSheet.GetData<float>( "MinValue", ref _min_value ) ) return false;
		if( !dataSheet.GetData<float>( "MaxValue", ref _max_value ) ) return false;
		if( !dataSheet.GetData<float>( "ValueLevel", ref _value_level ) ) return false;
		return true;
	}

	/// <summary>
	/// Level adds level times _value_level to both ends of the range. Unity's integer Random.Range
	/// leaves out max, and the result keeps one decimal place. For example, min 1, max 2, level 0
	/// gives integers 10000..19999, then 10..19 after dividing, then 1.02..1.92 once 0.02 is added.
	/// </summary>
	public float		GetValue( int level = 0 )
	{
		float		extra_min_max_value = 0f;
		if ( level > 0 )
		{
			extra_min_max_value = (float)level * _value_level;
		}
		
		// A fixed range skips the random roll and the 0.02 offset entirely.
		if ( _min_value == _max_value )
			return _max_value + extra_min_max_value;
		
		int		min = (int)((_min_value + extra_min_max_value ) * 10000);
		int		max = (int)((_max_value + extra_min_max_value ) * 10000 );
		int		value = UnityEngine.Random.Range(min, max );
		value /= 1000;
		
		float	ret_value = (float)value * 0.1f;
		ret_value = ret_value + 0.02f;
		return ret_value;
	}

	/// <summary>
	/// Scales max by rate and clamps the result into [min, max]. For example, min 5, max 20, rate
	/// 0.1 gives 2, which is raised to 5.
	/// </summary>
	public float		GetRateValue( float rate )
	{
		float	ret_value = _max_value * rate;
		if ( ret_value < _min_value )
			ret_value = _min_value;
		if ( ret_value > _max_value )
			ret_value = _max_value;
		return ret_value;
	}

	/// <summary>
	/// Fills the template with the given value. An empty template text makes the method return an
	/// empty string with no lozenge.
	/// </summary>
	public string		ToGameText_Option( float value, bool use_lozenge = true )
	{
		string		template = "GT_ITEM_OPTION_TYPE_" + _option_type.ToString();
		StringBuilder	msg_str = new StringBuilder( fcGameText.Instance.GetText( template ) );
		if ( msg_str.Length <= 0 )
			return string.Empty;

		msg_str.Replace( "{Value}", fcDataInfoAbnormal.GetValueString( _option_type, value, false ) );

		if ( use_lozenge )
			return fcUIManager.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Lozenge )  + msg_str;
		else
			return msg_str.ToString();
	}

	public string		ToGameText_Option( bool use_lozenge = true, int level = 0 )
	{
		string		template = "GT_ITEM_OPTION_TYPE_" + _option_type.ToString();
		StringBuilder	msg_str = new StringBuilder( fcGameText.Instance.GetText( template ) );
		if ( msg_str.Length <= 0 )
			return string.Empty;

		// The level bonus is cut down to an int, so level 3 with _value_level 0.5 adds 1, not 1.5.
		int		extra_value = 0;
		if ( level > 0 )
		{
			extra_value = (int)((float)level * _value_level );
		}

		// Always false here, so the value strings are built without the percent form.
		bool		use_per = false;
		if ( _min_value == _max_value )
		{
			msg_str.Replace( "{Value}", fcDataInfoAbnormal.GetValueString( _option_type, (float)( _min_value + extra_value ), use_per ) );
		}
		else
		{
			string		msg_min = fcDataInfoAbnormal.GetValueString( _option_type, (float)( _min_value + extra_value ), use_per );
			string		msg_max = fcDataInfoAbnormal.GetValueString( _option_type, (float)( _max_value + extra_value ), use_per );
			msg_str.Replace( "{Value}", msg_min + " ~ " + msg_max );
		}

		if ( use_lozenge )
			return fcUIManager.Instance.GetEmoticon( fcE_EMOTICON_TYPE.Lozenge )  + msg_str;
		else
			return msg_str.ToString();
	}

	/// <summary>
	/// Uses only the first entry in the list that has the same stat type. An empty or null list, a
	/// None type, no match or equal values all give an empty string; a difference gets a white
	/// color tag added after it.
	/// </summary>
	public string		GetCompairValue( List< fcDataInfoItemOption > 		lst_comp_item )
	{
		if ( lst_comp_item == null || lst_comp_item.Count <= 0 )
			return string.Empty;

		string		str_value = string.Empty;
		if ( _option_type == fcE_CHARACTER_STAT_TYPE.None )
			return string.Empty;

		for ( int i = 0; i < lst_comp_item.Count; i++ )
		{
			if ( lst_comp_item[i]._option_type == _option_type )
			{
				// Both values come from GetValue, so a ranged option rolls new random numbers on
				// every call.
				str_value = OptionValueCompair( GetValue(), lst_comp_item[i].GetValue(), _option_type );
				return str_value + "[FFFFFF]";
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Compares both values after rounding each to one decimal as text, so 3.26 and 2.94 become 3.3
	/// and 2.9. Their difference of 0.4 gives a green up arrow, shown as "0.4" for a percent stat
	/// or "0" otherwise.
	/// </summary>
	public static string		OptionValueCompair( float value1, float value2, fcE_CHARACTER_STAT_TYPE	option_type )
	{
		string		str_value = string.Empty;

		string		str_value1 = value1.ToString("F1");
		string		str_value2 = value2.ToString("F1");
		// Values that look the same once rounded count as equal, even when the raw floats differ.
		if ( str_value1 == str_value2 )
			return string.Empty;

		float compare_value = float.Parse( str_value1 ) - float.Parse( str_value2 );
		if ( compare_value > 0f )
		{
			str_value = " [00FF00]" + fcUIManager.Instance.GetEmoticon( fcE_EMOTICON_TYPE.UpTriangle );
		}
		else
		{
			str_value = " [FF0000]" + fcUIManager.Instance.GetEmoticon( fcE_EMOTICON_TYPE.DownTriangle );
		}

		compare_value = Mathf.Abs( compare_value );
		if(  fcDataManager.IsPercentValue( option_type ) )
		{
			str_value += compare_value.ToString("F1");
		}else
		{
			str_value += compare_value.ToString("F0");
		}

		return str_value;
	}
	
}

public class fcDataInfoMainQuest : fcDataInfoBase
{
	public int				_mission_key;

	public string			_simple_desc = string.Empty;
	public string			_sub_title = string.Empty;

	public List< string >	_start_talk = new List< string >();
	public List< string >	_battle_talk = new List< string >();
	public List< string >	_end_talk = new List< string >();

	public override bool Load( fcDataSheet dataSheet )
	{
		if ( base.Load( dataSheet ) == false )
			return false;

		if( !dataSheet.GetData<string>( "Name", ref _name ) ) return false;
		string		msg_string = string.Empty;

		if ( dataSheet.GetData<int>( "Mission_Key", ref _mission_key ) == false ) return false;
		if( !dataSheet.GetData<string>( "Desc", ref _simple_desc ) ) return false;
		if( !dataSheet.GetData<string>( "SubTitle", ref _sub_title ) ) return false;

		// Reads numbered columns 1 to 3 for each talk kind. Each column must exist or the load
		// fails, but empty cells are not added, so each list holds zero to three lines.
		for ( int i = 0; i < 3; i++ )
		{
			msg_string = string.Empty;
			if( !dataSheet.GetData<string>( "Start_Talk" + ( i + 1 ).ToString(), ref msg_string ) ) return false;
			if ( msg_string.Length > 0 )
				_start_talk.Add( msg_string );

			msg_string = string.Empty;
			if( !dataSheet.GetData<string>( "Battle_Talk" + ( i + 1 ).ToString(), ref msg_string ) ) return false;
			if ( msg_string.Length > 0 )
				_battle_talk.Add( msg_string );

			msg_string = string.Empty;
			if( !dataSheet.GetData<string>( "End_Talk" + ( i + 1 ).ToString(), ref msg_string ) ) return false;
			if ( msg_string.Length > 0 )
				_end_talk.Add( msg_string );
		}
		return true;
	}
	
	/// <summary>
	/// Reads nothing and always succeeds, so this quest's texts come only from Load.
	/// </summary>
	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{
		return true;
	}

	public override bool DoAfterLoad()
	{
		// 메인 퀘스트 매니저에 이름과 키값을 저장해놓는다.
		fcSingleton<fcMainQuestManager>.Instance.AddMainQuest( this );

		return true;
	}
}

public class fcRewardAngelStone
{
	public fcDataInfoSkill		_skill_data;
	public int					_skill_count;

	public fcRewardAngelStone( fcDataInfoSkill skill_data, int count )
	{
		_skill_data = skill_data;
		_skill_count = count;
	}
}

public class fcRewardItem
{
	public fcDataInfoItem		_item_data;
	public int					_item_count;
	/// <summary>
	/// The constructor does not set this, so it stays 0 until something assigns it.
	/// </summary>
	public int					_sort_point;
	
	public fcRewardItem( fcDataInfoItem item_data, int count )
	{
		_item_data = item_data;
		_item_count = count;
	}
}
