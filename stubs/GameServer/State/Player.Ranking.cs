// Stand-in for a player record of the game servers: the ranking match running now and the times of its records.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// The opponent and the mission of the ranking match running now (null: none).
		public Player RankingMatchRival;
		public int RankingMatchKey;
		// When each entry of RankingMatchHistory was played (same order).
		public readonly List<DateTime> RankingMatchHistoryTimes = new List<DateTime>();
	}
}
