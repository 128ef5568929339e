/*
 * Each AddItem call appends a skip result row for the given count and re-lays out the list from
 * the top left.
 */
using UnityEngine;

public class fcUIM_SkipResult_ScrollView : fcUIScrollView
{
    public void AddItem(int count)
    {
        fcUIM_SkipResult_Item item = AddItem<fcUIM_SkipResult_Item>("SkipClearItem");
        item.SetData(count);
        AfterDo(UIWidget.Pivot.TopLeft);
    }
}
