/*
 * Reads a guild level row's key and its required Point value.
 */
using UnityEngine;

public class fcDataInfoGuildLevel : fcDataInfoBase
{
	public int _point;

	public fcDataInfoGuildLevel()
		: base()
	{
	}

	public override bool Load(fcDataSheet dataSheet)
	{
		if (base.Load(dataSheet) == false) return false;

		if (false == dataSheet.GetData("Point", ref _point)) return false;
		return true;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		return true;
	}
}
