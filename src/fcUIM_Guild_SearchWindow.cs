/*
 * Edits the advanced guild-search conditions. The level range, join type and country flag are
 * stored on the guild list UI reached through fcUIManager, not in this class; the plus and minus
 * buttons, the join-type buttons and FlagClose change them there. Awake binds every button to
 * Event_Click and starts the country drop-down hidden. SetData clamps the stored levels and
 * refreshes labels, selection and flags, and the search button sends the search packet, empties
 * the guild list and closes. Close re-shows the guild list scroll view once the panel tween has
 * played back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_Guild_SearchWindow : MonoBehaviour
{
    const string _btn_exit = "Btn_Exit";
    const string _bg = "FullBG";
    const string _country_bg = "CounteyBG";

    const string _btn_accept = "ACCEPT";
    const string _btn_disable = "DISABLE";
    const string _btn_auto = "AUTO";

    const string _btn_more = "Btn_More";
    const string _btn_search = "Btn_HighSearch";

    const string _btn_min_plus = "Btn_MinPlus";
    const string _btn_min_minus = "Btn_MinMinus";

    const string _btn_max_plus = "Btn_MaxPlus";
    const string _btn_max_minus = "Btn_MaxMinus";

    UILabel _min = null;
    UILabel _max = null;
    UILabel _country = null;
    UITexture _tex_flag = null;

    protected fcUITween _ts = null;

    fcUIM_Guild_GuildIcon _icon_making = null;
    fcUITween _tw = null;
    GameObject _go_country_bg = null;

    fcUIM_Guild_CountryScrollView _scrollview = null;
    /// <summary>
    /// Every child named "Select"; _SelectButton keeps on only the one whose parent is named after
    /// the chosen join type.
    /// </summary>
    List<GameObject> _select = new List<GameObject>();

    void Awake()
    {
        fcGameObject.FindComponent<UITexture>(this.gameObject, "CountryFlag", ref _tex_flag);
        fcGameObject.FindComponent<fcUIM_Guild_CountryScrollView>(this.gameObject, "ScrollView", ref _scrollview);
        

        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "BG", ref _ts, true);
        fcGameObject.FindChilds(this.gameObject, "Select", ref _select);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Min_Label", ref _min);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Max_Label", ref _max);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Country_Contents_Label", ref _country);

        fcUIEventButton.EventClick(this.gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button);

        // EventClick's returned object is kept so the drop-down background can be shown and
        // hidden.
        _go_country_bg = fcUIEventButton.EventClick(this.gameObject, _country_bg, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_accept, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_disable, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_auto, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_more, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_search, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_min_plus, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_min_minus, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_max_plus, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_max_minus, fcE_SOUND_TYPE.Button);
        _go_country_bg.SetActive(false);

        fcGameObject.FindComponent<fcUITween>(this.gameObject, "Tween", ref _tw, true);
        // Played back at startup, matching the background hidden just above.
        _tw.Reverse();
        _SetLabel();
    }

    void Event_Click(string strName)
    {
        // Both the exit button and the full-screen background close the window.
        if (strName == _btn_exit || _bg == strName)
        {
            Close();
        }
        else if (strName == _btn_auto)
        {
            _SelectButton(fcE_GUILD_JOIN_TYPE.AUTO);
        }
        else if (strName == _btn_accept)
        {
            _SelectButton(fcE_GUILD_JOIN_TYPE.ACCEPT);
        }
        else if (strName == _btn_disable)
        {
            _SelectButton(fcE_GUILD_JOIN_TYPE.DISABLE);
        }
        else if (strName == _btn_min_minus)
        {
            // The minimum cannot go below 1: from 1 it drops to 0 and is reset to 1.
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min--;
            if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min <= 1)
                fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min = 1;
            _min.text = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min.ToString();
        }
        else if (strName == _btn_min_plus)
        {
            // The minimum stays below both the hero level cap and the current maximum, e.g. cap
            // 60, max 20, min 19: it rises to 20, passes the cap check, then falls back to 19.
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min++;
            if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
                fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min = fcSingleton<fcDataManager>.Instance._other_data._max_hero_level - 1;
            if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min >= fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max)
                fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max - 1;
            _min.text = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min.ToString();
        }
        else if (strName == _btn_max_minus)
        {
            // The maximum stays at least 2 and above the minimum, e.g. min 10, max 11: it drops to
            // 10 and is raised back to 11.
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max--;
            if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max <= 1)
                fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max = 2;
            if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max <= fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min)
                fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min + 1;
            _max.text = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max.ToString();
        }
        else if (strName == _btn_max_plus)
        {
            // The maximum may reach the hero level cap itself, e.g. cap 60: 60 rises to 61 and is
            // set back to 60, while the minimum is held at most one below the cap.
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max++;
            if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
                fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max = fcSingleton<fcDataManager>.Instance._other_data._max_hero_level;
            _max.text = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max.ToString();
        }
        else if (strName == _btn_more)
        {
            // p_is_end decides the toggle: when false the background is shown and the drop-down
            // opens, otherwise it closes and the background is hidden only after the tween
            // finishes.
            if (_tw.p_is_end == false)
            {
                _go_country_bg.SetActive(true);
                _tw.Forward();
            }
            else
            {
                _tw.Reverse(() =>
                {
                    _go_country_bg.SetActive(false);
                });
            }
        }
        else if (strName == _country_bg)
        {
            // Tapping the background behind the drop-down closes it.
            _tw.Reverse(() =>
            {
                _go_country_bg.SetActive(false);
            });
        }
        else if (strName == _btn_search)
        {
            // The request goes out before the rows are cleared and the window closed; results are
            // not handled here.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_SearchGuildAdvancedReq();
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_scroll.DeleteItemAll();
            Close();
        }
    }

    void _SetLabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_search, "GT_Guild_Search");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_accept, "GT_Guild_ACCEPT");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_disable, "GT_Guild_DISABLE");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_auto, "GT_Guild_AUTO");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Country_Label", "GT_Country");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ConditionLevel_Label", "GT_Guild_Criteria");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "PeopleMin_Label", "GT_Min_Level");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "PeopleMax_Label", "GT_Max_Level");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_HighSearch");
    }

    public void SetData()
    {
        if (_ts != null)
            _ts.Forward();
        // Values kept from an earlier visit are checked against the current hero level cap, e.g.
        // cap 60 with min 0 and max 75 gives min 1 and max 60; a min at or above the cap also
        // resets to 1.
        if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min <= 1 ||
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min = 1;
        if (fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max <= 1 ||
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max = fcSingleton<fcDataManager>.Instance._other_data._max_hero_level;

        _min.text = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_min.ToString();
        _max.text = fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_level_max.ToString();
        // Restores the join-type marker from the stored choice; _SelectButton writes the same
        // value back.
        _SelectButton(fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_type);
        _scrollview.CreateFlag(fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_flag);
    }

    void _SelectButton(fcE_GUILD_JOIN_TYPE type)
    {
        // Matching uses the enum's name, e.g. AUTO keeps only the marker under the object named
        // "AUTO", which is also the name of the AUTO button.
        foreach (GameObject temp in _select)
            temp.SetActive(temp.transform.parent.name == type.ToString() ? true : false);
        fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_type = type;
    }

    public fcUIM_Guild_GuildIcon p_icon_making
    {
        get { return _icon_making; }
        set { _icon_making = value; }
    }


    /// <summary>
    /// Called with the chosen country row: the old selection is unmarked, the new one stored on the
    /// scroll view, its country code saved as the search flag and shown as flag and name, and the
    /// drop-down closed.
    /// </summary>
    public void FlagClose(fcUIM_Guild_CountryItem item)
    {
        if (_scrollview.p_select_item != null)
            _scrollview.p_select_item.SetSelectUI(false);
        _scrollview.p_select_item = item;

        fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_flag = item.p_country_code;
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_tex_flag, fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_flag);
        _country.text = item.p_country_name;
        _tw.Reverse(() =>
        {
            _go_country_bg.SetActive(false);
        });
    }

    public void Close()
    {
        // After the panel tween, an open drop-down is also played back, then the title bar
        // collider and the guild list scroll view are re-enabled before the window hides.
        _ts.Reverse(() =>
        {
            if (_tw.p_is_end)
                _tw.Reverse();
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
            fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_scroll.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        });
    }
}
