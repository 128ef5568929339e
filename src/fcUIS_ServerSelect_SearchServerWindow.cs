/*
 * Implements the popup that lists the player's characters per world. Show activates it, sets its
 * texts, shows the no-character label, requests the character list and plays the open tween. The
 * reply arrives through CreateList, which hides the empty label when there are entries and passes
 * the list to the scroll view for one row each. Close hides the window after the reverse tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIS_ServerSelect_SearchServerWindow : MonoBehaviour {

	const string _bg = "BackBG";
	const string _exit = "Btn_Exit";

	/// <summary>
	/// Tween on the Base child. Its active state is the window's visibility, which p_is_active
	/// reports.
	/// </summary>
	protected fcUITween _ts;
	public bool p_is_active 
	{ 
		get { return _ts.gameObject.activeSelf; }
	}

	fcUIS_ServerSelect_SearchWindow_ScrollView _scr;

	// Use this for initialization
	void Awake () 
	{
		fcUIEventButton.EventClick( this.gameObject, _bg, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _exit, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< fcUITween >( this.gameObject, "Base", ref _ts, true );
		fcGameObject.FindComponent< fcUIS_ServerSelect_SearchWindow_ScrollView >( this.gameObject, "ScrollView", ref _scr );
		// Starts hidden so the window opens only through Show.
		_ts.gameObject.SetActive( false );
	}

	void Event_Click( string strName )
	{
		if( _bg == strName ||
		    _exit == strName  )
		{
			Close();
		}
	}

	public void Show()
	{
		_ts.gameObject.SetActive( true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Title_Label", "GT_SearchServer", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "ServerName_Label", "GT_Server", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Name_Label", "GT_Character_Name", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Contents_Label", "GT_None_Character", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "ServerState_Label", "GT_Server_State", true );
		// The no-character label stays visible until a reply arrives, so it also shows while the
		// request is pending.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, "Contents_Label", true );
		fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldCharacterList();

		//애니메이션
		if (_ts != null)
		{
			_ts.Forward();
		}
	}

	public void CreateList( List<SMGetPlayerWorldList.PlayerWorldStatus> list )
	{
		// Ignores replies that arrive after the window was closed.
		if( p_is_active == false )
			return;

		// Shows the empty label only for an empty list. For example, a count of 0 shows it and a
		// count of 2 hides it.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, "Contents_Label", list.Count <= 0 ? true:false );

		_scr.CreateItem( list );
	}

	public void Close()
	{
		_ts.Reverse(delegate
		{
			_ts.gameObject.SetActive( false );
		});
	}
}
