/*
 * Shows one character row in the search window. SetData shows the character name, the server name
 * with any group prefix and a state text. Start copies the row's world number, group, world name,
 * host and port into player info, then connects to the load balancer.
 */
using UnityEngine;

public class fcUIS_ServerSelect_SearchWindow_Item : MonoBehaviour {

	const string _btn_start = "Btn_Start";

	SMGetPlayerWorldList.PlayerWorldStatus _data;

	// Use this for initialization
	void Awake () 
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_start, fcE_SOUND_TYPE.Button );
	}

	void Event_Click( string strName )
	{
		if( _btn_start == strName )
		{
			// Player info is filled first, because the connect call below reads the world number
			// back from it.
			fcSingleton<fcPlayerInfo>.Instance.p_world_no = _data.WorldNo;
			fcSingleton<fcPlayerInfo>.Instance.p_group_name = _data.GroupName;
			fcSingleton<fcPlayerInfo>.Instance.p_world_name = _data.WorldName;
			fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_ip = _data.HostName;
			fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_port = _data.HostPort;
			
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}
	}

	public void SetData( SMGetPlayerWorldList.PlayerWorldStatus data )
	{
		_data = data;
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_start, "GT_Connet" );

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Character_Label", _data.PlayerName);
		if( _data.GroupName == string.Empty )
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Server_Label", _data.WorldName);
		else
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Server_Label", _data.GroupName + " " + _data.WorldName);

		// Uses the same precedence as the change window: disabled, then maintenance, then open
		// only when Ready without Maintenance.
		string state = fcSingleton<fcGameText>.Instance.GetText("GT_ServerState_Disable");
		if( _data.Maintenance == true )
		{
			state = fcSingleton<fcGameText>.Instance.GetText("GT_ServerState_Maintenance");
		}
		if( data.Ready == true && data.Maintenance == false )
		{
			state = fcSingleton<fcGameText>.Instance.GetText("GT_ServerState_Open");
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "State_Label", state );
	}
}
