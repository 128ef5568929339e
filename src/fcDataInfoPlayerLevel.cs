/// <summary>
/// Reads the Exp column after the base fields and passes the row to the data manager's
/// SetPlayerLevel; a failed read skips that call.
/// </summary>
public class fcDataInfoPlayerLevel : fcDataInfoBase
{
	public int _exp		= 0;

    public override bool Load(fcDataSheet dataSheet)
    {
        if (base.Load(dataSheet) == false)
            return false;

		if (dataSheet.GetData<int>("Exp", ref this._exp) == false)
			return false;

		fcSingleton<fcDataManager>.Instance.SetPlayerLevel(this);

        return true;
    }
}
