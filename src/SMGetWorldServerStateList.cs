/*
 * Requests world states for an app, with a world number in the path, and turns each entry of
 * world_status into a WorldStatus in Worlds. The constructor fixes the path and the encoded client
 * parameter. Deserialize reads every field of every entry and appends the rows.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class SMGetWorldServerStateList : WebApiValrelioServerManagerPacket
{
    /// <summary>
    /// Holds the same connection and maintenance fields as SMGetPlayerWorldList's rows, plus
    /// IsSelected and without a player name.
    /// </summary>
    public class WorldStatus {
        public WorldStatus(Int16 worldNo, string groupName, string worldName, string hostName, UInt16 hostPort, bool ready, bool isNew, Int16 isCreateLimit, bool isSelected, bool maintenance, DateTime maintenanceEndTime) {
		    WorldNo = worldNo;
		    GroupName = groupName;
		    WorldName = worldName;
		    HostName = hostName;
		    HostPort = hostPort;
		    Ready = ready;
		    IsNew = isNew;
			IsCreateLimit = isCreateLimit;
			IsSelected = isSelected;
			Maintenance = maintenance;
			MaintenanceEndTime = maintenanceEndTime;
        }

	    public Int16 WorldNo { get; private set; }
	    public string GroupName { get; private set; }
	    public string WorldName { get; private set; }
	    public string HostName { get; private set; }
	    public UInt16 HostPort { get; private set; }
	    public bool Ready { get; private set; }
	    public bool IsNew { get; private set; }
	    public Int16 IsCreateLimit { get; private set; }
	    public bool IsSelected { get; private set; }
		/// <summary>
		/// Only these two fields can be reassigned after construction.
		/// </summary>
		public bool Maintenance { get; set; }
		public DateTime MaintenanceEndTime { get; set; }
    }

	public readonly List<WorldStatus> Worlds = new List<WorldStatus> ();
    
	public SMGetWorldServerStateList(Int32 appId, Int16 worldNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/servers/apps/{0}/worldno/{1}/worldserverstatelist", appId, worldNo)) {
        Parameters.Add ("client", WebApiPacket.Base64UrlEncode (Encoding.UTF8.GetBytes ("angelstone")));
    }

    	
	public override void Deserialize( Dictionary<string, object> data )
	{
		// The list is appended to and never cleared, so Worlds keeps rows from every call. A
		// missing world_status key throws before any row is added.
		List<object> result = (List<object>) data["world_status"];

		foreach (object o in result) {
			Dictionary<string, object> dict = (Dictionary<string, object>) o;
			Int16 worldNo = Convert.ToInt16 (dict ["world_no"]);
			string groupName = Convert.ToString (dict ["group_name"]);
			string worldName = Convert.ToString (dict ["world_name"]);
			string hostName = Convert.ToString (dict ["host_address"]);
			// host_port must fit 0 to 65535 and is_create_limit must fit Int16, or Convert throws
			// OverflowException.
			UInt16 hostPort = Convert.ToUInt16 (dict ["host_port"]);
			bool ready = Convert.ToBoolean (dict ["ready"]);
			bool isNew = Convert.ToBoolean (dict ["is_new"]);
			Int16 isCreateLimit = Convert.ToInt16 (dict ["is_create_limit"]);
			// is_selected is required in each entry, and a null value converts to false.
			bool isSelected = Convert.ToBoolean (dict ["is_selected"]);
			bool maintenance = Convert.ToBoolean (dict ["maintenance"]);
			DateTime maintenanceEndTime = Convert.ToDateTime (dict ["maintenance_end_time"]);
			Worlds.Add (new WorldStatus(worldNo, groupName, worldName, hostName, hostPort, ready, isNew, isCreateLimit, isSelected, maintenance, maintenanceEndTime));
		}
	}
}
