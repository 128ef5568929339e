/*
 * Implements the server change popup. Show activates it, sets its texts, clears the selection and
 * requests the world list for the player's current world. Replies come back through SetPart, which
 * builds the group tabs, and SetWorldItem, which rebuilds the server grid one frame later. Picking
 * a group calls SelectPart, which requests that group's list and turns on a 10-second auto refresh
 * in Update; Close turns it off once the reverse tween ends. Pressing enter copies the chosen
 * server's host, port, world number, group and name into player info and connects to the load
 * balancer.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class fcUIS_ServerSelect_ChangeWindow : MonoBehaviour {

	const string _bg = "BackBG";
	const string _exit = "Btn_Exit";
	const string _btn_select_enter = "Btn_SelectEnter";
	const string _btn_recommendserver = "Btn_RecommendServer";

	/// <summary>
	/// Tween on the Base child. Its active state is the window's visibility, which p_is_active
	/// reports and which SetPart and SetWorldItem check.
	/// </summary>
	protected fcUITween _ts;

	private UIScrollView _scr;

	private fcUIS_ServerSelect_ChangeWindow_PartScrollView _part_scr;

	List< fcUIS_ServerSelect_ChangeWindow_Item > _server_list = new List<fcUIS_ServerSelect_ChangeWindow_Item>();

	/// <summary>
	/// Holds the list last given to CreateItem by reference, not a copy.
	/// </summary>
	List< SMGetWorldServerStateList.WorldStatus > _server_info_list = new List<SMGetWorldServerStateList.WorldStatus>();
	public List< SMGetWorldServerStateList.WorldStatus > p_server_info_list
	{
		get{ return _server_info_list; }
	}

	/// <summary>
	/// Chosen server. It is null after Show, and Btn_SelectEnter does nothing while it is null.
	/// </summary>
	SMGetWorldServerStateList.WorldStatus _select_data;

	public bool p_is_active 
	{ 
		get { return _ts.gameObject.activeSelf; }
	}

	/// <summary>
	/// Auto-refresh switch. It is set by SelectPart and cleared by Close; _update_time holds the
	/// time of the last request.
	/// </summary>
	bool _update;
	DateTime _update_time;

	// Use this for initialization
	void Awake () 
	{
		fcUIEventButton.EventClick( this.gameObject, _bg, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _exit, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _btn_select_enter, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _btn_recommendserver, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< fcUITween >( this.gameObject, "Base", ref _ts, true );
		fcGameObject.FindComponent< UIScrollView >( this.gameObject, "ScrollView", ref _scr );
		fcGameObject.FindComponent< fcUIS_ServerSelect_ChangeWindow_PartScrollView >( this.gameObject, "Part_ScrollView", ref _part_scr );
		// Starts hidden so the window appears only through Show.
		_ts.gameObject.SetActive( false );
	}

	void Event_Click( string strName )
	{
		if( _bg == strName ||
		    _exit == strName  )
		{
			Close();
		}
		else if( strName == _btn_recommendserver )
		{
			fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList(0);
		}
		else if( strName == _btn_select_enter )
		{
			if( _select_data == null )
			    return;

			fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_ip 
				= _select_data.HostName;
			fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_port
				= _select_data.HostPort;

			fcSingleton<fcPlayerInfo>.Instance.p_world_no = _select_data.WorldNo;
			fcSingleton<fcPlayerInfo>.Instance.p_group_name = _select_data.GroupName;
			fcSingleton<fcPlayerInfo>.Instance.p_world_name = _select_data.WorldName;

			fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}
	}

	void Update()
	{
		if( _update == false )
			return;

		//월드서버가 없을 때는 자동갱신을 하지 않음
		if( fcSingleton<fcPlayerInfo>.Instance.p_world_no <= 0 )
			return;

		// Limits refreshes to one request per 10 seconds. For example, 12 seconds since the last
		// request sends a new request and resets the timer, while 7 seconds does nothing.
		if( (DateTime.Now - _update_time).TotalSeconds < 10 )
			return;

		_update_time = DateTime.Now;

		// Requests the selected server's world number, or the player's stored world number when
		// nothing is selected yet.
		fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList( (_select_data == null) ? (short)fcSingleton<fcPlayerInfo>.Instance.p_world_no : _select_data.WorldNo );
	}

	public void Show()
	{
		_ts.gameObject.SetActive( true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Title_Label", "GT_SelectServer", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_recommendserver, "GT_RecommendServer" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_select_enter, "GT_Connet" );

		fcGameText.SetText( "GT_SelectServer_Contents" );
		fcGameText.Replace( "{Value}", fcSingleton<fcPlayerInfo>.Instance.p_server_name );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Contents_Label", fcGameText.p_temp_text );

		// Clears any server chosen during an earlier opening, so enter cannot use stale data
		// before a new list arrives.
		_select_data = null;

		fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList( fcSingleton<fcPlayerInfo>.Instance.p_world_no );

		//애니메이션
		if (_ts != null)
		{
			_ts.Forward();
		}
	}

	public void SetPart()
	{
		// Ignores group-list replies that arrive while the window is hidden.
		if( p_is_active == false )
			return;

		_part_scr.CreateItem();
	}

	public void SelectPart( int world_no )
	{
		_part_scr.SelectWorld( world_no );
		fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList( (short)world_no );
		// Resetting the timer makes the first automatic refresh come 10 seconds after this
		// explicit request.
		_update_time = DateTime.Now;
		_update = true;
	}

	public void SetWorldItem( List<SMGetWorldServerStateList.WorldStatus> list )
	{
		if( p_is_active == false )
			return;
		
		// Runs as a coroutine so that deletion and rebuilding happen on different frames.
		StartCoroutine( ServerItemUpdate (list) );
	}

	IEnumerator ServerItemUpdate( List<SMGetWorldServerStateList.WorldStatus> list  )
	{
		_DeleteItemAll();
		// Unity's Destroy takes effect at the end of the frame. Waiting one frame lets the old
		// items leave the hierarchy before CreateItem lays out the children of Items; otherwise
		// the old items would be counted in the grid.
		yield return null;
		CreateItem( list );
	}

	public void CreateItem( List<SMGetWorldServerStateList.WorldStatus> list )
	{
        _DeleteItemAll();

		GameObject items = fcGameObject.FindChild(this.gameObject, "Items");

		_server_list.Clear();

		_server_info_list.Clear();
		// The old list object is emptied and then replaced by the caller's list.
		_server_info_list = list;

		foreach( SMGetWorldServerStateList.WorldStatus data in list )
		{
			fcUIS_ServerSelect_ChangeWindow_Item item 
					= fcSingleton<fcUIManager>.Instance.CreateUI< fcUIS_ServerSelect_ChangeWindow_Item >( items.transform, "UIS_ServerItem" );
			item.SetData( data );
			_server_list.Add( item );
		}

		int cnt = 0;
		Vector3 vec = new Vector3(0.0f,-0.0f,0.0f);

		// Lays the children out two per row, 625 units apart, with rows 120 units lower each time.
		// For example, child 0 goes to (0,0), child 1 to (625,0) and child 2 to (0,-120).
		foreach (Transform child in items.transform) 
		{
			if( cnt >= 2 )
			{
				vec.x = 0.0f;
				cnt = 0;

				vec.y -= 120.0f;
			}
			
			child.transform.localPosition = vec;
			vec.x += 625.0f;
			cnt += 1;
		}

        // The first item that the server flags IsSelected decides the selection. An existing
        // selection with the same group name is kept, otherwise that item's data is used. If no
        // item is flagged, the selection and highlights are left unchanged.
        foreach (fcUIS_ServerSelect_ChangeWindow_Item item in _server_list)
        {
            if (item.p_data.IsSelected == false )
                continue;

            SelectServerItem(_select_data == null ? item.p_data:(_select_data.GroupName == item.p_data.GroupName) ? _select_data : item.p_data );
            break;
        }

		// Resets the scroll view to the top after every rebuild.
		_scr.contentPivot = UIWidget.Pivot.Top;
		_scr.ResetPosition();
	}

	/// <summary>
	/// Finds every descendant under the name that CreateItem passes to CreateUI and destroys it.
	/// </summary>
	void _DeleteItemAll()
	{
        List<GameObject> game_object_array = new List<GameObject>();
        fcGameObject.FindChilds(this.gameObject, "UIS_ServerItem", ref game_object_array);
        foreach (GameObject game_object in game_object_array)
        {
            Destroy(game_object);
        }
	}

	public void SelectServerItem( SMGetWorldServerStateList.WorldStatus data )
	{
		_select_data = data;

		if (_select_data != null)
		{
			foreach (fcUIS_ServerSelect_ChangeWindow_Item item in _server_list )
			{
				// Highlights by WorldNo, so every item whose world number matches is shown
				// selected and all others are cleared. A null selection leaves the highlights as
				// they are.
				item.Select((_select_data.WorldNo != item.p_data.WorldNo) ? false : true);
			}
		}
	}

	public void Close()
	{
		// Cleanup waits until the reverse tween finishes. Stopping _update here ends the auto
		// refresh, and ResetBeginnig prepares the tween for the next Show.
		_ts.Reverse(delegate
		{
			_update_time = DateTime.Now;
			_update = false;            
			_ts.ResetBeginnig(false);
			_ts.gameObject.SetActive( false );
		});
	}
}
