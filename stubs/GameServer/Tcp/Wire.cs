// Stand-in helper of the game servers: frames acks and reads requests with the game's own packet classes.
using System;

namespace GameServer
{
	// Writes an ack: the game's header (fcPacketBase.Serialize) with the ack's fcPacketType number,
	// then the fields in the order the ack's ByteToPacket reads them; the length goes into bytes 0-1, key 0.
	public class AckWriter
	{
		private readonly fcPacketBase _packet;
		private fcByteStream _stream = new fcByteStream();

		public AckWriter(fcPacketBase packet, fcPacketType type)
		{
			_packet = packet;
			_packet.type = type;
			_packet.body_size = 0;
			_packet.Serialize(ref _stream);
		}

		public AckWriter Put(object value)
		{
			_packet.Serialize(ref _stream, value);
			return this;
		}

		// For the game's nested structs that write themselves (their Serialize(ref fcByteStream)).
		public AckWriter Put(Action<fcByteStream> write)
		{
			write(_stream);
			return this;
		}

		public byte[] Bytes()
		{
			byte[] data = _stream.Data;
			data[0] = (byte)(data.Length & 0xff);
			data[1] = (byte)(data.Length >> 8);
			return data;
		}
	}

	// Reads a request: the header through fcPacketBase.Deserialize (which undoes the sender's XOR),
	// then each field through the request object in the order its PacketToByte writes them.
	public class ReqReader
	{
		private readonly fcPacketBase _packet;
		private fcByteStream _stream;

		public ReqReader(fcPacketBase packet, byte[] frame)
		{
			_packet = packet;
			_stream = new fcByteStream(frame);
			_packet.Deserialize(ref _stream);
		}

		public T Get<T>(T value)
		{
			return _packet.Deserialize(ref _stream, value);
		}
	}

	public static class Text
	{
		// A fixed char[size] field holding text as the acks carry it (plain, NUL-terminated).
		public static char[] Chars(string text, int size)
		{
			char[] chars = new char[size];
			fcNetManager.ConvertString(ref chars, text ?? "", size - 1);
			return chars;
		}

		// Text of a field the client filled with fcNetManager.EncodeString (XOR 35): the same
		// EncodeString applied again gives the text back.
		public static string Decoded(char[] field)
		{
			char[] plain = new char[field.Length];
			fcNetManager.EncodeString(ref plain, field, field.Length - 1);
			return fcNetManager.ConvertString(plain);
		}

		public static string Plain(char[] field)
		{
			return fcNetManager.ConvertString(field);
		}
	}
}
