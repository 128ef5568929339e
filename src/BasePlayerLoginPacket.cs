/// <summary>
/// Handles the login request 10101 and its reply 10102. After the base data, the request writes
/// these fields in order: publisher type, credentials, client version, service type, data version,
/// gameplay number and account number. The reply reads an unsigned long, the publisher type, a time
/// difference in seconds, the credentials and an int result.
/// </summary>
public class fcPacket_PlayerLoginReq : fcPacketBase {
	public byte			publisher_type;
    public uint			credentials;
    public uint			client_version;
	public uint			service_type;
	public int			data_version;
	public short		gameplay_no;
	public ulong		account_no;

	public fcPacket_PlayerLoginReq() {
		type = 10101;
	}

	public byte[] 		PacketToByte() {
		fcByteStream 	stream	= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, publisher_type);
		Serialize	(ref stream, credentials);
        Serialize	(ref stream, client_version);
		Serialize	(ref stream, service_type);
		Serialize	(ref stream, data_version);
		Serialize	(ref stream, gameplay_no);
		Serialize	(ref stream, account_no);
		
		return 	(stream.Data);
	}
}

public class fcPacket_PlayerLoginAck : fcPacketBase {
	public ulong		tmp1;
	public byte			publisher_type;
	/// <summary>
	/// This is a signed int, so the difference it carries can be negative.
	/// </summary>
	public int			login_diff_time_seconds;
	public uint			credentials;
	public int			result;
	
	public fcPacket_PlayerLoginAck() {
		type = 10102;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (ulong)Deserialize	(ref stream, (object)tmp1);
		publisher_type			= (byte)Deserialize	(ref stream, (object)publisher_type);
		login_diff_time_seconds	= (int)Deserialize	(ref stream, (object)login_diff_time_seconds);
		credentials				= (uint)Deserialize	(ref stream, (object)credentials);
		// result is stored exactly as read; nothing here checks its value.
		result					= (int)Deserialize	(ref stream, (object)result);
	}
}
