/*
 * Fills a top-pivoted scroll list with party-info rows in two ways. Create with a mission-key
 * dictionary builds entry rows for each key that resolves to mission data and passes the key's
 * value along. Create without arguments builds option rows for the raid missions the player's
 * maximum hero level can reach. Both remove the old rows first and call AfterDo to lay out the new
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIG_PartyInfo_ScrollView : fcUIScrollView
{
    //--------------------------------------------------------------------------------------------------------------------------
    public void Create( Dictionary<int, int> data )
    {
        DeleteItemAll();

        List<fcUIG_PartyInfo_Item>          list        = new List<fcUIG_PartyInfo_Item>();
        Dictionary<int, int>.KeyCollection  keys        = data.Keys;

        foreach( int key in keys )
        {
            fcDataInfoMission               mi          = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( key, fcE_DATAINFO_TYPE.Mission );
            if( mi == null )
                continue;

            fcUIG_PartyInfo_Item            item        = AddItem<fcUIG_PartyInfo_Item>( "UIG_PartyInfo_Item" );
            item.SetData( mi, data[key] );

            list.Add( item );
        }

        // Shows the window's empty-contents label when no key resolved to a mission.
        if( list.Count <= 0 )
            fcSingleton<fcUIManager>.Instance.p_partyinfo_window.SetContentsLabel( true );

        AfterDo( UIWidget.Pivot.Top );
    }
    //--------------------------------------------------------------------------------------------------------------------------
    public void Create()
    {
        DeleteItemAll();

        List<fcDataInfoMission> ids = new List<fcDataInfoMission>();
        if( fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList( fcE_SUB_MISSION_TYPE.Raid, ref ids, 0 ) )
        {
            foreach( fcDataInfoMission o in ids )
            {
                // The raid list is fetched with level 0, and missions whose start level is above
                // the maximum hero level are skipped here.
                if( o._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level )
                    continue;

                fcUIG_PartyInfo_Item    item    = AddItem<fcUIG_PartyInfo_Item>( "UIG_PartyInfo_Item" );
                item.SetData( o );
            }
        }

        AfterDo( UIWidget.Pivot.Top );
    }
}
