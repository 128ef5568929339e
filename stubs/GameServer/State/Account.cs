// Stand-in for an account record of the game servers: number, TCP credentials, last world, players.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Account
	{
		public readonly long AccountNo;
		public readonly string Name;
		public readonly int Credentials;

		// World of the last login, 0 while the account never entered one.
		public short LastWorld;

		// Player that last entered the game (0 = none).
		public long LastPlayerNo;

		public readonly List<Player> Players = new List<Player>();

		public Account(long accountNo, string name, int credentials)
		{
			AccountNo = accountNo;
			Name = name;
			Credentials = credentials;
		}

		public Player Player(long uid)
		{
			lock (GameState.Instance.Sync)
			{
				foreach (Player player in Players)
				{
					if (player.Uid == uid)
						return player;
				}
				return null;
			}
		}

		public List<Player> PlayersIn(short worldNo)
		{
			lock (GameState.Instance.Sync)
			{
				List<Player> list = new List<Player>();
				foreach (Player player in Players)
				{
					if (player.WorldNo == worldNo)
						list.Add(player);
				}
				return list;
			}
		}
	}
}
