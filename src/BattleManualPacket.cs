/// <summary>
/// Two manual-control requests are written by PacketToByte. The move request (11013) sends a point
/// as x and z floats. The skill request (11014) sends the skill key, a target point and the
/// is_use_target flag.
/// </summary>
public class fcPacket_MovePositionReq : fcPacketBase {
	public long			tmp1;
	public short		tmp2;
	/// <summary>
	/// Only x and z are sent; the request carries no height value.
	/// </summary>
	public float		pos_x, pos_z;
	
	public fcPacket_MovePositionReq() {
		type = 11013;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream		= new fcByteStream();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, pos_x);
		Serialize	(ref stream, pos_z);
		
		return 	(stream.Data);
	}
}

public class fcPacket_UseSkillReq : fcPacketBase {
	public long		tmp1;
	public short	tmp2;
	public int		skill_key;
	public float		pos_x, pos_z;
	public bool		is_use_target;
	
	public fcPacket_UseSkillReq() {
		type = 11014;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream		= new fcByteStream();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, skill_key);
		Serialize	(ref stream, pos_x);
		Serialize	(ref stream, pos_z);
		// The flag is written last, after both coordinates, so the point is always sent whatever
		// the flag holds.
		Serialize	(ref stream, is_use_target);
		
		return 	(stream.Data);
	}
}
