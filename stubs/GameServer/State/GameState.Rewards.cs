// Stand-in for the game servers' table of the level-up and purchase reward quests: the quest keys of a quest type (Assets/Data/Sheets/Quest.txt).
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		private List<KeyValuePair<string, int>> _quest_types;

		// The keys of the quests whose type starts with the text given (GetHeroLevel, OnceLevelUpPakage_, FirstPurchase ...).
		public List<int> QuestKeys(string type)
		{
			lock (Sync)
			{
				if (_quest_types == null)
				{
					_quest_types = new List<KeyValuePair<string, int>>();
					foreach (Dictionary<string, string> row in SheetRows("Quest"))
						_quest_types.Add(new KeyValuePair<string, int>(row["Type"].Trim(), int.Parse(row["Key"])));
				}
				List<int> keys = new List<int>();
				foreach (KeyValuePair<string, int> quest in _quest_types)
				{
					if (quest.Key.StartsWith(type))
						keys.Add(quest.Value);
				}
				return keys;
			}
		}
	}
}
