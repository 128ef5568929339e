/// <summary>
/// Holds five integer parameters as public fields, with no behavior.
/// </summary>
public class fcIntParams
{
	public int _param1;

	public int _param2;

	public int _param3;

	public int _param4;

	public int _param5;
}
