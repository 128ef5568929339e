/*
 * Runs one TCP connection that resolves a host, connects, sends framed packets and turns the bytes
 * it receives into game messages. Open starts an asynchronous DNS lookup, and Connect blocks until
 * that lookup finishes before it starts an asynchronous connect. ConnectCallback then starts a
 * read loop that runs on I/O callback threads. ReadCallback splits the byte stream into
 * header-and-body frames and queues them under _LockResult. Dispatch, called from the owner's
 * update loop, drains that queue and hands each message to the message manager. Every failure ends
 * in NetClose, which records the reason in m_iErrorStep for the owner to poll.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Collections.Generic;

public class fcNetClient
{
	const int buffSize = 8 * 1024;      // 8K read buffer

	private IPAddress[]  addresses = null;
	private int          port;
	private WaitHandle   addressesSet;
	private TcpClient    _ClientSocket = null;
	private NetworkStream _NetworkStream = null;

	/// <summary>
	/// Holds bytes that have been read but not yet framed, so a partial frame waits here until
	/// later reads complete it; 128*128 is 16384 bytes.
	/// </summary>
	private fcCircularBuffer receiveQueue = new fcCircularBuffer( 128*128 );
	/// <summary>
	/// ReadCallback fills this on an I/O thread and Dispatch empties it on the caller's thread, so
	/// both go through _LockResult.
	/// </summary>
	private Queue<fcNetReceiveResult> _ResultQueue = new Queue<fcNetReceiveResult>();
	private object _LockResult = new Object();

	/// <summary>
	/// Reset to zero on each Connect and incremented with Interlocked when EndConnect fails.
	/// </summary>
	private int	    failedConnectionCount = 0;
	
	/// <summary>
	/// Every NetClose overwrites this with its error argument, which is zero by default; the owner
	/// reads a nonzero value, clears it and shows a disconnect message.
	/// </summary>
	public int m_iErrorStep	= 0;
	/// <summary>
	/// Set only when NetClose closes a stream that existed, so the owner can tell a dropped
	/// connection from one that never opened.
	/// </summary>
	public bool _first_disconnect = false;

	/// <summary>
	/// The send path writes the length into bytes 0 and 1 and the XOR value into byte 4; bodies
	/// start after these five bytes.
	/// </summary>
	const int headerSize = 5;

	private bool _bIsConnected = false;

	private fcE_NET_TYPE _net_type;

	/// <summary>
	/// Only Game clients arm this, and only while a connect is pending; while it is set, Dispatch
	/// counts _connection_time down.
	/// </summary>
	private bool _check_conection_timeout = false;

	// The read buffer of the connection now open; a read callback with another buffer belongs to a
	// connection closed since (e.g. the load balancer's, while the game server's is opening).
	private byte[] _read_buffer = null;
	
	private float _connection_time = 0;

	//===========================================================================
	public fcNetClient( fcE_NET_TYPE type )
	{
		_net_type = type;
	}

	public bool p_IsConnected
	{
		get { return _bIsConnected; }
	}

	public System.Text.Encoding Encoding { get; set; }

	/// <summary>
	/// The finalizer closes the socket and stream if the owner never did.
	/// </summary>
	~fcNetClient()
	{
		NetClose();
	}
	
	//===========================================================================
	public bool Open( string hostNameOrAddress, int port )
	{
		// Drops any previous connection first, so its late callbacks find a null stream or a
		// mismatched buffer and stop.
		NetClose();

		this.port = port;
		try
		{
			// Connect waits on this event; GetHostAddressesCallback sets it once the addresses, or
			// null, are stored.
			addressesSet = new AutoResetEvent( false );
			Dns.BeginGetHostAddresses( hostNameOrAddress, GetHostAddressesCallback, null );
		}
		catch ( Exception e )
		{
			// Only exceptions thrown while starting the lookup land here; a failed lookup reaches
			// Connect as null addresses.
			NetClose( (int)fcE_TRACE_TYPE.CONNECT_NOT_CONNECT_TO_HOST, e.Message );

			return false;
		}
		// Returns true once the connect has been started, not when it succeeds; a later failure
		// shows only through m_iErrorStep.
		return Connect();
	}

	//===========================================================================
	bool isIPv6Network()
	{
		// True if any resolved address is IPv6, so a mixed list gets an IPv6 socket.
		if ( addresses == null || addresses.Length == 0 )
		{
			return false;
		}

		foreach ( IPAddress address in addresses )
		{
			if ( address.AddressFamily == AddressFamily.InterNetworkV6 )
			{
				return true;
			}
		}
		return false;
	}

	//===========================================================================
	bool Connect()
	{
		if ( null != _ClientSocket )
		{
			_ClientSocket.Close();
		}

		if ( null != _NetworkStream )
		{
			_NetworkStream.Close();
			_NetworkStream = null;
		}

		if ( addressesSet != null )
		{
			// Blocks the calling thread until the DNS callback signals, so Open does not return
			// before the lookup completes.
			addressesSet.WaitOne();
		}

		if ( addresses == null || addresses.Length == 0 )
		{
			NetClose( (int)fcE_TRACE_TYPE.CONNECT_NOT_CONNECT_TO_HOST );
			return false;
		}

		if( isIPv6Network() )
		{
			_ClientSocket = new TcpClient( AddressFamily.InterNetworkV6 );		
		}
		else
		{
			_ClientSocket = new TcpClient();
		}

		Interlocked.Exchange( ref failedConnectionCount, 0 );

		if ( _net_type == fcE_NET_TYPE.Game )
		{
			_check_conection_timeout = true;
			// Dispatch subtracts each frame's delta time from this value. With 1/60 s frames, the
			// connect closes with TIMEOUT after about 600 calls unless ConnectCallback clears the
			// flag first.
			_connection_time = 10;
		}
		_ClientSocket.BeginConnect( addresses, port, ConnectCallback, null );

		return true;
	}

	//===========================================================================
	public void NetClose( int iErrorStep = 0, string strErrorString = "" )
	{
		// Clearing the buffer reference makes any read still pending on the old stream return
		// early in ReadCallback.
		_read_buffer = null;
		_check_conection_timeout = false;
		_connection_time = 0;

		_bIsConnected = false;
		try
		{
			if ( null != _ClientSocket )
			{
				if ( null != _NetworkStream )
				{
					_first_disconnect = true;
					_NetworkStream.Close();
					_NetworkStream = null;
				}
				_ClientSocket.Close();
				_ClientSocket = null;
			}
		}
		catch ( Exception )
		{
		}
		// Messages of the closed connection that were not yet dispatched are discarded.
		_ResultQueue.Clear();

		m_iErrorStep = iErrorStep;
	}

	//===========================================================================
	public void Send( byte[] bytes )
	{
		SendPacket(bytes);
	}

	//===========================================================================
	protected void SendPacket(byte[] packet)
	{
		if ( false == p_IsConnected )
		{
			return;
		}

		if ( null == _NetworkStream )
		{
			NetClose( (int)fcE_TRACE_TYPE.CONNECT_NETWORK_IS_NOT_AVALIEBLE );

			return;
		}

		int length = packet.Length;
		// The packet's own length overwrites its first two bytes in the platform byte order, and
		// the caller's array is changed in place. The cast wraps above 65535, so a 70000-byte
		// packet is labelled 4464.
		byte[] sizeArray = BitConverter.GetBytes((ushort)length);
		Array.Copy(sizeArray, 0, packet, 0, sizeArray.Length);

		System.Random rnd = new System.Random();
		// Next(1, 255) yields 1 to 254, so the XOR value is never zero.
		byte wValue = Convert.ToByte(rnd.Next(1, 255));

		byte[] Random = BitConverter.GetBytes((short)wValue);
		Array.Copy(Random, 0, packet, 4, 1);

		// Every byte after the five-byte header is XORed with that value, and the header itself
		// stays plain.
		for (int i = headerSize; i < length; ++i)
		{
			packet[i] ^= wValue;
		}

		try
		{
			// A disposed stream means the connection was closed meanwhile, and that case is
			// ignored; any other error closes the client with SEND_PACKET.
			_NetworkStream.BeginWrite(packet, 0, packet.Length, WriteCallback, null);
		}
		catch ( System.ObjectDisposedException )
		{
		}
		catch ( System.Exception Ex)
		{
			NetClose( (int)fcE_TRACE_TYPE.SEND_PACKET, Ex.Message );
		}
	}

	//===========================================================================
	private void WriteCallback(IAsyncResult result)
	{
		try
		{
			// NetClose may null the stream between BeginWrite and this callback.
			if ( null == _NetworkStream )
			{
				return;
			}
			_NetworkStream.EndWrite(result);
		}
		catch (ObjectDisposedException Ex)
		{
			NetClose( (int)fcE_TRACE_TYPE.WRITECALLBACK_MISSING_STREAM, Ex.Message );
		}
		catch (Exception Ex)
		{
			NetClose( (int)fcE_TRACE_TYPE.WRITECALLBACK_ERROR, Ex.Message );
		}
	}

	//===========================================================================
	private void ConnectCallback(IAsyncResult result)
	{
		_check_conection_timeout = false;

		// A NetClose before the connect finished nulls the socket, so the late result is dropped.
		if ( null == _ClientSocket )
		{
			return;
		}

		try
		{
			_ClientSocket.EndConnect(result);
		}
		catch (ObjectDisposedException)
		{
			return;
		}
		catch ( Exception Ex )
		{
			Interlocked.Increment(ref failedConnectionCount);
			NetClose( (int)fcE_TRACE_TYPE.CONNECTCALLBACK_NOT_CONNECTED, Ex.Message );
			return;
		}

		_ClientSocket.ReceiveBufferSize = buffSize;

		_NetworkStream = _ClientSocket.GetStream();
		// The buffer is sized after ReceiveBufferSize is set and is passed as the async state, so
		// ReadCallback can match it against _read_buffer.
		byte[] data = new byte[_ClientSocket.ReceiveBufferSize];
		_read_buffer = data;
		_NetworkStream.BeginRead(data, 0, data.Length, ReadCallback, data);

		// Set only after the first read is posted; SendPacket writes nothing until this is true.
		_bIsConnected = true;
	}

	//===========================================================================
	private void ReadCallback(IAsyncResult result)
	{
		if ( result.AsyncState != _read_buffer )
		{
			return;
		}
		int numberOfReadBytes = 0;
		try
		{
			if ( null == _NetworkStream )
			{
				return;
			}
			numberOfReadBytes = _NetworkStream.EndRead(result);
		}
		catch (ObjectDisposedException)
		{
			return;
		}
		catch (Exception Ex)
		{
			NetClose( (int)fcE_TRACE_TYPE.READ_CALLBACK_ERROR, Ex.Message );
			return;
		}

		// Zero bytes means the peer closed the connection. The p_IsConnected check keeps an
		// already closed client from overwriting its recorded error step.
		if ( numberOfReadBytes == 0 )
		{
			if ( p_IsConnected )
			{
				NetClose( (int)fcE_TRACE_TYPE.READ_CALLBACK_WRONG_CONNECTION );
			}
			return;
		}

		byte[] buffer = result.AsyncState as byte[];

		try
		{
			receiveQueue.Write(buffer, numberOfReadBytes);
			// Each pass takes one frame. The loop stops when fewer than five bytes, or fewer than
			// body_size bytes, are queued, and those bytes stay for the next read; with 12 bytes
			// queued and a body_size of 20, nothing is read.
			while ( true )
			{
				if (receiveQueue.Size < headerSize)
				{
					break;
				}

				byte[] header = new byte[headerSize];
				// The header is read with ReadOnly and deserialized only to learn body_size and
				// type.
				receiveQueue.ReadOnly(header, headerSize);

				fcPacketBase packet = new fcPacketBase();
				packet.Deserialize(header);

				if (receiveQueue.Size < packet.body_size)
				{
					break;
				}

				byte[] body = new byte[(int)packet.body_size];
				receiveQueue.Read(body, (int)packet.body_size);

				fcNetReceiveResult receive = new fcNetReceiveResult(packet.type, body);
				lock ( _LockResult)
				{
					_ResultQueue.Enqueue( receive );
				}
			}
		}
		catch ( Exception Ex)
		{
			NetClose( (int)fcE_TRACE_TYPE.READ_CALLBACK_MISSING_BUFFER, Ex.Message );
			return;
		}

		// Reposts the read with the same array, so the identity check at the top keeps matching
		// this connection.
		_NetworkStream.BeginRead(buffer, 0, buffer.Length, ReadCallback, buffer );
	}

	//===========================================================================
	private void GetHostAddressesCallback(IAsyncResult result)
	{
		try
		{
			// A failed lookup stores null, which Connect treats as an unreachable host.
			addresses = Dns.EndGetHostAddresses( result);
		}
		catch ( Exception )
		{
			addresses = null;
		}
		((AutoResetEvent)addressesSet).Set();
	}

	//===========================================================================
	public bool Dispatch()
	{
		if( _check_conection_timeout )
		{
			_connection_time -= fcGlobalObject.p_GlobalObject.p_delta_time;
			if ( _connection_time <= 0 )
			{
				NetClose( (int)fcE_TRACE_TYPE.TIMEOUT );
				return true;
			}
		}

		// A closed client returns true as if data had arrived, and the owner takes that as the end
		// of a pending send-time check.
		if ( null == _ClientSocket )
		{
			return true;
		}

		//--------------------------------------------------------
		List<fcNetReceiveResult> receive_result = new List<fcNetReceiveResult>();
		// The queue is copied out under the lock, so message handling runs without holding it.
		lock ( _LockResult )
		{
			while (0 < _ResultQueue.Count )
			{
				receive_result.Add( _ResultQueue.Dequeue());
			}
		}
		if ( receive_result.Count > 0 )
		{
			foreach ( fcNetReceiveResult result in receive_result )
			{
				// Types that no handler recognizes are dropped.
				fcGameMessage pMsg = fcNetManager.FindPaketMessage((fcPacketType)result.m_iType);
				if (pMsg != null)
				{
					pMsg._net_type = _net_type;
					pMsg.SetData(result.m_Data);
					fcSingleton<fcGameMessageManager>.Instance.AddMessage(pMsg);
				}
			}
			receive_result.Clear();

			// True when at least one frame was drained; false means the client is connected but
			// nothing new has arrived.
			return true;
		}
		return false;
	}
}
