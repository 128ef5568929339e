/*
 * POSTs login credentials for an app to its credentials path, sending the provider value, five
 * strings and one ulong as parameters; each subclass decides what goes in those slots. The
 * response supplies AccountNo, Credentials and AccountId.
 */
using System;
using System.Collections.Generic;

public class BaseAuthLogin : WebApiValrelioAuth
{
	public long AccountNo { get; private set; }

	public int Credentials { get; private set; }

	public string AccountId { get; private set; }

	public int _provider { get; private set; }

	public BaseAuthLogin(int appId, Int32 provider, string string1, string string2, string string3, string string4, string string5, UInt64 ulong1) : base(MethodType.POST, String.Format("/api/v1/credentials/apps/{0}", appId))
    {
        // _provider keeps the provider value passed in, readable before and after the response
        // arrives.
        _provider = provider;

        Parameters.Add("provider", provider);
        Parameters.Add("string1", string1);
        Parameters.Add("string2", string2);
        Parameters.Add("string3", string3);
        Parameters.Add("string4", string4);
        Parameters.Add("string5", string5);
        Parameters.Add("ulong1", ulong1);
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        AccountNo = Convert.ToInt64(data["account_no"]);
        Credentials = Convert.ToInt32(data["credentials"]);
        AccountId = Convert.ToString(data["account_id"]);
    }
}
