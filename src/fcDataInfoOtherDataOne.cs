/// <summary>
/// Reads one row of single-valued settings: Name, one int, one string, two floats and one bool.
/// Only after every column reads successfully is the row passed to the data manager's
/// _other_data.SetData; a failed read returns false before that call.
/// </summary>
public class fcDataInfoOtherDataOne : fcDataInfoBase
{
    // Temp Data
	public int _int_data1			= 0;
    public string _string_data1;

	public float _float_data1		= 0f;
	public float _float_data2		= 0f;
	public bool _bool_data1			= false;

    public override bool Load( fcDataSheet dataSheet )
    {
		if( base.Load( dataSheet ) == false )
			return false;

		if( dataSheet.GetData<string>( "Name", ref _name ) == false )
			return false;
		if( dataSheet.GetData<int>( "Int1", ref _int_data1 ) == false )
			return false;
        if( dataSheet.GetData<string>( "String1", ref _string_data1 ) == false )
            return false;
		if( dataSheet.GetData<float>( "Float1", ref _float_data1 ) == false )
			return false;
		if( dataSheet.GetData<float>( "Float2", ref _float_data2 ) == false )
			return false;
		if( dataSheet.GetData<bool>( "Bool1", ref _bool_data1 ) == false )
			return false;

		// The return value of SetData is ignored, so once the columns are read the row always
		// reports success.
		fcSingleton<fcDataManager>.Instance._other_data.SetData( this );

		return true;
    }
}
