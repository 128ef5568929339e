// Stand-in for the game servers' shared database: accounts, worlds and each account's players, in memory.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		public static readonly GameState Instance = new GameState();

		// Every reader and writer (HTTP and TCP threads) locks this while it touches the state.
		public readonly object Sync = new object();

		public readonly List<World> Worlds = new List<World>();

		private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
		private long _next_account_no = 1;
		private long _next_uid = 1;

		private GameState()
		{
			// Two worlds of one group, each with its own load balancer (TcpServers); a world's gameplay
			// number is its world number.
			Worlds.Add(new World(1, "Group 1", "World 1"));
			Worlds.Add(new World(2, "Group 1", "World 2"));
		}

		// The account signed in with this name; made on first use.
		public Account Account(string name)
		{
			lock (Sync)
			{
				Account account;
				if (!_accounts.TryGetValue(name, out account))
				{
					long no = _next_account_no++;
					account = new Account(no, name, (int)(100000 + no));
					_accounts.Add(name, account);
				}
				return account;
			}
		}

		public Account AccountByNo(long accountNo)
		{
			lock (Sync)
			{
				foreach (Account account in _accounts.Values)
				{
					if (account.AccountNo == accountNo)
						return account;
				}
				return null;
			}
		}

		public World World(short worldNo)
		{
			lock (Sync)
			{
				foreach (World world in Worlds)
				{
					if (world.WorldNo == worldNo)
						return world;
				}
				return null;
			}
		}

		// Every player, hero, item and mail gets its own number from here.
		public long NewUid()
		{
			lock (Sync)
			{
				return _next_uid++;
			}
		}

		// A new player of the account in the world; null when the name is taken.
		public Player CreatePlayer(Account account, short worldNo, string name, uint nationCode)
		{
			lock (Sync)
			{
				if (PlayerByName(name) != null)
					return null;
				Player player = new Player(NewUid(), worldNo, name, nationCode);
				account.Players.Add(player);
				return player;
			}
		}

		public Player PlayerByName(string name)
		{
			lock (Sync)
			{
				foreach (Account account in _accounts.Values)
				{
					foreach (Player player in account.Players)
					{
						if (player.Name == name)
							return player;
					}
				}
				return null;
			}
		}
	}
}
