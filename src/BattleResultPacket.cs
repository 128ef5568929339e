/// <summary>
/// Decodes the replies received during and after a battle. Each reply is read by ByteToPacket from
/// a new fcByteStream, starting with the base Deserialize and a long. Some carry only scalars, such
/// as speed, stat update, rewards, experience and hero enter or leave. Others carry fixed arrays of
/// five objects followed by a count (abnormal state, HP and mana, AI info) or fixed primitive
/// arrays followed by a count (skill list, reward list, move path). In every list layout the count
/// is read after the arrays, so it never controls how much is read. The type codes here run from
/// 11015 to 11025.
/// </summary>
public class fcPacket_AbnormalInfoAck : fcPacketBase {
	public long		tmp1;
	public byte		info_count;
	public AbnormalInfoData[ ]		info_list				= new AbnormalInfoData [5];
	
	public fcPacket_AbnormalInfoAck() {
		type = 11015;
	}
	
	public void		ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);

		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// All five slots get new objects and are read in turn. With info_count of 1, slots 1 to 4
		// are still read from the stream.
		for (int i = 0; i < 5; i++) {
			info_list[i]		= new AbnormalInfoData();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}

public class fcPacket_BattleSpeedAck : fcPacketBase {
	public long		tmp1;
	public byte		speed_type;
	
	public fcPacket_BattleSpeedAck() {
		type = 11017;
	}
	
	public void		ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);

		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// speed_type is a single byte and is not interpreted here.
		speed_type				= (byte)Deserialize	(ref stream, (object)speed_type);
	}
}

public class fcPacket_UpdateHpAndManaAck : fcPacketBase {
	public long			tmp1;
	public byte			info_count;
	public HpAndManaInfoData[ ]	info_list						= new HpAndManaInfoData [5];

	public fcPacket_UpdateHpAndManaAck() {
		// Its code 11016 is lower than the speed reply's 11017 even though it is declared later;
		// the code, not the declaration order, identifies the packet.
		type = 11016;
	}

	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);

		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		for (int i = 0; i < 5; i++) {
			info_list[i]		= new HpAndManaInfoData();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}

public class fcPacket_UpdateStatInfoAck : fcPacketBase {
	public long		tmp1;
	public ushort	target_uid;
	public float	move_speed;
	public float	attack_speed;
	
	public fcPacket_UpdateStatInfoAck() {
		type = 11018;
	}
	
	public void		ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// target_uid is unboxed as a ushort here, so its value is limited to 0 to 65535.
		target_uid				= (ushort)Deserialize	(ref stream, (object)target_uid);
		move_speed				= (float)Deserialize	(ref stream, (object)move_speed);
		attack_speed			= (float)Deserialize	(ref stream, (object)attack_speed);
	}
}

public class fcPacket_CharacterAIInfoAck : fcPacketBase {
	public long		tmp1;
	public byte		info_count;
	public CharacterAIInfoData[ ]		info_list						= new CharacterAIInfoData [5];
	
	public fcPacket_CharacterAIInfoAck() {
		type = 11019;
	}
	
	public void		ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		for (int i = 0; i < 5; i++) {
			info_list[i]		= new CharacterAIInfoData();
			info_list[i].Deserialize(ref stream);
		}
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}

public class fcPacket_SkillListInfoAck : fcPacketBase {
	public long		tmp1;
	public byte		info_count;
	/// <summary>
	/// Both arrays start with ten entries. ByteToPacket then replaces them with whatever
	/// Deserialize returns, so their length after a read comes from that call, not from these
	/// initializers.
	/// </summary>
	public int[]	skill_key_list					= new int [10];
	public float[]	skill_time_list					= new float [10];

	public fcPacket_SkillListInfoAck() {
		type = 11020;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		// The current array is passed in and the result is cast to int[]. The cast throws
		// InvalidCastException if the returned object is not an int[].
		skill_key_list			= (int[])Deserialize (ref stream, skill_key_list);
		skill_time_list			= (float[])Deserialize (ref stream, skill_time_list);
		// info_count is read after both arrays, so it cannot limit how many entries were read.
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
	}
}

public class fcPacket_BattleRewardAck : fcPacketBase {
	public long		tmp1;
	public int		total_gold;
	public int		reward_gold;
	public byte		reward_type;
	public int		reward_value;
	public int		reward_count;
	public int		battle_uid;
	public float	normal_play_time;
	
	public fcPacket_BattleRewardAck() {
		type = 11021;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		total_gold				= (int)Deserialize	(ref stream, (object)total_gold);
		reward_gold				= (int)Deserialize	(ref stream, (object)reward_gold);
		// reward_type is a single byte placed between int fields, so the fields are not all the
		// same width and the sender's order must match exactly.
		reward_type				= (byte)Deserialize	(ref stream, (object)reward_type);
		reward_value			= (int)Deserialize	(ref stream, (object)reward_value);
		reward_count			= (int)Deserialize	(ref stream, (object)reward_count);
		battle_uid				= (int)Deserialize	(ref stream, (object)battle_uid);
		// normal_play_time is the only float and the last field; it is read only after all seven
		// fields before it.
		normal_play_time		= (float)Deserialize (ref stream, (object)normal_play_time);
	}
}

