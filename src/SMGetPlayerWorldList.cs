//////////////////////////////////////////////////// 요청한 Packet
using System;
using System.Text;
using System.Collections.Generic;

public class SMGetPlayerWorldList : WebApiValrelioServerManagerPacket
{
	/// <summary>
	/// One row of the account's per-world status, with every field copied straight from one entry
	/// of player_world_status.
	/// </summary>
	public class PlayerWorldStatus
	{
		public PlayerWorldStatus(Int16 worldNo, string groupName, string worldName, string playerName, string hostName, UInt16 hostPort, bool ready, bool isNew, Int16 isCreateLimit, bool maintenance, DateTime maintenanceEndTime)
		{
			WorldNo = worldNo;
			GroupName = groupName;
			WorldName = worldName;
			PlayerName = playerName;
			HostName = hostName;
			HostPort = hostPort;
			Ready = ready;
			IsNew = isNew;
			IsCreateLimit = isCreateLimit;
			Maintenance = maintenance;
			MaintenanceEndTime = maintenanceEndTime;
		}
		
		public Int16 WorldNo { get; private set; }
		public string GroupName { get; private set; }
		public string WorldName { get; private set; }
		public string PlayerName { get; private set; }
		public string HostName { get; private set; }
		public UInt16 HostPort { get; private set; }
		public bool Ready { get; private set; }
		public bool IsNew { get; private set; }
		public Int16 IsCreateLimit { get; private set; }
		/// <summary>
		/// Unlike the other fields, Maintenance and its end time have public setters, so callers
		/// can update them after the object is built.
		/// </summary>
		public bool Maintenance { get; set; }
		public DateTime MaintenanceEndTime { get; set; }
	}
	
	/// <summary>
	/// readonly fixes only the list reference. Deserialize appends to the list and never clears it,
	/// so a second call adds a second copy of every row.
	/// </summary>
	public readonly List<PlayerWorldStatus> player_world_status = new List<PlayerWorldStatus>();
	
	public SMGetPlayerWorldList(Int32 appId, Int64 accountNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/servers/apps/{0}/accountNo/{1}/playerworldlist", appId, accountNo)) {
        // Each request carries a client parameter: the UTF-8 bytes of a fixed name passed through
        // WebApiPacket.Base64UrlEncode.
        Parameters.Add ("client", WebApiPacket.Base64UrlEncode (Encoding.UTF8.GetBytes ("angelstone")));
    }
	    	
	public override void Deserialize( Dictionary<string, object> data )
	{
		// Every key read below must be present. A missing key throws KeyNotFoundException, and a
		// wrongly typed entry throws InvalidCastException.
		List<object> result = (List<object>) data["player_world_status"];
		
		foreach (object o in result) {
			Dictionary<string, object> dict = (Dictionary<string, object>) o;
			Int16 worldNo = Convert.ToInt16 (dict ["world_no"]);
			string groupName = Convert.ToString (dict ["group_name"]);
			string worldName = Convert.ToString (dict ["world_name"]);
			string playerName = Convert.ToString (dict ["player_name"]);
			string hostName = Convert.ToString (dict ["host_address"]);
			UInt16 hostPort = Convert.ToUInt16 (dict ["host_port"]);
			// Convert.ToBoolean accepts a bool, a number or a string such as "true". Other
			// strings, for example "1", throw FormatException.
			bool ready = Convert.ToBoolean (dict ["ready"]);
			bool isNew = Convert.ToBoolean (dict ["is_new"]);
			Int16 isCreateLimit = Convert.ToInt16 (dict ["is_create_limit"]);
			bool maintenance = Convert.ToBoolean (dict ["maintenance"]);
			// A null end time converts to DateTime.MinValue rather than throwing.
			DateTime maintenanceEndTime = Convert.ToDateTime (dict ["maintenance_end_time"]);
			player_world_status.Add (new PlayerWorldStatus(worldNo, groupName, worldName, playerName, hostName, hostPort, ready, isNew, isCreateLimit, maintenance, maintenanceEndTime));
		}
	}
}
