/*
 * Collects rank entries over one or more SetData calls. On Init it sorts them and turns each entry
 * into a list row.
 */
using UnityEngine;
using System.Collections.Generic;
public class fcUIG_Select_Skill_Recommend_ScrollView : fcUIScrollView
{
    private List<PlayerSkillRankInfo> _info_list = new List<PlayerSkillRankInfo>();

    public void SetData(List<PlayerSkillRankInfo> info_list, bool is_start)
    {
        // is_start begins a new list by removing earlier entries and rows. Otherwise the batch is
        // appended, so entries can arrive in several calls.
        if (is_start)
        {
            _info_list.Clear();
            DeleteItemAll();
        }

        _info_list.AddRange(info_list);
    }
    public override void Init()
    {
        // Sorts ascending by rank so the lowest rank becomes the first row. Equal ranks compare as
        // 0, and List.Sort is not stable, so their relative order may change.
        _info_list.Sort((a, b) =>
        {
            if (a._skill_rank > b._skill_rank)
            {
                return 1;
            }
            else if (a._skill_rank < b._skill_rank)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });
                                     
         for (int i = 0; i < _info_list.Count; i++)
         {
             fcUIG_Select_Skill_Recommend_Item temp = AddItem<fcUIG_Select_Skill_Recommend_Item>("RecommendSkillItem");
             temp.SetData(_info_list[i]);
         }
         AfterDo(UIWidget.Pivot.TopLeft);
    }
}
