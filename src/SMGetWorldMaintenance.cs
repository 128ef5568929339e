/*
 * Reads the maintenance state of one world of an app as a progress flag and an end time, sending
 * the same client parameter as the other servers requests.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class SMGetWorldMaintenance : WebApiValrelioServerManagerPacket
{
	/// <summary>
	/// worldNo 7 in app 3 gives /api/v1/servers/apps/3/worlds/7/maintenance.
	/// </summary>
	public SMGetWorldMaintenance(Int32 appId, Int16 worldNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/servers/apps/{0}/worlds/{1}/maintenance", appId, worldNo)) {
        Parameters.Add ("client", WebApiPacket.Base64UrlEncode (Encoding.UTF8.GetBytes ("angelstone")));
    }

    	
	public override void Deserialize( Dictionary<string, object> data )
	{
		Progress = Convert.ToBoolean (data ["progress"]);
		EndTime= Convert.ToDateTime (data ["end_time"]);
	}
	
	public bool Progress { get; private set; }
	
	public DateTime EndTime { get; private set; }
}
