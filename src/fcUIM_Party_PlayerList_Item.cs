/*
 * Drives one party slot widget. It shows one of four state views (PlayerInfo, Battle, Inviting,
 * Loading) and, for a member, a name, fame badge, flag, guild, master icon and ready or reading
 * markers. SetUI is the single state switch, and SetData, SetCharacter, IsReady and the list's
 * handlers all go through it. Inviting and Loading start a per-frame spinner; Inviting also counts
 * down an invitation timer that sends a rejection when it runs out. Clicking the member opens a
 * popup with info, whisper and friend-request buttons, each of which closes it through a reversed
 * tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Party_PlayerList_Item : MonoBehaviour
{
    /// <summary>
    /// Child object names; Event_Click receives the name of the clicked child and compares it with
    /// these.
    /// </summary>
    const string _player_info_view = "PlayerInfo";
    const string _invite_cancel = "Btn_Cancel";
    const string _btn_info = "Btn_Info";
    const string _btn_whisper = "Btn_Whisper";
    const string _btn_friend = "Btn_Friend";
    const string _btn_bg = "TouchCollider";
    /// <summary>
    /// Tween on the Popup child: Forward opens the popup and Reverse closes it.
    /// </summary>
    protected fcUITween _ts;


    UILabel _time;


    /// <summary>
    /// Party entry this slot shows; null while the slot is empty.
    /// </summary>
    fcPartyMemeberInfo _member_info;
    fcOtherPlayerInfo _packet_data = null;

    /// <summary>
    /// Current view state, written only by SetUI.
    /// </summary>
    fcE_Party_Player_State _state = fcE_Party_Player_State.None;
    fcE_MISSION_TYPE _mission_type;

    /// <summary>
    /// _loading is the spinner and _loading_bar its bar child, which Update rotates; _go_ready and
    /// _go_reading are the ready and reading markers.
    /// </summary>
    GameObject _loading;
    GameObject _go_ready;
    GameObject _loading_bar;
    GameObject _go_reading;

    /// <summary>
    /// Time of the previous Update, used to measure elapsed wall-clock time.
    /// </summary>
    DateTime _update_time;

    /// <summary>
    /// Name of the inviter tied to this slot; SetPartyMember matches invited members against it.
    /// </summary>
    string _sender_name = string.Empty;

    /// <summary>
    /// Seconds gathered toward the next countdown tick, plus the flag that lets Update run. SetUI
    /// clears the flag and _SetUpdateUI sets it.
    /// </summary>
    double _update_time_sum = 0f;
    bool _update_time_bool = false;

    float _rotate_value = 0f;

    /// <summary>
    /// Seconds left on the invitation, shown in Time_Label.
    /// </summary>
    int _invite_time;

    /// <summary>
    /// _go_popup is the member popup and _go_player_level the fame badge; Awake hides both.
    /// </summary>
    GameObject _go_popup;
    GameObject _go_player_level;

    int _index;

    UITexture _flag;
    /// <summary>
    /// Four textures found as Icon_01 to Icon_04 and filled by SetGuildIcon.
    /// </summary>
    UITexture[] _icon = new UITexture[4];

    /// <summary>
    /// The four state views; SetUI shows the one whose object name equals the state name.
    /// </summary>
    List<GameObject> _go = new List<GameObject>();

    public fcPartyMemeberInfo p_member_info { get { return _member_info; } set { _member_info = value; } }
    public string p_sender_name { get { return _sender_name; } set { _sender_name = value; } }
    public int p_index { get { return _index; } set { _index = value; } }
    public fcE_Party_Player_State p_state { get { return _state; } }
    public fcOtherPlayerInfo p_packet_data { get { return _packet_data; } set { _packet_data = value; } }

    /// <summary>
    /// Finds the children, registers the clicks and hides the popup, fame badge, master icon,
    /// guild, flag and reading marker. It then starts in Normal, whose name matches none of the
    /// four state views, so all of them are hidden.
    /// </summary>
    void Awake()
    {
        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "Popup", ref _ts, true);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Flag", ref _flag);
        _flag.gameObject.SetActive(false);

        fcUIEventButton.EventClick(this.gameObject, _player_info_view, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _invite_cancel, fcE_SOUND_TYPE.Button);

        fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_whisper, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_friend, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_bg, fcE_SOUND_TYPE.Button);

        _loading = fcGameObject.FindChild(this.gameObject, "LoadingBar");
        _loading_bar = fcGameObject.FindChild(_loading, "bar");
        _go_ready = fcGameObject.FindChild(this.gameObject, "Ready");

        _go_reading = fcGameObject.FindChild(this.gameObject, "Reading");

        _go_popup = fcGameObject.FindChild(this.gameObject, "Popup");
          _go_popup.SetActive(false);

        _go_player_level = fcGameObject.FindChild(this.gameObject, "FameBG");
        _go_player_level.SetActive(false);

        _go.Add(fcGameObject.FindChild(this.gameObject, _player_info_view));
        _go.Add(fcGameObject.FindChild(this.gameObject, "Battle"));
        _go.Add(fcGameObject.FindChild(this.gameObject, "Inviting"));
        _go.Add(fcGameObject.FindChild(this.gameObject, "Loading"));

        fcGameObject.FindChild(this.gameObject, "Master_Icon").SetActive(false);
        fcGameObject.FindChild(this.gameObject, "Guild").SetActive(false);

        _go_reading.SetActive(false);

        // i + 1 gives the names Icon_01 to Icon_04.
        for (int i = 0; i < 4; ++i)
        {
            fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon_0" + (i +1), ref _icon[i]);
        }

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Time_Label", ref _time);

        _SetLabel();

        SetUI(fcE_Party_Player_State.Normal);
    }
    void _SetLabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Battle_Label", "GT_Party_GamePlaing", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _invite_cancel, "GT_Cancel", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Reading_Label", "GT_Reading", true);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_info, "GT_Guild_InfoView", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_whisper, "GT_Chat_Tap_Whisper", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_friend, "GT_Friend_FriendRequest", true);
    }

    void Event_Click(string strName)
    {
        if (strName == _player_info_view)
        {
            // The popup stays closed while the party manager's ready check holds, and on the local
            // player's own slot.
            if (fcSingleton<fcPartyManager>.Instance.CheckReady())
                return;

            if (_member_info.player_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
                return;

            _go_popup.SetActive(true);
            // The rock child is shown when the member is already in the local friend list.
            fcGameObject.FindChild(_go_popup, "rock").SetActive(fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.ContainsKey(_member_info.player_info.player_no));
            fcSingleton<fcUIManager>.Instance.SetUILabel(_go_popup, "NickName_Label", _member_info.character.p_color_name, false);

            if (_ts != null)
            {
                _ts.Forward();
            }
        }

        else if (strName == _invite_cancel)
        {
            // Stops the countdown and sends a rejection for the invitation from _sender_name.
            _update_time_bool = false;
            fcSingleton<fcPartyManager>.Instance.SetPartyRejection(_sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_NOT_AVAILABLE_PLAYER);            
        }       
        
        else if (strName == _btn_info)
        {
            _ClosePopup();
            // No info request is sent for a player number of 0.
            if (_member_info.player_info.player_no <= 0 )
            {
                return;
            }
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_member_info.player_info.player_no, 0ul, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.InfoPopup);            
        }

        else if (strName == _btn_whisper)
        {            
            fcSingleton<fcUIManager>.Instance.p_chat.SetUserWhisper(_member_info.character.p_name);
            _ClosePopup();
        }

        else if (strName == _btn_friend)
        {         
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RequestBuddyReq(_member_info.character.p_name);
            _ClosePopup();
        }

        else if (strName == _btn_bg)
        {
            _ClosePopup();
        }
    }

    void Update()
    {
        // Does nothing unless _SetUpdateUI started a timer; every SetUI call stops it.
        if (_update_time_bool == false)
            return;

        if (_state == fcE_Party_Player_State.Inviting)
        {
            // Elapsed time is measured with DateTime.Now between frames and added to the running
            // sum.
            TimeSpan value = DateTime.Now - _update_time;
            _update_time = DateTime.Now;

            _update_time_sum += value.TotalSeconds;

            // The loading bar turns about z by 200 times p_delta_time degrees per frame.
            _rotate_value = 200f * fcGlobalObject.p_GlobalObject.p_delta_time;

            _loading_bar.transform.Rotate(0f, 0f, _rotate_value);

            // The countdown ticks only once at least one second has built up. Example: frames of
            // 0.4 s and 0.7 s reach 1.1, so _InviteTime(1) runs, and the remaining 0.1 is
            // discarded when the sum resets.
            if (_update_time_sum < 1f)
                return;

             _InviteTime((int)_update_time_sum);
        }

        // Reached every frame in the Loading state, and in Inviting only on frames where a tick
        // ran.
        _rotate_value = 200f * fcGlobalObject.p_GlobalObject.p_delta_time;

        _loading_bar.transform.Rotate(0f, 0f, _rotate_value);
    }

    /// <summary>
    /// Subtracts whole elapsed seconds from the invitation time. At zero or below it stops the
    /// timer, sends the rejection and clears the inviter name. The label then shows the final
    /// value, which goes negative if more seconds elapsed than were left, e.g. 1 left minus 2 shows
    /// -1.
    /// </summary>
    void _InviteTime(int updata_time)
    {
        _invite_time -= updata_time;

        if (_invite_time <= 0)
        {
            _update_time_bool = false;

            fcSingleton<fcPartyManager>.Instance.SetPartyRejection(_sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_NOT_AVAILABLE_PLAYER);
            _sender_name = string.Empty;
        }

        _time.text = _invite_time.ToString();

        _update_time_sum = 0f;
    }

    /// <summary>
    /// Starts the timer for Inviting and Loading and writes their labels. Inviting shows the
    /// inviter and resets the countdown to the configured _raid_invite_time. Loading picks its text
    /// by whether an inviter name is known.
    /// </summary>
    void _SetUpdateUI()
    {
        _loading.SetActive(true);
        _update_time_bool = true;
        _update_time_sum = 0f;
        _update_time = DateTime.Now;

        if (_state == fcE_Party_Player_State.Inviting)
        {
            fcGameText.SetText("GT_Raid_Party_Loding");
            fcGameText.Replace("{Value}", _sender_name);

            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Inviting_Label", fcGameText.p_temp_text, false);
            _invite_time = fcSingleton<fcDataManager>.Instance._other_data._raid_invite_time;
            _time.text = _invite_time.ToString();
        }
        else if (_state == fcE_Party_Player_State.Loading)
        {
            if (_sender_name == string.Empty)
            {
                fcGameText.SetText("GT_Raid_Party_InfoLoding");
            }
            else
            {
                fcGameText.SetText("GT_Raid_Party_Invite_InfoLoding");
                fcGameText.Replace("{Value}", _sender_name);
            }

            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Loading_Label", fcGameText.p_temp_text, false);
        }
    }

    /// <summary>
    /// Binds a party entry to the slot. For the local player it first fills that player's entry in
    /// the manager with the player's hero, level, guild when known, and country flag, and records
    /// Data as the local party entry. The slot then shows Loading, which SetCharacter replaces once
    /// the entry has a character.
    /// </summary>
    public void SetData(fcPartyMemeberInfo Data, fcE_MISSION_TYPE mission_type)
    {
        if(Data.player_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
        {
            // This indexer requires an entry for the player number in the manager's member list.
            fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[Data.player_info.player_no].character = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
            fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[Data.player_info.player_no].character.p_player_level = (short)fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;

            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0 && fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info != null)
            {
                GuildPublicInfo info = new GuildPublicInfo();
                info.name = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.name;
                info.symbol.symbol = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.symbol.symbol;
                info.no = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no;
                fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[Data.player_info.player_no].guild_info = info;
            }

            fcSingleton<fcPartyManager>.Instance.p_party_info.p_my_party_info = Data;

            fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[Data.player_info.player_no].flag = fcSingleton<fcPlayerInfo>.Instance._user_country;
            Data.flag = fcSingleton<fcPlayerInfo>.Instance._user_country;
        }

        // The member is stored before SetMaster and SetUI, which both read it.
        _member_info = Data;
        _mission_type = mission_type;
        SetMaster();
        SetUI(fcE_Party_Player_State.Loading);
        SetCharacter();
    }

    /// <summary>
    /// Returns the slot to the empty Normal state and forgets the member and inviter. SetUI runs
    /// while _member_info is still set.
    /// </summary>
    public void RemoveMember()
    {
        SetUI(fcE_Party_Player_State.Normal);
        _sender_name = string.Empty;
        _member_info = null;
        _go_popup.SetActive(false);
    }

    /// <summary>
    /// Shows the master icon and hides the ready marker for the master. For the local player it
    /// also updates the raid screen's master UI when the party scene is M_Raid, then switches to
    /// PlayerInfo.
    /// </summary>
    public void SetMaster()
    {
        fcGameObject.FindChild(this.gameObject, "Master_Icon").SetActive(_member_info.player_info.is_master);
        _go_ready.SetActive(_member_info.player_info.is_master ? false : true);

        // Other players' slots stop once the icon and ready marker are set.
        if (_member_info.player_info.player_no != fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
        {
            return;
        }

        switch (fcSingleton<fcPartyManager>.Instance.p_party_scene)
        {
            case fcE_UI_TYPE.M_Raid:
                fcSingleton<fcUIManager>.Instance.p_raid_ui.SetPartyMasterUI();
                break;
        }

        SetUI(fcE_Party_Player_State.PlayerInfo, true);
    }

    /// <summary>
    /// Draws the member. It shows the guild label and symbol when the guild number is positive,
    /// then, if the entry has a character, the 3D model at this slot's index and the state from its
    /// flags. An entry without a character returns early, so the slot keeps its previous state,
    /// such as the Loading set by SetData.
    /// </summary>
    public void SetCharacter()
    {
        if (_member_info != null)
        {
            if (_member_info.guild_info != null && _member_info.guild_info.no > 0)
            {
                fcGameObject.FindChild(this.gameObject, "Guild").SetActive(true);
                fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Guild_Label", fcNetManager.ConvertString(_member_info.guild_info.name), false);
                fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, _member_info.guild_info.symbol.symbol);
            }

            if(_member_info.character == null)
            {
                return;
            }
            fcSingleton<fcPartyManager>.Instance.p_party_view.CreateCharacter(_member_info, _index, _mission_type);
        }

        if (_member_info == null)
        {
            return;
        }
        // Battle takes precedence over Ready, and Ready over PlayerInfo.
        if (_member_info.player_info.battle)
        {
            SetUI(fcE_Party_Player_State.Battle);
        }
        else if (_member_info.player_info.ready)
        {
            SetUI(fcE_Party_Player_State.Ready);
        }
        else
        {
            SetUI(fcE_Party_Player_State.PlayerInfo);
        }

        // The member's labels are written once its view (and the fame badge) is shown: SetUILabel
        // skips inactive objects.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Name_Label", "Lv." + _member_info.character.p_level + " " + _member_info.character.p_color_name, false);
        // The fame badge is hidden for a level of 0 or below.
        _go_player_level.SetActive(_member_info.character.p_player_level <= 0 ? false :  true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Fame_Label", _member_info.character.p_player_level.ToString(), false);

        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, _member_info.flag);
    }

    /// <summary>
    /// Sets the member's ready flag and switches between Ready and PlayerInfo; it requires a
    /// member.
    /// </summary>
    public void IsReady(bool is_ready)
    {
        _member_info.player_info.ready = is_ready;
        SetUI((is_ready ? fcE_Party_Player_State.Ready : fcE_Party_Player_State.PlayerInfo));
    }

    /// <summary>
    /// Every call stops the countdown and spinner timer; only Inviting and Loading restart it,
    /// through _SetUpdateUI.
    /// </summary>
    public void SetUI(fcE_Party_Player_State state, bool refresh = false)
    {
        _state = state;
        _update_time_bool = false;

        _go_ready.SetActive(_state == fcE_Party_Player_State.Ready ? true : false);

        // The reading marker appears only for a non-master member in PlayerInfo, so a ready member
        // or the master never shows it.
        if (_member_info != null && _member_info.player_info.is_master == false)
        {
            _go_reading.SetActive(_state == fcE_Party_Player_State.PlayerInfo ? true : false);
        }
        else
        {
            _go_reading.SetActive(false);
        }

        // The state's view is shown before its labels are written: SetUILabel skips inactive objects.
        string name = _state.ToString();

        // Ready has no view of its own: it shows the PlayerInfo view plus the ready marker set
        // above.
        if (_state == fcE_Party_Player_State.Ready)
        {
            name = fcE_Party_Player_State.PlayerInfo.ToString();
        }

        for (int i = 0; i < _go.Count; ++i)
        {
            if(_go[i].name == name)
            {
                _go[i].SetActive(true);
            }
            else
            {
                _go[i].SetActive(false);
            }
        }

        if (_state == fcE_Party_Player_State.Inviting ||
            _state == fcE_Party_Player_State.Loading)
        {
            _SetUpdateUI();
        }
        else
        {
            _loading.SetActive(false);
        }

        // Battle requires a member, since it reads the connected flag.
        if (_state == fcE_Party_Player_State.Battle)
        {
            if (_member_info.player_info.connected)
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Battle_Label", "GT_Party_GamePlaing", true);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Battle_Label", "GT_Party_GameOff", true);
            }
        }
    }

    /// <summary>
    /// Rebuilds this slot's 3D model with the update-equip flag set.
    /// </summary>
    public void UpdateCharacterEquip()
    {
        fcSingleton<fcPartyManager>.Instance.p_party_view.CreateCharacter(_member_info, _index, _mission_type, true);
    }

    /// <summary>
    /// Plays the popup tween backwards and hides the popup once the tween finishes.
    /// </summary>
    void _ClosePopup()
    {
        _ts.Reverse(() =>
        {
            _go_popup.SetActive(false);
        });
    }
}
