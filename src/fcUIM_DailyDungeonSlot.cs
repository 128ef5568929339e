/*
 * Shows one daily dungeon mission as a slot with an entry level label, a locked, open or cleared
 * background, and a stage number sprite. Awake finds the child widgets, so SetDailyDungeonInfo
 * must run after it. SetDailyDungeonInfo first picks the background. In the reset-mode variant it
 * then gathers up to two reward entries with tooltips. Last it calls _DefaultMission, which may
 * select this slot on its own. Selecting asks the parent scroll view to clear the other slots'
 * highlights, stores the mission on the player, shows the confirm panel and turns on this slot's
 * Select marker.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Con = System.Convert;

public class fcUIM_DailyDungeonSlot : MonoBehaviour
{
    private const string _icon_name_1 = "Icon1";
    private const string _icon_name_2 = "Icon2";
    UISprite _bg;
    UILabel _label;
    GameObject _select;
    UISprite _number;
    fcDataInfoMission _mission_data;
    fcUIM_DailyDungeonScrollView _parent;
    /// <summary>
    /// True when this GameObject's name contains "DailyDungeonSlot2"; such slots gather reward
    /// entries and hide the level text.
    /// </summary>
    bool _reset_mode;
    /// <summary>
    /// One reward description is appended for each reward entry gathered in reset mode.
    /// </summary>
    List<string> _icon_tool_tip = new List<string>();

    public fcDataInfoMission p_mission_data { get { return _mission_data; } }

    void Awake()
    {
        fcGameObject.FindComponent<UISprite>(gameObject, "BG", ref _bg, false);
        fcGameObject.FindComponent<UILabel>(gameObject, "Label", ref _label, false);
        fcGameObject.FindComponent<UISprite>(gameObject, "Number", ref _number, false);
        _select = fcGameObject.FindChild(gameObject, "Select");

        // The Select marker stays hidden until SelectMission turns it on.
        _select.SetActive(false);

        _reset_mode = gameObject.name.Contains("DailyDungeonSlot2");
    }

    public void SetDailyDungeonInfo(fcDataInfoMission mission_data,fcUIM_DailyDungeonScrollView parent)
    {
        _mission_data = mission_data;
        _label.text = "Lv." + _mission_data._start_enter_level.ToString();
        // The first background choice comes from the level alone, e.g. hero level 10 against entry
        // level 12 gives "DungeonLock".
        _bg.spriteName = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= _mission_data._start_enter_level ?
            "DungeonOpen2" : "DungeonLock";

        // When the mission has condition keys, the condition check alone decides open or locked
        // and overrides the level result.
        if(mission_data._condition_keys.Count > 0)
        {
            _bg.spriteName = fcSingleton<fcBattleRecordManager>.Instance
                .GetMissionConditionKey(mission_data)
                ? "DungeonOpen2" : "DungeonLock";
        }

        // Only an open slot can change to the cleared background "DungeonOpen"; a locked slot
        // stays locked even if cleared.
        if(_bg.spriteName == "DungeonOpen2")
        {
            if(fcSingleton<fcBattleRecordManager>.Instance.IsMissionClear(mission_data._key))
            {  _bg.spriteName = "DungeonOpen";
            }
        }

        _parent = parent;

        // The stage level becomes a sprite name, so a number sprite must exist for each stage
        // level.
        _SetNumber(_mission_data._stage_level);

        if (_reset_mode)
        {
            List<string> icon_list_ = new List<string>();
            List<int> icon_count_ = new List<int>();

            fcE_CHARACTER_TYPE character_type_ =
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type;

            List<fcRewardAngelStone> angel_stone_list_ =
                _mission_data.GetRewardAngelStoneList(character_type_);

            if (angel_stone_list_ != null)
            {
                // Angel stones are taken first, then items, two entries at most in total; e.g. one
                // angel stone and three items gives the stone plus the first item.
                for (int i = 0; i < angel_stone_list_.Count; i++)
                {
                    if (icon_list_.Count >= 2)
                    {
                        break;
                    }

                    icon_list_.Add(angel_stone_list_[i]._skill_data._icon_name);
                    icon_count_.Add(angel_stone_list_[i]._skill_count);
                    _icon_tool_tip.Add(fcUIM_Stage_Normal.GetRewardDesc(angel_stone_list_[i]._skill_data));
                }
            }

            List<fcRewardItem> item_list_ = _mission_data.GetRewardItemList();
            for (int i = 0; i < item_list_.Count; i++)
            {
                if (icon_list_.Count >= 2)
                {
                    break;
                }

                icon_list_.Add(item_list_[i]._item_data._resouce_icon);
                icon_count_.Add(item_list_[i]._item_count);
                _icon_tool_tip.Add(fcUIM_Stage_Normal.GetRewardDesc(item_list_[i]._item_data));
            }

            // Reset-mode slots show rewards instead of the entry level, so the level text is
            // cleared.
            _label.text = string.Empty;
        }

        // Runs after _parent is set, because SelectMission calls into the parent.
        _DefaultMission();
    }

    void _SetNumber(int set_number)
    {
        _number.spriteName = set_number.ToString();
        // Resizes the number sprite to the native size of the chosen digit sprite.
        _number.MakePixelPerfect();
    }

    /// <summary>
    /// The condition check comes before the level check, so a slot that fails both shows only the
    /// condition message.
    /// </summary>
    void OnClick()
    {
        //꼭 열어야 하는 미션이 남았을 경우
        if(!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(_mission_data))
        {
            fcSingleton<fcUIManager>.Instance.p_message_box
                .ShowMessageFromGameText("GT_Enable_Mission_Other", fcE_MESSAGE_BOX_TYPE.OK, null);
        }
        //레벨이 안 될 경우
        else if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < _mission_data._start_enter_level)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box
                .ShowMessageFromGameText("GT_Mission_Message_01", fcE_MESSAGE_BOX_TYPE.OK, null);
        }
        else
        {
            SelectMission();
        }
    }

    public void SelectMission()
    {
        // Every slot's highlight is cleared first, so only this one stays highlighted after the
        // marker below turns on.
        _parent.ResetSelectAll();

        fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_mission_data);
        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Show(true);

        _select.SetActive(true);

        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_daily_dungeon.SetUI(_mission_data);
    }

    /// <summary>
    /// Scans the daily dungeon mission list for cleared missions and keeps the one with the highest
    /// mission index. If no mission is cleared and this slot has no condition keys, the slot
    /// selects itself. If the kept mission is this slot, it also selects itself. E.g. cleared
    /// missions with indices 1 then 3 keep index 3, and only the slot with that key selects.
    /// </summary>
    void _DefaultMission()
    {
        fcDataInfoMission mission_data_ = null;
        bool select_mission_ = false;

        foreach(var m in fcSingleton<fcUIManager>.Instance.p_stage_ui.p_daily_dungeon.p_mission_list)
        {
            if(fcSingleton<fcBattleRecordManager>.Instance.IsMissionClear(m._key) == false)
            {
                continue;
            }

            if(mission_data_ == null)
            {
                mission_data_ = m;
                continue;
            }

            // A cleared mission with the same index as the kept one stops the scan and blocks
            // auto-selection for this slot.
            if(mission_data_._mission_index == m._mission_index)
            {
                select_mission_ = true;
                break;
            }

            if(mission_data_._mission_index < m._mission_index)
            {
                mission_data_ = m;
            }
        }

        if (select_mission_ == false)
        {
            if (mission_data_ == null &&
                _mission_data._condition_keys.Count <= 0)
            {
                SelectMission();
            }

            if (mission_data_ != null &&
                mission_data_._key == _mission_data._key)
            {
                SelectMission();
            }
        }
    }

    /// <summary>
    /// Clears only the highlight; the mission stored on the player is left as it is.
    /// </summary>
    public void ResetSelect()
    {
        _select.SetActive(false);
    }
}
