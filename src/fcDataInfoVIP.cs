/*
 * Reads one VIP row straight into the public fields: the level, a contents type mapped from its
 * text, and three parameters read as int, string and bool. It then registers the filled object
 * with the shared fcDataManager instance.
 */
using UnityEngine;

public class fcDataInfoVIP : fcDataInfoBase
{
    public int _level = 0;
    public fcE_VIP_CONTENTS_TYPE _vip_type;
    public int _int = 0;
    public bool _bool = false;
    public string _string = string.Empty;

    #region Function - Load
    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
        {
            return false;
        }

        if (!dataSheet.GetData<int>("Level", ref _level))
        {
            return false;
        }

        string type = string.Empty;
        if (!dataSheet.GetData<string>("VIPType", ref type))
        {
            return false;
        }
        _vip_type = fcDataType.GetVIPContentsType(type);

        if (!dataSheet.GetData<int>("Param1", ref _int))
        {
            return false;
        }

        if (!dataSheet.GetData<string>("Param2", ref _string))
        {
            return false;
        }

        if (!dataSheet.GetData<bool>("Param3", ref _bool))
        {
            return false;
        }

        // Registration happens only after every column read has succeeded, so a row that fails
        // partway is never added.
        fcSingleton<fcDataManager>.Instance.AddVipData(this);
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
