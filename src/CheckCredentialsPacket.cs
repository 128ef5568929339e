/// <summary>
/// The credential check request 10105 writes the account number and an int credential. Its reply
/// 10106 reads a result byte and then a server type.
/// </summary>
public class fcPacket_CheckCredentialsReq : fcPacketBase {
	public ulong		account_no;
	public int			credentials;

	public fcPacket_CheckCredentialsReq() {
		type = 10105;
	}

	public byte[] 		PacketToByte() {
		fcByteStream 	stream	= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, account_no);
		Serialize	(ref stream, credentials);
		
		return 	(stream.Data);
	}
}

public class fcPacket_CheckCredentialsAck : fcPacketBase {
	/// <summary>
	/// The values run from 0 to 3 in declared order, so a result of 1 cast to result_type is
	/// unauthorized.
	/// </summary>
	public enum result_type {
		success				,
		unauthorized		,
		exception			,
		internal_server_error,
	};

	public byte			result;
	public ushort		server_type;

	public fcPacket_CheckCredentialsAck() {
		type = 10106;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		result					= (byte)Deserialize	(ref stream, (object)result);
		// server_type is unboxed as a ushort and is stored without being checked.
		server_type				= (ushort)Deserialize (ref stream, (object)server_type);
	}
}
