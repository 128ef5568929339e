// Stand-in for the game's TCP servers on this machine: load balancer (basePort+1), game server (+2),
// community manager (+3) and chat server (+4).
using System.Collections.Generic;

namespace GameServer
{
	public static class TcpServers
	{
		private static readonly List<Listener> _servers = new List<Listener>();

		// Returns once every server listens.
		public static void Start(string host, int basePort)
		{
			short world_no = GameState.Instance.Worlds[0].WorldNo;
			Listener[] servers =
			{
				new LoadBalancer(host, basePort + 2, basePort + 3, world_no),
				new GameplayServer(world_no),
				new CommunityManager(host, basePort + 4),
				new ChatServer(),
			};
			for (int i = 0; i < servers.Length; ++i)
			{
				servers[i].Start(host, basePort + 1 + i);
				_servers.Add(servers[i]);
			}
		}

		public static void Stop()
		{
			foreach (Listener server in _servers)
				server.Stop();
			_servers.Clear();
		}
	}
}
