/*
 * Fetches the connection details and state of a single world and copies each response field into
 * its own property.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class SMGetServerInfo : WebApiValrelioServerManagerPacket
{
	/// <summary>
	/// appId 3 and worldNo 7 give /api/v1/servers/apps/3/worlds/7/serverinfo.
	/// </summary>
	public SMGetServerInfo(Int32 appId, Int16 worldNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/servers/apps/{0}/worlds/{1}/serverinfo", appId, worldNo)) {
        Parameters.Add ("client", WebApiPacket.Base64UrlEncode (Encoding.UTF8.GetBytes ("angelstone")));
    }

	public Int16 WorldNo {
		get;
		private set;
	}

	public string GroupName {
		get;
		private set;
	}

	public string WorldName {
		get;
		private set;
	}

	public string HostName {
		get;
		private set;
	}

	public UInt16 HostPort {
		get;
		private set;
	}

	public Int16 IsCreateLimit {
		get;
		private set;
	}
    
	public bool Ready {
		get;
		private set;
	}
    
	/// <summary>
	/// Maintenance and MaintenanceEndTime keep public setters, so they can be changed after
	/// Deserialize runs, while the other properties cannot.
	/// </summary>
	public bool Maintenance {
		get;
		set;
	}

	public DateTime MaintenanceEndTime {
		get;
		set;
	}
    
	public override void Deserialize( Dictionary<string, object> data )
	{
		WorldNo = Convert.ToInt16 (data ["world_no"]);
		GroupName = Convert.ToString (data ["group_name"]);
		WorldName = Convert.ToString (data ["world_name"]);
		HostName = Convert.ToString (data ["host_address"]);
		// A port below 0 or above 65535 does not fit UInt16 and throws OverflowException.
		HostPort = Convert.ToUInt16 (data ["host_port"]);
		IsCreateLimit = Convert.ToInt16 (data ["is_create_limit"]);
		Ready = Convert.ToBoolean (data ["ready"]);
		Maintenance = Convert.ToBoolean (data ["maintenance"]);
		MaintenanceEndTime = Convert.ToDateTime (data ["maintenance_end_time"]);
	}
}
