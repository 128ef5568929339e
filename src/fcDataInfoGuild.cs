/*
 * Reads a guild row's key and its Icon column into _texture_name; no text is translated.
 */
using UnityEngine;

public class fcDataInfoGuild : fcDataInfoBase
{
    public string _texture_name = string.Empty;

    public fcDataInfoGuild()
        : base()
    {
    }

	public override bool Load(fcDataSheet dataSheet)
	{
		if (base.Load(dataSheet) == false) return false;

		if (false == dataSheet.GetData("Icon", ref _texture_name)) return false;

		return true;
    }

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
		return true;
    }
}
