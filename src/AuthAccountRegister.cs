/*
 * Registers an account by POSTing the password to the accounts path for userId.
 */
using System;

public class AuthAccountRegister : WebApiValrelioAuth
{
    public AuthAccountRegister(string userId, string password)
        : base(MethodType.POST, String.Format("/api/v1/oauth/accounts/{0}", userId))
    {
        Parameters.Add("password", password);
    }
}
