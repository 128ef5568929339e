/*
 * Builds account-link requests: moving a guest device account onto another provider, issuing and
 * redeeming a link code, and removing a link. WebApiValrelioAuthCredentials flags a request as
 * authorized and supplies a Bearer value built from an integer credential. Every path follows
 * /api/v1/links/providers/{provider}/{encoded account id}/apps/{appId}, and the link-code pair
 * appends /code. A code read from AuthGenerateLinkCode.Linkcode is the kind of value
 * AuthLinkAuthentication sends. The move requests return new credentials in their Credentials
 * property.
 */
using System;
using System.Collections.Generic;

public abstract class WebApiValrelioAuthCredentials : WebApiValrelioAuth
{
    private readonly int _credentials;

    protected WebApiValrelioAuthCredentials(MethodType method, int credentials, string path) : base(method, path)
    {
        // Set once here so that every subclass is flagged as authorized without repeating the
        // assignment.
        this.Authorized = true;
        this._credentials = credentials;
    }

    public override string CreateAuthorizeParameter()
    {
        // For credentials 12345 this returns "Bearer 12345". The credential is an int, so only its
        // decimal digits follow the prefix.
        return "Bearer " + this._credentials.ToString();
    }
}

public class AuthBaseMoveGuestAccountToAuthentication : WebApiValrelioAuthCredentials
{
    public int Credentials { get; private set; }

    /// <summary>
    /// The path names the existing device account (deviceProvider plus deviceAccountId). The body
    /// names the target provider and its proof in string1 to string5 and ulong1. The token-based
    /// subclasses fill only string1 and pass 0 for ulong1.
    /// </summary>
    public AuthBaseMoveGuestAccountToAuthentication(
        int credentials,
        int appId,
        byte deviceProvider, string deviceAccountId,
        byte provider, string string1, string string2, string string3, string string4, string string5, ulong ulong1) : base(MethodType.PUT, credentials, "/api/v1/links/providers/" + deviceProvider.ToString() + "/" + Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(deviceAccountId)) + "/apps/" + appId.ToString())
    {
        this.Parameters.Add("app_id", appId);
        this.Parameters.Add("provider", provider);
        this.Parameters.Add("string1", string1);
        this.Parameters.Add("string2", string2);
        this.Parameters.Add("string3", string3);
        this.Parameters.Add("string4", string4);
        this.Parameters.Add("string5", string5);
        this.Parameters.Add("ulong1", ulong1);
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        // This Credentials value is what the server returns, kept apart from the private
        // credential used for the Bearer value. A response missing credentials throws
        // KeyNotFoundException.
        this.Credentials = Convert.ToInt32(data["credentials"]);
    }
}

public class AuthMoveGuestAccountToGoogleAuthentication : AuthBaseMoveGuestAccountToAuthentication
{
    /// <summary>
    /// Like the Facebook, Naver and Line variants, this uses android_device as the device provider
    /// and passes the access token as string1.
    /// </summary>
    public AuthMoveGuestAccountToGoogleAuthentication(int credentials, int appId, string deviceAccountId, string accessToken)
        : base(credentials, appId, (byte)fcWebApi.provider_type.android_device, deviceAccountId, (byte)fcWebApi.provider_type.google, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class AuthMoveGuestAccountToGameCenterAuthentication : AuthBaseMoveGuestAccountToAuthentication
{
    /// <summary>
    /// This is the only subclass that fills all six body slots, in the order playerId, bundleId,
    /// publicKeyUrl, signature, salt and timestamp. It is also the only one whose device provider
    /// is ios_device.
    /// </summary>
    public AuthMoveGuestAccountToGameCenterAuthentication(int credentials, int appId, string deviceAccountId, string playerId, string bundleId, string publicKeyUrl, string signature, string salt, ulong timestamp)
        : base(credentials, appId, (byte)fcWebApi.provider_type.ios_device, deviceAccountId, (byte)fcWebApi.provider_type.game_center_ios_active, playerId, bundleId, publicKeyUrl, signature, salt, timestamp)
    {
    }
}

public class AuthMoveGuestAccountToFacebookAuthentication : AuthBaseMoveGuestAccountToAuthentication
{
    public AuthMoveGuestAccountToFacebookAuthentication(int credentials, int appId, string deviceAccountId, string accessToken)
        : base(credentials, appId, (byte)fcWebApi.provider_type.android_device, deviceAccountId, (byte)fcWebApi.provider_type.facebook, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class AuthMoveGuestAccountToNaverAuthentication : AuthBaseMoveGuestAccountToAuthentication
{
    public AuthMoveGuestAccountToNaverAuthentication(int credentials, int appId, string deviceAccountId, string accessToken)
        : base(credentials, appId, (byte)fcWebApi.provider_type.android_device, deviceAccountId, (byte)fcWebApi.provider_type.naver, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class AuthMoveGuestAccountToLineAuthentication : AuthBaseMoveGuestAccountToAuthentication
{
    public AuthMoveGuestAccountToLineAuthentication(int credentials, int appId, string deviceAccountId, string accessToken)
        : base(credentials, appId, (byte)fcWebApi.provider_type.android_device, deviceAccountId, (byte)fcWebApi.provider_type.line, accessToken, string.Empty, string.Empty, string.Empty, string.Empty, 0)
    {
    }
}

public class AuthGenerateLinkCode : WebApiValrelioAuthCredentials
{
    public string Linkcode { get; private set; }

    public AuthGenerateLinkCode(int credentials, int appId, byte provider, string accountId) : base(MethodType.POST, credentials, "/api/v1/links/providers/" + provider.ToString() + "/" + Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(accountId)) + "/apps/" + appId.ToString() + "/code")
    {
		// The invalidation time is fixed at 5 minutes, and callers have no argument to change it.
		this.Parameters.Add("linkcode_invalidation_time_minutes", 5);
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        // A response without linkcode throws KeyNotFoundException.
        this.Linkcode = Convert.ToString(data["linkcode"]);
    }
}

public class AuthLinkAuthentication : WebApiValrelioAuth
{
    /// <summary>
    /// Takes no credential and derives from the plain auth base. It PUTs to the same /code path
    /// that AuthGenerateLinkCode POSTs to, sending only the linkcode.
    /// </summary>
    public AuthLinkAuthentication(int appId, byte provider, string accountId, string linkcode) : base(MethodType.PUT, "/api/v1/links/providers/" + provider.ToString() + "/" + Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(accountId)) + "/apps/" + appId.ToString() + "/code")
    {
        this.Parameters.Add("linkcode", linkcode);
    }
}

public class AuthUnlinkAuthentication : WebApiValrelioAuthCredentials
{
    /// <summary>
    /// Uses DELETE with no body, so the link is named only by the path.
    /// </summary>
    public AuthUnlinkAuthentication(int credentials, int appId, byte provider, string accountId) : base(MethodType.DELETE, credentials, "/api/v1/links/providers/" + provider.ToString() + "/" + Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(accountId)) + "/apps/" + appId.ToString())
    {
    }
}
