/// <summary>
/// Base of the game packets: the 5-byte header in front of every packet's fields.
/// bytes 0-1 ushort total length including the header, bytes 2-3 ushort packet type, byte 4 the key
/// with which the sender XORs every byte after the header (fcNetClient.SendPacket fills length and key).
/// </summary>
public class fcPacketBase : fcSerializedObject
{
	/// <summary>
	/// Packet type number (fcPacketType); takes int, uint, ushort and fcPacketType values and reads as int.
	/// </summary>
	public struct Code
	{
		private int _value;

		public static implicit operator Code(int value)				{ Code code; code._value = value; return code; }
		public static implicit operator Code(uint value)			{ return (int)value; }
		public static implicit operator Code(ushort value)			{ return (int)value; }
		public static implicit operator Code(fcPacketType value)	{ return (int)value; }
		public static implicit operator int(Code code)				{ return code._value; }
	}

	public Code type;
	public ushort body_size;

	public void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, body_size);
		Serialize(ref stream, (ushort)(int)type);
		Serialize(ref stream, (byte)0);
	}

	public void Deserialize(ref fcByteStream stream)
	{
		body_size = Deserialize(ref stream, body_size);
		type = Deserialize(ref stream, (ushort)0);
		byte key = Deserialize(ref stream, (byte)0);
		stream.Xor(key);
	}

	public void Deserialize(byte[] header)
	{
		fcByteStream stream = new fcByteStream(header);
		Deserialize(ref stream);
	}
}
