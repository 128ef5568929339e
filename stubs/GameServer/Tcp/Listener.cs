// Stand-in for one of the game's TCP servers: accepts links on loopback, one thread each, and hands
// every frame to the handler registered for its packet type.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public abstract class Listener
	{
		private TcpListener _listener;
		private readonly List<Connection> _connections = new List<Connection>();
		private readonly Dictionary<int, Action<Connection, byte[]>> _handlers = new Dictionary<int, Action<Connection, byte[]>>();

		protected void Handle(fcPacketType type, Action<Connection, byte[]> handler)
		{
			_handlers[(int)type] = handler;
		}

		// What the server does when a client connects (all of them send AuthorizeReq).
		protected abstract void OnConnect(Connection connection);

		protected virtual void OnClose(Connection connection)
		{
		}

		public void Start(string host, int port)
		{
			_listener = new TcpListener(IPAddress.Parse(host), port);
			_listener.Start();
			Thread thread = new Thread(AcceptLoop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			_listener.Stop();
			foreach (Connection connection in Connections())
				connection.Close();
		}

		public List<Connection> Connections()
		{
			lock (_connections)
			{
				return new List<Connection>(_connections);
			}
		}

		private void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				client.NoDelay = true;
				Connection connection = new Connection(this, client);
				lock (_connections)
				{
					_connections.Add(connection);
				}
				Thread thread = new Thread(() => ReadLoop(connection));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private void ReadLoop(Connection connection)
		{
			OnConnect(connection);
			while (true)
			{
				byte[] frame = connection.Receive();
				if (frame == null)
					break;
				int type = frame[2] | (frame[3] << 8);
				Action<Connection, byte[]> handler;
				if (_handlers.TryGetValue(type, out handler))
				{
					try
					{
						handler(connection, frame);
					}
					catch (Exception e)
					{
						Console.Error.WriteLine("GameServer: " + (fcPacketType)type + ": " + e);
					}
				}
				else
				{
					Console.Error.WriteLine("GameServer: " + GetType().Name + " does not answer " + (fcPacketType)type);
				}
			}
			lock (_connections)
			{
				_connections.Remove(connection);
			}
			OnClose(connection);
			connection.Close();
		}
	}
}
