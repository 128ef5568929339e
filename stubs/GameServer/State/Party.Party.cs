// Stand-in for a party of the game servers (a raid or deathmatch party: its members, the master first), and for a guild match.
using System.Collections.Generic;

namespace GameServer
{
	public class Party
	{
		public readonly ulong No;
		public readonly int MapKey;
		public readonly List<Player> Members = new List<Player>();
		// The members who are ready: who pressed Ready, and residents a raid matched in.
		public readonly HashSet<Player> Ready = new HashSet<Player>();
		// A deathmatch party's opposing party of residents while its match runs (null: none).
		public Party Rivals;

		public Party(ulong no, int mapKey)
		{
			No = no;
			MapKey = mapKey;
		}
	}

	// Two guilds' requests for the same guild match map paired: the match number, the other guild
	// and when the match starts (unix seconds).
	public class GuildWarMatch
	{
		public ulong No;
		public long Opponent;
		public long Start;
	}
}
