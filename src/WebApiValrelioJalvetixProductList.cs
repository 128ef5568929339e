/// <summary>
/// Takes its host from fcPlayerInfo's p_auth_base_address, read when each request is built.
/// </summary>
public abstract class WebApiValrelioJalvetixProductList : WebApiPacket
{
	protected WebApiValrelioJalvetixProductList( MethodType method, string path )
		:base(method, fcSingleton<fcPlayerInfo>.Instance.p_auth_base_address , path)
	{
	}
}
