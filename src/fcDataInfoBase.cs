/*
 * Base row type for sheet-driven data. Load reads the integer Key, and Load_Trans and
 * Load_Trans_String resolve display text through the game text table. DoAfterLoad and
 * DoSubAfterLoad are hooks that run after loading and return true by default. Subclasses call
 * base.Load first and stop on false, so a missing Key column fails the whole row.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoBase
{
    public int _key;
    protected string _name = string.Empty;
    public string _name_key = string.Empty;

    public fcDataInfoBase()
    {
    }

    public virtual string p_name
    {
        get { return _name; }
        set { _name = value; }
    }

    public virtual bool Load(fcDataSheet dataSheet)
    {
        if (false == dataSheet.GetData("Key", ref _key)) return false;

        return true;
    }


    public virtual bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        return true;
    }
    /// <summary>
    /// With a null sheet, the passed key_name is used as is. When load_text is set, an empty key
    /// succeeds without any lookup, while a key that yields empty text is reported and fails.
    /// </summary>
    public virtual bool Load_Trans_String(fcDataSheet dataSheet, string name, ref string key_name, ref string name_value, bool load_text = true)
    {
	    if (dataSheet != null)
		    if(false == dataSheet.GetData(name, ref key_name, true)) return false;
	    if (load_text)
	    {
		    if (key_name == string.Empty) return true;
		
		    name_value = fcGameText.Instance.GetText(key_name);
		    if (name_value == string.Empty)
		    {
			    PrintError("Can not find key string : " + key_name + " (field : " + name + ")");
			    return false;
		    }
	    }
	
	    return true;
    }

    // 그룹 인덱스 로딩
    public bool LoadGroupIndex(fcDataSheet dataSheet, string name, ref List<int> index_list, bool check_empty = true)
    {
        string buy_value = string.Empty;

        if (false == dataSheet.GetData(name, ref buy_value)) return false;
        // An empty cell fails only when check_empty is set; otherwise it succeeds and index_list
        // keeps its previous contents.
        if (buy_value.Length <= 0)
        {
            if (check_empty)
            {
                PrintError("[" + name + "] value is error");
                return false;
            }
            return true;
        }

        try
        {
            index_list = buy_value.GetSplitIntList();
        }
        catch
        {
            PrintError("[" + name + "] value is error");
            return false;
        }
        return true;
    }

    public virtual void SetConvertData(fcDataInfoBase base_data)
    {
    }

    public virtual bool DoAfterLoad()
    {
        return true;
    }

    public virtual bool DoSubAfterLoad()
    {
        return true;
    }
    public virtual void PrintError(string strError, bool print_name = true)
    {
    }
}
