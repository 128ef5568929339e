/*
 * Reads one monster drop row (mission key, monster key, list of random group keys) and, after
 * loading, attaches the resolved random groups to that mission's per-monster drop table. It needs
 * the mission and random group tables loaded first, and rejects a row whose mission or group
 * cannot be found or repeats a group for the same monster.
 */
using System.Collections.Generic;

public class fcDataInfoMonsterDrop : fcDataInfoBase
{
    #region public
    
    public int          _mission_key;
    public int          _monster_key;
    /// <summary>
    /// Parsed from the comma-style RewardGroupKey text by the shared split helper.
    /// </summary>
    public List<int>    _reward_group_key_list = new List<int>();

    #endregion

    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
        {
            return false;
        }

        if (!dataSheet.GetData("MissionKey", ref _mission_key))
        {
            return false;
        }

        if (!dataSheet.GetData("MonsterKey", ref _monster_key))
        {
            return false;
        }

        string reward_group_key_list_string = string.Empty;
        if (!dataSheet.GetData("RewardGroupKey", ref reward_group_key_list_string))
        {
            return false;
        }
        this._reward_group_key_list             = string_Expension.GetSplitIntList(reward_group_key_list_string);
            
        return true;
    }

    /// <summary>
    /// Fails on the first missing group; groups added before that failure stay attached to the
    /// mission.
    /// </summary>
    public override bool DoAfterLoad()
    {
        // The mission must already be loaded.
        fcDataInfoMission mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(_mission_key, fcE_DATAINFO_TYPE.Mission);
        if(mission == null)
        {
            PrintError("Can not find mission key(" + _mission_key + ")");
            return false;
        }

        foreach (int key in _reward_group_key_list)
        {
            fcDataRandomGroup drop_random_group_data = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData(key);
            if (drop_random_group_data == null)
            {
                PrintError("Can not find random group key(" + key + ")");
                return false;
            }

            List<fcDataRandomGroup> random_group_list = null;
            // Several drop rows can target the same mission and monster; the first one creates the
            // list and later ones append to it.
            if(mission._monster_reward_group_data_list.TryGetValue(_monster_key, out random_group_list) == false)
            {
                random_group_list = new List<fcDataRandomGroup>();
                mission._monster_reward_group_data_list.Add(_monster_key, random_group_list);
            }

            // Duplicates are detected by reference, across all drop rows for this mission and
            // monster.
            if(random_group_list.Find(item => ((object)item == (object)drop_random_group_data)) != null)
            {
                PrintError("duplicate random group key(" + key + ")");
                return false;
            }
            random_group_list.Add(drop_random_group_data);
        }

        return true;
    }
}
