// Stand-in for the game servers' event calendar (Events.txt beside this file): the coming events the web API lists, as its JSON objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		// Each event is noticed from a day before its period until a day after it; one composition with one reward.
		public List<object> ComingEvents()
		{
			List<object> events = new List<object>();
			string file = Path.Combine(StateFolder(), "Events.txt");
			if (!File.Exists(file))
				return events;
			DateTime today = DateTime.UtcNow.Date;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] c = line.Split('\t');
				if (line.StartsWith("#") || c.Length < 7)
					continue;
				DateTime start = today.AddDays(int.Parse(c[1]));
				DateTime end = start.AddDays(int.Parse(c[2]));
				Dictionary<string, object> reward = new Dictionary<string, object>();
				reward["type"] = int.Parse(c[4]);
				reward["value1"] = int.Parse(c[5]);
				reward["value2"] = 0;
				reward["count"] = int.Parse(c[6]);
				Dictionary<string, object> composition = new Dictionary<string, object>();
				composition["no"] = 1;
				composition["type"] = int.Parse(c[3]);
				composition["conditions"] = new List<object>();
				composition["rewards"] = new List<object> { reward };
				Dictionary<string, object> e = new Dictionary<string, object>();
				e["no"] = int.Parse(c[0]);
				e["notice_start_time"] = Time(start.AddDays(-1));
				e["notice_end_time"] = Time(end.AddDays(1));
				e["period_start_time"] = Time(start);
				e["period_end_time"] = Time(end);
				e["schedule_type"] = 0;
				e["apply_start_hour"] = 0;
				e["apply_start_minute"] = 0;
				e["apply_time_minutes"] = 0;
				e["schedule_values"] = new List<object>();
				e["compositions"] = new List<object> { composition };
				events.Add(e);
			}
			return events;
		}

		private static string Time(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}
}
