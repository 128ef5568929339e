/*
 * Shows one server in the change window's grid. SetData stores the world status, shows its name
 * with any group prefix, builds a two-line state text, shows or hides the New badge and clears the
 * highlight. A click passes the stored data to the change window's SelectServerItem, reached
 * through the UI manager's server-select scene.
 */
using UnityEngine;

public class fcUIS_ServerSelect_ChangeWindow_Item : MonoBehaviour {

	const string _btn_bg = "SelectBG";

	SMGetWorldServerStateList.WorldStatus _data;

    public SMGetWorldServerStateList.WorldStatus p_data
	{
		get{ return _data; }
	}

	// Use this for initialization
	void Awake () 
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_bg, fcE_SOUND_TYPE.Button );
	}

	void Event_Click( string strName )
	{
		if( _btn_bg == strName )
		{
            fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.SelectServerItem(_data);
		}
	}

	public void SetData( SMGetWorldServerStateList.WorldStatus data )
	{
		_data = data;

		if( _data.GroupName == string.Empty )
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Name_Label", data.WorldName);
		else
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Name_Label", data.GroupName + " " + data.WorldName);

		// State precedence: disabled by default, maintenance overrides it, and open requires Ready
		// without Maintenance. For example, Ready true with Maintenance true shows maintenance.
		string state = fcSingleton<fcGameText>.Instance.GetText("GT_ServerState_Disable");

		if( _data.Maintenance == true )
		{
			state = fcSingleton<fcGameText>.Instance.GetText("GT_ServerState_Maintenance");
		}

		if( _data.Ready == true && _data.Maintenance == false )
		{
			state = fcSingleton<fcGameText>.Instance.GetText("GT_ServerState_Open");
		}
		
		// The second line's text key is built by appending the string form of IsCreateLimit to
		// GT_Server_State_.
		state += "\n"+ fcSingleton<fcGameText>.Instance.GetText( "GT_Server_State_" + _data.IsCreateLimit);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "State_Label", state, false );

		//New
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "New_Label", "GT_New_Server", true );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive (this.gameObject, "New", data.IsNew);

		Select(false);
	}

	public void Select( bool active )
	{
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, "Select", active );
	}
}
