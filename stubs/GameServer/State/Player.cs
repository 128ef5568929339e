// Stand-in for a player record of the game servers: one character of an account in a world.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		public readonly long Uid;
		public readonly short WorldNo;
		public string Name;
		public uint NationCode;
		public string Message = "";

		public ushort Level = 1;
		public uint Exp;
		public int GoldPurchase;
		public int GoldReward;
		public int CaratPurchase;
		public int CaratReward;
		public int LastReceivedStamina;

		public byte MaxHeroSlot = 1;
		public ushort WarehouseSlot = 30;
		public ulong FrameNo;

		// The hero played now and the leader hero (0 = none yet).
		public long HeroNo;
		public long LeaderHeroNo;
		public long GuildNo;

		// Deathmatch (party PVP) record.
		public int DeathMatchRating;
		public int DeathMatchWins;
		public int DeathMatchMatches;

		public readonly List<Hero> Heroes = new List<Hero>();
		public readonly List<uint> Tutorials = new List<uint>();

		public Player(long uid, short worldNo, string name, uint nationCode)
		{
			Uid = uid;
			WorldNo = worldNo;
			Name = name;
			NationCode = nationCode;
		}

		public Hero Hero(long heroNo)
		{
			foreach (Hero hero in Heroes)
			{
				if (hero.Uid == heroNo)
					return hero;
			}
			return null;
		}
	}
}
