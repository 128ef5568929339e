/*
 * Builds the endless dungeon reward list. Create clears the old rows and, while its cache is
 * empty, caches the endless dungeon missions by mission index. It then gathers the distinct reward
 * infos and sorts them by step, lowest first. A row is added for each step that matches a cached
 * mission index whose entry level does not exceed the max hero level. AfterDo runs once after all
 * rows are added.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_EndlessDungeon_Reward_ScrollView : fcUIScrollView
{
    /// <summary>
    /// Maps mission index to mission data; reward steps are looked up here as mission indices.
    /// </summary>
    Dictionary<int, fcDataInfoMission> _mission_list = new Dictionary<int, fcDataInfoMission>();

    public void Create()
    {
        DeleteItemAll();
        // Built only while empty, so later calls reuse the first lookup.
        if (_mission_list.Count <= 0)
        {
            List<fcDataInfoMission> mission_data_list_ = new List<fcDataInfoMission>();
            if (fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.EndlessDungeon, ref mission_data_list_))
            {
                foreach (fcDataInfoMission mission_info in mission_data_list_)
                {
                    // For a duplicate mission index, the later mission replaces the earlier one.
                    if(_mission_list.ContainsKey(mission_info._mission_index))
                    {
                        _mission_list.Remove(mission_info._mission_index);
                    }
                    _mission_list.Add(mission_info._mission_index, mission_info);
                }
            }
        }
        List<fcOtherData.fcEndlessDungeonRewardInfo> data_list_ = new List<fcOtherData.fcEndlessDungeonRewardInfo>();
        foreach (var value_ in fcSingleton<fcDataManager>.Instance._other_data.p_endless_dungeon_reward_info.Values)
        {
            // Drops reward infos that appear under more than one key, so each gets a single row.
            if (!data_list_.Contains(value_))
            {
                data_list_.Add(value_);
            }
        }
        data_list_.Sort
            (
                delegate(fcOtherData.fcEndlessDungeonRewardInfo x, fcOtherData.fcEndlessDungeonRewardInfo y)
                {
                    if (x._step < y._step)
                    {
                        return -1;
                    }
                    if (x._step > y._step)
                    {
                        return 1;
                    }
                    return 0;
                }
            );
        foreach (fcOtherData.fcEndlessDungeonRewardInfo _value in data_list_)
        {
            // Steps with no mission of the same index are skipped; e.g. step 7 maps to mission 7,
            // and with entry level 60 against max hero level 50 it is also skipped.
            if (!_mission_list.ContainsKey(_value._step))
            {
                continue;
            }
            if (_mission_list[_value._step]._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
            {
                continue;
            }
            var tscrollview_item_ = AddItem<fcUIM_EndlessDungeon_RewardItem>("UIM_EndlessDungeon_Reward_Item");
            tscrollview_item_.SetData(_value);
        }
        AfterDo();
    }
}
