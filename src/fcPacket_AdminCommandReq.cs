/// <summary>
/// Sends the admin command request 10401. It writes adminType followed by one value of each width
/// (8, 16, 32 and 64 bits) on every call; this code does not decide which value is used.
/// </summary>
public class fcPacket_AdminCommandReq: fcPacketBase {
	public long			tmp1;
	public short		tmp2;
	public byte			adminType;
	public byte			value_int8;
	public short		value_int16;
	public int			value_int32;
	public long			value_int64;

	public fcPacket_AdminCommandReq()
	{
		type = 10401;
	}

	public byte[] 		PacketToByte()
	{
		fcByteStream stream		= new fcByteStream ();

		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, adminType);
		Serialize	(ref stream, value_int8);
		Serialize	(ref stream, value_int16);
		Serialize	(ref stream, value_int32);
		Serialize	(ref stream, value_int64);

		return 	(stream.Data);
	}
}
