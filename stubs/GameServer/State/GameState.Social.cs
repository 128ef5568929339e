// Stand-in for the other players of a world that the social jobs meet: resident accounts with a hero each.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameState
	{
		private static readonly string[] ResidentNames = { "Aria", "Borin", "Cyra" };
		private static readonly string[] ResidentGuilds = { "Dawn", "Iron" };

		// The resident players of the world, made on first use (account "resident<n>", one Knight/Ranger/Wizard hero);
		// a world after the first has its own, their names and guilds' names ending in its number.
		public List<Player> Residents(short worldNo)
		{
			lock (Sync)
			{
				List<Player> list = new List<Player>();
				string suffix = worldNo == Worlds[0].WorldNo ? "" : worldNo.ToString();
				for (int i = 0; i < ResidentNames.Length; ++i)
				{
					Player player = PlayerByName(ResidentNames[i] + suffix);
					if (player == null)
					{
						player = CreatePlayer(Account("resident" + (i + 1)), worldNo, ResidentNames[i] + suffix, 0);
						player.Level = (ushort)(10 + 5 * i);
						Hero hero = new Hero(NewUid(), i + 1, (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
						hero.Level = (ushort)(20 + 5 * i);
						player.Heroes.Add(hero);
						player.HeroNo = hero.Uid;
						player.LeaderHeroNo = hero.Uid;
						// The first two residents each lead a guild.
						if (i < ResidentGuilds.Length)
						{
							Guild guild = new Guild(NewUid(), ResidentGuilds[i] + suffix, player.Uid);
							guild.Introduction = "Welcome to " + guild.Name + ".";
							guild.JoinType = (byte)i;
							Guilds.Add(guild);
							player.GuildNo = guild.No;
							player.GuildGrade = 2;
						}
					}
					list.Add(player);
				}
				return list;
			}
		}

		public Player PlayerByNo(long uid)
		{
			lock (Sync)
			{
				foreach (Account account in _accounts.Values)
				{
					foreach (Player player in account.Players)
					{
						if (player.Uid == uid)
							return player;
					}
				}
				return null;
			}
		}

		public Account AccountOf(Player player)
		{
			lock (Sync)
			{
				foreach (Account account in _accounts.Values)
				{
					if (account.Players.Contains(player))
						return account;
				}
				return null;
			}
		}

		// Every player of the world.
		public List<Player> PlayersOf(short worldNo)
		{
			lock (Sync)
			{
				List<Player> list = new List<Player>();
				foreach (Account account in _accounts.Values)
					list.AddRange(account.PlayersIn(worldNo));
				return list;
			}
		}
	}
}
