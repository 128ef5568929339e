// Stand-in for the game servers' event calendar (Events.txt beside this file): the coming events the web API lists, as its JSON objects;
// the events active now (and the share an active event's reward type gives); and the notice board (Notices.txt): the newest notice's number and the board page.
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

		// The events in their period now, as the game server runs them: number, composition type, reward type, value1, count.
		public List<int[]> ActiveEvents()
		{
			List<int[]> events = new List<int[]>();
			string file = Path.Combine(StateFolder(), "Events.txt");
			if (!File.Exists(file))
				return events;
			DateTime now = DateTime.UtcNow;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] c = line.Split('\t');
				if (line.StartsWith("#") || c.Length < 7)
					continue;
				DateTime start = now.Date.AddDays(int.Parse(c[1]));
				if (start <= now && now < start.AddDays(int.Parse(c[2])))
					events.Add(new int[] { int.Parse(c[0]), int.Parse(c[3]), int.Parse(c[4]), int.Parse(c[5]), int.Parse(c[6]) });
			}
			return events;
		}

		// The value1 of an active event with this reward type (its share in per cent), 0 while none runs.
		public int ActiveEventValue(fcE_EVENT_REWARD_TYPE type)
		{
			foreach (int[] e in ActiveEvents())
			{
				if (e[2] == (int)type)
					return e[3];
			}
			return 0;
		}

		// The board's notices, newest first: number, title, text.
		public List<string[]> Notices()
		{
			List<string[]> notices = new List<string[]>();
			string file = Path.Combine(StateFolder(), "Notices.txt");
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] c = line.Split('\t');
					if (!line.StartsWith("#") && c.Length >= 3)
						notices.Insert(0, c);
				}
			return notices;
		}

		public int NewestNoticeNo()
		{
			List<string[]> notices = Notices();
			return notices.Count > 0 ? int.Parse(notices[0][0]) : 0;
		}

		// The board page the game's web view shows: one entry per notice.
		public string NoticeBoardHtml()
		{
			System.Text.StringBuilder html = new System.Text.StringBuilder("<html><body>");
			foreach (string[] notice in Notices())
				html.Append("<h2>").Append(System.Net.WebUtility.HtmlEncode(notice[1])).Append("</h2><p>")
					.Append(System.Net.WebUtility.HtmlEncode(notice[2])).Append("</p>");
			return html.Append("</body></html>").ToString();
		}

		private static string Time(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}
}
