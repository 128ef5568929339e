// valrelio
public class ValrelioAuthLogin : BaseAuthLogin
{
	/// <summary>
	/// Provider 1, with the access token as string1; the other four strings are empty and ulong1 is
	/// 0.
	/// </summary>
	public ValrelioAuthLogin(int appId, string accessToken) : base(appId, 1, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {

    }
}

// jalvetix
public class JalvetixAuthLogin : BaseAuthLogin
{
	/// <summary>
	/// This provider's id comes from fcJalvetixSDK.GetChannelCode() rather than a fixed number.
	/// </summary>
	public JalvetixAuthLogin(int appId, string accessToken) : base(appId, fcJalvetixSDK.GetChannelCode(), accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {

    }
}

// facebook
public class FacebookAuthLogin : BaseAuthLogin
{
	/// <summary>
	/// Same shape as ValrelioAuthLogin, but with provider 2.
	/// </summary>
	public FacebookAuthLogin(int appId, string accessToken) : base(appId, 2, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {

    }
}

// gamecenter
public class GameCenterAuthLogin : BaseAuthLogin
{
	/// <summary>
	/// Provider 3 is the only one here that fills all five strings and ulong1, in the order
	/// playerId, bundleId, publicKeyUrl, signature, salt, timestamp.
	/// </summary>
	public GameCenterAuthLogin(int appId, string playerId, string bundleId, string publicKeyUrl, string signature, string salt, ulong timestamp) : base(appId, 3, playerId, bundleId, publicKeyUrl, signature, salt, timestamp)
    {

    }
}

// google
public class GoogleAuthLogin : BaseAuthLogin
{
	/// <summary>
	/// Provider 4, sending only the access token.
	/// </summary>
	public GoogleAuthLogin(int appId, string accessToken) : base(appId, 4, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {

    }
}
