/// <summary>
/// Handles the training zone messages. These are a host uid reply (20406), a hero info request
/// (20407) and reply (20408) that both carry ten TrainingzoneHeroInfoData entries, and a request
/// (20409) to add a monster by key. The hero info request and reply both send the entries first,
/// then info_count, then the start and end flags. The request also puts kill_count between the
/// count and the flags.
/// </summary>
public class fcPacket_SetTrainingzoneHostUidAck: fcPacketBase {
	public ulong		tmp1;
	public int			host_uid;
	
	public fcPacket_SetTrainingzoneHostUidAck() 
	{
		type = 20406;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (ulong)Deserialize	(ref stream, (object)tmp1);
		host_uid				= (int)Deserialize (ref stream, (object)host_uid);
	}
}

public class fcPacket_SetTrainingzoneHeroInfoReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	public byte			info_count;
	public int			kill_count;
	public bool			is_start;
	public bool			is_end;
	public TrainingzoneHeroInfoData[ ] info_list		= new TrainingzoneHeroInfoData [10];

	public fcPacket_SetTrainingzoneHeroInfoReq() 
	{
		type = 20407;
		// Every slot is filled here because PacketToByte calls Serialize on all ten entries; an
		// empty slot would throw NullReferenceException there.
		for (int i = 0; i < 10; i++) {
			info_list[i] = new TrainingzoneHeroInfoData();
		}
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);

		// All ten entries are written whatever info_count holds, so unused slots are sent with
		// their current contents.
		for (int i = 0; i < 10; i++) {
			info_list[i].Serialize(ref stream);
		}
		// The count is written after the entries, matching the order in which the reply reads
		// them.
		Serialize	(ref stream, info_count);
		Serialize	(ref stream, kill_count);
		Serialize	(ref stream, is_start);
		Serialize	(ref stream, is_end);
		
		return 	(stream.Data);
	}
}

public class fcPacket_SetTrainingzoneHeroInfoAck: fcPacketBase {
	public ulong		tmp1;
	public byte			info_count;
	public bool			is_start;
	public bool			is_end;
	public TrainingzoneHeroInfoData[ ] info_list		= new TrainingzoneHeroInfoData [10];
	
	public fcPacket_SetTrainingzoneHeroInfoAck() 
	{
		type = 20408;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (ulong)Deserialize	(ref stream, (object)tmp1);
		// This reads ten new entries in the order the request writes them, then the count and the
		// two flags. The reply has no kill_count.
		for (int i = 0; i < 10; i++) {
			info_list[i]		= new TrainingzoneHeroInfoData();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
		is_start				= (bool)Deserialize (ref stream, (object)is_start);
		is_end					= (bool)Deserialize (ref stream, (object)is_end);
	}
}

public class fcPacket_AddMonsterTrainingzoneReq: fcPacketBase {
	public ulong		tmp1;
	public ushort		tmp2;
	public int			monster_key;
	
	public fcPacket_AddMonsterTrainingzoneReq() 
	{
		type = 20409;
	}
	
	public byte[] 		PacketToByte() 
	{
		fcByteStream stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, monster_key);
		
		return 	(stream.Data);
	}
}
