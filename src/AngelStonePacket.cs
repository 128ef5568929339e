/// <summary>
/// Defines the angel stone messages. Four requests are turned into bytes by PacketToByte, and four
/// replies are filled from bytes by ByteToPacket; each packet sets its numeric type in its
/// constructor. The request and reply pairs here use consecutive codes, for example 20508 for the
/// list request and 20509 for its reply. Both directions start a new fcByteStream with the base
/// class's parameterless Serialize or Deserialize, then handle fields in a fixed order that must
/// match the peer's layout exactly. The update, grade-up, level-up and reinforce replies share one
/// layout: a long followed by a single SkillInfo.
/// </summary>
public class fcPacket_AngelStoneListReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	
	public fcPacket_AngelStoneListReq() 
	{
		type = 20508;
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		// The base class's parameterless Serialize runs before any field, so whatever it writes
		// comes ahead of tmp1 in the output.
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		
		return 	(stream.Data);
	}
}

public class fcPacket_AngelStoneListAck: fcPacketBase {
	public long			tmp1;
	public bool			start;
	public bool			end;
	public byte			skill_info_count;
	/// <summary>
	/// The array is fixed at 50 slots, and ByteToPacket overwrites every slot with a new SkillInfo,
	/// so the initial null entries are replaced on each read.
	/// </summary>
	public SkillInfo[] skill_info		= new SkillInfo [50];
	
	public fcPacket_AngelStoneListAck() 
	{
		type = 20509;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		// Each scalar is read by passing the field's current value boxed and unboxing the result.
		// The cast must name the exact type of the returned value, or the unboxing throws
		// InvalidCastException.
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		start					= (bool)Deserialize	(ref stream, (object)start);
		end						= (bool)Deserialize	(ref stream, (object)end);
		// All 50 entries are read no matter what the count says. skill_info_count comes after the
		// array in the stream, so it cannot bound this loop.
		for (int i = 0; i < 50; i++) {
			skill_info[i]		= new SkillInfo();
			skill_info[i].Deserialize(ref stream);
		}
		skill_info_count		= (byte)Deserialize	(ref stream, (object)skill_info_count);
	}
}

public class fcPacket_AngelStoneUpdateAck: fcPacketBase {
	public long			tmp1;
	/// <summary>
	/// This instance is created once with the packet. ByteToPacket fills it in place instead of
	/// replacing it, so a second call overwrites the values from the first.
	/// </summary>
	public SkillInfo		skill_info					= new SkillInfo ();
	
	public fcPacket_AngelStoneUpdateAck() 
	{
		type = 20510;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// The SkillInfo reads its own fields straight after tmp1 from the same stream, so its
		// layout is part of this packet's layout.
		skill_info.Deserialize	(ref stream);
	}
}

public class fcPacket_AngelStoneGradeUpReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	public int			skill_key;
	
	public fcPacket_AngelStoneGradeUpReq() 
	{
		type = 20511;
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		// skill_key is appended after tmp2; the peer must read the fields in this same order.
		Serialize	(ref stream, skill_key);
		
		return 	(stream.Data);
	}
}

public class fcPacket_AngelStoneGradeUpAck: fcPacketBase {
	public long			tmp1;
	public SkillInfo		skill_info					= new SkillInfo ();
	
	public fcPacket_AngelStoneGradeUpAck() 
	{
		type = 20512;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		skill_info.Deserialize	(ref stream);
	}
}

public class fcPacket_AngelStoneLevelUpReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	public int			skill_key;
	public int			add_level;
	
	public fcPacket_AngelStoneLevelUpReq() 
	{
		type = 20513;
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, skill_key);
		// add_level is written last, after skill_key, so the level-up request is one int longer
		// than the grade-up request.
		Serialize	(ref stream, add_level);
		
		return 	(stream.Data);
	}
}

public class fcPacket_AngelStoneLevelUpAck: fcPacketBase {
	public long			tmp1;
	public SkillInfo		skill_info					= new SkillInfo ();
	
	public fcPacket_AngelStoneLevelUpAck() 
	{
		type = 20514;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		skill_info.Deserialize	(ref stream);
	}
}

public class fcPacket_AngelStoneReinforceReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	public int			skill_key;
	public int			add_reinforce_level;
	
	public fcPacket_AngelStoneReinforceReq() 
	{
		type = 20515;
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, skill_key);
		// The field order mirrors the level-up request: skill_key, then one added amount as an
		// int.
		Serialize	(ref stream, add_reinforce_level);
		
		return 	(stream.Data);
	}
}

public class fcPacket_AngelStoneReinforceAck: fcPacketBase {
	public long			tmp1;
	public SkillInfo		skill_info					= new SkillInfo ();
	
	public fcPacket_AngelStoneReinforceAck() 
	{
		type = 20516;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		skill_info.Deserialize	(ref stream);
	}
}
