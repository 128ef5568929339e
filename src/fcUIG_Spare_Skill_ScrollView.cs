/*
 * Fills the spare deck window with one row per deck from Spare_01 to Spare_10. The first time it
 * adds the rows, and on later calls it refreshes the existing children by position. Either way it
 * lays the rows out afterwards.
 */
using UnityEngine;
public class fcUIG_Spare_Skill_ScrollView : fcUIScrollView
{
    public override void Init()
    {
        if (GetChildCount() > 0)
        {
            for (int i = (int)fcE_DECK_TYPE.Spare_01; i <= (int)fcE_DECK_TYPE.Spare_10; i++)
            {
                // The child index is the offset from Spare_01, so Spare_01 is child 0. A missing
                // child is skipped.
                fcUIG_Spare_Skill_Item item = GetChild<fcUIG_Spare_Skill_Item>(i - (int)fcE_DECK_TYPE.Spare_01);
                if (item == null)
                {
                    continue;
                }

                item.SetData((fcE_DECK_TYPE)i);
            }
        }
        else
        {
            for (int i = (int)fcE_DECK_TYPE.Spare_01; i <= (int)fcE_DECK_TYPE.Spare_10; i++)
            {
                fcUIG_Spare_Skill_Item item = AddItem<fcUIG_Spare_Skill_Item>("SpareSkillItem");
                if (item == null)
                {
                    continue;
                }

                item.SetData((fcE_DECK_TYPE)i);
            }
        }
        
        Reposition();
    }
}
