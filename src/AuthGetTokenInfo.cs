/*
 * GETs the token info endpoint with the access token as Bearer authorization, and fills app id,
 * account id, user id, expiry, role number and the authority list from the response. Required keys
 * use the indexer, so a missing key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

public class AuthGetTokenInfo : WebApiValrelioAuthAuthorized
{
	public int AppId { get; private set; }

	public long AccountId { get; private set; }

	public string UserId { get; private set; }

	public long ExpiresAt { get; private set; }

	public short RoleNo { get; private set; }

	public List<short> Authorities { get; private set; }

	public AuthGetTokenInfo(string accessToken)
        : base(MethodType.GET, accessToken, String.Format("/api/v1/oauth/info"))
    {
        Authorities = new List<short>();
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        AppId = Convert.ToInt32(data["app_id"]);
        AccountId = Convert.ToInt64(data["account_id"]);
        UserId = Convert.ToString(data["user_id"]);
        ExpiresAt = Convert.ToInt64(data["expires_at"]);
        RoleNo = Convert.ToInt16(data["role_no"]);

        object objAuthList;
        // authorities is optional and leaves the list empty when absent; when present it must be a
        // List<object> or the cast throws, and each element goes through Convert.ToInt16.
        if (data.TryGetValue("authorities", out objAuthList))
        {
            var authList = (List<object>)objAuthList;

            foreach (var item in authList)
            {
                var authNo = Convert.ToInt16(item);
                Authorities.Add(authNo);
            }
        }
    }
}
