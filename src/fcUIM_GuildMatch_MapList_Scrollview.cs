/*
 * Fills the map list from the map info table. Items are created only on the first call that finds
 * _items empty. Each one is stored by map number, and a duplicate map number keeps the first item.
 * Every call then refreshes all stored items and re-aligns the list to the top.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_GuildMatch_MapList_Scrollview : fcUIScrollView {
    private Dictionary<int, fcUIM_GuildMatch_Map_Item> _items = new Dictionary<int, fcUIM_GuildMatch_Map_Item>();

    public void CreateMapList() {
        // Later calls skip rebuilding, so maps added to the table after the first build do not
        // appear.
        if(_items.Count <= 0) {
            DeleteItemAll();
            foreach(var v in fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_map_info.Values) {
                var item = this.AddItem<fcUIM_GuildMatch_Map_Item>("UIM_GuildMatch_Map_Item");
                item.SetData( v );
                if(_items.ContainsKey( v._no ) == false) {
                    _items.Add( v._no, item );
                }
            }
        }
        UpdateUI();
        AfterDo( UIWidget.Pivot.Top );
    }

    public void UpdateUI() {
        foreach(var v in _items.Values) {
            v.SetUpdateUI();
        }
    }
}
