// Stand-in for a player record of the game servers: the item decks of the player's heroes.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// Per hero, per deck number: the items worn in that deck (item number → equip slot). The
		// hero's current deck is what it wears; the others are kept here while it wears another.
		public readonly Dictionary<long, Dictionary<uint, Dictionary<long, byte>>> ItemDecks = new Dictionary<long, Dictionary<uint, Dictionary<long, byte>>>();

		public Dictionary<uint, Dictionary<long, byte>> DecksOf(long heroNo)
		{
			Dictionary<uint, Dictionary<long, byte>> decks;
			if (!ItemDecks.TryGetValue(heroNo, out decks))
			{
				decks = new Dictionary<uint, Dictionary<long, byte>>();
				ItemDecks.Add(heroNo, decks);
			}
			return decks;
		}
	}
}
