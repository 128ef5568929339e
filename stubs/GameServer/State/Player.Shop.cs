// Stand-in for a player's records of the shop and the trade market on the game servers.
using System.Collections.Generic;

namespace GameServer
{
	public class ShopItem
	{
		public long Uid;
		public int Key;
		public uint Count;
		public long Hero;
	}

	public partial class Player
	{
		// Stackable items bought in the shop, by item key (kept in the warehouse: hero 0).
		public readonly Dictionary<int, ShopItem> ShopItems = new Dictionary<int, ShopItem>();

		// Shop keys bought with money (package purchase list).
		public readonly List<int> ShopPackages = new List<int>();

		// Items bought on the trade market (kept in the warehouse: hero 0).
		public readonly List<ShopItem> TradeItems = new List<ShopItem>();

		// Trade market history, newest last.
		public readonly List<TradeRecord> TradeHistory = new List<TradeRecord>();

		// Random shop refreshes bought today.
		public int RandomShopRefreshes;

		// Failed cash payments reported by the client.
		public int FailedCashPurchases;
	}
}
