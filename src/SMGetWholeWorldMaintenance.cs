/*
 * Reads an app-wide maintenance state from the app's maintenance path: whether it is in progress
 * and when it ends.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class SMGetWholeWorldMaintenance : WebApiValrelioServerManagerPacket
{
	public SMGetWholeWorldMaintenance(Int32 appId) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/servers/apps/{0}/maintenance", appId)) {
        Parameters.Add ("client", WebApiPacket.Base64UrlEncode (Encoding.UTF8.GetBytes ("angelstone")));
    }

    	
	public override void Deserialize( Dictionary<string, object> data )
	{
		Progress = Convert.ToBoolean (data ["progress"]);
		// A null end_time becomes DateTime.MinValue, and a string is parsed with the current
		// culture.
		EndTime= Convert.ToDateTime (data ["end_time"]);
	}
	
	public bool Progress { get; private set; }
	
	public DateTime EndTime { get; private set; }
}
