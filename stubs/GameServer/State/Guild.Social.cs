// Stand-in for a guild record of the game servers: name, master, members, join rule and requests, level,
// points and skills, its log; and the guild sheets the server reads.
using System.Collections.Generic;

namespace GameServer
{
	public class Guild
	{
		public readonly long No;
		public string Name;
		public long MasterNo;
		public byte JoinType;
		public short AcceptableLevel;
		public string Introduction = "";
		public string Notice = "";
		public uint NationCode;
		public short Level = 1;
		public int Point;
		public readonly short[] Symbol = new short[4];
		public readonly List<long> Members = new List<long>();
		// Players asking to join (in the order they asked), with their message and time.
		public readonly List<GuildJoinRequest> Requests = new List<GuildJoinRequest>();
		// Guild skill key → its level.
		public readonly Dictionary<int, ushort> Skills = new Dictionary<int, ushort>();
		// What happened in the guild, oldest first (the web API's guild log).
		public readonly List<GuildLogEntry> Log = new List<GuildLogEntry>();

		public Guild(long no, string name, long masterNo)
		{
			No = no;
			Name = name;
			MasterNo = masterNo;
			Members.Add(masterNo);
		}
	}

	public class GuildJoinRequest
	{
		public long PlayerNo;
		public string Message = "";
		public System.DateTime Time = System.DateTime.UtcNow;
	}

	// One guild log line: the player it is about, the fcE_COMMUNITY_CAST_TYPE, a text (the staff's
	// name for a member sent away) and a value (the new grade).
	public class GuildLogEntry
	{
		public long AccountNo;
		public string PlayerName = "";
		public short Type;
		public string Message = "";
		public long Value;
		public System.DateTime Time = System.DateTime.UtcNow;
	}

	public partial class GameState
	{
		public readonly List<Guild> Guilds = new List<Guild>();

		private Dictionary<int, int> _guild_level_points;
		private Dictionary<int, int[]> _guild_skill_rows;

		// The guild points a guild level costs (GuildLevel sheet; -1 for a level it has no row for).
		public int GuildLevelPoint(int level)
		{
			lock (Sync)
			{
				if (_guild_level_points == null)
				{
					_guild_level_points = new Dictionary<int, int>();
					foreach (Dictionary<string, string> row in ReadSheet(System.IO.Path.Combine(FindAssets(), "Data", "Sheets", "GuildLevel.txt")))
						_guild_level_points[int.Parse(row["Key"])] = int.Parse(row["Point"]);
				}
				int point;
				return _guild_level_points.TryGetValue(level, out point) ? point : -1;
			}
		}

		// A guild skill's row of the GuildSkill sheet: { Point, PlusPoint, the guild level each skill level needs... } (null for an unknown key).
		public int[] GuildSkillRow(int key)
		{
			lock (Sync)
			{
				if (_guild_skill_rows == null)
				{
					_guild_skill_rows = new Dictionary<int, int[]>();
					foreach (Dictionary<string, string> row in ReadSheet(System.IO.Path.Combine(FindAssets(), "Data", "Sheets", "GuildSkill.txt")))
					{
						List<int> cells = new List<int> { int.Parse(row["Point"]), int.Parse(row["PlusPoint"]) };
						foreach (string level in row["LevelList"].Split(','))
							cells.Add(int.Parse(level));
						_guild_skill_rows[int.Parse(row["Key"])] = cells.ToArray();
					}
				}
				int[] found;
				return _guild_skill_rows.TryGetValue(key, out found) ? found : null;
			}
		}

		// The last entries of a guild's log (none for a guild that is not there), as the web API sends them.
		public List<object> GuildLogs(long no, int count)
		{
			lock (Sync)
			{
				List<object> list = new List<object>();
				Guild guild = Guild(no);
				if (guild == null)
					return list;
				for (int i = System.Math.Max(0, guild.Log.Count - count); i < guild.Log.Count; ++i)
				{
					GuildLogEntry entry = guild.Log[i];
					list.Add(new Dictionary<string, object> { { "guild_no", no }, { "account_no", entry.AccountNo }, { "player_name", entry.PlayerName },
						{ "log_type", entry.Type }, { "message", entry.Message }, { "value", entry.Value }, { "created_time", entry.Time.ToString("yyyy-MM-ddTHH:mm:ss") } });
				}
				return list;
			}
		}

		public Guild Guild(long no)
		{
			lock (Sync)
			{
				foreach (Guild guild in Guilds)
				{
					if (guild.No == no)
						return guild;
				}
				return null;
			}
		}
	}
}
