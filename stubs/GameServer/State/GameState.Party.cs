// Stand-in for the game servers' shared database: the lookups the party, ranking and world boss answers need.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		// Every player of the world, in the order they were made (the ranking order of the stand-in).
		public List<Player> PlayersInWorld(short worldNo)
		{
			lock (Sync)
			{
				List<Player> list = new List<Player>();
				foreach (Account account in _accounts.Values)
				{
					foreach (Player player in account.Players)
					{
						if (player.WorldNo == worldNo)
							list.Add(player);
					}
				}
				list.Sort((a, b) => a.Uid.CompareTo(b.Uid));
				return list;
			}
		}
	}
}
