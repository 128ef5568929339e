/// <summary>
/// Holds PVP replacement values for an fcDataInfoAbnormal entry. Load only reads and stores them.
/// SetConvertData later copies each nonzero one onto the target, so a zero in the sheet means keep
/// the target's existing value.
/// </summary>
public class fcDataInfoPVPAbnormal : fcDataInfoBase
{
    // Temp Data
    public float _value			= 0f;
    public float _value_level	= 0f;
    public float _grade_value	= 0f;
	public float _rate_value	= 0f; // 확률
    public float _time			= 0f;
    public int _run_rate		= 0;

    public override bool Load( fcDataSheet dataSheet )
    {
		if( base.Load( dataSheet ) == false )
			return false;

		if( dataSheet.GetData<float>( "Value", ref _value ) == false )
			return false;
        if( dataSheet.GetData<float>( "ValueLevel", ref _value_level ) == false )
			return false;
		if( dataSheet.GetData<float>( "GradeValue", ref _grade_value ) == false )
			return false;
		
		int temp_value = 0;
		if ( dataSheet.GetData<int>( "RateValue", ref temp_value ) == false )
            return false;
		// RateValue is read from the sheet as an int and only then widened to float; a fractional
		// entry in the sheet would fail this int read.
		_rate_value = (float)temp_value;
		if( dataSheet.GetData<float>( "Time", ref _time ) == false )
			return false;
        if( dataSheet.GetData<int>( "RunRate", ref _run_rate ) == false )
			return false;
		// Stored at ten times the sheet value: a RunRate of 5 becomes 50, and that scaled number
		// is what SetConvertData copies.
		_run_rate = _run_rate * 10;
        return true;
    }

    public override void SetConvertData( fcDataInfoBase base_data )
    {
        fcDataInfoAbnormal abnormal_data = base_data as fcDataInfoAbnormal;
        if( abnormal_data != null )
        {
			// Each field is copied only if nonzero, so a PVP row cannot force a target field to
			// zero. If base_data is not an fcDataInfoAbnormal, the cast yields null and nothing
			// changes.
			if( _value != 0f )
				abnormal_data._value = _value;
            if( _value_level != 0f )
				abnormal_data._value_level = _value_level;
			if( _grade_value != 0f )
				abnormal_data._grade_value = _grade_value;
			if( _rate_value != 0f )
				abnormal_data._rate_value = _rate_value;
			if( _time != 0f )
				abnormal_data._time = _time;
			if( _run_rate != 0 )
				abnormal_data._run_rate = _run_rate;
        }
    }
}
