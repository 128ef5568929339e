/*
 * Holds one option rolled on an item, a key and a value, and links the matching option data when
 * the item's data says it has options. It builds the option's display text and a comparison string
 * against another item.
 */
using UnityEngine;


public class fcItemOption
{
	private	int  _key;
	private	float _value;

	private	fcDataInfoItemOption _data_itemoption = null;

	#region //            C O N S T R U C T O R
	public fcItemOption() {}
	#endregion

	#region //            P R O P E R T Y
	public int p_key
	{
		get { return _key; }
	}

	public float p_value
	{
		get { return _value; }
	}

	public fcDataInfoItemOption p_data_itemoption
	{
		get { return _data_itemoption; }
	}

	// 내부 데이터 세팅
	public void Set( ItemOption info, fcDataInfoItem data_item )
	{
		// A key of zero or less leaves the previous key, value and data untouched; the second Set
		// overload follows the same rule.
		if ( info.item_option_no <= 0 )
		{
			return;
		}
		
		_key 	= info.item_option_no;
		_value 	= info.item_option_value;

		// Without p_has_itemoption the data link is not set here, so ToGameText_ItemOption returns
		// empty for a fresh option.
		if ( data_item.p_has_itemoption )
		{
			_data_itemoption = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItemOption>( _key, fcE_DATAINFO_TYPE.ItemOption );
		}
	}

	public void Set( fcItemOptionValue info, fcDataInfoItem data_item )
	{
		if ( info._key <= 0 )
		{
			return;
		}

		_key 	= info._key;
		_value 	= info._value;

		if ( data_item.p_has_itemoption )
		{
			_data_itemoption = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItemOption>( _key, fcE_DATAINFO_TYPE.ItemOption );
		}
	}
	#endregion
	

	/* 착용 아이템에 붙는 옵션 텍스트 생성 */
	public string ToGameText_ItemOption(bool use_lozenge = true )
	{
		if ( _data_itemoption == null )
		{
			return string.Empty;
		}

		return _data_itemoption.ToGameText_Option( _value, use_lozenge );
	}

	public string GetCompairValue(fcItemInfo comp_item)
	{
		if ( comp_item == null )
		{
			return string.Empty;
		}

		string comp_text = string.Empty;

		if (_data_itemoption != null)
		{
			// Empty results come from a None stat type or from the other item lacking an option of
			// that stat. Without linked data, only the trailing tag is returned.
			if (_data_itemoption._option_type == fcE_CHARACTER_STAT_TYPE.None)
			{
				return string.Empty;
			}

			var comp_option = comp_item.FindOptionData(_data_itemoption._option_type);
			if (comp_option == null)
			{
				return string.Empty;
			}

			comp_text = fcDataInfoItemOption.OptionValueCompair(_value, comp_option._value, _data_itemoption._option_type);
		}

		return comp_text + "[FFFFFF]";
	}
}
