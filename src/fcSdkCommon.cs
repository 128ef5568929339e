/*
 * Base classes for the auth web requests: WebApiValrelioAuth passes the static BaseUrlAddress,
 * read at construction and so set beforehand, with each path to WebApiPacket;
 * WebApiValrelioAuthAuthorized marks requests Authorized and returns "Bearer " plus the token.
 */
using System;

public abstract class WebApiValrelioAuth : WebApiPacket
{
    public static string BaseUrlAddress { get; set; }

    protected WebApiValrelioAuth(MethodType method, string path) : base(method, BaseUrlAddress, path)
    {
    }
}

public abstract class WebApiValrelioAuthAuthorized : WebApiValrelioAuth
{
    private readonly string _authorize;

    protected WebApiValrelioAuthAuthorized(MethodType method, string authorize, string path) : base(method, path)
    {
        // A null token throws before Authorized is set.
        if (authorize == null)
        {
            throw new NullReferenceException("authorize is null.");
        }

        Authorized = true;
        _authorize = authorize;
    }

    public override string CreateAuthorizeParameter()
    {
        return "Bearer " + _authorize;
    }
}
