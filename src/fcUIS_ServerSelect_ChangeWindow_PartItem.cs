/*
 * Shows one server group tab. SetData stores the group status, shows its name and clears the
 * highlight. A click asks the change window to SelectPart with this group's WorldNo, which
 * highlights the tab and requests that group's server list.
 */
using UnityEngine;

public class fcUIS_ServerSelect_ChangeWindow_PartItem : MonoBehaviour {

	const string _btn_select = "Btn_BG";

	SMGetServerGroupList.GroupStatus _data;

	public SMGetServerGroupList.GroupStatus p_data
	{
		get{ return _data; }
	}

	// Use this for initialization
	void Awake () 
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_select, fcE_SOUND_TYPE.Button );
	}

	void Event_Click( string strName )
	{
		if( _btn_select == strName )
		{
            fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.SelectPart(_data.WorldNo);
		}
	}

	public void SetData( SMGetServerGroupList.GroupStatus data )
	{
		_data = data;
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label", _data.GroupName );

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, "Select", false );
	}
	
	public void Select( bool active )
	{
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, "Select", active );
	}
}
