// Stand-in for a player record of the game servers: ranking match and world boss records, a played device.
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

		// Signed in on a device the stand-in plays: its game answers party invitations (accepts
		// them unless in a party already, joins the party it is asked to), and its user presses
		// Ready once in a party when PressesReady.
		public bool Played;
		public bool PressesReady = true;
		// The names a played player's game has invited into its deathmatch party and waits for
		// the answer of.
		public readonly System.Collections.Generic.List<string> Invited = new System.Collections.Generic.List<string>();
	}
}
