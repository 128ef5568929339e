/*
 * Reads one player-skill row: title and type converted from strings to enums, texture, max points,
 * value, sort order and the percent flag. Load does not register the row anywhere itself.
 * Load_Trans separately fills the name and contents text through their keys.
 */
using System;

public class fcDataInfoPlayerSkill : fcDataInfoBase
{
	public fcE_PLAYERSKILL_TITLE _player_skill_title	= fcE_PLAYERSKILL_TITLE.Count;
	public fcE_PLAYERSKILL_TYPE _player_skill_type		= fcE_PLAYERSKILL_TYPE.Count;
	public int _max_point			= 0;
	public float _value				= 0f;
	public string _contents			= string.Empty;
	public string _contents_key		= string.Empty;
	public bool _percent			= false;
    public string _texture_name     = string.Empty;
	public int _sort				= 0;

	public override bool Load( fcDataSheet dataSheet )
    {
		if( base.Load( dataSheet ) == false )
			return false;

		// Title
		string type_str = string.Empty;
		// type_str is reused for both Title and Type; each conversion happens right after its own
		// read, before the next read overwrites the variable.
		if( dataSheet.GetData<string>( "Title", ref type_str ) == false )
			return false;
		_player_skill_title = fcDataType.GetPlayerSkillTitle( type_str );

		// Type
		if( dataSheet.GetData<string>( "Type", ref type_str ) == false )
			return false;
		_player_skill_type = fcDataType.GetPlayerSkillType( type_str );

        if (dataSheet.GetData<string>("TextureName", ref _texture_name) == false)
            return false;
		if( dataSheet.GetData<int>( "MaxPoint", ref _max_point ) == false )
			return false;
		if( dataSheet.GetData<float>( "Value", ref _value ) == false )
			return false;
		if( dataSheet.GetData<int>( "Sort", ref _sort ) == false )
			return false;

		// Percent is the last required column; a failure here still discards a row whose other
		// fields were already set on this instance.
		if( dataSheet.GetData<bool>( "Percent", ref _percent ) == false )
			return false;

		return true;
    }

	/// <summary>
	/// Both text fields go through Load_Trans_String with their key and text refs, passing
	/// load_text along; this always returns true whatever those calls do.
	/// </summary>
	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{
		Load_Trans_String( dataSheet, "Name" , ref _name_key , ref _name , load_text );
		Load_Trans_String( dataSheet, "Contents" , ref _contents_key , ref _contents , load_text );

		return true;
	}
}