public class fcPacket_BattleRewardListAck : fcPacketBase {
	public long			tmp1;
	public byte			reward_type;
	public byte			clear_grade;
	public int			total_gold;	
	public int			mission_add_gold;
	public int			grade_gold;
	public int			event_gold;
	public int			guild_skill_gold;
	/// <summary>
	/// The three fifteen-entry arrays are read one whole array after another: all types, then all
	/// values, then all counts, not one reward at a time.
	/// </summary>
	public byte[]		reward_type_list				= new byte [15];
	public int[]		reward_value_list				= new int [15];
	public int[]		reward_count_list				= new int [15];
	public byte			info_count;
	public float		normal_play_time;
	public int			skip_count;
	
	public fcPacket_BattleRewardListAck() {
		type = 11022;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		reward_type				= (byte)Deserialize	(ref stream, (object)reward_type);
		clear_grade				= (byte)Deserialize	(ref stream, (object)clear_grade);
		total_gold				= (int)Deserialize	(ref stream, (object)total_gold);
		mission_add_gold		= (int)Deserialize	(ref stream, (object)mission_add_gold);
		grade_gold				= (int)Deserialize	(ref stream, (object)grade_gold);
		event_gold				= (int)Deserialize	(ref stream, (object)event_gold);
		guild_skill_gold		= (int)Deserialize	(ref stream, (object)guild_skill_gold);
		reward_type_list		= (byte[])Deserialize (ref stream, reward_type_list);
		reward_value_list		= (int[])Deserialize (ref stream, reward_value_list);
		reward_count_list		= (int[])Deserialize (ref stream, reward_count_list);
		// info_count sits between the three arrays and the last two fields, so normal_play_time
		// and skip_count are read only after every array entry.
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
		normal_play_time		= (float)Deserialize (ref stream, (object)normal_play_time);
		skip_count				= (int)Deserialize	(ref stream, (object)skip_count);
	}
}

public class fcPacket_BattleRewardExpAck : fcPacketBase {
	public long		tmp1;
	public int		mission_add_exp;
	public int		event_exp;
	public int		guild_skill_exp;
	public int		player_skill_exp;
	
	public fcPacket_BattleRewardExpAck() {
		type = 11023;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		mission_add_exp			= (int)Deserialize	(ref stream, (object)mission_add_exp);
		event_exp				= (int)Deserialize	(ref stream, (object)event_exp);
		guild_skill_exp			= (int)Deserialize	(ref stream, (object)guild_skill_exp);
		player_skill_exp		= (int)Deserialize	(ref stream, (object)player_skill_exp);
	}
}

public class fcPacket_MovePathAck : fcPacketBase {
	public long		tmp1;
	/// <summary>
	/// battle_uid is unboxed as a ushort here, while the hero enter or leave reply reads its
	/// battle_uid as an int.
	/// </summary>
	public ushort	battle_uid;
	public byte		info_count;
	public bool		is_start;
	public float[]	pos_x_list					= new float [5];
	public float[]	pos_z_list					= new float [5];
	
	public fcPacket_MovePathAck() {
		type = 11024;
	}
	
	public void		ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);

		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		battle_uid				= (ushort)Deserialize	(ref stream, (object)battle_uid);
		// All x coordinates are read before any z coordinate, so the two arrays are not
		// interleaved in the stream.
		pos_x_list				= (float[])Deserialize (ref stream, pos_x_list);
		pos_z_list				= (float[])Deserialize (ref stream, pos_z_list);
		info_count				= (byte)Deserialize	(ref stream, (object)info_count);
		// is_start is the last field, read after info_count.
		is_start				= (bool)Deserialize	(ref stream, (object)is_start);
	}
}

public class fcPacket_HeroEnterOrLeaveInfoAck : fcPacketBase {
	public long		tmp1;
	public int		battle_uid;
	/// <summary>
	/// The two flags are independent, and both are read whatever is_enter holds.
	/// </summary>
	public bool		is_enter;
	public bool		is_disconnect;
	
	public fcPacket_HeroEnterOrLeaveInfoAck() {
		type = 11025;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (long)Deserialize	(ref stream, (object)tmp1);
		battle_uid				= (int)Deserialize	(ref stream, (object)battle_uid);
		is_enter				= (bool)Deserialize	(ref stream, (object)is_enter);
		is_disconnect			= (bool)Deserialize	(ref stream, (object)is_disconnect);
	}
}
