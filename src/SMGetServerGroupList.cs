/*
 * Requests the server groups for one world and lists each group name, whether it is selected, and
 * its world number in Worlds.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class SMGetServerGroupList : WebApiValrelioServerManagerPacket
{
	public class GroupStatus
	{
		public GroupStatus(string groupName, bool isSelected, Int16 worldNo) {
			GroupName = groupName;
			IsSelected = isSelected;
			WorldNo = worldNo;
		}

		public string GroupName { get; set; }
		public bool IsSelected { get; set; }
		public Int16 WorldNo { get; set; }
	}
	
	public readonly List<GroupStatus> Worlds = new List<GroupStatus> ();
	
	/// <summary>
	/// appId 3 and worldNo 7 give /api/v1/servers/apps/3/worldno/7/servergrouplist, and the encoded
	/// client parameter is added as in the other servers requests.
	/// </summary>
	public SMGetServerGroupList(Int32 appId, Int16 worldNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/servers/apps/{0}/worldno/{1}/servergrouplist", appId, worldNo)) {
        Parameters.Add ("client", WebApiPacket.Base64UrlEncode (Encoding.UTF8.GetBytes ("angelstone")));
    }

    	
	public override void Deserialize( Dictionary<string, object> data )
	{
		// Rows are appended without clearing Worlds, and a missing group_status key throws.
		List<object> result = (List<object>) data["group_status"];

		foreach (object o in result) {
			Dictionary<string, object> dict = (Dictionary<string, object>) o;
			string groupName = Convert.ToString (dict ["group_name"]);
			bool isSelected = Convert.ToBoolean (dict ["is_selected"]);
			Int16 worldNo = Convert.ToInt16 (dict ["world_no"]);
			Worlds.Add (new GroupStatus (groupName, isSelected, worldNo));
		}
	}
}
