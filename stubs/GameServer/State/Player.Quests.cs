// Stand-in for the game servers' quest record of a player: per quest key, how often it was done and the last reward step taken; the coupons it used.
using System.Collections.Generic;

namespace GameServer
{
	public class QuestProgress
	{
		public int Count;
		public int RewardStep;
	}

	public partial class Player
	{
		public readonly Dictionary<int, QuestProgress> Quests = new Dictionary<int, QuestProgress>();
		public readonly HashSet<string> UsedCoupons = new HashSet<string>();

		// What the player did that a quest counts (a mission cleared, a box opened ...).
		public void CountQuest(int questKey, int amount)
		{
			QuestProgress progress;
			if (!Quests.TryGetValue(questKey, out progress))
			{
				progress = new QuestProgress();
				Quests.Add(questKey, progress);
			}
			progress.Count += amount;
		}
	}
}
