// Stand-in for the game's log server: the entries that WebApiValrelioLogPacket sends, kept in order and printed.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class LogEntry
	{
		public string Type;
		public string Platform;
		public string Country;
		public string DeviceModel;
	}

	public partial class GameState
	{
		public readonly List<LogEntry> LogEntries = new List<LogEntry>();

		public void AddLogEntry(string type, string platform, string country, string deviceModel)
		{
			lock (Sync)
				LogEntries.Add(new LogEntry { Type = type, Platform = platform, Country = country, DeviceModel = deviceModel });
			Console.WriteLine("game log: " + type + ", platform " + platform + ", country " + country + ", device model " + deviceModel);
		}
	}
}
