/*
 * Shows the confirmation window for requesting a guild match on one map, with its guild-point
 * cost, win and lose rewards, and one or two start-time slots. SetData fills the shared state
 * (_no, _cost, the slot pairs and _select_time), picks the one-slot or two-slot layout and plays
 * the open tween. Event_Click then lets the player switch slots through _SetSelectUI. On request
 * it checks the guild's points, asks for confirmation and sends the map number with the selected
 * slot key. SetData reads the child objects that Awake finds, so it has to run after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_GuildMatch_EnterWindow : MonoBehaviour {

    protected fcUITween _ts;

    private const string _btn_back = "Btn_back";
    private const string _back_bg = "BlackBG";
    private const string _request_btn = "Request_Btn";

    private const string _btn_time_1 = "Time_btn";
    private const string _btn_time_2 = "Time2_btn";

    private int _cost;
    private int _no;

    /// <summary>
    /// Slot pairs keep the slot index (1 or 2) in Key and an hour value in Value; Value is only
    /// formatted for display, and the request packet carries Key.
    /// </summary>
    private KeyValuePair<int, int> _time_1;
    private KeyValuePair<int, int> _time_2;
    private KeyValuePair<int, int> _select_time;

    private GameObject _go_one;
    private GameObject _go_two;


    /// <summary>
    /// Each "Select" marker sits under a time button, and _SetSelectUI matches the marker's parent
    /// name against the clicked button's name.
    /// </summary>
    private List<GameObject> _select = new List<GameObject>();
    void Awake() {
        _ts = fcGameObject.FindComponent( gameObject, "BG", ref _ts, true );
        fcUIEventButton.EventClick( gameObject, _btn_back, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _back_bg, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _request_btn, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _btn_time_2, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _btn_time_1, fcE_SOUND_TYPE.Button );
        fcGameObject.FindChilds(gameObject, "Select", ref _select);
        _go_one = fcGameObject.FindChild( gameObject, "Onetime");
        _go_two = fcGameObject.FindChild( gameObject, "TwoTime");
        // Both layouts start hidden; SetData turns on exactly one of them, or neither when no slot
        // list is returned.
        _go_one.SetActive(false);
        _go_two.SetActive(false);
    }

    /// <summary>
    /// Branches on the clicked object's name, matching the names that Awake registered.
    /// </summary>
    void Event_Click( string strName ) {
        if(strName == _btn_back || _back_bg == strName) {
            Close();
        } else if(strName == _request_btn) {            
            // A guild whose points are below _cost gets an error box and never reaches the
            // confirmation step.
            if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point < _cost) {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Faild_UseGuildPoint", fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
            // The schedule string is captured before SetText reuses the shared fcGameText buffer,
            // which _GetTimeSchedule also writes into.
            string date = _GetTimeSchedule(_select_time.Value);
            fcGameText.SetText("GT_GuildMatch_Request_Message");
            fcGameText.Replace("{Point}", fcSingleton<fcGameText>.Instance.GetNumberComma(_cost));
            fcGameText.Replace("{Time}", date);
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, ( type ) => {
                // Only an OK answer sends the request; cancelling leaves the window open.
                if(type != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    return;
                // Sends the map number and the slot index, not the hour.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_RequestGuildWarReq(_no, _select_time.Key);
                Close();
            } );
        } else if(_btn_time_1 == strName || _btn_time_2 == strName ) {
            _SetSelectUI(strName);
        }
    }

    /// <summary>
    /// The cost is supplied by the caller, and the reward amounts come from data looked up by map
    /// number.
    /// </summary>
    public void SetData(int no, int point) {
        _go_one.SetActive(false);
        _go_two.SetActive(false);
        _cost = point;
        _no = no;
        int win = 0;
        int lose = 0;
        // If the reward lookup fails, the window starts closing.
        if( fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchReward(_no, ref win, ref lose) == false) {
            Close();
        }
        // Slot list for the player's world; when it is null, both layouts stay hidden and the slot
        // fields keep their earlier values.
        List<KeyValuePair<int, int>> ls = fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchTime(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
        if(ls != null) {
            // With zero or one entry the single-slot layout is used, and only an entry whose Key
            // is 1 is taken as the selection.
            if(ls.Count <= 1) {
                _go_one.SetActive(true);
                foreach(KeyValuePair<int, int> v in ls) {
                    if(v.Key == 1) {
                        _select_time = v;
                    }
                }
                fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Time_Label", _GetTimeSchedule(_select_time.Value), false );
            } else {
                // With two or more entries, only Keys 1 and 2 fill the two labels, and the first
                // button is then selected by default.
                _go_two.SetActive(true);
                foreach(KeyValuePair<int, int> v in ls) {
                    if(v.Key == 1) {
                        _time_1 = v;
                        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Time1_Label", _GetTimeSchedule(v.Value), false );
                    } else if(v.Key == 2) {
                        _time_2 = v;
                        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Time2_Label", _GetTimeSchedule(v.Value), false );
                    }
                }
                _SetSelectUI(_btn_time_1);
            }
        }
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _request_btn, "GT_GuildMatch_Request", true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", "GT_GuildMatch_Stage_Name_" + no, true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Win_Label", "GT_Win_Reward" , true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Win_GuildPoint_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( win ), false );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Lose_Label", "GT_Lose_Reward" , true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Lose_GuildPoint_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( lose ), false);
        // Builds the cost line as the localized guild-point text, then " : ", then the formatted
        // cost.
        fcGameText.SetText( "GT_GuildMatch_GuildPoint" );
        fcGameText.Append( " : " + fcSingleton<fcGameText>.Instance.GetNumberComma( _cost ) );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Point_Label", fcGameText.p_temp_text, false);
        if(_ts != null) {
            _ts.Forward();
        }
    }

    /// <summary>
    /// Turns an hour value into the text "HH : MM ~ HH : MM". The start is time*3600 seconds, and
    /// the end adds _guildmatch_play_time*60 seconds. For example, time 20 and a play time of 30
    /// give t = 72000 and t + t2 = 73800. Each DateTime is shifted from the server's UTC offset to
    /// the local offset. Hours and minutes are then read from its difference to the current time.
    /// </summary>
    private string _GetTimeSchedule( int time ) {
        ulong t = (ulong)(time * 60 * 60);
        DateTime date;
        date = new DateTime();
        ulong t2 = (ulong)(fcSingleton<fcDataManager>.Instance._other_data._guildmatch_play_time * 60);
        date = fcSingleton<fcGameText>.Instance.ConvertRemainTime( t );
        // Local offset from UTC in seconds; a machine at UTC+9 gives 32400.
        TimeSpan span = DateTime.Now - DateTime.Now.ToUniversalTime() ;
        int utc = (int)span.TotalSeconds;        
        date = date.AddSeconds( -fcSingleton<fcPlayerInfo>.Instance.p_server_utc );
        date = date.AddSeconds( (int)utc );
        TimeSpan diff = date - DateTime.Now;
        fcGameText.Reset();
        fcGameText.Append( _GetConvertTime(diff.Hours)+" : "+_GetConvertTime(diff.Minutes)+" ~ " );
        date = fcSingleton<fcGameText>.Instance.ConvertRemainTime( t + t2 ) ;
        date = date.AddSeconds( -fcSingleton<fcPlayerInfo>.Instance.p_server_utc );
        date = date.AddSeconds( (int)utc );
        diff = date - DateTime.Now;
        fcGameText.Append(_GetConvertTime(diff.Hours) + " : " + _GetConvertTime(diff.Minutes));
        return fcGameText.p_temp_text;
    }

    /// <summary>
    /// Pads to two digits, for example 7 becomes "07" and 12 stays "12".
    /// </summary>
    private string _GetConvertTime(int time) {         
        if(time >= 10) {
            return time.ToString();
        }
        return "0" + time.ToString();
    }

    /// <summary>
    /// Shows only the marker under the named button and copies the matching slot into _select_time.
    /// That copy happens only when such a marker exists.
    /// </summary>
    private void _SetSelectUI(string btn) {
        foreach(GameObject go in _select) {
            if(go.transform.parent.name != btn) {
                go.SetActive(false);
            } else {
                go.SetActive(true);
                if(btn == _btn_time_1) {
                    _select_time = _time_1;
                } else {
                    _select_time = _time_2;
                }
            }
        }
    }

    public void Close() {

         // Hides the object from the tween's callback, so it stays visible while the reverse tween
         // plays.
         _ts.Reverse( () => {
            gameObject.SetActive( false );
        } );
    }
}
