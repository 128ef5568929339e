// Stand-in for a player's records of the shop and the trade market on the game servers.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// Shop keys bought with money (package purchase list).
		public readonly List<int> ShopPackages = new List<int>();

		// Shop keys with a time limit (shop sheet Time, hours) and when they can be bought again.
		public readonly Dictionary<int, System.DateTime> ShopPackageEnds = new Dictionary<int, System.DateTime>();

		// Trade market history, newest last.
		public readonly List<TradeRecord> TradeHistory = new List<TradeRecord>();

		// Random shop refreshes bought today.
		public int RandomShopRefreshes;

		// The offers of the player's random shops, by shop key (drawn on the first list, again on a refresh).
		public readonly Dictionary<int, RandomShopInfo> RandomShops = new Dictionary<int, RandomShopInfo>();

		// Failed cash payments reported by the client.
		public int FailedCashPurchases;
	}
}
