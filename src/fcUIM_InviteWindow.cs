/*
 * Picks a player name for a party invite or a gift, either from the friend or guild member lists
 * or by typing. Show or ShowGift stores the callback and opens the window, and _UpdateItemInfo
 * fills the scroll view for the current tab. Choosing a row copies its name into the input and
 * highlights the invite button. Pressing invite checks the name and hands it to the stored
 * callback. The closing tween then clears the callback and gift mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_InviteWindow : MonoBehaviour
{
	enum fcE_Invite_Tab
	{
		Friend,
		Guild,
	}

	UIInput _input;	
	fcUIScrollView _scroll;

	fcUITween _tw_invite;
	fcEffectObject _effect;
	
	GameObject _contents_label;

    GameObject _invite_object = null;

	/// <summary>
	/// Defaults to Friend and is kept across openings, so the window reopens on the last tab used.
	/// </summary>
	fcE_Invite_Tab _current_tab;

	const string _btn_exit = "Btn_Exit";
	const string _btn_invite = "Btn_Invite";
	const string _btn_back = "FullBG";
	const string _btn_input = "Input";
	const string _btn_friend = "Btn_Friend";
	const string _btn_guild = "Btn_Guild";

	/// <summary>
	/// When true, players already in the current party are left out of the lists.
	/// </summary>
	bool _check_party = false;
	Callback_string _send_call_back = null;
    /// <summary>
    /// Time of the last invite press, used for a two second cooldown.
    /// </summary>
    float _delay_time_invite = 0f;

	/// <summary>
	/// Gift mode lists friends and guild members regardless of login or party, and relabels the
	/// invite button; only the closing tween resets it.
	/// </summary>
	bool _gift = false;

    void Awake()
    {		
		fcUIEventButton.EventClick (this.gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick (this.gameObject, _btn_friend , fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick (this.gameObject, _btn_guild , fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick (this.gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_input , fcE_SOUND_TYPE.Button);
        // The invite button is kept as the anchor for the selection effect.
        _invite_object = fcUIEventButton.EventClick(this.gameObject, _btn_invite , fcE_SOUND_TYPE.Button);

        _contents_label = fcGameObject.FindChild (this.gameObject, "Contents_Label");
		
		fcGameObject.FindComponent<fcUITween>( this.gameObject , "BG" , ref _tw_invite , true );

        fcGameObject.FindComponent<fcUIScrollView>( this.gameObject , "FriendWindow_ScrollView" , ref _scroll , false );
        fcGameObject.FindComponent<UIInput>(this.gameObject, _btn_input, ref _input, false);

        // Typed names are limited to 16 characters.
        _input.characterLimit = 16;
    }

	void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Title_Label", "GT_Search", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Contents_Label", "GT_Not_Login_Friend", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_invite, _gift ? "GT_Search" : "GT_Party_Invite", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_friend, "GT_Main_FriendInfo", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_guild, "GT_Main_Guild", true);

        if (_input != null)
        {
            _input.label.text = fcSingleton<fcGameText>.Instance.GetText("GT_Raid_Nickname", true);
        }
    }

    void Event_Click(string click_name)
    {
        if (click_name == _btn_exit || click_name == _btn_back)
		{
			_Show( false );
		}
		else if(click_name == _btn_guild )
		{
			// The list is rebuilt only when the tab actually changes.
			if( _current_tab != fcE_Invite_Tab.Guild )
			{
				_UpdateItemInfo( fcE_Invite_Tab.Guild );
			}
			_current_tab = fcE_Invite_Tab.Guild;
		}
		else if(click_name == _btn_friend )
		{
			if( _current_tab != fcE_Invite_Tab.Friend )
			{
				_UpdateItemInfo( fcE_Invite_Tab.Friend );
			}
			_current_tab = fcE_Invite_Tab.Friend;
		}
        else if(click_name == _btn_input)
        {
			// Tapping the input clears it and removes the selection effect and row highlights, so
			// typing starts fresh.
			_input.value = string.Empty;
			_input.isSelected = true;
			_DestroyEffect();
            _ResetSelectLine();
        }
        else if (click_name == _btn_invite)
        {
            // The cooldown is stamped before the name is checked, so even an empty or rejected
            // press blocks another press for 2 seconds.
            if (Time.realtimeSinceStartup - _delay_time_invite < 2f)
            {
                return;
            }
            _delay_time_invite = Time.realtimeSinceStartup;

			_DestroyEffect();

			if (_input.value.Length == 0)
			{
				return;
			}

			// Entering the player's own name shows an error and leaves the window open.
			if (_input.value == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Search_Error_1" , fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			if( _send_call_back != null )
			{
				_send_call_back( _input.value );
			}

			_Show( false );
        }
    }

	void _DestroyEffect()
	{
		if( _effect != null )
		{
			Destroy( _effect.gameObject );
	        _effect = null;
		}
	}

	void _SelectItem( string user_name )
	{
		// Both the shown text and the value are set, so an invite press sends this name.
		_input.label.text = user_name;
		_input.value = user_name;

		_DestroyEffect();
        _effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.MissionInfoButton, _invite_object, 50);
		_ResetSelectLine();
    }
	
	void _UpdateItemInfo( fcE_Invite_Tab tab_type )
	{
		List<fcUIM_InviteItem.Data> data = new List<fcUIM_InviteItem.Data> ();

		if( tab_type == fcE_Invite_Tab.Friend )
		{
			foreach( BuddyInfo info in fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Values )
			{
				if( _gift == false )
				{
					if( _check_party == true && fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey( info.player_no ) == true )
					{				
						continue;
					}
					
					// A friend counts as offline when is_login is zero or less.
					if( info.is_login <= 0 )
					{
						continue;
					}
				}

				data.Add( new fcUIM_InviteItem.Data( fcNetManager.ConvertString(info.name) , info.level , info.image , fcNetManager.ConvertString(info.guild_name) , info.symbol.symbol , (int)info.frame_no , info.player_no , _SelectItem ) );
			}
		}
		else
		{
			foreach( GuildMemberInfo info in fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list )
			{
				if( _gift == false )
				{
					if( _check_party == true && fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey( info.player_no ) == true )
					{				
						continue;
					}

					if( info.login == false )
					{
						continue;
					}
				}
				
				// The player is always left out of the guild list, even in gift mode.
				if( info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no )
				{
					continue;
				}
				
				// Guild rows all take the name and symbol of the player's own guild rather than
				// per-member values.
				data.Add( new fcUIM_InviteItem.Data( fcNetManager.ConvertString(info.name) , info.leader_hero_level , info.leader_hero_key , fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name , fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.symbol.symbol  , (int)info.frame_no , info.player_no , _SelectItem ) );
			}
		}

		// The list is cleared first and the empty label shown, then the label is hidden again if
		// any row is added.
		_scroll.DeleteItemAll ();
		_contents_label.SetActive (true);

		if (data.Count > 0)
		{
			_contents_label.SetActive (false);

			foreach (fcUIM_InviteItem.Data c in data)
			{
				fcUIM_InviteItem comp = _scroll.AddItem< fcUIM_InviteItem >( "UIM_Raid_FriendItem" );
				comp.SetData (c);
			}

			_scroll.AfterDo (UIWidget.Pivot.Top);
		}
	}

    /// <summary>
    /// Party filtering stays on by default here, but since _gift is set, that filter is not
    /// applied.
    /// </summary>
    public void ShowGift(bool is_show, Callback_string send_call_back)
    {
        _send_call_back = send_call_back;
        _gift = true;
        _Show(is_show);    
    }

	/// <summary>
	/// A null callback means an invite press only closes the window.
	/// </summary>
	public void Show( bool is_show , bool check_party = true , Callback_string send_call_back = null )
	{
		_send_call_back = send_call_back;
		_Show (is_show, check_party);
	}

	void _Show( bool is_show , bool check_party = true )
	{
		// Every call, closing ones included, overwrites the party filter; a close passes the
		// default true.
		_check_party = check_party;
		
		if( is_show ) 
		{
			// Opening resets the effect, input and labels before activating the object and
			// building the list for the saved tab.
			_DestroyEffect();
			_input.label.text = string.Empty;
			_input.value = string.Empty;

			ResetUILabel ();
			
			this.gameObject.SetActive(true);

			_UpdateItemInfo( _current_tab );

			if (_tw_invite != null)
			{
				_tw_invite.Forward();
			}
		}
		else
		{
			// The callback and the gift flag are cleared only after the reverse tween ends.
			_tw_invite.Reverse(()=>{
				_send_call_back = null;
				_gift = false;
				this.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// Removes the highlight from every row currently in the scroll view.
	/// </summary>
	void _ResetSelectLine()
    {
        int child_count = _scroll.GetChildCount();
        for (int i = 0; i < child_count; i++)
        {
            fcUIM_InviteItem item = _scroll.GetChild<fcUIM_InviteItem>( i );

            if ( item != null )
            {
                item.ShowSelectLine( false );
            }
        }

    }
}
