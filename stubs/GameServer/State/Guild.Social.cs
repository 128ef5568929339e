// Stand-in for a guild record of the game servers: name, master, members with their grades, join rule.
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

		public Guild(long no, string name, long masterNo)
		{
			No = no;
			Name = name;
			MasterNo = masterNo;
			Members.Add(masterNo);
		}
	}

	public partial class GameState
	{
		public readonly List<Guild> Guilds = new List<Guild>();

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
