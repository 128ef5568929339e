/*
 * Reads a guild skill row: its type, value, base and per-level point costs, the levels it applies
 * to, its icon and its sort order. Load_Trans resolves the name and contents text. GetLevelUpCost
 * combines the two point columns into a cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoGuildSkill : fcDataInfoBase
{
	public fcE_GUILD_SKILL _type;
	public float _value;
	public int _point;
	public int _plus_point;
	public int _sort;
	/// <summary>
	/// Levels keep the order written in the LevelList cell.
	/// </summary>
	public List<int> _level_list = new List<int>();
    public string _icon_name = string.Empty;

    public string _contents = string.Empty;
    private string _contents_key = string.Empty;

	public fcDataInfoGuildSkill()
		: base()
	{
	}

	public override bool Load(fcDataSheet dataSheet)
	{
		if (base.Load(dataSheet) == false) return false;

		string temp = string.Empty;
		if (false == dataSheet.GetData("Type", ref temp)) return false;
		_type = temp.GetGuildSkillType();
		if (false == dataSheet.GetData("Value", ref _value)) return false;
		if (false == dataSheet.GetData("Point", ref _point)) return false;
		if (false == dataSheet.GetData("PlusPoint", ref _plus_point)) return false;
		if (false == dataSheet.GetData("LevelList", ref temp)) return false;
		// Any entry that is not an integer, including blanks from an empty cell or a trailing
		// comma, fails the row. A duplicate level stops parsing but does not fail
		// the row.
		string[] data = temp.Split(',');
		if (data.Length > 0)
		{
			foreach (string str in data)
			{
				int t;
				if (!int.TryParse(str, out t))
				{
					PrintError("[LevelList] Invalid level : " + str);
					return false;
				}
                if (!_level_list.Contains(t))
					_level_list.Add(t);
                else
                {
                    PrintError("[LevelList] Contains level error : " + t);
                    break;
                }
			}
		}
        if (false == dataSheet.GetData("Icon", ref _icon_name)) return false;
		if (false == dataSheet.GetData("Sort", ref _sort)) return false;

		return true;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
        // Both lookups run even when the first one fails, and the method returns true either way.
        Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);
        Load_Trans_String(dataSheet, "Contents", ref _contents_key, ref _contents, load_text);

	    return true;
    }

    /// <summary>
    /// Cost grows linearly as Point plus level times PlusPoint, so Point 100, PlusPoint 20 and
    /// level 3 give 160.
    /// </summary>
    public int GetLevelUpCost(int level)
    {
        return _point + (level * _plus_point);
    }
}
