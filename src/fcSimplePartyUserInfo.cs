using System;

/// <summary>
/// Guild, nation and battle point of one player in a battle, kept by fcBattleManager per battle id.
/// </summary>
public class fcSimplePartyUserInfo
{
	public long guild_no;
	public string guild_name = string.Empty;
	public GuildSymbol guild_symbol;
	public int nation_code;
	public int battle_point;
}
