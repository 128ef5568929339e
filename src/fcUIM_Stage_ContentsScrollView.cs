/*
 * Rebuilds the list by deleting every item, then calling AfterDo with the top pivot.
 */
using UnityEngine;

public class fcUIM_Stage_ContentsScrollView : fcUIScrollView {
    
    public void CreateItem(fcDataInfoMission mi)
    {
        DeleteItemAll();
        AfterDo(UIWidget.Pivot.Top);
    }
}
