/// <summary>
/// Holds PVP replacement values for an fcDataInfoSkill: mana use, cooldown and four damage numbers.
/// Load reads them without registering the row anywhere, and SetConvertData later copies each
/// nonzero value onto the given skill. Zero means no override, and a base_data that is not an
/// fcDataInfoSkill is ignored without error.
/// </summary>
public class fcDataInfoPVPSkill : fcDataInfoBase
{
    // Temp Data
    public int _use_mana			= 0;
    public float _cooltime			= 0f;
    public int _damage_value		= 0;
    public int _damage_value_level	= 0;
    public int _damage_rate			= 0;
    public int _damage_rate_grade	= 0;

    public override bool Load( fcDataSheet dataSheet )
    {
		if( base.Load( dataSheet ) == false )
			return false;
		
        if( dataSheet.GetData<int>( "UseMana", ref _use_mana ) == false )
			return false;
		if( dataSheet.GetData<float>( "Cooltime", ref _cooltime ) == false )
			return false;
        if( dataSheet.GetData<int>( "DamageValue", ref _damage_value ) == false )
			return false;
		if( dataSheet.GetData<int>( "DamageValueLevel", ref _damage_value_level ) == false )
			return false;
		if( dataSheet.GetData<int>( "DamageRate", ref _damage_rate ) == false )
			return false;
		if( dataSheet.GetData<int>( "DamageRateGrade", ref _damage_rate_grade ) == false )
			return false;
        return true;
    }

    public override void SetConvertData( fcDataInfoBase base_data )
    {
        fcDataInfoSkill skill_data = base_data as fcDataInfoSkill;
        if( skill_data != null )
        {
			// Example: a row with UseMana 0 and Cooltime 2.5 changes only the skill's cooldown,
			// because the zero mana value is skipped.
			if( _use_mana != 0 )
				skill_data._use_mana = _use_mana;
			if( _cooltime != 0f )
				skill_data._cooltime = _cooltime;
            if( _damage_value != 0 )
				skill_data._damage_value = _damage_value;
			if( _damage_value_level != 0 )
				skill_data._damage_value_level = _damage_value_level;
			if( _damage_rate != 0 )
				skill_data._damage_rate = _damage_rate;
			if( _damage_rate_grade != 0 )
				skill_data._damage_rate_grade = _damage_rate_grade;
        }
    }
}
