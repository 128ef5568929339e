/*
 * Drives the guild skill panel: it builds a two-column grid of skill items from the guild skill
 * data table, shows the guild's level and points, and runs a confirmation popup for raising one
 * skill. Items call SetPopupData with a callback, the popup keeps it in _handler, and the OK
 * button runs it before closing. ChangePart refreshes both the grid and the labels each time the
 * part is shown. The guild UI's visit flag and guild number decide whether the own or a visited
 * guild is shown, and whether the level-up button appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_GuildSkill : fcUIPart
{
    /// <summary>
    /// Names of the clickable children; Event_Click compares the clicked name with these constants
    /// to pick an action.
    /// </summary>
    const string _btn_level_up = "Btn_LevelUp";

    const string _btn_cancel = "Btn_Cancel";
    const string _btn_ok = "Btn_Ok";
    const string _btn_bg = "PurchaseBG";

    /// <summary>
    /// Skill items keyed by their data entry's _key; once this holds any item, CreateItem only
    /// refreshes instead of building new ones.
    /// </summary>
    Dictionary<int, fcUIM_Guild_GuildSkill_Item> _items = new Dictionary<int, fcUIM_Guild_GuildSkill_Item>();

    UIScrollView _scroll = null;

    /// <summary>
    /// Action for the popup's OK button, supplied by the item that opened the popup and replaced on
    /// each SetPopupData.
    /// </summary>
    Callback _handler = null;
    protected fcUITween _ts = null;

    GameObject _go_item = null;
    GameObject _go_purchase_window = null;
    GameObject _go_btn_level_up = null;

    /// <summary>
    /// The item whose popup is currently open, set by SetPopupData.
    /// </summary>
    fcUIM_Guild_GuildSkill_Item _select_item = null;
    UITexture _icon = null;

    public fcUIM_Guild_GuildSkill_Item p_select_item
    {
        get { return _select_item; }
        set { _select_item = value; }
    }

    void Awake()
    {
        _go_item = fcGameObject.FindChild(gameObject, "Items");
        _go_purchase_window = fcGameObject.FindChild(gameObject, "PurchaseWindow");
        _go_btn_level_up = fcUIEventButton.EventClick(gameObject, _btn_level_up, fcE_SOUND_TYPE.Button);

        fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);

        _ts = fcGameObject.FindComponent<fcUITween>(_go_purchase_window, "BG", ref _ts, true);
        fcGameObject.FindComponent(_go_purchase_window, "Image", ref _icon);
        fcGameObject.FindComponent(gameObject, "ScrollView", ref _scroll);

        // The purchase popup starts hidden and is only shown by SetPopupData.
        _go_purchase_window.SetActive(false);

        ResetUILabel();
    }

    public override void ChangePart()
    {
        CreateItem();
        UpDateLabel();
    }
    public override void ClosePart()
    {
    }

    /// <summary>
    /// Back closes an open popup and returns true so the press is consumed; otherwise false lets
    /// the caller handle it.
    /// </summary>
    public override bool OnBack()
    {
        if (_go_purchase_window != null && _go_purchase_window.activeSelf)
        {
            _ClosePopup();
            return true;
        }

        return false;
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildPoint_Label", "GT_Guild_GuildPoint");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildLevel_Label", "GT_Guild_GuildLevel");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_level_up, "GT_Guild_LevelUp");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ok, "GT_OK");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_cancel, "GT_Cancel");
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_level_up)
        {
            // Only the guild master may raise the guild level, and nothing happens once the level
            // reaches the table's maximum.
            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade != fcE_GUILD_MEMBER_GRADE.MASTER)
                return;

            int max_level = fcSingleton<fcDataManager>.Instance._other_data.GetGuildMaxLevel();

            if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level >= max_level)
                return;

            // Cost is looked up for the next level, e.g. a level 4 guild pays the cost listed for
            // level 5; the shared purchase dialog sends the level-up request only from its confirm
            // callback.
            int cost = fcSingleton<fcDataManager>.Instance._other_data.GetGuildLevelUpPoint(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level + 1);
            string contents = fcSingleton<fcGameText>.Instance.GetText("GT_Guild_LevelUp_Contents");

            fcSingleton<fcUIManager>.Instance.p_purchase.SetData(contents, cost, fcE_SHOP_BUY_TYPE.PublicGuildPoint, delegate ()
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_GuildLevelUpReq();
            });
        }
        else if (strName == _btn_ok)
        {
            // Run the item's action first, then animate the popup closed.
            if (_handler != null)
                _handler();

            _ClosePopup();
        }
        else if (strName == _btn_cancel || strName == _btn_bg)
        {
            _ClosePopup();
        }
    }

    public void UpDateLabel()
    {
        int max_level = fcSingleton<fcDataManager>.Instance._other_data.GetGuildMaxLevel();
        string temp_level  = string.Empty;

        int temp_point = 0;

        // Visiting another guild: the level-up button is hidden and both labels come from that
        // guild's public info.
        if (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_is_visite && fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_no != fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
        {
            _go_btn_level_up.SetActive(false);

            int other_level = fcSingleton<fcUIManager>.Instance.p_guild_ui.p_other_guild_info.public_info.level;

            // A level at or above the maximum gets a suffix, e.g. level 10 with maximum 10 shows
            // as Lv.10(Max).
            temp_level = other_level >= max_level ? other_level + "(Max)" : other_level.ToString();
            temp_point = fcSingleton<fcUIManager>.Instance.p_guild_ui.p_other_guild_info.public_info.point;
        }
        else
        {
            // Own guild: the button shows only for the master and never in visit mode.
            if (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_is_visite)
                _go_btn_level_up.SetActive(false);
            else
                _go_btn_level_up.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER ? true : false);

            int my_level = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level;

            temp_level = my_level >= max_level ? my_level + "(Max)" : my_level.ToString();
            temp_point = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point;
        }


        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Level_Label", "Lv." + temp_level);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(temp_point));
    }

    public void SetPopupData(fcUIM_Guild_GuildSkill_Item item, Callback handler = null)
    {
        _go_purchase_window.SetActive(true);
        _select_item = item;
        float now_value = 0;

        fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, _select_item.p_data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

        fcGameText.Reset();
        fcGameText.Append(_select_item.p_data._contents);
        // The {Value} placeholder gets points times the per-point value, e.g. 3 points at 1.5 give
        // 4.5, while the next line uses 4 points and shows 6.0 in green.
        now_value = _select_item.p_point * _select_item.p_data._value;
        fcGameText.Replace("{Value}", now_value.ToString("F1"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_purchase_window, "Skill_Now_Label", fcGameText.p_temp_text);

        fcGameText.Reset();
        fcGameText.Append(_select_item.p_data._contents);
        now_value = (_select_item.p_point + 1) * _select_item.p_data._value;
        string text = "[00ff00]" + now_value.ToString("F1") + "[-]";
        fcGameText.Replace("{Value}", text);

        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_purchase_window, "Skill_Next_Label", fcGameText.p_temp_text);

        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_purchase_window, "Contents_Label", "GT_Guild_SkillUp_Contents");

        // Cost is for the item's current point count and is coloured red when it exceeds the
        // guild's points, white otherwise.
        int cost = _select_item.p_data.GetLevelUpCost(_select_item.p_point);
        string text_color = (cost > fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point) ? "[ff0000]" : "[ffffff]";
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_purchase_window, "Buy_Label", text_color + fcSingleton<fcGameText>.Instance.GetNumberComma(cost));

        // The handler waits until OK is pressed; the tween plays the popup in only when one was
        // found in Awake.
        _handler = handler;

        if (_ts != null)
            _ts.Forward();
    }

    private void _ClosePopup()
    {
        // The window is deactivated only after the reverse tween finishes, so it stays visible
        // during the closing animation.
        _ts.Reverse(delegate()
        {
            _go_purchase_window.SetActive(false);
        });
    }

    public void CreateItem()
    {
        // Items already exist, so only their points and labels are re-read.
        if (_items.Count > 0)
        {
            foreach (fcUIM_Guild_GuildSkill_Item itemObj in _items.Values)
            {
                itemObj.SetSkill();
            }
        }
        else
        {
            int width = 0;
            int height = 0;

            // One item per guild skill data entry; a duplicate key still gets an item and a grid
            // place but is not tracked in _items, so later refreshes skip it.
            foreach (fcDataInfoGuildSkill data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.GuildSkill].Values)
            {
                fcUIM_Guild_GuildSkill_Item item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Guild_GuildSkill_Item>(_go_item.transform, "UIM_Guild_GuildSkill_Item");
                item.SetData(data);
                
                if (!_items.ContainsKey(data._key))
                    _items.Add(data._key, item);

                // The first item's background size sets the cell size for the whole grid.
                if (width == 0 || height == 0)
                {
                    width = item.p_size_width;
                    height = item.p_size_height;
                }
            }

            int count = 0;
            float x_pos = 0;
            float y_pos = 0;
            // Every child of Items is placed in two columns, 10 apart horizontally and 20
            // vertically; e.g. 300 by 100 cells give (0,0), (310,0), (0,-120), (310,-120).
            foreach (Transform obj in _go_item.transform)
            {
                if (count > 1)
                {
                    x_pos = 0;
                    count = 0;
                    y_pos -= (height + 20);
                }
                obj.transform.localPosition = new Vector3(x_pos, y_pos, 0);
                x_pos += (width + 10);
                count++;
            }

            // Reset the scroll so the newly placed grid starts from its top.
            _scroll.ResetPosition();
        }
    }
}
