/*
 * Asks which world an account last connected to and keeps its number, group name and world name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SMGetServerLastConnection : WebApiValrelioServerManagerPacket
{
	/// <summary>
	/// No client parameter is added here. appId 3 and accountNo 1001 give
	/// /api/v1/connections/apps/3/accounts/1001/serverlastconnection.
	/// </summary>
	public SMGetServerLastConnection(Int32 appId, Int64 accountNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/connections/apps/{0}/accounts/{1}/serverlastconnection", appId, accountNo)) {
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

	public override void Deserialize( Dictionary<string, object> data )
	{
		WorldNo = Convert.ToInt16 (data ["world_no"]);
		GroupName = Convert.ToString (data ["group_name"]);
		WorldName = Convert.ToString (data ["world_name"]);
	}
}
