/*
 * Builds a scroll list of the player hero's skills that match one skillstone type, then updates
 * those list items. Init fills the grid through AddItem in sorted order. UpdateDeckSelect,
 * ResetSelect, OnClickByIndex and GetIndex then walk the grid's children by position to mark deck
 * use, set the selection by key, click an item, or find an item's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_SkillItem_ScrollView : fcUIScrollView
{
    public void Init(fcE_ITEM_SKILLSTONE_TYPE type, fcE_DECK_TYPE deck_type)
    {
        List<fcSkill> list = new List<fcSkill>();

        foreach (fcSkill skill in fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.p_skill_list.Values)
        {
            // Skips skills of any other skillstone type and skills whose grade is 0, so only
            // graded skills of the requested type reach the list.
            if (skill.p_data_skill._item_skillstone_type != type || skill.p_skill_grade == 0)
                continue;

            fcSkill temp_skill = skill;
            // When the selected mission applies PVP skills, the PVP skill with the same data key
            // replaces the normal one. If FindPVPSkill returns null, the normal skill stays.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._is_apply_pvp_skill)
            {
                fcSkill pvp_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindPVPSkill(skill.p_data_skill._key);
                if (pvp_skill != null)
                    temp_skill = pvp_skill;
            }

            list.Add(temp_skill);
        }

        // Sorts with the comparison from the hero info skill stone scene, so the items get names
        // and positions in that order.
        list.Sort(fcUIM_HeroInfo_Scene_SkillStone.AngelStoneSort);
        
        fcUIM_SkillItem new_item = null;
        int index = 1;
        foreach (fcSkill temp in list)
        {
            new_item = AddItem<fcUIM_SkillItem>("SkillItem");
            // Names run SkillItem1, SkillItem2 and so on, following the sorted order.
            new_item.gameObject.name = "SkillItem" + index++;

            fcSkillItemInfo info = new fcSkillItemInfo();
            info.info = temp;
            info.type = deck_type;
            new_item.SetData(info);
        }
        SetPivot(UIWidget.Pivot.TopLeft, -1);
    }
    
    public void UpdateDeckSelect(List<fcSkillSlotInfo> list)
    {
        Transform trans = p_go_grid.transform;
        if (trans != null)
        {
            for (int i = 0; i < trans.childCount; ++i)
            {
                fcUIM_SkillItem item = GetChild<fcUIM_SkillItem>(i);
                if (item != null)
                {
                    item.DeckSelected(list);
                }
            }
        }
    }
    /// <summary>
    /// Selects only the items whose p_key equals key and deselects all the others. With the default
    /// 0, every item is deselected unless some item's key is 0.
    /// </summary>
    public void ResetSelect(int key = 0)
    {
        Transform trans = p_go_grid.transform;
        if (trans != null)
        {
            for (int i = 0; i < trans.childCount; ++i)
            {
                fcUIM_SkillItem item = GetChild<fcUIM_SkillItem>(i);
                if (item != null)
                {
                    if (item.p_key == key)
                        item.Select(true);
                    else
                        item.Select(false);
                }
            }
        }
    }

    public void OnClickByIndex(int index)
    {
        Transform trans = p_go_grid.transform;
        // An index at or beyond the child count does nothing.
        if (trans != null && trans.childCount>index)
        {
            fcUIM_SkillItem item = GetChild<fcUIM_SkillItem>(index);
            if (item != null)
            {
                item.OnClick();
            }
        }
    }

    /// <summary>
    /// Returns the position of the first child whose p_key matches, or -1 when none does.
    /// </summary>
    public int GetIndex(int key)
    {
        int count = GetChildCount();
        for (int i = 0; i < count; ++i)
        {
            fcUIM_SkillItem item = GetChild<fcUIM_SkillItem>(i);
            if (item.p_key == key)
                return i;
        }
        return -1;
    }
}
