// Stand-in for a player record of the game servers: the items the player owns and the player skill points.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		public readonly List<Item> Items = new List<Item>();

		// Player skill points by skill key.
		public readonly Dictionary<int, int> PlayerSkills = new Dictionary<int, int>();

		public Item Item(long uid)
		{
			foreach (Item item in Items)
			{
				if (item.Uid == uid)
					return item;
			}
			return null;
		}

		// The items the hero sees: its own and the warehouse's.
		public List<Item> ItemsOf(long heroNo)
		{
			List<Item> list = new List<Item>();
			foreach (Item item in Items)
			{
				if (item.HeroNo == heroNo || item.HeroNo == 0)
					list.Add(item);
			}
			return list;
		}
	}
}
