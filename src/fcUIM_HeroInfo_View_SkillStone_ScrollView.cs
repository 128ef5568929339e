/*
 * Fills a scroll grid with one skill stone slot per list entry, then finds slots by skill key to
 * clear markers, report a position or refresh one slot. Init deletes existing slots first. For
 * each entry it decides whether an empty entry is a line filler and passes the parent screen from
 * the UI manager to the slot. GetSlotIndex and UpdateInfo walk the grid's children in order and
 * stop at the first slot whose key matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_SkillStone_ScrollView : fcUIScrollView {
    /// <summary>
    /// Holds only the most recently added slot.
    /// </summary>
    fcUIM_HeroInfo_StoneSlot_New item = null;
    
    public void Init(List<fcDataInfoSkill> stone_list) {
        // 혹시 남겨져있는 슬롯이 있을 수 있으니
        DeleteItemAll();

        fcUIM_HeroInfo_Scene_SkillStone skillstone_ui = fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui;
        int count = stone_list.Count;

        for (int i = 0; i < count; i++) {
            bool is_line = false;
            item = AddItem<fcUIM_HeroInfo_StoneSlot_New>("Slot_Skill");
            item.name = "Skill" + i.ToString();

            // Only an empty entry at the start of a group of three, with the next two also empty,
            // becomes a line. For [A, B, C, null, null, null], index 3 is a line and indices 4 and
            // 5 are hidden. An empty entry at index 0 in a list of fewer than three entries stays
            // hidden.
            if (stone_list[i] == null && i % 3 == 0) {
                int right = i + 1;
                int bottom = right + 1;

                if ((right < count && stone_list[right] == null) && (bottom < count && stone_list[bottom] == null)) {
                    is_line = true;
                }
            }
            item.SetStoneInfo(stone_list[i], skillstone_ui, is_line);
        }

        SetPivot(UIWidget.Pivot.TopLeft);
    }

    public void ResetSelect() {
        
        // 모든 마크를 종료해준다.
        Transform trans = p_go_grid.transform;
        if (trans != null) {
            for (int i = 0; i < trans.childCount; ++i) {
                fcUIM_HeroInfo_StoneSlot_New skill = GetChild<fcUIM_HeroInfo_StoneSlot_New>(i);
                if (skill != null) {
                    skill.ResetMarker();
                }
            }
        }
    }

    public int GetSlotIndex(fcDataInfoSkill data) {
        Transform trans = p_go_grid.transform;
        if (trans != null) {
            for (int i = 0; i < trans.childCount; ++i) {
                fcUIM_HeroInfo_StoneSlot_New skill = GetChild<fcUIM_HeroInfo_StoneSlot_New>(i);

                if (skill != null && skill.p_skill_key == data._key) {
                    return i;
                }
            }
        }
        // The index also counts hidden and line slots, since they remain grid children. -1 means
        // no slot matched.
        return -1;
    }

    public void UpdateInfo(fcDataInfoSkill data) {
        Transform trans = p_go_grid.transform;
        if (trans != null) {
            for (int i = 0; i < trans.childCount; ++i) {
                fcUIM_HeroInfo_StoneSlot_New skill = GetChild<fcUIM_HeroInfo_StoneSlot_New>(i);

                if (skill != null && skill.p_skill_key == data._key) {
                    skill.UpdateInfo();
                    return;
                }
            }
        }
    }
}
