/*
 * Reads one tutorial condition row. The ConditionType text is mapped to an enum through
 * fcDataType, then each of Data1 to Data3 is kept both as raw text and, where it parses, as an
 * int. A failed column read returns false, and the fields read before it stay set.
 */
using UnityEngine;

public class fcDataInfoTutorialCondition : fcDataInfoBase
{
    public fcE_TUTORIAL_CONDITION_TYPE _condition_type = fcE_TUTORIAL_CONDITION_TYPE.Count;
    public int _int_data1;
    public int _int_data2;
    public int _int_data3;
    public string _str_data1 = string.Empty;
    public string _str_data2 = string.Empty;
    public string _str_data3 = string.Empty;

    #region Function - Load
    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
        {
            return false;
        }

        string cond = string.Empty;
        if (!dataSheet.GetData<string>("ConditionType", ref cond))
        {
            return false;
        }
        _condition_type = fcDataType.GetTutorialConditionType(cond);

        string str = string.Empty;
        if (!dataSheet.GetData<string>("Data1", ref str))
        {
            return false;
        }
        _str_data1 = str;
        // int.TryParse leaves _int_data1 at 0 when the text is not a whole number, for example
        // "abc" or an empty cell, while _str_data1 keeps the raw text.
        int.TryParse(str, out _int_data1);

        // str is reused, and each successful read overwrites it, so every field receives only its
        // own column's value.
        if (!dataSheet.GetData<string>("Data2", ref str))
        {
            return false;
        }
        _str_data2 = str;
        int.TryParse(str, out _int_data2);

        if (!dataSheet.GetData<string>("Data3", ref str))
        {
            return false;
        }
        _str_data3 = str;
        int.TryParse(str, out _int_data3);
        return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        return true;
    }

    public override bool DoAfterLoad()
    {
        return true;
    }
    #endregion
}
