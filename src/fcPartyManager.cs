using UnityEngine;

/// <summary>
/// Basic guild data kept for display; fcSimplePartyUserInfo adds a battle point.
/// </summary>
public class fcSimpleGuildInfo
{
    public string guild_name = string.Empty;
    public long guild_no;
    public int nation_code;

    public GuildSymbol guild_symbol = new GuildSymbol();
}

public class fcSimplePartyUserInfo : fcSimpleGuildInfo
{
    public int battle_point;
}
