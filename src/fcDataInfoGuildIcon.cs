/*
 * Reads a guild icon row: the texture name and an icon type parsed from text.
 */
using UnityEngine;

public class fcDataInfoGuildIcon : fcDataInfoBase
{
    public string _texture_name = string.Empty;
    /// <summary>
    /// Stays Count until Load parses GuildIconType.
    /// </summary>
    public fcE_GUILD_ICON_TYPE _icon_type = fcE_GUILD_ICON_TYPE.Count;

    public fcDataInfoGuildIcon()
        : base()
    {
    }

	public override bool Load(fcDataSheet dataSheet)
	{
		if (base.Load(dataSheet) == false) return false;

        string icon_type = string.Empty;
        if (false == dataSheet.GetData("Icon", ref _texture_name)) return false;
        if (false == dataSheet.GetData("GuildIconType", ref icon_type)) return false;
        _icon_type = icon_type.GetGuildIconType();

        return true;
	}

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
	    return true;
    }
}
