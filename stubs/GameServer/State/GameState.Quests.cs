// Stand-in for the game servers' quest and reward tables: the quest sheet's counts and reward group per step, the attendance tables and the random group sheet's rewards (Assets/Data/Sheets/Quest.txt, Attendance.txt, RandomGroup.txt); the coupons it issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace GameServer
{
	public class GroupReward
	{
		public string Type;
		public int ValueKey;
		public int Count;
	}

	public partial class GameState
	{
		private Dictionary<int, string[]> _quest_group_keys;
		private Dictionary<int, List<int>> _quest_values;
		private Dictionary<int, GroupReward> _group_rewards;
		private Dictionary<string, int> _coupons;
		private List<Dictionary<string, string>> _attendance_rows;

		// The reward group of an issued coupon (Coupons.txt beside this file: code, reward group), 0 when none was issued.
		public int CouponGroupKey(string code)
		{
			lock (Sync)
			{
				if (_coupons == null)
				{
					_coupons = new Dictionary<string, int>();
					string file = Path.Combine(StateFolder(), "Coupons.txt");
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							string[] cells = line.Split('\t');
							if (cells.Length >= 2 && !line.StartsWith("#"))
								_coupons[cells[0].Trim()] = int.Parse(cells[1]);
						}
				}
				int groupKey;
				return _coupons.TryGetValue(code, out groupKey) ? groupKey : 0;
			}
		}

		// The reward group of a quest's step (GroupKey "a,b,c": step 1 is a), 0 when it has none.
		public int QuestGroupKey(int questKey, int step)
		{
			lock (Sync)
			{
				if (_quest_group_keys == null)
				{
					_quest_group_keys = new Dictionary<int, string[]>();
					foreach (Dictionary<string, string> row in SheetRows("Quest"))
						_quest_group_keys[int.Parse(row["Key"])] = row["GroupKey"].Split(',');
				}
				string[] keys;
				if (!_quest_group_keys.TryGetValue(questKey, out keys) || step < 1 || step > keys.Length)
					return 0;
				int key;
				return int.TryParse(keys[step - 1], out key) ? key : 0;
			}
		}

		// The counts a quest's steps are reached at (Value "a,b": step 1 at a), none for an unknown quest.
		public List<int> QuestValues(int questKey)
		{
			lock (Sync)
			{
				if (_quest_values == null)
				{
					_quest_values = new Dictionary<int, List<int>>();
					foreach (Dictionary<string, string> row in SheetRows("Quest"))
						_quest_values[int.Parse(row["Key"])] = new List<int>(Array.ConvertAll(row["Value"].Split(','), int.Parse));
				}
				List<int> values;
				return _quest_values.TryGetValue(questKey, out values) ? values : new List<int>();
			}
		}

		// The first reward of a random group (the one the client shows for it).
		public GroupReward GroupRewardOne(int groupKey)
		{
			lock (Sync)
			{
				if (_group_rewards == null)
				{
					_group_rewards = new Dictionary<int, GroupReward>();
					foreach (Dictionary<string, string> row in SheetRows("RandomGroup"))
					{
						int group = int.Parse(row["GroupKey"]);
						if (_group_rewards.ContainsKey(group))
							continue;
						GroupReward reward = new GroupReward();
						reward.Type = row["RandomGroupType"].Trim();
						reward.ValueKey = int.Parse(row["ValueKey"]);
						reward.Count = int.Parse(row["Count"]);
						_group_rewards.Add(group, reward);
					}
				}
				GroupReward found;
				return _group_rewards.TryGetValue(groupKey, out found) ? found : null;
			}
		}

		// The first attendance table of a type (Nomal, PlayTime ...) and its steps: time → reward group; 0 when none.
		public int AttendanceTable(string type, SortedDictionary<int, int> steps)
		{
			lock (Sync)
			{
				if (_attendance_rows == null)
					_attendance_rows = SheetRows("Attendance");
				int table = 0;
				foreach (Dictionary<string, string> row in _attendance_rows)
				{
					if (row["AttendanceType"].Trim() != type || (table != 0 && int.Parse(row["TableNumber"]) != table))
						continue;
					table = int.Parse(row["TableNumber"]);
					steps[int.Parse(row["Time"])] = int.Parse(row["Gruopkey"]);
				}
				return table;
			}
		}

		private static string StateFolder([CallerFilePath] string source = "")
		{
			return Path.GetDirectoryName(source);
		}
	}
}
