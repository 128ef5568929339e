/*
 * Requests an access token by POSTing the password and app id to the token path for the given user
 * id, then stores the response's access_token string in AccessToken.
 */
using System;
using System.Collections.Generic;

public class AuthAccountLogin : WebApiValrelioAuth
{
	public string AccessToken { get; private set; }

	public AuthAccountLogin(string appId, string userId, string password)
        : base(MethodType.POST, String.Format("/api/v1/oauth/accounts/{0}/token", userId))
    {
        Parameters.Add("password", password);
        Parameters.Add("app_id", appId);
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        string accessToken = Convert.ToString(data["access_token"]);
        AccessToken = accessToken;
    }
}
