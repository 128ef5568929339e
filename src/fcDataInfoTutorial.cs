/*
 * Reads one tutorial row from a data sheet whose current row key has already been set. It takes
 * the Order text, up to three positive condition ids from Condition1 to Condition3, and the
 * UIPrefab name, which is stored in _param. A failed read returns false, and fields read before it
 * stay set.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoTutorial : fcDataInfoBase
{
    public string _order = string.Empty;
    public string _param = string.Empty;
    public List<int> _condition_list = new List<int>();

    #region Function - Load
    public override bool Load(fcDataSheet dataSheet)
    {
        if (!base.Load(dataSheet))
        {
            return false;
        }

        string ord = string.Empty;
        if (!dataSheet.GetData<string>("Order", ref ord))
        {
            return false;
        }
        _order = ord;

        for (int i = 0; i < 3; i++)
        {
            int cond_id = 0;
            if (!dataSheet.GetData<int>("Condition" + (i + 1), ref cond_id))
            {
                return false;
            }
            // Zero or negative ids mark an empty slot and are skipped, so the list holds zero to
            // three ids.
            if (cond_id > 0)
            {
                _condition_list.Add(cond_id);
            }
        }

        string pref_name = string.Empty;
        if (!dataSheet.GetData<string>("UIPrefab", ref pref_name))
        {
            return false;
        }
        _param = pref_name;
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
