/// <summary>
/// Sends the request 20402 to enter the training zone, with sender_player_no after tmp1 and tmp2.
/// Its reply 20403 carries an unsigned long and a result byte.
/// </summary>
public class fcPacket_EnterTrainingzoneReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		sender_player_no;

	public fcPacket_EnterTrainingzoneReq() 
	{
		type = 20402;
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, sender_player_no);
		
		return 	(stream.Data);
	}
}

public class fcPacket_EnterTrainingzoneAck: fcPacketBase {
	public ulong		tmp1;
	public byte			result;
	
	public fcPacket_EnterTrainingzoneAck() 
	{
		type = 20403;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (ulong)Deserialize	(ref stream, (object)tmp1);
		// result is stored as read; no value is checked here.
		result					= (byte)Deserialize	(ref stream, (object)result);
	}
}
