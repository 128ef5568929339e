/// <summary>
/// Pairs an integer type value with a raw byte payload.
/// </summary>
public struct fcNetReceiveResult
{
	public int m_iType;
	public byte[] m_Data;
		
	public fcNetReceiveResult(int t, byte[] d)
	{
		m_iType = t;
		m_Data = d;
	}
}
