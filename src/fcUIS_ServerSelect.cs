/*
 * Drives the server-select scene: Awake wires the four buttons, finds the change window, search
 * window and logo, and attaches an effect to the enter button. When the scene is shown,
 * _ChangeScene refreshes button labels, the logo and the last-server label, and hides the chat
 * button. Clicks arrive in Event_Click by button name. Entering, and InitList after a player
 * change, both go through Connect, which picks between opening the change window and connecting to
 * the load balancer. Back and close both close whichever sub-window is open.
 */
using UnityEngine;

public class fcUIS_ServerSelect : fcUIScene {

    const string _btn_server_search = "Btn_ServerSearch";
    const string _btn_change_id = "Btn_ChangeID";
    const string _btn_change_server = "Btn_ChangeServer";
    const string _btn_enter = "Btn_Enter";

    fcUIS_ServerSelect_ChangeWindow _change_window;
    public fcUIS_ServerSelect_ChangeWindow p_change_window
    {
    	get { return _change_window; }
        set { _change_window = value; }
    }

    fcUIS_ServerSelect_SearchServerWindow _searchserver_window;
    public fcUIS_ServerSelect_SearchServerWindow p_searchserver_window
    {
    	get { return _searchserver_window; }
    	set { _searchserver_window = value; }
    }

    UITexture _logo_image;

	// Use this for initialization
	void Awake () 
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_server_search, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _btn_change_id, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _btn_change_server, fcE_SOUND_TYPE.Button );
		// EventClick returns the registered button object, and it is kept here only so the effect
		// below can be attached to the enter button.
		GameObject enter_btn = fcUIEventButton.EventClick( this.gameObject, _btn_enter, fcE_SOUND_TYPE.Button );

		fcGameObject.FindComponent<fcUIS_ServerSelect_ChangeWindow>( this.gameObject, "ChangeWindow", ref _change_window );
		fcGameObject.FindComponent<fcUIS_ServerSelect_SearchServerWindow>( this.gameObject, "SearchServerWindow", ref _searchserver_window );
		fcGameObject.FindComponent<UITexture>( this.gameObject, "Logo", ref _logo_image );

		fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.GameStartBtnEffect, enter_btn, 10 );
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_server_search, "GT_SearchServer" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_change_id, "GT_ChangeID" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_change_server, "GT_ServerChange" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_enter, "GT_GameStart" );
	}

    /// <summary>
    /// Runs each time the scene is switched in, so labels are set again after any language or
    /// player change rather than once in Awake.
    /// </summary>
    public override void _ChangeScene( int iPartType)
	{
		ResetUILabel();

		fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);

		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "LastServer_Label", fcSingleton<fcPlayerInfo>.Instance.p_server_name );

		if (fcSingleton<fcUIManager>.Instance.p_chat != null)
		{
			fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton( false );
		}
	}

	/// <summary>
	/// Returns true when the back press was used to close a sub-window, so the caller does not
	/// leave the scene. The change window is checked first, so if both are open, one press closes
	/// only that one.
	/// </summary>
	public override bool OnBack()
	{

		if (_change_window != null && _change_window.p_is_active == true)
		{
			_change_window.Close();
			return true;
		}

		if (_searchserver_window != null && _searchserver_window.p_is_active == true)
		{
			_searchserver_window.Close();
			return true;
		}

		return false;
	}

	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Reconnects only when player info reports that the player changed; otherwise nothing happens.
	/// </summary>
	public void InitList()
	{
		if( fcSingleton<fcPlayerInfo>.Instance.p_is_player_change )
		{
			Connect ();
		}
	}

	/// <summary>
	/// Unlike OnBack, closes both open sub-windows in one call and reports nothing.
	/// </summary>
	public override void _CloseScene()
	{
		if (_change_window != null && _change_window.p_is_active == true)
		{
			_change_window.Close();
		}
		if (_searchserver_window != null && _searchserver_window.p_is_active == true)
		{
			_searchserver_window.Close();
		}
	}

	/// <summary>
	/// The name is compared with the button names registered in Awake. The change-ID branch logs
	/// out instead of opening a window.
	/// </summary>
	void Event_Click( string name )
	{
		if( _btn_enter == name )
		{
			Connect();
		}
		else if( _btn_server_search == name )
		{
			_searchserver_window.Show();
		}
		else if( _btn_change_server == name )
		{
			_change_window.Show();
		}
		else if( _btn_change_id == name )
		{
			// 캐릭터 변경을 위한 로그인 가능한
			fcSingleton<fcGameManager>.Instance.Logout();
		}
	}

	public void Connect()
	{
		// A world number of zero or less means no world is chosen yet. For example, p_world_no 0
		// shows the change window so the user can pick one, while p_world_no 3 calls
		// ConnectLoadbalance(3).
		if( fcSingleton<fcPlayerInfo>.Instance.p_world_no <= 0 )
		{
			_change_window.Show();
		}
		else
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
		}
	}
}
