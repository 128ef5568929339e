/*
 * Edits a guild's join rules, symbol icons, name and nation. AddInfo loads a GuildInfo into two
 * request copies: _option, which the buttons edit, and _temp_option, which keeps the loaded
 * values. Save sends Packet_SetGuildInfoReq only when SaveCheck finds a difference between the two
 * copies, and SetSaveData applies _option once the result is 0. Name and nation changes skip that
 * pair and send their own requests after a confirmation dialog. The symbol dialog is created once,
 * and its callback writes the chosen symbols into _option.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Guild_Option : MonoBehaviour
{
    /// <summary>
    /// Child object names. Event_Click compares the clicked name against these to choose an action,
    /// so renaming a child in the prefab means changing the matching constant.
    /// </summary>
    private const string _btn_back = "Btn_back";
    private const string _btn_auto = "Btn_Auto";
    private const string _btn_accept = "Btn_Accept";
    private const string _btn_disable = "Btn_Disable";
    private const string _btn_on = "Btn_On";
    private const string _btn_off = "Btn_Off";
    private const string _btn_save = "Btn_Save";
    private const string _btn_more = "Btn_More";
    private const string _bg = "BlackBG";
    private const string _btn_change_name = "Btn_GuildNameSave";
    private const string _btn_change_nation = "Btn_FlagSettingSave";

    /// <summary>
    /// _input holds the minimum leader hero level as text, and _name_input holds the guild name
    /// being edited.
    /// </summary>
    private UIInput _input;
    private UIInput _name_input;
    protected fcUITween _ts;
    private fcUIM_Guild_GuildIcon _icon_making = null;
    private GameObject _master_country;
    private GameObject _all_country;
    private UITexture _flag;

    /// <summary>
    /// SetIconInfo and the icon dialog callback replace _icon_list, so its length follows the data
    /// they provide rather than this initial 4.
    /// </summary>
    private short[] _icon_list = new short[4];
    private UITexture[] _icon = new UITexture[4];

    /// <summary>
    /// _temp_option stays at the values AddInfo loaded so that SaveCheck can compare _option
    /// against it. Only _option is ever sent.
    /// </summary>
    private fcPacket_SetGuildInfoReq _option = new fcPacket_SetGuildInfoReq();
    private fcPacket_SetGuildInfoReq _temp_option = new fcPacket_SetGuildInfoReq();
    private List<GameObject> _select = new List<GameObject>();

    /// <summary>
    /// Pending nation code. It starts at the ALL flag key, AddInfo sets it from the guild, On and
    /// Off overwrite it, and only the change-nation button sends it.
    /// </summary>
    private int _change_nation = fcSingleton<fcUIManager>.Instance.GetFlagTypeKey("ALL");
    /// <summary>
    /// Baseline name. The change-name button ignores input equal to it, and both AddInfo and
    /// p_old_name set it.
    /// </summary>
    string _old_name = string.Empty;

    private void Awake()
    {
        // The tween found on "Base" plays forward to open the panel (AddInfo and the icon
        // callback) and in reverse to close it (Close).
        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "Base", ref _ts, true);   

        fcUIEventButton.EventClick(this.gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_auto, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_accept, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_disable, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_save, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_more, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_on, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_off,fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_change_name, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_change_nation, fcE_SOUND_TYPE.Button);

        // Fills _icon[0] to _icon[3] from children Icon_01 to Icon_04.
        for (int i = 0; i < 4; ++i)
        {
            fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon_0" + (i + 1), ref _icon[i], false);
        }

        fcGameObject.FindComponent<UIInput>(this.gameObject, "Input", ref _input, false);
        // Digits are filtered and clamped on submit, and again by Save before it reads
        // _input.value.
        _input.onSubmit.Add(new EventDelegate(_InputData));
        // The input takes at most 4 characters. _InputData then keeps only digits and clamps them
        // to the range 1 to the max hero level.
        _input.characterLimit = 4;

        fcGameObject.FindComponent<UIInput>(this.gameObject, "NameInput", ref _name_input, false);
        // 12 matches the upper length bound that the change-name button checks, so that bound's
        // message only appears if the value is set some other way.
        _name_input.characterLimit = 12;
        _SetLabel();

        // _select gets every child named "Select". _SelectButton shows only the one under the
        // chosen join button.
        fcGameObject.FindChilds(this.gameObject, "Select", ref _select);

        _master_country = fcGameObject.FindChild(this.gameObject, "Master_Select");
        _all_country = fcGameObject.FindChild(this.gameObject, "ALL_Select");
        // Both country markers stay hidden until AddInfo or the On/Off buttons choose one.
        _master_country.SetActive(false);
        _all_country.SetActive(false);

        fcGameObject.FindComponent<UITexture>(this.gameObject, "Master_Flag", ref _flag, false);
    }
    
    void _SetLabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_Guild_Option");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildIcon_Label", "GT_Guild_GuildIcon");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Type_Label", "GT_Guild_Type");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Criteria_Label", "GT_Guild_Criteria");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "FlagSettingLabel", "GT_Country");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "On_Label", "GT_Guild_Country_Master");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Off_Label", "GT_Country_ALL");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildNameSettingLabel", "GT_Guild_Name");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_auto, "GT_Guild_AUTO");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_accept, "GT_Guild_ACCEPT");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_disable, "GT_Guild_DISABLE");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_save, "GT_Save");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_more, "GT_More");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_change_name, "GT_Change");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_change_nation, "GT_Change");
    }
    
    void Event_Click(string strName)
    {
        // Back and the background both close without sending anything. Edits stay in _option until
        // the next AddInfo reloads every field that SaveCheck compares.
        if (strName == _btn_back || _bg == strName)
        {
            Close();
        }
        else if (strName == _btn_auto)
        {
            // The join buttons only move the highlight and set join_type. Nothing reaches the
            // server until Save.
            _SelectButton(_btn_auto);
            _option.join_type = (byte)fcE_GUILD_JOIN_TYPE.AUTO;
        }
        else if (strName == _btn_accept)
        {
            _SelectButton(_btn_accept);
            _option.join_type = (byte)fcE_GUILD_JOIN_TYPE.ACCEPT;
        }
        else if (strName == _btn_disable)
        {
            _SelectButton(_btn_disable);
            _option.join_type = (byte)fcE_GUILD_JOIN_TYPE.DISABLE;
        }
        else if (_btn_on == strName)
        {
            _all_country.SetActive(false);
            _master_country.SetActive(true);

            // On and Off only update the markers and _change_nation. The change-nation button
            // sends the value.
            _change_nation = fcSingleton<fcPlayerInfo>.Instance._user_country;
        }
        else if (_btn_off == strName)
        {
            _all_country.SetActive(true);
            _master_country.SetActive(false);
            _change_nation = fcSingleton<fcUIManager>.Instance.GetFlagTypeKey("ALL");
        }
        else if (strName == _btn_save)
        {
            // Normalise the text before reading it. For example, "abc" becomes empty, so the
            // loaded level stays unchanged, and "0" becomes "1".
            _InputData();
            if (_input.value != string.Empty)
            {
                _option.acceptable_leader_hero_level = System.Convert.ToInt16( _input.value);
            }
            
            // When join type, level and symbols all match the loaded values, the panel closes and
            // no request is sent.
            if(!SaveCheck())
            {
                Close();
                return;
            }

            // SetSaveData applies _option to the guild info on result 0, and in every case it
            // hides the panel.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_SetGuildInfoReq(_option);
        }
        else if (_btn_more == strName)
        {
            // The icon dialog is created on first use and reused afterwards. The same instance is
            // exposed through p_icon_making.
            if (null == _icon_making)
            {
                _icon_making = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Guild_GuildIcon>(fcSingleton<fcUIManager>.Instance.p_guild_ui.gameObject.transform, "UIM_Guild_Icon", true);
            }

            _icon_making.gameObject.SetActive(true);
            // The callback reopens this panel's tween and copies the dialog's symbols into
            // _option.symbol. This is what lets SaveCheck count an icon edit as a change.
            _icon_making.SetData( () =>
            {   
                if (null != _ts)
                    _ts.Forward();

                _icon_list = p_icon_making.p_icon_list;
                for (int i = 0; i < _icon_list.Length; ++i)
                {
                    _option.symbol[i] = _icon_list[i];
                }

                fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, _icon_list);
            });
        }
        else if (_btn_change_name == strName)
        {
            // Empty or unchanged names exit silently. A length above 12 or below 2 shows a message
            // with that bound in place of {Value}.
            if (_name_input.value == string.Empty)
                return;

            if (_old_name == _name_input.value)
                return;

            if (_name_input.value.Length >12)
            {
                fcGameText.SetText("GT_Name_System_Message_01");
                fcGameText.Replace("{Value}", 12.ToString());
                ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, (Callback_1)null);
                return;
            }
            if(_name_input.value.Length < 2)
            {
                fcGameText.SetText("GT_Name_System_Message_02");
                fcGameText.Replace("{Value}", 2.ToString());
                ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, (Callback_1)null);
                return;
            }

            // The confirmation text is filled with {Name} first, because both purchase paths below
            // show it.
            fcGameText.SetText("GT_Guild_ChangeName_Contents");
            fcGameText.Replace("{Name}", _name_input.value);

            // If the player holds any of the configured free name-change items, the purchase
            // dialog shows "Free x count"; otherwise it shows the configured carat cost. Both
            // callbacks read _name_input.value when the player confirms, not when the dialog
            // opens.
            int count = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(fcSingleton<fcDataManager>.Instance._other_data._chagne_guildname_free_item_key);
            if (count > 0)
            {                
                fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcGameText.p_temp_text, fcSingleton<fcGameText>.Instance.GetText("GT_Free", true) + " x " + count, fcE_SHOP_BUY_TYPE.Carat, new Callback(() =>
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_PlayerInfoChangeReq(fcE_PLAYER_INFO_CHANGE_TYPE.GuildName, _name_input.value);
                }));
                return;
            }

            fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcGameText.p_temp_text, fcSingleton<fcDataManager>.Instance._other_data._guild_name_change_cost, fcE_SHOP_BUY_TYPE.Carat, new Callback(() =>
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_PlayerInfoChangeReq(fcE_PLAYER_INFO_CHANGE_TYPE.GuildName, _name_input.value);
            }));           
        }
        else if(_btn_change_nation == strName)
        {
            // The request is skipped only when the guild already has a positive nation code equal
            // to the pending one. A code of 0 or below always shows the dialog, even when the ALL
            // key is pending.
            int nationcode = (int)fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.nation_code;
            if (nationcode > 0 && nationcode == _change_nation)
                return;

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Country_Contents", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE eType) =>
            {   
                // Only OK sends the request, using _change_nation as it is at the moment of
                // confirmation.
                if (fcE_MESSAGE_BOX_CONFIRM_TYPE.OK == eType)
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_SetGuildNationCodeReq(_change_nation);

            });
        }
    }
    
    /// <summary>
    /// Keeps only the digits and clamps the result to the range 1 to max_level. For example, with a
    /// max of 60, "12a5" becomes "125" and then "60", and "0" becomes "1". Input with no digits
    /// stays empty.
    /// </summary>
    private void _InputData()
    {
        string input_data = string.Empty;
        int max_level = fcSingleton<fcDataManager>.Instance._other_data._max_hero_level;

        foreach(char c in _input.value)
        {
            if (c >= '0' && c <= '9')
            {
                input_data += c;
            }
        }

        if (input_data != string.Empty)
        {
            int data = System.Convert.ToInt32(input_data);
            if (data > max_level)
            {
                input_data = max_level.ToString();
            }

            if (data <= 1)
            {
                input_data = "1";
            }
        }

        // Both the label text and the value are written, so the shown text and the value Save
        // reads match.
        _input.label.text = input_data;
        _input.value = input_data;
    }
    
    /// <summary>
    /// Each Select object is shown only when its parent's name equals TabName, so exactly the
    /// chosen join button appears selected.
    /// </summary>
    private void _SelectButton(string TabName)
    {
        foreach (GameObject item in _select)
        {
            item.SetActive((item.transform.parent.name == TabName) ? true : false);
        }
    }

    /// <summary>
    /// Writing the same values into _option and _temp_option means SaveCheck returns false until
    /// the player edits something.
    /// </summary>
    public void AddInfo(GuildInfo Data)
    {
        if (null != _ts)
            _ts.Forward();

        _option.acceptable_leader_hero_level = Data.public_info.join_info.acceptable_leader_hero_level;
        _temp_option.acceptable_leader_hero_level = Data.public_info.join_info.acceptable_leader_hero_level;
        _option.join_type = Data.public_info.join_info.join_type;
        _temp_option.join_type = Data.public_info.join_info.join_type;
        _option.guild_no = Data.public_info.no;

        // SetIconInfo writes the symbols into both copies and redraws the icons.
        SetIconInfo(Data.public_info.symbol.symbol);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", _option.acceptable_leader_hero_level.ToString(), false);
        fcE_GUILD_JOIN_TYPE JoinType = (fcE_GUILD_JOIN_TYPE)Data.public_info.join_info.join_type;
        // A join type outside these three cases leaves the highlight as it was.
        switch(JoinType)
        {
            case fcE_GUILD_JOIN_TYPE.AUTO:
                _SelectButton(_btn_auto);
                break;
            case fcE_GUILD_JOIN_TYPE.ACCEPT:
                _SelectButton(_btn_accept);
                break;
            case fcE_GUILD_JOIN_TYPE.DISABLE:
                _SelectButton(_btn_disable);
                break;
        }

        // The converted server name fills the input and becomes the baseline for the change-name
        // button.
        _old_name = fcNetManager.ConvertString(Data.public_info.name);
        _name_input.value = _old_name;

        // Both markers are reset first. A nation code matching neither the player's country nor
        // ALL leaves both of them hidden.
        _all_country.SetActive(false);
        _master_country.SetActive(false);

        // The flag always shows the player's own country, which is the country the On button
        // selects.
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, fcSingleton<fcPlayerInfo>.Instance._user_country);

        _change_nation = (int)Data.public_info.nation_code;

        if (_change_nation == fcSingleton<fcPlayerInfo>.Instance._user_country)
        {
            _master_country.SetActive(true);
        }
        else if (_change_nation == fcSingleton<fcUIManager>.Instance.GetFlagTypeKey("ALL"))
        {
            _all_country.SetActive(true);
        }
    }

    void SetIconInfo(short[] Data)
    {
        _icon_list = Data;
        for (int i = 0; i < _icon_list.Length; ++i)
        {
            _temp_option.symbol[i] = _icon_list[i];
            _option.symbol[i] = _icon_list[i];
        }

        fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, _icon_list);
    }

    /// <summary>
    /// Returns true when the join type, the level, or any symbol slot differs from the loaded
    /// values. The name and nation are not compared because they go through separate requests.
    /// </summary>
    bool SaveCheck()
    {
        bool check = false;

        if(_option.join_type != _temp_option.join_type)
        {
            check = true;
        }

        if(_option.acceptable_leader_hero_level != _temp_option.acceptable_leader_hero_level)
        {
            check = true;
        }

        for(int i = 0; i < _option.symbol.Length; ++i)
        {
        if(_option.symbol[i] != _temp_option.symbol[i])
            {
                check = true; 
                break;
            }
        }
        return check;
    }

    /// <summary>
    /// A result of 0 pushes _option into the guild info view. Unlike Close, this method hides the
    /// panel at once, with no reverse tween and no AssetCollider call.
    /// </summary>
    public void SetSaveData(byte result)
    {
        if(result == 0)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.SetChangeOption(_option);
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// After the reverse tween ends, Close re-enables the title bar collider and deactivates the
    /// panel, so the panel is kept and can be reused.
    /// </summary>
    public void Close()
    {
        _ts.Reverse(()=>
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
            this.gameObject.SetActive(false);
        });
    }

    public fcUIM_Guild_GuildIcon p_icon_making
    {
        get { return _icon_making; }
        set { _icon_making = value; }
    }

    /// <summary>
    /// Write-only access to the baseline that the change-name button compares against.
    /// </summary>
    public string p_old_name
    {
        set { _old_name = value; }
    }
}
