/// <summary>
/// 客户端版本
/// </summary>
public class welroVikVersion
{
	/// <summary>
	/// Increase this whenever a client build must be told apart from older builds.
	/// </summary>
	public const int CLIENT_VERSION = 35;
}
