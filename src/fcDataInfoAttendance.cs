/*
 * Reads an attendance row (table number, time, group key and a state type parsed from text) and
 * registers it in the shared other-data store. The file also holds two small value structs, one
 * for random-group parameters and one for random-group entries.
 */
using UnityEngine;

public class fcDataInfoAttendance : fcDataInfoBase
{
    public int _table_key;
    public int _time;
    public fcE_ATTENDANCE_STATE_TYPE _type;
    public int _group_key; // 여러개의 보상이 있을 경우 그룹키로 가져온다

    public fcDataInfoAttendance()
        : base()
    {
    }

    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet)) return false;
        string str = string.Empty;
        if (!dataSheet.GetData("TableNumber", ref _table_key)) return false;
        if (!dataSheet.GetData("Time", ref _time)) return false;
        if (!dataSheet.GetData("Gruopkey", ref _group_key)) return false;
        if (!dataSheet.GetData("AttendanceType", ref str)) return false;
        _type = str.GetAttendanceType();
        // Registration is the last step, so only rows whose columns all parsed reach the list. If
        // the store refuses the row, the row fails.
        if (!fcDataManager.Instance._other_data.AddAttendanceList(this))
        {
            return false;
        }
        return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        return true;
    }
}
public struct fcRandomGroupParam
{
    public fcE_CHARACTER_TYPE character_type;

    public fcRandomGroupParam(fcE_CHARACTER_TYPE param_type = fcE_CHARACTER_TYPE.None)
    {
        character_type = param_type;
    }
}

public struct fcRandomGroupData
{
    public fcE_RANDOM_GROUP_TYPE type;
    public int value;
    public int count;

    public fcRandomGroupData(fcE_RANDOM_GROUP_TYPE type_param = fcE_RANDOM_GROUP_TYPE.None, int value_param = 0, int count_param = 0)
    {
        type = type_param;
        value = value_param;
        count = count_param;
    }

    /// <summary>
    /// Returns the entry to the same state the default constructor gives it.
    /// </summary>
    public void Reset()
    {
        type = fcE_RANDOM_GROUP_TYPE.None;
        value = 0;
        count = 0;
    }
}
