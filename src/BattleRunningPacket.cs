/// <summary>
/// Handles targeting and attacks in a running battle. The request 11010 writes the chosen
/// target_uid as a ushort after tmp1 and tmp2. The change reply 11011 reads battle_uid and
/// target_uid as ints. The attack reply 11012 reads five AttackInfoData entries followed by
/// info_count.
/// </summary>
public class fcPacket_ChangeTargetReq : fcPacketBase {
	public long		tmp1;
	public short	tmp2;
	public ushort	target_uid;
	
	public fcPacket_ChangeTargetReq() {
		type = 11010;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream		= new fcByteStream();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, target_uid);
		
		return 	(stream.Data);
	}
}

public class fcPacket_ChangeTargetAck : fcPacketBase {
	public long		tmp1;
	public int		battle_uid;
	public int		target_uid;
	
	public fcPacket_ChangeTargetAck() {
		type = 11011;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		battle_uid				= (int)Deserialize	(ref stream, (object)battle_uid);
		// The reply carries target_uid as an int, wider than the ushort the request writes.
		target_uid				= (int)Deserialize	(ref stream, (object)target_uid);
	}
}

public class fcPacket_AttackListAck : fcPacketBase {
	public long		tmp1;
	public byte		info_count;
	public AttackInfoData[ ]		info_list						= new AttackInfoData [5];
	
	public fcPacket_AttackListAck() {
		type = 11012;
	}
	
	public void		ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// Five entries are always read, regardless of info_count, which comes after them.
		for (int i = 0; i < 5; i++) {
			info_list[i]		= new AttackInfoData();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}
