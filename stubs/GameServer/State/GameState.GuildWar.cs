// Stand-in for the game servers' shared database: who entered each guild match's battle, the guilds' hero kills, and the raid parties that ask for help.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		// The signed-in players who entered each guild match's battle, by match number.
		public readonly Dictionary<ulong, List<Player>> GuildWarEntered = new Dictionary<ulong, List<Player>>();
		// The heroes each guild has brought down in its guild match, by guild number.
		public readonly Dictionary<long, int> GuildWarKills = new Dictionary<long, int>();
		// Raid parties short of players that ask for a helper, the first asked first.
		public readonly List<Party> RaidHelpAsked = new List<Party>();
	}
}
