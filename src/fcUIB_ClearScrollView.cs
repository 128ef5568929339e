/*
 * Rebuilds the reward list from the player's drop items: clears every item, adds one
 * ClearRewardItem per reward in order, then lays them out from the top-left.
 */
using UnityEngine;

/// <summary>
/// Function : fcUIB_ClearScrollView
/// Content : 보상 ScrollView
/// Create: 2015.01.08
/// </summary>
public class fcUIB_ClearScrollView : fcUIScrollView
{
    public override void Init()
    {
        DeleteItemAll();

        foreach( fcRewardData item_data in fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list ) {
            fcUIB_ClearRewardItem temp	= AddItem<fcUIB_ClearRewardItem>( "ClearRewardItem" );
            temp.SetData( item_data );
        }

		AfterDo( UIWidget.Pivot.TopLeft );
    }
}
