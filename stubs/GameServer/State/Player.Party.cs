// Stand-in for a player record of the game servers: ranking match, world boss and deathmatch records.
namespace GameServer
{
	public partial class Player
	{
		// Ranking match: the reward of the period taken, and when the next match may start (unix seconds).
		public bool RankingMatchRewarded;
		public long RankingMatchCooltimeEnd;
		public readonly System.Collections.Generic.List<RankingMatchHistoryInfo> RankingMatchHistory = new System.Collections.Generic.List<RankingMatchHistoryInfo>();

		// World boss: points and best step per boss map key, and the rank reward taken.
		public readonly System.Collections.Generic.Dictionary<int, uint> WorldBossPoints = new System.Collections.Generic.Dictionary<int, uint>();
		public readonly System.Collections.Generic.Dictionary<int, ushort> WorldBossSteps = new System.Collections.Generic.Dictionary<int, ushort>();
		public bool WorldBossRewarded;

		// Deathmatch: the season's reward taken.
		public bool DeathMatchRewarded;
	}
}
