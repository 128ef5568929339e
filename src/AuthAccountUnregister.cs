/*
 * Sends DELETE to the accounts path, authorized with the given bearer access token.
 */
using System;

public class AuthAccountUnregister : WebApiValrelioAuthAuthorized
{
	public AuthAccountUnregister(string accessToken)
        : base(MethodType.DELETE, accessToken, String.Format("/api/v1/oauth/accounts"))
    {
    }
}
