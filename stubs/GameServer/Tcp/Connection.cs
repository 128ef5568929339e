// Stand-in for one client link of the game servers: the socket, who signed in on it, and its sends.
using System;
using System.Net.Sockets;

namespace GameServer
{
	public class Connection
	{
		private readonly TcpClient _client;
		private readonly NetworkStream _stream;
		private readonly object _send_lock = new object();

		public readonly Listener Server;
		public Account Account;
		public Player Player;

		// Chat server: the name the link registered its groups with.
		public string ChatName = "";

		public Connection(Listener server, TcpClient client)
		{
			Server = server;
			_client = client;
			_stream = client.GetStream();
		}

		public void Send(byte[] frame)
		{
			lock (_send_lock)
			{
				try
				{
					_stream.Write(frame, 0, frame.Length);
				}
				catch (Exception)
				{
					Close();
				}
			}
		}

		// One whole frame (header included), or null when the link is closed.
		public byte[] Receive()
		{
			byte[] header = ReadExactly(5);
			if (header == null)
				return null;
			int length = header[0] | (header[1] << 8);
			if (length < 5)
				return null;
			byte[] rest = ReadExactly(length - 5);
			if (rest == null)
				return null;
			byte[] frame = new byte[length];
			Array.Copy(header, frame, 5);
			Array.Copy(rest, 0, frame, 5, rest.Length);
			return frame;
		}

		private byte[] ReadExactly(int count)
		{
			byte[] data = new byte[count];
			int read = 0;
			try
			{
				while (read < count)
				{
					int n = _stream.Read(data, read, count - read);
					if (n <= 0)
						return null;
					read += n;
				}
			}
			catch (Exception)
			{
				return null;
			}
			return data;
		}

		public void Close()
		{
			_client.Close();
		}
	}
}
