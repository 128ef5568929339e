/// <summary>
/// Array sizes shared with the server: fixed char buffers (name length + 1 for the closing NUL) and
/// the fixed number of entries that list packets carry.
/// </summary>
public static class CDefinesServer
{
	public enum PlayerEquipSlotSize
	{
		MaxSlot = 10,				// one entry per equipment slot (fcE_ITEM_EQUIP_TYPE Helmet..SubWeapon)
	}

	public const int nickname_max_length	= 17;	// as every other name buffer (char[17], 16 chars encoded)
	public const int guildname_len			= 17;	// as the other guild_name buffers (char[17])
	public const int server_name_len		= 33;
	public const int skill_player_count		= 10;
	public const int TradeInfoLoadCount		= 10;	// one market page (_PAGE_SIZE 10)
	public const int TradeSellListLoadCount	= 10;
	public const int TradeHistoryLoadCount	= 10;	// the latest 10 trades
}
