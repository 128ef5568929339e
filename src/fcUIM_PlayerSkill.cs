/*
 * Drives the player skill screen, where the player spends level-based points across four tabs and
 * then saves or resets them through the network manager. _ChangeScene, ResetUI and ChangeItemLabel
 * all call _Init, which rebuilds the saved skill state from the player info, works out each tab's
 * total and remaining points, and reopens the current tab. Opening a tab restarts a coroutine that
 * destroys the old rows, waits one frame, and builds fcUIM_PlayerSkill_Item rows from the data
 * table. Rows call PlusPoint and MinusPoint, which record unsaved changes in _change_skills_info
 * and move the tab's remaining points. The Save button sends those changes, and Reset asks the
 * server to clear all points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_PlayerSkill : fcUIScene
{
    /// <summary>
    /// The tab strings equal the enum member names, which _SelectButton and _UpdateTab rely on when
    /// they look up tab objects by title.ToString().
    /// </summary>
    private const string _tab_attack = "Attack";
    private const string _tab_contents = "Contents";
    private const string _tab_defense = "Defense";
    private const string _tab_resource = "Resource";
    private const string _btn_reset = "Btn_Reset";
    private const string _btn_save = "Btn_Save";
    private const string _btn_ranking = "Btn_Ranking";

    /// <summary>
    /// Scroll view whose "Items" child holds the rows built by _CreateItem.
    /// </summary>
    private UIScrollView _scr;
    /// <summary>
    /// Count means no tab has been opened yet, so _Init falls back to Attack; afterwards _Init
    /// reopens whichever tab was last shown.
    /// </summary>
    private fcE_PLAYERSKILL_TITLE _now_title = fcE_PLAYERSKILL_TITLE.Count;

    /// <summary>
    /// Per title, the total points earned and the points still free; rebuilt by _Init and moved one
    /// at a time by PlusPoint and MinusPoint.
    /// </summary>
    private Dictionary<fcE_PLAYERSKILL_TITLE, PlayerSkillTitleInfo> _title_info
        = new Dictionary<fcE_PLAYERSKILL_TITLE, PlayerSkillTitleInfo>();

    /// <summary>
    /// Saved skill state from the player info, grouped by title and then by skill type.
    /// </summary>
    private Dictionary<fcE_PLAYERSKILL_TITLE, Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo>> _skill_info
        = new Dictionary<fcE_PLAYERSKILL_TITLE, Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo>>();

    public Dictionary<fcE_PLAYERSKILL_TITLE, PlayerSkillTitleInfo> p_title_info { get { return _title_info; } }

    /// <summary>
    /// Unsaved additions as title, then skill data key, then points added. Switching tabs keeps
    /// them, because rows read them back in SetData; _Init clears them.
    /// </summary>
    private Dictionary<fcE_PLAYERSKILL_TITLE, Dictionary<int, int>> _change_skills_info
        = new Dictionary<fcE_PLAYERSKILL_TITLE, Dictionary<int, int>>();

    public Dictionary<fcE_PLAYERSKILL_TITLE, Dictionary<int, int>> p_change_skills_info { get { return _change_skills_info; } }

    /// <summary>
    /// Rows of the open tab only; _CreateItem empties and refills it on every rebuild.
    /// </summary>
    private List<fcUIM_PlayerSkill_Item> _items = new List<fcUIM_PlayerSkill_Item>();

    /// <summary>
    /// Kept so that opening another tab can stop a rebuild still waiting for its frame.
    /// </summary>
    private Coroutine _update_item_routine;

    /// <summary>
    /// Highlight objects named "Select"; _SelectButton shows only the one under the open tab.
    /// </summary>
    private List<GameObject> _select = new List<GameObject>();

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _tab_attack, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_contents, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_defense, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_resource, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_save, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_reset, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_ranking, fcE_SOUND_TYPE.Button);

        // Labels are set before the Select objects and scroll view are looked up, and do not
        // depend on them.
        ResetUILabel();

        fcGameObject.FindChilds(gameObject, "Select", ref _select);
        fcGameObject.FindComponent(gameObject, "ScrollView", ref _scr, false);
    }

    public void ResetUILabel()
    {
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_reset, "GT_Reset", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_save, "GT_Save", true);
        fcUIManager.Instance.SetUILabel(gameObject, "PlayerLevel_Label", "GT_PlayerLevel", true);

        // The reset cost is shown with thousands separators. Text keys are passed with true and
        // already-built strings with false throughout this class.
        string label = fcSingleton<fcGameText>.Instance
            .GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._skill_initialization_cash);
        fcUIManager.Instance.SetUILabel(gameObject, "Reset_Count", label, false);
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void _ChangeScene(int iPartType)
    {
        _Init();
    }

    public override void _CloseScene()
    {

    }

    /// <summary>
    /// Shows each Select object only when its parent is named TabName, so each tab object must
    /// carry the enum member name.
    /// </summary>
    private void _SelectButton(string TabName)
    {
        foreach (var item in _select)
        {
            item.SetActive(item.transform.parent.name == TabName ? true : false);
        }
    }

    private void Event_Click(string strName)
    {
        if (strName == _tab_attack)
        {
            _SetPlayerSkillItem(fcE_PLAYERSKILL_TITLE.Attack);
        }
        else if (strName == _tab_contents)
        {
            _SetPlayerSkillItem(fcE_PLAYERSKILL_TITLE.Contents);
        }
        else if (strName == _tab_defense)
        {
            _SetPlayerSkillItem(fcE_PLAYERSKILL_TITLE.Defense);
        }
        else if (strName == _tab_resource)
        {
            _SetPlayerSkillItem(fcE_PLAYERSKILL_TITLE.Resource);
        }
        else if (strName == _btn_save)
        {
            // Saving needs confirmation; cancelling leaves the pending changes untouched.
            fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_PlayerSkill_Save_Comment", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
            {
                if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                {
                    return;
                }

                // Flattens every title's changes into skill key and count. Counts of zero or less
                // are dropped, since MinusPoint can bring an entry back to 0.
                Dictionary<int, int> save_data = new Dictionary<int, int>();
                foreach (fcE_PLAYERSKILL_TITLE title in _change_skills_info.Keys)
                {
                    foreach (int key in _change_skills_info[title].Keys)
                    {
                        if (_change_skills_info[title][key] <= 0)
                        {
                            continue;
                        }

                        save_data.Add(key, _change_skills_info[title][key]);
                    }
                }

                // Pending changes are cleared once the player confirms, before any request is
                // sent, and even when there is nothing to send.
                _change_skills_info.Clear();
                if (save_data.Count == 0)
                    return;

                foreach (int key in save_data.Keys)
                {
                    // Sends one request per skill key, carrying the number of points added to that
                    // skill.
                    fcSingleton<fcNetManager>.Instance.
                    m_packetHandler_Player.Packet_SetPlayerSkillPointReq(key, save_data[key]);
                }
            });
        }
        else if (strName == _btn_reset)
        {
            // Stops here, after _PointCountCheck has shown its message, when no skill holds any
            // point.
            if (_PointCountCheck())
            {
                return;
            }

            // The reset is offered only when the player's m_gold covers the initialization cost
            // from the data manager.
            if (fcSingleton<fcDataManager>.Instance._other_data._skill_initialization_cash <= fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_PlayerSkill_Reset_Comment", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                {
                    if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        // Unsaved changes are dropped before the clear request, so none of them
                        // outlive the reset.
                        _change_skills_info.Clear();
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Player.Packet_ClearPlayerSkillPointReq();
                    }
                });
            }
            else
            {
                // When gold falls short, the player is offered the gold tab of the shop instead.
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                {
                    if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        return;
                    }

                    // The current scene is reserved before leaving, so the shop can return here.
                    fcUIManager.Instance.SetReservationScene((fcE_UI_TYPE)fcUIManager.Instance.m_iCurUIType, fcUIManager.Instance.m_iCurPart);
                    fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                    fcUIManager.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
                });
            }
        }
        else if (strName == _btn_ranking)
        {
            // Same reservation as the shop path, then opens the player level ranking.
            fcUIManager.Instance.SetReservationScene((fcE_UI_TYPE)fcUIManager.Instance.m_iCurUIType, fcUIManager.Instance.m_iCurPart);
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking, 0);
            fcUIManager.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.PlayerLevelTotal);
        }
    }

    /// <summary>
    /// Returns false at the first skill with a point. It returns true, after showing a message,
    /// when every skill has zero points or the player has no skills.
    /// </summary>
    private bool _PointCountCheck()
    {
        foreach (var p in fcSingleton<fcPlayerInfo>.Instance.p_player_skill.Values)
        {
            if (p._point > 0)
            {
                return false;
            }
        }
        fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_PlayerSkill_Reset_NoSkillPoint", fcE_MESSAGE_BOX_TYPE.CANCEL);
        return true;
    }

    /// <summary>
    /// Rebuilds all state from the player info; any unsaved changes are discarded.
    /// </summary>
    private void _Init()
    {
        _title_info.Clear();
        _skill_info.Clear();
        _change_skills_info.Clear();
        //  플레이어 정보에서 스킬 정보 가져오기
        foreach (fcPlayerSkillInfo info in fcSingleton<fcPlayerInfo>.Instance.p_player_skill.Values)
        {
            // Groups skills by title and type. A second skill with the same title and type
            // replaces the first, so the last one wins.
            if (_skill_info.ContainsKey(info._data._player_skill_title) == false)
            {
                Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo> data
                        = new Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo>();
                data.Add(info._data._player_skill_type, info);
                _skill_info.Add(info._data._player_skill_title, data);
            }
            else
            {
                if (_skill_info[info._data._player_skill_title].ContainsKey(info._data._player_skill_type))
                {
                    _skill_info[info._data._player_skill_title].Remove(info._data._player_skill_type);
                }
                _skill_info[info._data._player_skill_title].Add(info._data._player_skill_type, info);
            }
        }

        // 타입별 스킬 포인트 제조
        int playerLevel = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;
        // Each tab gets level / 4 points, and the level % 4 extra points go one each to the first
        // titles in enum order. For example, at level 10 each tab gets 2 and the first two titles
        // get 3.
        int skillPoint = playerLevel / 4;
        int temp = playerLevel % 4;

        // Enum.GetValues yields members in ascending value order and includes Count, so Count also
        // gets an entry in _title_info; _UpdateTab skips it.
        Array values = Enum.GetValues(typeof(fcE_PLAYERSKILL_TITLE));
        foreach (fcE_PLAYERSKILL_TITLE title in values)
        {
            int total = skillPoint;
            if (temp > 0)
            {
                total++;
                temp--;
            }

            // _title_info was cleared above, so this only guards against a duplicate title from
            // the enum.
            if (_title_info.ContainsKey(title))
            {
                _title_info.Remove(title);
            }

            // Free points are the total minus points already spent in that title, floored at 0.
            // For example, a total of 3 with 4 spent gives 0.
            int point = total;
            if (_skill_info.ContainsKey(title))
            {
                foreach (fcPlayerSkillInfo info in _skill_info[title].Values)
                {
                    point -= info._point;
                }
                point = point <= 0 ? 0 : point;
            }

            _title_info.Add(title, new PlayerSkillTitleInfo(title, total, point));

            // _UpdateTab also writes the shared point labels, so each title overwrites them in
            // turn; the _SetPlayerSkillItem call below leaves them showing the open tab.
            _UpdateTab(title);
        }

        // Reopening the tab also rebuilds its rows, so they pick up the fresh point totals.
        if (_now_title != fcE_PLAYERSKILL_TITLE.Count)
        {
            _SetPlayerSkillItem(_now_title);
        }
        else
        {
            _SetPlayerSkillItem(fcE_PLAYERSKILL_TITLE.Attack);
        }
    }

    /// <summary>
    /// Refreshes one tab's caption, plus the shared point, name and level labels, for the given
    /// title.
    /// </summary>
    private void _UpdateTab(fcE_PLAYERSKILL_TITLE title)
    {
        if (title == fcE_PLAYERSKILL_TITLE.Count)
        {
            return;
        }

        // The caption is the tab's localized name, followed by " ( 3 )" when 3 points are free;
        // the count is left off at 0.
        fcGameText.SetText("GT_PlayerSkill_" + title.ToString());
        if (_title_info[title]._point > 0)
        {
            fcGameText.Append(" ( " + _title_info[title]._point.ToString() + " )");
        }
        fcUIManager.Instance.SetUILabelButton(gameObject, title.ToString(), fcGameText.p_temp_text, false);

        // Fills {Value} in the point label text with the tab's localized name, then shows the free
        // and total points, e.g. "3 / 5".
        fcGameText.SetText("GT_PlayerSkill_Point");
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText("GT_PlayerSkill_" + title.ToString(), true));
        fcUIManager.Instance.SetUILabel(gameObject, "SkillPointName_Label", fcGameText.p_temp_text, false);
        fcUIManager.Instance.SetUILabel(gameObject, "SkillPoint_Label", _title_info[title]._point + " / " + _title_info[title].p_total, false);

        fcUIManager.Instance.SetUILabel(gameObject, "Level_Label", fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level.ToString(), false);
    }

    /// <summary>
    /// Records the tab before the coroutine starts, because _CreateItem filters rows by _now_title
    /// when it runs a frame later.
    /// </summary>
    private void _SetPlayerSkillItem(fcE_PLAYERSKILL_TITLE title)
    {
        _now_title = title;
        _SelectButton(title.ToString());
        // Stops any earlier rebuild, so two coroutines cannot create rows into the same parent.
        if (_update_item_routine != null)
        {
            StopCoroutine(_update_item_routine);
        }
        _update_item_routine = StartCoroutine(UpdateItem());
        _UpdateTab(title);
    }

    /// <summary>
    /// Removes every existing row, then builds the rows for _now_title on the next frame.
    /// </summary>
    private System.Collections.IEnumerator UpdateItem()
    {
        List<GameObject> Temp = new List<GameObject>();
        fcGameObject.FindChilds(gameObject, "PlayerSkill_Skill_Item", ref Temp);
        foreach (GameObject _chrid in Temp)
        {
            Destroy(_chrid);
        }

        // Unity's Destroy only takes effect at the end of the frame. Without this wait, the layout
        // loop in _CreateItem would still see the old rows among the children.
        yield return null;

        _CreateItem();
    }

    /// <summary>
    /// Builds one row per data entry of the open title, in _sort order, then places them in a
    /// two-column grid.
    /// </summary>
    private void _CreateItem()
    {
        _items.Clear();
        List<fcDataInfoPlayerSkill> _create_list = new List<fcDataInfoPlayerSkill>();

        // The PlayerSkill table is read as fcDataInfoPlayerSkill entries; the cast would throw on
        // any other entry type.
        Dictionary<int, fcDataInfoBase> skill_list = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.PlayerSkill];
        foreach (fcDataInfoBase __info in skill_list.Values)
        {
            fcDataInfoPlayerSkill info = (fcDataInfoPlayerSkill)__info;

            if (info._player_skill_title != _now_title)
            {
                continue;
            }

            _create_list.Add(info);
        }

        // Ascending by _sort. List.Sort is not stable, so entries with equal _sort have no fixed
        // order.
        _create_list.Sort((fcDataInfoPlayerSkill lhs, fcDataInfoPlayerSkill rhs) =>
        {
            if (lhs._sort < rhs._sort)
            {
                return -1;
            }
            if (lhs._sort > rhs._sort)
            {
                return 1;
            }
            return 0;
        });

        GameObject parent = fcGameObject.FindChild(_scr.gameObject, "Items");

        foreach (fcDataInfoPlayerSkill __info in _create_list)
        {
            fcUIM_PlayerSkill_Item item = fcUIManager.Instance
                .CreateUI<fcUIM_PlayerSkill_Item>(parent.transform, "PlayerSkill_Skill_Item", true);
            item.SetData(__info);
            _items.Add(item);
        }

        // Two columns 796 apart, with each new row 280 lower: children 0, 1, 2 and 3 land at
        // (0,0), (796,0), (0,-280) and (796,-280).
        int i = 0;
        float x = 0;
        float y = 0;
        foreach (Transform tr in parent.transform)
        {
            if (i > 1)
            {
                x = 0;
                i = 0;
                y -= 280f;
            }
            tr.transform.localPosition = new Vector3(x, y, 0f);

            x += 796f;
            i++;
        }

        // Pins the content to the top and scrolls back to the start after every rebuild.
        _scr.contentPivot = UIWidget.Pivot.Top;
        _scr.ResetPosition();
    }

    /// <summary>
    /// Called by a row after it has already raised its own pending count; this adds 1 to the
    /// pending count for skill_key and takes 1 from the title's free points.
    /// </summary>
    public void PlusPoint(fcE_PLAYERSKILL_TITLE tilte, int skill_key)
    {
        if (_change_skills_info.ContainsKey(tilte) == false)
        {
            Dictionary<int, int> data = new Dictionary<int, int>();
            data.Add(skill_key, 1);
            _change_skills_info.Add(tilte, data);
        }
        else if (_change_skills_info[tilte].ContainsKey(skill_key) == false)
        {
            _change_skills_info[tilte].Add(skill_key, 1);
        }
        else
        {
            _change_skills_info[tilte][skill_key]++;
        }

        // The row only calls here while free points are above 0, so this never goes below 0.
        _title_info[tilte]._point--;

        _UpdateTab(tilte);

        // Free points are shared by the whole tab, so every row's plus, minus and max buttons are
        // re-checked, not just the caller's.
        _UpdateItem();
    }

    /// <summary>
    /// Expects an entry to exist: a row only calls this when its own pending count is at least 1,
    /// which PlusPoint recorded.
    /// </summary>
    public void MinusPoint(fcE_PLAYERSKILL_TITLE tilte, int skill_key)
    {
        _change_skills_info[tilte][skill_key]--;

        _title_info[tilte]._point++;

        _UpdateTab(tilte);

        _UpdateItem();
    }

    private void _UpdateItem()
    {
        foreach (fcUIM_PlayerSkill_Item item in _items)
        {
            item.DisableCheck();
        }
    }

    /// <summary>
    /// Rebuilds all state, then reloads each current row's saved count and clears its pending
    /// count.
    /// </summary>
    public void ChangeItemLabel(int skill_key)
    {
        _Init();

        foreach (fcUIM_PlayerSkill_Item item in _items)
        {
            // Rows already destroyed by Unity compare equal to null and are skipped.
            if (item != null)
            {
                item.ChangeCountLabel();
            }
        }
    }

    /// <summary>
    /// Full rebuild through _Init; unsaved changes are lost.
    /// </summary>
    public void ResetUI()
    {
        _Init();
    }
}
