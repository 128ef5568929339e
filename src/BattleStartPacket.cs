/// <summary>
/// Handles the battle start request 11001 and its reply 11002. The request sends the mission key
/// and two one-byte flags, is_restart and is_world_boss_practice, which are bytes rather than
/// bools. The reply reads a result byte, the mission key, the current and previous sector indexes,
/// the sector-move flag, the resurrection count, the continue flag and a team group number, in that
/// order.
/// </summary>
public class fcPacket_StartBattleReq : fcPacketBase {
	public ulong	tmp1;
	public ushort	tmp2;
	public int		mission_key;
	public byte		is_restart;
	public byte		is_world_boss_practice;
	
	public fcPacket_StartBattleReq() {
		type = 11001;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream	= new fcByteStream();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, mission_key);
		Serialize	(ref stream, is_restart);
		Serialize	(ref stream, is_world_boss_practice);
		
		return 	(stream.Data);
	}
}

public class fcPacket_StartBattleAck : fcPacketBase {
	/// <summary>
	/// The members take the default values 0 to 4 in declared order, so a result byte of 0 cast to
	/// result_type gives success and 4 gives guild_war_is_full.
	/// </summary>
	public enum result_type {
		success,
		pvp_failed,
		no_hero_info,
		player_is_not_guild_member,
		guild_war_is_full,
	};

	public ulong	tmp1;
	public byte		result;
	public int		mission_key;
	public ushort	sector_index;
	public ushort	prev_sector_index;
	public bool		is_sector_move;
	public byte		resurrection_count;
	public bool		is_continue_play;
	public ulong	team_group_no;
	
	public fcPacket_StartBattleAck() {
		type = 11002;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (ulong)Deserialize	(ref stream, (object)tmp1);
		// result stays a byte and is not converted to result_type while reading.
		result					= (byte)Deserialize	(ref stream, (object)result);
		mission_key				= (int)Deserialize	(ref stream, (object)mission_key);
		sector_index			= (ushort)Deserialize	(ref stream, (object)sector_index);
		prev_sector_index		= (ushort)Deserialize	(ref stream, (object)prev_sector_index);
		is_sector_move			= (bool)Deserialize	(ref stream, (object)is_sector_move);
		resurrection_count		= (byte)Deserialize	(ref stream, (object)resurrection_count);
		is_continue_play		= (bool)Deserialize	(ref stream, (object)is_continue_play);
		team_group_no			= (ulong)Deserialize	(ref stream, (object)team_group_no);
	}
}
