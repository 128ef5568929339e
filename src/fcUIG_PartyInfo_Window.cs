/*
 * Shows how many players are waiting for each raid mission and keeps that list up to date.
 * ChangeScene turns on polling in the main scene. Update then requests the counts every 8 seconds,
 * and each reply arrives through SetPartyInfo, possibly split over several packets marked start
 * and end. Once a reply is complete, the counts are filtered down to missions the player could
 * join. The open list and the main UI badge are then refreshed, and a top message announces a
 * changed set of missions. The party button toggles the window, and the setting button swaps the
 * list for an option view that Close swaps back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIG_PartyInfo_Window : fcUIGlobal
{
    const string _btn_party = "Btn_Party";
	const string _btn_exit = "Btn_Exit";
	const string _btn_exit_option = "Btn_Exit_Option";
    const string _btn_Reflesh = "Btn_Reflesh";
    const string _bg = "FullBG";
    const string _btn_setting = "Btn_Setting";

    /// <summary>
    /// Time of the last count request; Update sends the next one once more than 8 seconds have
    /// passed since it.
    /// </summary>
    DateTime _update_time;

    protected fcUITween _ts = null;
    protected fcUITween _op_ts = null;
    GameObject _go_window = null;
    GameObject _go_party_btn = null;
    /// <summary>
    /// Turns polling in Update on or off; only ChangeScene sets it, and it stays true for every UI
    /// type that gets past the early checks there.
    /// </summary>
    bool _update_packet = false;

    fcUIG_PartyInfo_ScrollView _scr;
    fcUIG_PartyInfo_ScrollView _scr_option;

    bool _select_mission = false;

    /// <summary>
    /// Mission keys of the previous complete reply, compared with the next reply to decide whether
    /// to show the request message.
    /// </summary>
    List<int> _update_list = new List<int>();
 
    /// <summary>
    /// Maps mission key to waiting player count; during a multi-packet reply it holds raw sums, and
    /// after the end packet only the filtered missions.
    /// </summary>
    Dictionary<int, int> _waiting_count = new Dictionary<int, int>();

    public bool p_is_active
    {
        get { return _go_window.activeSelf; }
    }

    public bool p_select_mission
    {
        get { return _select_mission; }
        set { _select_mission = value; }
    }

    /// <summary>
    /// Registers click handlers that route to Event_Click, caches the tweens and scroll views, and
    /// starts with both the party window and the option window hidden; p_is_active reads
    /// _go_window, so it depends on this having run.
    /// </summary>
    void Awake()
    {
        _go_party_btn = fcUIEventButton.EventClick( this.gameObject , _btn_party , fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( this.gameObject , _btn_exit , fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject , _btn_exit_option , fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( this.gameObject , _btn_Reflesh , fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( this.gameObject , _bg , fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( this.gameObject , _btn_setting , fcE_SOUND_TYPE.Button );

        _ts = fcGameObject.FindComponent<fcUITween>( this.gameObject , "Window" , ref _ts , true );
		_op_ts = fcGameObject.FindComponent<fcUITween>( this.gameObject , "OptionWindow" , ref _op_ts , true );

        fcGameObject.FindComponent<fcUIG_PartyInfo_ScrollView>( this.gameObject , "ScrollView" , ref _scr , false );
        fcGameObject.FindComponent<fcUIG_PartyInfo_ScrollView>( this.gameObject , "Option_ScrollView" , ref _scr_option , false );

        _go_window = fcGameObject.FindChild(this.gameObject, "PartyWindow");
        _go_window.SetActive(false);

		_op_ts.gameObject.SetActive(false);
    }

    /// <summary>
    /// Consumes the back key only while the window is open, closing it; otherwise lets back
    /// handling continue elsewhere.
    /// </summary>
    public override bool OnBack()
    {
        if (this.p_is_active)
        {
            Close();
            return true;
        }

        return false;
    }

	public override void ChangeScene( fcE_UI_TYPE type , int part )
    {
        // Polling is switched off first so that every early exit below leaves it off.
        _update_packet = false;

        if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.ShowPartyInfo) || fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene || type == fcE_UI_TYPE.M_Raid )
        {
            _go_party_btn.SetActive(false);
            Close();

            return;
        }

        // Resetting the time here makes the next periodic request come 8 seconds after this scene
        // change.
        _update_packet = true;
        _update_time = DateTime.Now;

        switch( type )
        {
		case fcE_UI_TYPE.M_Main:
            {
                _go_party_btn.SetActive( true );

                // Requests the counts at once instead of waiting for the first periodic poll.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetRaidWaitingPlayerCountReq();
            } break;
        default:
            {
                // Outside the main UI the button is hidden and the window closes, but polling
                // stays enabled.
                _go_party_btn.SetActive( false );
                Close();

            } break;
        }
    }

    void Update(){
        if( _update_packet == false )
        {
            return;
        }

        // TotalSeconds is fractional, so after a request at 0 the next one goes out on the first
        // frame past 8 seconds, such as 8.02.
        if( DateTime.Now.Subtract( _update_time ).TotalSeconds > 8 )
        {
            _update_time = DateTime.Now;
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetRaidWaitingPlayerCountReq();
        }
    }

    /// <summary>
    /// Merges one packet of waiting counts; only the packet with end set triggers filtering, the UI
    /// refresh and the message, so a reply's packets are expected from start to end.
    /// </summary>
    public void SetPartyInfo(fcPacket_GetRaidWaitingPlayerCountAck data)
    {
        if( data.start == true )
        {
            // A start packet discards the previous reply; without this the counts would keep
            // adding onto old values.
            _waiting_count.Clear();
        }

        for (int i = 0; i < data.count; i++)
        {
            KeyValuePair<int, int> info = data.waiting_counts[i];
            // A key repeated across packets is summed: 2 in one packet and 3 in another give 5.
            if(!_waiting_count.ContainsKey(info.Key))
            {
                _waiting_count.Add(info.Key, info.Value);
            }
            else
            {
                _waiting_count[info.Key] += info.Value;
            }
        }

        if(data.end == true )
        {			
			// Filtered result that replaces _waiting_count; a mission failing any check below is
			// dropped.
			Dictionary<int, int> _clear_mission_waiting_counts = new Dictionary<int, int>();

			foreach (int mission_key in _waiting_count.Keys) 
			{
				fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( mission_key , fcE_DATAINFO_TYPE.Mission );
				if( mission_info == null )
				{
					continue;
				}

				// A missing or empty raid deck drops the mission; the deck list does not depend on
				// the mission, so in that case every mission is dropped.
				List<fcSkillSlotInfo> deck_list = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList( fcE_DECK_TYPE.Raid );
			
			    if( deck_list == null || deck_list.Count == 0 ) 
                {                    
				    continue;
                }			            
			
                if( fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey( mission_info , false ) == false )
                {
                    continue;
                }

				// A mission costing more normal stamina than the player has is dropped; a cost
				// equal to the player's stamina still passes.
				if( mission_info._stamina_value > fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcE_STAMINA_TYPE.Normal] )
				{
					continue;
				}

                bool is_active = true;
                // The per-mission option key is the player's save prefix plus PartyReqActive_ plus
                // the mission key; a stored false hides the mission, and a missing entry counts as
                // enabled.
                if (fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PartyReqActive_" + mission_info._key.ToString(), ref is_active) == true)
                {
                    if (is_active == true)
                    {
                        _clear_mission_waiting_counts.Add(mission_key, _waiting_count[mission_key]);
                    }
                }
                else
                {
                    _clear_mission_waiting_counts.Add(mission_key, _waiting_count[mission_key]);
                }
			}

			_waiting_count = _clear_mission_waiting_counts;

            // UI updates happen only while the main UI is current; the list is rebuilt only if the
            // window and its list view are visible, while the badge is set from whether any
            // mission remains.
            if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
                fcSingleton<fcUIManager>.Instance.m_iCurUIType == ( int )fcE_UI_TYPE.M_Main )
            {
                if (this.p_is_active == true && _ts.gameObject.activeSelf == true)
                {
                    _Reflesh();
                }

                fcSingleton<fcUIManager>.Instance.p_main_ui.UpdatePartyInfoUI(_waiting_count.Count > 0 ? true : false);
            }

            //최근에 요청해서 온 정보를 보관함.
            bool is_new_login = _update_list.Count > 0 ? false : true;
            {
                // With an empty previous list, any non-empty result counts as new; with a previous
                // list of the same size, a missing old key counts as new, so {1,2} then {1,3} is
                // new, but a size change such as {1,2} to {1,2,3} is not.
                if( 0 < _update_list.Count && _update_list.Count == _waiting_count.Count)
                {
                    foreach( int mission_key in _update_list )
                    {
                        if (_waiting_count.ContainsKey(mission_key) == false)
                        {
                            is_new_login = true;
                            break;
                        }
                    }
                }
            }

            // The stored keys are replaced even when no message is shown, so the next comparison
            // is made against this reply.
            _update_list.Clear();
            foreach (int mission_key in _waiting_count.Keys)
            {
                _update_list.Add(mission_key);
            }

            // The message shows only when missions remain, neither this window nor the party
            // loading overlay is open, and the set is new.
            if ( _waiting_count.Count > 0 &&
                this.p_is_active == false && 
                fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active == false && 
                is_new_login )
            {
                fcSingleton<fcUIManager>.Instance.p_top_message_box.ShowMessageFromGameText( "GT_Party_Request_Contents" , fcE_MESSAGE_BOX_TYPE.NONE );
            }
        }
    }


    /// <summary>
    /// Sets the titles and opens the window with the current counts; it always returns to the list
    /// view, hiding the option view if it was left open.
    /// </summary>
    public void Show()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label", "GT_PartyInfo_None", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_PartyInfo", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "OptionTitle_Label", "GT_PartyInfo_Option", true);
        _go_window.SetActive(true);

        if (_ts != null)
        {
            _Reflesh();
            _ts.Forward(null);   
			if( _op_ts != null &&_op_ts.gameObject.activeSelf == true )
			{
	 			_op_ts.gameObject.SetActive(false);
			}
        }
    }
      
    void _Reflesh()
    {
        // The none label is visible only when no mission passed the filter.
        SetContentsLabel(_waiting_count.Count > 0 ? false : true);
        _scr.Create(_waiting_count);
    }

    public void SetContentsLabel(bool active)
    {
          fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject , "Contents_Label" , active ); 
    }
    
    /// <summary>
    /// With the option view open, closing returns to the list instead of closing the window, and
    /// asks for fresh counts so the filter runs again with the stored option settings; otherwise
    /// the window tweens out and is deactivated.
    /// </summary>
    public void Close()
    {
		if( _op_ts != null && _op_ts.gameObject.activeSelf == true )
		{


			_op_ts.Reverse( ()=>{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetRaidWaitingPlayerCountReq();
				_ts.gameObject.SetActive( true );
				_op_ts.gameObject.SetActive( false );
			});

		}
		else if (_ts != null)
        {
			_ts.Reverse( ()=>{
				_go_window.SetActive(false);
			});
        }
    }
    /// <summary>
    /// Receives clicks from the buttons registered in Awake, matched by GameObject name.
    /// </summary>
    void Event_Click(string strName)
    {
        // The background and both exit buttons share Close, so while the option view is open they
        // step back to the list.
        if (strName == _bg || strName == _btn_exit || strName == _btn_exit_option)
        {
            Close();
        }
        else if( strName == _btn_party )
		{
            if (p_is_active == true)
            {
                Close();
            }
            else
            {
                Show();
            }
		}
		else if( strName == _btn_Reflesh )
		{
            // A manual refresh also restarts the 8 second timer, so Update does not send a second
            // request right after it.
            _update_time = DateTime.Now;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetRaidWaitingPlayerCountReq();
		}
		else if( strName == _btn_setting )
		{
			// The option view is activated and the list view hidden before the tween plays; the
			// option scroll view is filled only after the forward tween finishes.
			_op_ts.gameObject.SetActive( true );
			
			if( _op_ts != null )
			{
				_ts.gameObject.SetActive( false );
				_op_ts.Forward( ()=>{
					_scr_option.Create();
				});
			}
		}
    }       
    
    
    public void RequstCancel()
    {
        
    }
}
