/*
 * Builds login requests for device-id and token-based providers, plus a lookup of the account
 * number linked to a provider account. Each login class only picks a provider_type value and
 * forwards its one identifier to BaseAuthLogin. AuthGetAccountNo puts all of its input into the
 * GET path and reads one field back.
 */
using System;
using System.Collections.Generic;

public class AndroidDeviceAuthLogin : BaseAuthLogin
{
    public AndroidDeviceAuthLogin(int appId, string udid)
        : base(appId, (int)fcWebApi.provider_type.android_device, udid, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class iOSDeviceAuthLogin : BaseAuthLogin
{
    public iOSDeviceAuthLogin(int appId, string udid)
        : base(appId, (int)fcWebApi.provider_type.ios_device, udid, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class NaverAuthLogin : BaseAuthLogin
{
    public NaverAuthLogin(int appId, string accessToken)
        : base(appId, (int)fcWebApi.provider_type.naver, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class LineAuthLogin : BaseAuthLogin
{
    public LineAuthLogin(int appId, string accessToken)
        : base(appId, (int)fcWebApi.provider_type.line, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class AuthGetAccountNo : WebApiValrelioAuth
{
    public long AccountNo { get; private set; }

    /// <summary>
    /// The account id goes through Base64UrlEncode of its UTF-8 bytes. For example, provider 3 and
    /// appId 10 give the path /api/v1/links/providers/3/&lt;encoded id&gt;/apps/10.
    /// </summary>
    public AuthGetAccountNo(int appId, int provider, string accountId) : base(MethodType.GET, "/api/v1/links/providers/" + provider.ToString() + "/" + Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(accountId)) + "/apps/" + appId.ToString()) {}

    public override void Deserialize(Dictionary<string, object> data)
    {
        // A response without account_no throws KeyNotFoundException from the dictionary indexer.
        this.AccountNo = Convert.ToInt64(data["account_no"]);
    }
}
