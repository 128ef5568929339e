// Stand-in for a player record of the game servers: the options and transcendence of the player's items (smithing).
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// The options of an item, by item number (none kept: the item has none).
		public readonly Dictionary<long, ItemOption[]> ItemOptions = new Dictionary<long, ItemOption[]>();

		// The transcendence of an artifact, by item number (none kept: 0).
		public readonly Dictionary<long, byte> Transcendence = new Dictionary<long, byte>();
	}
}
