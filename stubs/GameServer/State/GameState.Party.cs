// Stand-in for the game servers' shared database: the parties, the guild match requests, and the lookups the party, ranking and world boss answers need.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		public readonly List<Party> Parties = new List<Party>();

		// Guild match requests waiting for their match: guild number → the map (continent) and the
		// time slot asked for.
		public readonly Dictionary<long, KeyValuePair<int, int>> GuildWarRequests = new Dictionary<long, KeyValuePair<int, int>>();
		// The guild matches of the guilds whose requests were paired, by guild number.
		public readonly Dictionary<long, GuildWarMatch> GuildWarMatches = new Dictionary<long, GuildWarMatch>();

		// The party the player is in, or null.
		public Party PartyOf(Player player)
		{
			lock (Sync)
			{
				return Parties.Find(p => p.Members.Contains(player));
			}
		}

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
