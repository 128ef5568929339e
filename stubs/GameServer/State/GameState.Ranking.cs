// Stand-in for the game servers' shared database: the ranking match order of each world.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		private readonly Dictionary<short, List<Player>> _rankingMatchOrder = new Dictionary<short, List<Player>>();

		// The players of the world (its residents among them) by ranking match rank (first: rank
		// 1): in the order they were made, except where a match's winner took the place of the
		// player it beat.
		public List<Player> RankingMatchRanks(short worldNo)
		{
			lock (Sync)
			{
				Residents(worldNo);
				List<Player> players = PlayersInWorld(worldNo);
				List<Player> order;
				if (!_rankingMatchOrder.TryGetValue(worldNo, out order))
					_rankingMatchOrder[worldNo] = order = new List<Player>();
				order.RemoveAll(p => !players.Contains(p));
				order.AddRange(players.FindAll(p => !order.Contains(p)));
				return new List<Player>(order);
			}
		}

		// The winner takes the loser's place when the loser was ranked above it; the loser takes the winner's.
		public void RankingMatchWon(short worldNo, Player winner, Player loser)
		{
			lock (Sync)
			{
				List<Player> order = _rankingMatchOrder[worldNo];
				int w = order.IndexOf(winner), l = order.IndexOf(loser);
				if (w < 0 || l < 0 || l > w)
					return;
				order[l] = winner;
				order[w] = loser;
			}
		}
	}
}
