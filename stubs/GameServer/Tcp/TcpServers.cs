// Stand-in for the game's TCP servers on this machine: the first world's load balancer (basePort+1) and
// game server (+2), the community manager (+3) and chat server (+4) all worlds share, then each further
// world's load balancer and game server (+5 and +6 for the second world, and so on).
using System.Collections.Generic;
using StandIn;

namespace GameServer
{
	public static class TcpServers
	{
		private static readonly List<Listener> _servers = new List<Listener>();

		// Every world's game server while they run, and the chat server.
		public static readonly List<GameplayServer> GameServers = new List<GameplayServer>();
		public static ChatServer Chat;

		// The port of the world's load balancer (the world list's host_port).
		public static int LoadBalancerPort(short worldNo)
		{
			int index = GameState.Instance.Worlds.FindIndex(w => w.WorldNo == worldNo);
			return StandinSettings.Port + (index <= 0 ? 1 : 3 + 2 * index);
		}

		// Returns once every server listens.
		public static void Start(string host, int basePort)
		{
			Chat = new ChatServer();
			List<KeyValuePair<Listener, int>> servers = new List<KeyValuePair<Listener, int>>
			{
				new KeyValuePair<Listener, int>(new CommunityManager(host, basePort + 4), basePort + 3),
				new KeyValuePair<Listener, int>(Chat, basePort + 4),
			};
			List<World> worlds = GameState.Instance.Worlds;
			for (int i = 0; i < worlds.Count; ++i)
			{
				int port = LoadBalancerPort(worlds[i].WorldNo);
				servers.Add(new KeyValuePair<Listener, int>(new LoadBalancer(host, port + 1, basePort + 3, worlds[i].WorldNo), port));
				GameplayServer game = new GameplayServer(worlds[i].WorldNo);
				servers.Add(new KeyValuePair<Listener, int>(game, port + 1));
				lock (GameServers)
					GameServers.Add(game);
			}
			foreach (KeyValuePair<Listener, int> server in servers)
			{
				server.Key.Start(host, server.Value);
				_servers.Add(server.Key);
			}
		}

		public static void Stop()
		{
			foreach (Listener server in _servers)
				server.Stop();
			_servers.Clear();
			lock (GameServers)
				GameServers.Clear();
			Chat = null;
		}
	}
}
