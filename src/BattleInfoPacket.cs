/// <summary>
/// Four replies are decoded during battle setup, each from a new stream after the base Deserialize.
/// 11006 carries just a long, and 11007 adds a status byte. 11008 and 11009 read five fixed list
/// entries followed by a count. The list replies build new entry objects on every call, so entries
/// from a previous read are discarded.
/// </summary>
public class fcPacket_StartBattleInfoEndAck: fcPacketBase {
	public long			tmp1;
	
	public fcPacket_StartBattleInfoEndAck() 
	{
		type = 11006;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
	}
}

public class fcPacket_BattleRoomStateAck: fcPacketBase {
	public long			tmp1;
	public byte			status;
	
	public fcPacket_BattleRoomStateAck() 
	{
		type = 11007;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		status					= (byte)Deserialize	(ref stream, (object)status);
	}
}

public class fcPacket_CharacterListAck: fcPacketBase {
	public long			tmp1;
	public byte			info_count;
	public CharacterBattleInfo[ ]		info_list						= new CharacterBattleInfo [5];
	
	public fcPacket_CharacterListAck() 
	{
		type = 11008;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// Five entries are always read, and info_count follows them in the stream. A count of 2
		// therefore still leaves slots 2 to 4 filled from the payload.
		for (int i = 0; i < 5; i++) {
			info_list[i]		= new CharacterBattleInfo();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}

public class fcPacket_PlayerHeroBattleInfoListAck: fcPacketBase {
	public long			tmp1;
	public byte			info_count;
	public PlayerHeroBattleInfo[ ]		info_list						= new PlayerHeroBattleInfo [5];
	
	public fcPacket_PlayerHeroBattleInfoListAck() 
	{
		type = 11009;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// This uses the same layout as the character list: five entries first, then the count.
		for (int i = 0; i < 5; i++) {
			info_list[i]		= new PlayerHeroBattleInfo();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}
