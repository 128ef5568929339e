// Stand-in for the game servers' quest record of a player: per quest key, how often it was done and the last reward step taken; the coupons it used; its attendances (days taken, taken today, per table type) and play time (since when, the last step taken).
using System.Collections.Generic;

namespace GameServer
{
	public class QuestProgress
	{
		public int Count;
		public int RewardStep;
	}

	// One attendance of a player: the days taken, and whether today's was taken.
	public class Attendance
	{
		public int Days;
		public bool TakenToday;
	}

	public partial class Player
	{
		public readonly Dictionary<int, QuestProgress> Quests = new Dictionary<int, QuestProgress>();
		public readonly HashSet<string> UsedCoupons = new HashSet<string>();
		// By the attendance table's type (Nomal: monthly, New: new player).
		public readonly Dictionary<string, Attendance> Attendances = new Dictionary<string, Attendance>();
		public System.DateTime PlayingSince = System.DateTime.UtcNow;
		public int PlayTimeTaken;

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

		public Attendance AttendanceOf(string type)
		{
			Attendance attendance;
			if (!Attendances.TryGetValue(type, out attendance))
			{
				attendance = new Attendance();
				Attendances.Add(type, attendance);
			}
			return attendance;
		}
	}
}
