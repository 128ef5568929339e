/*
 * Loads one quest row: its type, two parallel integer lists parsed from strings, display and
 * navigation fields, a level restriction, a reset time and flags. The row is registered with
 * AddQuestList only if the Value and GroupKey lists end up the same length and every column was
 * read. Load_Trans fills the title and contents text. Clone gives a shallow copy that shares the
 * two dictionaries with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class fcDataInfoQuest : fcDataInfoBase
{
	// Data
	public fcE_QUEST_TYPE type					= fcE_QUEST_TYPE.Count;
	public Dictionary<int, int> groupkey_list	= new Dictionary<int, int>();
	public Dictionary<int, int> value_list		= new Dictionary<int, int>();
	public bool active							= false;
	public bool buffering						= false;
	public int sort								= 0;
	public string icon							= string.Empty;
	public string ch_scene						= string.Empty;
	public string ch_part						= string.Empty;
	public int ch_mapkey						= 0;
	public int restriction_level				= 0;
	public fcE_TIME_TYPE reset_time;
	public int condition_key					= 0;
	public fcE_SUB_QUEST_TYPE sub_type;
	public bool split							= false; // 분할 데이터 여부
	public int set_step							= 0;

	// Text
	private string _title_key		= string.Empty;
	public string title				= string.Empty;
	private string _contents_key	= string.Empty;
	public string contents			= string.Empty;

	public override bool Load( fcDataSheet dataSheet )
    {
		if( base.Load( dataSheet ) == false )
			return false;

		// Type
		string type_str = string.Empty;
		if( dataSheet.GetData<string>( "Type", ref type_str ) == false )
			return false;
		type = fcDataType.GetQuestType( type_str );

		// Value
		string value_str = string.Empty;
		if( dataSheet.GetData<string>( "Value", ref value_str ) == false )
			return false;
		// _SetList always returns true, so a badly formed Value string is logged but does not stop
		// loading here; the count comparison below is what rejects mismatched data.
		_SetList( value_str, ref value_list );

		// GroupKey
		string group_key_list = string.Empty;
		if( dataSheet.GetData<string>( "GroupKey", ref group_key_list ) == false )
			return false;
		_SetList( group_key_list, ref groupkey_list );

		// Active
		if( dataSheet.GetData<bool>( "Active", ref active ) == false )
			return false;

		// Sort
		if( dataSheet.GetData<int>( "Sort", ref sort ) == false )
			return false;

		// Icon
		if( dataSheet.GetData<string>( "Image", ref icon ) == false )
			return false;

		// Change
		if( dataSheet.GetData<string>( "ChangeScene", ref ch_scene ) == false )
			return false;
		if( dataSheet.GetData<string>( "ChangePart", ref ch_part ) == false )
			return false;
		if( dataSheet.GetData<int>( "ChangeMission", ref ch_mapkey ) == false )
			return false;

		// Restriction
		if( dataSheet.GetData<int>( "RestrictionLevel", ref restriction_level ) == false )
			return false;

		// Time
		string time_str = string.Empty;
		if( dataSheet.GetData<string>( "ResetTime", ref time_str ) == false )
			return false;
		reset_time = fcDataType.GetTimeType( time_str );

		// Split
		if( dataSheet.GetData<bool>( "SplitNode", ref split ) == false )
			return false;

		// Buffering
		if( dataSheet.GetData<bool>( "Buffering", ref buffering ) == false )
			return false;

		// ConditionKey
		if( dataSheet.GetData<int>( "ConditionKey", ref condition_key ) == false )
			return false;

		// Value and GroupKey are paired by position. If Value parses to two numbers and GroupKey
		// to one, the counts are 2 and 1, so the row is logged and rejected before registration.
		if( value_list.Count != groupkey_list.Count )
		{
			PrintError( "ValueCount and GroupKeyCount are not equal. : " + type.ToString() );
			return false;
		}

		// Only a row that passed every check is registered in the quest list.
		if( fcSingleton<fcDataManager>.Instance._other_data.AddQuestList( this ) == false )
			return false;

		return true;
	}

	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{
		Load_Trans_String( dataSheet, "Title" , ref _title_key , ref title , load_text );
		Load_Trans_String( dataSheet, "Contents" , ref _contents_key , ref contents , load_text );

		return true;
	}

	/// <summary>
	/// Fills the dictionary with position keys starting at 1. Any exception from splitting or
	/// adding is logged with the quest type and raw string, not rethrown.
	/// </summary>
	private bool _SetList( string data, ref Dictionary<int, int> list )
	{
		try
		{
			// The entries come out in parse order: a parsed list [5, 7] becomes {1: 5, 2: 7}.
			List<int> datalist = data.GetSplitIntList();
			for( int i = 0; i < datalist.Count; ++i )
				list.Add( i + 1, datalist[ i ] );
		}
		catch( Exception e )
		{
			// Entries added before the exception stay in the dictionary, which leaves a shorter
			// list that the later count check can catch.
			PrintError( e.ToString() + " : " + type.ToString() + ", " + data );
		}

		// Always true, whether the parse worked or failed.
		return true;
	}

	public fcDataInfoQuest Clone()
	{
		// MemberwiseClone copies the fields shallowly, so the clone shares groupkey_list and
		// value_list with the original; changing one dictionary affects both.
		return ( fcDataInfoQuest )this.MemberwiseClone();
	}
}
