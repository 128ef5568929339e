/// <summary>
/// The finish-battle request 11004 writes tmp1 and tmp2 after the base data. Its reply 11005 reads
/// a long, a result byte and a mission type byte, in that order.
/// </summary>
public class fcPacket_FinishBattleReq : fcPacketBase {
	public long	tmp1;
	public short	tmp2;
	
	public fcPacket_FinishBattleReq() {
		type = 11004;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream		= new fcByteStream();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		
		return 	(stream.Data);
	}
}

public class fcPacket_FinishBattleAck : fcPacketBase {
	public long		tmp1;
	public byte		result;
	public byte		mission_type;
	
	public fcPacket_FinishBattleAck() {
		type = 11005;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		result					= (byte)Deserialize	(ref stream, (object)result);
		mission_type			= (byte)Deserialize	(ref stream, (object)mission_type);
	}
}
