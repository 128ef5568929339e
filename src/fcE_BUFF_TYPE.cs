/// <summary>
/// Buff kinds None, Gold and PlayerExp; Count equals 3.
/// </summary>
public enum fcE_BUFF_TYPE
{
    None,
    Gold,
	PlayerExp,
    Count,
}
