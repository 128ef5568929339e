/*
 * Hosts the friends screen with three tabbed parts: game friends, friend requests and the block
 * list. A tab click asks the UI manager to change scene to that part. _ChangeScene records the
 * part, moves the tab highlight and refreshes two badges: one for pending requests and one lit
 * when any friend's help_remain_sec has run out. OnBack closes an open reward panel of the
 * game-friend part, and the static RequestFriend checks local limits before sending a buddy
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Friend : fcUIScene 
{
    private const string _tab_game_friend = "GameFriend";
    private const string _tab_notify = "Notify";
    private const string _tap_block = "FriendBlock";
    private GameObject _go_new_notify;
    public GameObject p_go_new_notify
    {
      get { return _go_new_notify; }
      set { _go_new_notify = value; }
    }
    private GameObject _go_new_send;
    public GameObject p_go_new_send
    {
      get { return _go_new_send; }
      set { _go_new_send = value; }
    }
    #region Instance Methods.

    /// <summary>
    /// Highlight objects named Sel; each is matched to a tab by its parent's name.
    /// </summary>
    private List<GameObject> _select = new List< GameObject >();
	
  
	private fcE_UI_PART _now_type = fcE_UI_PART.GameFriend;
    public fcE_UI_PART p_now_type
    {
       get { return _now_type; } 
    }

    private fcUIM_Friend_GameFriend _part_gamefriend;
    public fcUIM_Friend_GameFriend p_part_gamefriend
    {
      get { return _part_gamefriend; }
      set { _part_gamefriend = value; }
    }

    private fcUIM_Friend_Notify _part_notify;
    public fcUIM_Friend_Notify p_part_notify
    {
        get { return _part_notify; }
        set { _part_notify = value; }
    }

    private fcUIM_Friend_Block _part_block;
    public fcUIM_Friend_Block p_part_block
    {
      get { return _part_block; }
      set { _part_block = value; }
    }

	void Awake()
	{
        _part_gamefriend = this.FindPart<fcUIM_Friend_GameFriend>( (int)fcE_UI_PART.GameFriend, "Friend_GameFriend");
        _part_notify = this.FindPart<fcUIM_Friend_Notify>( (int)fcE_UI_PART.Notify, "Friend_Notify");
		_part_block = this.FindPart<fcUIM_Friend_Block> ( (int)fcE_UI_PART.FriendBlock, "Friend_FriendBlock");

      fcUIEventButton.EventClick( this.gameObject, _tab_game_friend, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick( this.gameObject, _tab_notify, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick( this.gameObject, _tap_block, fcE_SOUND_TYPE.Button);

		_go_new_notify = fcGameObject.FindChild( this.gameObject, "NewNotify" );
      _go_new_send   = fcGameObject.FindChild( this.gameObject, "NewSend" );      
      fcGameObject.FindChilds( this.gameObject, "Sel", ref _select );

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _tab_game_friend, "GT_Friend_GameFriend", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _tab_notify, "GT_Friend_Request", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _tap_block, "GT_User_Block_List", true);
	}
    public override void _ChangeScene ( int iPartType)
    {
        // The tab object names equal the enum names, so the part's ToString picks the highlight,
        // e.g. Notify lights the Sel under the Notify tab.
        fcE_UI_PART now_type = ( fcE_UI_PART )iPartType;
        _SelectButton( now_type.ToString() );
        _now_type = now_type;
        _go_new_notify.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.Count > 0 ? true : false );
      FriendSendPoint();
	}

    public override void _CloseScene() { }

    #endregion

    #region 이벤트 핸들러(Even Handlers).

    private void Event_Click( string strName )
    {
        if ( strName == _tab_game_friend )
        {
		    // Clicking the tab already shown does nothing.
		    if ( _now_type != fcE_UI_PART.GameFriend )
		    {
				fcSingleton< fcUIManager > .Instance.ChangeScene( fcE_UI_TYPE.M_Friend, (int)fcE_UI_PART.GameFriend );					        
		    }
        }
        else if ( strName == _tab_notify )
        {
		    if ( _now_type != fcE_UI_PART.Notify )
		    {
            // The request badge is cleared on entering the tab, ahead of the scene change.
            _go_new_notify.SetActive( false );
				fcSingleton< fcUIManager > .Instance.ChangeScene( fcE_UI_TYPE.M_Friend, (int)fcE_UI_PART.Notify );					
		    }                  
        }else if (strName == _tap_block)
        {
            if (_now_type != fcE_UI_PART.FriendBlock)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Friend, (int)fcE_UI_PART.FriendBlock );
            }
        }
    }

    private void _SelectButton( string TabName )
    {
        foreach ( GameObject go_sel in _select )
        {
            go_sel.SetActive( go_sel.transform.parent.name == TabName ? true : false );
        }
    }

    public void FriendSendPoint()
    {
      // Stops at the first friend whose help_remain_sec is zero or less and lights the badge; with
      // no friends, or all still counting down, the badge is hidden.
      foreach( BuddyInfo info in fcSingleton< fcPlayerInfo >.Instance.p_friend_info._friend_list.Values )
      {
          if( info.help_remain_sec > 0 ) continue;
          _go_new_send.SetActive( true );
          return;
      }

      _go_new_send.SetActive( false );
    }

    public override bool OnBack()
    {
      // Back is consumed only when the reward panel exists and is active; otherwise this returns
      // false.
      if( _part_gamefriend.p_reward != null )
      {
        if( _part_gamefriend.p_reward.gameObject.activeSelf )
        {
          _part_gamefriend.p_reward.Close();
          return true;
        }
      }

      return false;
    }
    public static void RequestFriend(string name)
    {
        // A full outgoing request list, with its count at or above the configured maximum, blocks
        // any new request, even to a name already requested.
        if (fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.Count >= fcSingleton<fcDataManager>.Instance._other_data._friend_request_maximum)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton< fcGameText >.Instance.GetText( "GT_Friend_Request_Error_4" , true),  fcE_MESSAGE_BOX_TYPE.OK, null);                
        }
        else  
        {
            // Requests are keyed by name, so repeating a pending one shows an error instead of
            // sending again.
            if (fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.ContainsKey(name) == false )
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RequestBuddyReq(name);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcSingleton< fcGameText >.Instance.GetText( "GT_Friend_Request_Error_8" , true),  fcE_MESSAGE_BOX_TYPE.OK, null);                
               
            }

        }
    }


    #endregion
}
