/*
 * Shows a popup that lists the benefits of each VIP level, one level at a time. Awake registers
 * the buttons, finds the widgets and calls SetData. SetData groups the VIP table by level into
 * _list, records the highest level and opens on the player's own VIP level, with a minimum of 1.
 * The Back and Next buttons step between level 1 and _vip_max through _ChangeVIPTab, which redraws
 * the title, the carat requirement, the benefit text and the colored name. OK, a tap on the
 * background, Close, ChangeScene and OnBack all play the tween in reverse and then destroy the
 * popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIG_Shop_VIPBenefit : fcUIGlobal
{
    const string _btn_ok = "Btn_OK";
    const string _btn_back = "Btn_Back";
    const string _btn_next = "Btn_Next";
    const string _bg = "FullBG";

    #region Member Variable
    /// <summary>
    /// Level currently displayed. It is written only by _ChangeVIPTab.
    /// </summary>
    int _now_vip;
    /// <summary>
    /// Highest positive level found in the VIP data. It starts at 0 and is raised while SetData
    /// scans the table.
    /// </summary>
    int _vip_max;
    protected fcUITween _ts;

    fcUIScrollView _scrollview;
    UISprite _label_bg;
    UILabel _contents_label;
    /// <summary>
    /// VIP rows grouped by level, where each level maps to every row for that level. The same row
    /// object is never added twice.
    /// </summary>
    Dictionary<int, List<fcDataInfoVIP>> _list = new Dictionary<int, List<fcDataInfoVIP>>();
    #endregion

    #region MonoBehaviour Function
    void Awake()
    {
        // @ Event
        fcUIEventButton.EventClick(this.gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_next, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UISprite>(this.gameObject, "Label_Bg", ref _label_bg);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Contents_Label", ref _contents_label);
        fcGameObject.FindComponent<fcUIScrollView>(this.gameObject, "ScrollView", ref _scrollview);
        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "BG", ref _ts, true);
        SetData();
    }
    #endregion

    #region Event
    private void Event_Click(string strName)
    {
        if (strName == _btn_ok || strName == _bg)
        {
            // The object is destroyed only in the callback after the reverse tween finishes, so
            // the closing animation can play.
            _ts.Reverse(delegate()
            {
                Destroy(this.gameObject);
            });
        }
        else if (strName == _btn_back)
        {
            // Stops at level 1, because levels of 0 or below are dropped from _list.
            if (_now_vip - 1 > 0)
            {
                _ChangeVIPTab(_now_vip - 1);
            }
        }
        else if (strName == _btn_next)
        {
            // Stops at the highest level seen in the data.
            if (_now_vip + 1 <= _vip_max)
            {
                _ChangeVIPTab(_now_vip + 1);
            }
        }
    }
    #endregion

    public void Close()
    {
        Event_Click(_btn_ok);
    }
    /// <summary>
    /// The scene type and part are ignored. An active popup simply closes on any scene change.
    /// </summary>
    public override void ChangeScene(fcE_UI_TYPE type, int part)
    {
        if (this.gameObject.activeSelf == true)
        {
            Close();
        }
    }

    /// <summary>
    /// Returns true only when the popup was open and closed, which tells the caller the back press
    /// was used here.
    /// </summary>
    public override bool OnBack()
    {
        if (this.gameObject.activeSelf == true)
        {
            Close();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetData()
    {
        // Reads the whole VIP table from the data manager, indexed by the VIP data type.
        Dictionary<int, fcDataInfoBase> getVIPList = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.VIP];
        fcDataInfoVIP getVIP;
        // VIP Datas SetDatas      
        foreach (fcDataInfoBase data in getVIPList.Values)
        {
            getVIP = data as fcDataInfoVIP;
            // Rows with a level of 0 or below are skipped. For levels 0, 1, 2, 2, _list ends with
            // key 1 holding one row and key 2 holding two rows, and _vip_max becomes 2.
            if (getVIP._level <= 0)     // @ Nonused
            {
                continue;
            }
            if (_vip_max < getVIP._level)
            {
                _vip_max = getVIP._level;
            }
            if (!_list.ContainsKey(getVIP._level))
            {
                List<fcDataInfoVIP> data_list = new List<fcDataInfoVIP>();
                data_list.Add(getVIP);
                _list.Add(getVIP._level, data_list);
            }
            else
            {
                if (!_list[getVIP._level].Contains(getVIP))
                {
                    _list[getVIP._level].Add(getVIP);
                }
            }
        }

        int now_vip = fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip; // Base Vip Setting
        // A player with VIP 0 is shown the level 1 page, because level 0 has no entry in _list.
        now_vip = now_vip <= 0 ? 1 : now_vip;
        _ChangeVIPTab(now_vip);
        if (_ts != null)
        {
            _ts.Forward(null);
        }
    }

    private void _ChangeVIPTab(int vip)
    {
        _now_vip = vip;
        fcGameText.SetText("GT_VIP_Title"); // Set Title
        fcGameText.Replace("{Value}", _now_vip.ToString());
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "TitleLabel", fcGameText.p_temp_text, false);

        int need_carat = 0;
        // If the lookup fails, the carat label shows 0.
        if (!fcSingleton<fcDataManager>.Instance._other_data.GetVIPPoint(_now_vip, out need_carat))
        {
            need_carat = 0;
        }
        string get_carat = fcSingleton<fcGameText>.Instance.GetNumberComma(need_carat);  // Set Carat
        fcGameText.SetText("GT_VIP_Carat");
        fcGameText.Replace("{Value}", get_carat);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "CaratLabel", fcGameText.p_temp_text, false);
        // Cleared first so that a level with no rows shows empty text. In that case the background
        // and scroll view are left as they were.
        _contents_label.text = string.Empty;
        if (_list.ContainsKey(_now_vip))
        {
            _contents_label.text = _GetVipContents(_list[vip]); // Set Contents
            // Runs after the text is set, so the background is sized to the label's new height.
            _label_bg.height = _contents_label.height;       // Setting Contents BG Label
            _scrollview.SetPivot(UIWidget.Pivot.Top);        // Setting Scrollview Pivot
        }

        // The player's name is colored as it would be at the viewed level, not at the player's
        // real level.
        string color_name = fcSingleton<fcUIManager>.Instance.GetNameColor(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, vip);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ID", color_name, false);

    }

    private string _GetVipContents(List<fcDataInfoVIP> datas)
    {
        // Level 1 gets no header. Higher levels show the carats needed and the previous level
        // number, so viewing level 3 fills {VIP} with 2.
        if (_now_vip > 1)  //VIP Level 1은 알려드리지 않음.
        {
            fcGameText.SetText("GT_VIP_Contents");      // Contents
            int need_carat = 0;
            if (!fcSingleton<fcDataManager>.Instance._other_data.GetVIPPoint(_now_vip, out need_carat))       // Get Need Carat
            {
                need_carat = 0;
            }
            fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(need_carat));
            fcGameText.Replace("{VIP}", (_now_vip - 1).ToString()); // Before Level
        }
        else
        {
            // Empties the shared text buffer directly, since SetText is not called on this path.
            fcGameText._temp_text.Length = 0;
        }
                
        fcGameText.Append("\n");          // Enter
        
        // Level whose rows are compared to find what changed. For level 1 this is level 0.
        int before_index = _now_vip - 1;
        Array getContentsEnum = Enum.GetValues(typeof(fcE_VIP_CONTENTS_TYPE));
        foreach (fcE_VIP_CONTENTS_TYPE type in getContentsEnum)
        {
            // None and Count are bounds of the enum, not real benefits.
            if (type == fcE_VIP_CONTENTS_TYPE.Count || type == fcE_VIP_CONTENTS_TYPE.None)
            {
                continue;
            }

            // Don't On Gameplay contents.
            if (type == fcE_VIP_CONTENTS_TYPE.TradeItemRegister)
            {
                // Trade registration is listed only while the trade market content is on. The
                // goblin dungeon check below works the same way.
                if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.TradeMarket))
                {
                    continue;
                }
            }

            if (type == fcE_VIP_CONTENTS_TYPE.GoblinDungeon &&
                    !fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Goblin))
            {
                continue;
            }

            //Find Contents
            foreach (fcDataInfoVIP vips in datas)
            {
                if (type != vips._vip_type)
                {
                    continue;
                }
                // Rows that carry no int, no string and no bool value have nothing to show.
                if (vips._int <= 0 && vips._string.Length <= 0 && !vips._bool)
                {
                    continue;
                }
                // Unchanged benefits are hidden. If levels 2 and 3 both give an int of 5 for a
                // type, level 3 does not list it. Only int and string values are compared, so rows
                // set only by their bool are always listed.
                if (before_index >= 0)
                {
                    fcDataInfoVIP before = fcSingleton<fcDataManager>.Instance.GetVipContentsData(before_index, vips._vip_type);
                    if (vips._int > 0 && vips._int == before._int)
                    {
                        continue;
                    }
                    if (vips._string.Length > 0 && vips._string == before._string)
                    {
                        continue;
                    }
                }

                // Puts each new benefit on its own line below the text already in the buffer.
                if (fcGameText._temp_text.Length > 0)
                {
                    fcGameText.Append("\n");
                }
                // The text key is built from the enum name, such as GT_VIP_Contents_Frame.
                fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_VIP_Contents_" + vips._vip_type));

                string value = string.Empty;
                if (vips._int > 0)
                {
                    // The number is wrapped in NGUI color tags, green for the value and then back
                    // to white.
                    value = "[00ff00]" + vips._int.ToString() + "[ffffff]";
                    if (vips._vip_type == fcE_VIP_CONTENTS_TYPE.InventorySlotPurchaseRight)
                    {
                        // Shows the total slot count instead of the raw value. With 20 default
                        // slots and an int of 2, the label shows 20 + 2 * 4 = 28.
                        int value_int = fcSingleton<fcDataManager>.Instance._other_data._default_inven_slot + vips._int * 4;
                        value = "[00ff00]" + value_int.ToString() + "[ffffff]";
                    }
                    if (vips._vip_type == fcE_VIP_CONTENTS_TYPE.Frame)
                    {
                        // For frames, the int is an item key, and the page shows that item's name.
                        fcDataInfoItem frame = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(vips._int, fcE_DATAINFO_TYPE.Item);
                        value = "[00ff00]" + frame.p_name.ToString() + "[ffffff]";
                    }
                    // Fills the placeholder of the line just appended, since earlier lines were
                    // already filled in.
                    fcGameText.Replace("{Value}", value);
                }
                if (vips._string.Length > 0)
                {
                    value = "[00ff00]" + vips._string + "[ffffff]";
                    if (vips._vip_type == fcE_VIP_CONTENTS_TYPE.NameColor)
                    {
                        // For the name color benefit, the value shown is the player's name drawn
                        // in that row's level color.
                        value = fcSingleton<fcUIManager>.Instance.GetNameColor(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, vips._level);
                    }
                    fcGameText.Replace("{Value}", value);
                }
            }
        }

        // Returns the shared buffer, which now holds the header followed by every listed benefit.
        return fcGameText.p_temp_text;
    }
}
