// Stand-in for the game servers' item table: the contents group of the items that are used (boxes).
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		private Dictionary<int, int> _item_option_groups;

		// The OptionGroupKey column of the item sheet (the random group a box gives), 0 for none.
		public int ItemOptionGroup(int key)
		{
			lock (Sync)
			{
				if (_item_option_groups == null)
				{
					_item_option_groups = new Dictionary<int, int>();
					foreach (Dictionary<string, string> row in ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", "Item.txt")))
						_item_option_groups[int.Parse(row["Key"])] = int.Parse(row["OptionGroupKey"]);
				}
				int group;
				return _item_option_groups.TryGetValue(key, out group) ? group : 0;
			}
		}
	}
}
