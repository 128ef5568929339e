/*
 * Defines fixed-layout request and acknowledgement packets for battle control and for community
 * group messaging, each deriving from fcPacketBase and setting its numeric type id in the
 * constructor. Requests build a fresh fcByteStream in PacketToByte, call the base's parameterless
 * Serialize first, then write each field in a fixed sequence and return the stream's Data. Acks
 * wrap received bytes in an fcByteStream in ByteToPacket, call the parameterless Deserialize
 * first, then read each field by passing its current value and casting the returned object back to
 * the field's type. Both methods work through one stream in call order, so the call sequence
 * defines the byte layout, not the declaration order, and it must match the peer exactly.
 */
using System;

/// <summary>
/// Battle request that sends one flag after tmp1 and tmp2; every battle request in this file writes
/// that long-then-short pair first, and the matching acks start with tmp1 alone.
/// </summary>
public class fcPacket_AutoTargetReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	public bool is_atuto_target;
	
	public fcPacket_AutoTargetReq()
	{
		// The type id is the only thing that tells apart packets with identical layouts, for
		// example NormalAttackTargetReq, ResurrectionReq and UsePotionReq all carry just tmp1 and
		// tmp2, so changing an id changes which packet the peer sees.
		type = 11026;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		// The base class's own Serialize call has to come before any field; moving it would shift
		// every field the receiver reads by the size of whatever the base writes.
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		Serialize(ref ztbs, is_atuto_target);
		return ztbs.Data;
	}
}

/// <summary>
/// Sends two flags in one packet; the server's answer is fcPacket_AutoSkillAck (11028), which
/// carries the same two flags back.
/// </summary>
public class fcPacket_AutoSkillReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	public bool is_auto_skill;
	public bool is_auto_resurrection;
	
	public fcPacket_AutoSkillReq()
	{
		type = 11027;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		// is_auto_skill goes before is_auto_resurrection, the same order the ack reads them in.
		Serialize(ref ztbs, is_auto_skill);
		Serialize(ref ztbs, is_auto_resurrection);
		return ztbs.Data;
	}
}

public class fcPacket_AutoSkillAck : fcPacketBase
{
	public long tmp1;
	public bool is_auto_skill;
	public bool is_auto_resurrection;
	
	public fcPacket_AutoSkillAck()
	{
		type = 11028;
	}

	/// <summary>
	/// Reads tmp1 and then the two flags; unlike the request there is no short after tmp1, so the
	/// ack layout is not a mirror of the request.
	/// </summary>
	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		// Passing the field's current value lets the base pick what to read, and the object it
		// returns must be cast back to exactly the field's type or the cast throws.
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		is_auto_skill = (bool)Deserialize(ref ztbs, is_auto_skill);
		is_auto_resurrection = (bool)Deserialize(ref ztbs, is_auto_resurrection);
	}
}

public class fcPacket_NormalAttackTargetReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	
	public fcPacket_NormalAttackTargetReq()
	{
		type = 11029;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		return ztbs.Data;
	}
}

public class fcPacket_SetNextTargetReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	public bool is_only_chanage_target;
	
	public fcPacket_SetNextTargetReq()
	{
		type = 11030;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		Serialize(ref ztbs, is_only_chanage_target);
		return ztbs.Data;
	}
}

public class fcPacket_ResurrectionReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	
	public fcPacket_ResurrectionReq()
	{
		type = 11031;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		return ztbs.Data;
	}
}

public class fcPacket_ResurrectionAck : fcPacketBase
{
	public long tmp1;
	/// <summary>
	/// Read as a signed short, whereas the other acks here carry the unit id as ushort battle_uid;
	/// changing this type changes how many bytes and which sign the read uses.
	/// </summary>
	public short hero_uid;
	public float pos_x;
	public float pos_z;
	
	public fcPacket_ResurrectionAck()
	{
		type = 11032;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		hero_uid = (short)Deserialize(ref ztbs, hero_uid);
		pos_x = (float)Deserialize(ref ztbs, pos_x);
		pos_z = (float)Deserialize(ref ztbs, pos_z);
	}
}


public class fcPacket_UsePotionReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	
	public fcPacket_UsePotionReq()
	{
		type = 11033;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		return ztbs.Data;
	}
}

public class fcPacket_SetPotionInfoAck : fcPacketBase
{
	public long tmp1;
	public ushort battle_uid;
	public int potion_count;
	public float pos_x;
	public float pos_z;
	/// <summary>
	/// set_type is the last value read, after both position floats, so any added field must keep it
	/// at the end to stay aligned with the sender.
	/// </summary>
	public byte set_type;
	
	public fcPacket_SetPotionInfoAck()
	{
		type = 11034;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		battle_uid = (ushort)Deserialize(ref ztbs, battle_uid);
		potion_count = (int)Deserialize(ref ztbs, potion_count);
		pos_x = (float)Deserialize(ref ztbs, pos_x);
		pos_z = (float)Deserialize(ref ztbs, pos_z);
		set_type = (byte)Deserialize(ref ztbs, set_type);
	}
}

public class fcPacket_PlayCutSceneAck : fcPacketBase
{
	public long tmp1;
	/// <summary>
	/// Read as an unsigned 32-bit value straight after tmp1; ActiveMapEventAck uses the same
	/// tmp1-then-hash_code start.
	/// </summary>
	public uint hash_code;

	public fcPacket_PlayCutSceneAck()
	{
		type = 11035;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		hash_code = (uint)Deserialize(ref ztbs, hash_code);
	}
}

public class fcPacket_EndCutSceneReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	
	public fcPacket_EndCutSceneReq()
	{
		type = 11036;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		return ztbs.Data;
	}
}

public class fcPacket_EndCutSceneAck : fcPacketBase
{
	public long tmp1;

	public fcPacket_EndCutSceneAck()
	{
		type = 11037;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
	}
}

public class fcPacket_SetBattleSpeedReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	public short speed_type;
	
	public fcPacket_SetBattleSpeedReq()
	{
		type = 11038;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		Serialize(ref ztbs, speed_type);
		return ztbs.Data;
	}
}

public class fcPacket_ActiveObstacleAck : fcPacketBase
{
	public long tmp1;
	public byte gate_first;
	public byte gate_second;
	public bool active;

	public fcPacket_ActiveObstacleAck()
	{
		type = 11039;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		gate_first = (byte)Deserialize(ref ztbs, gate_first);
		gate_second = (byte)Deserialize(ref ztbs, gate_second);
		active = (bool)Deserialize(ref ztbs, active);
	}
}

public class fcPacket_ActiveObstacleListAck : fcPacketBase
{
	public long tmp1;
	public byte info_count;
	/// <summary>
	/// Both arrays have a fixed length of 10 and are read before info_count. The arrays are
	/// therefore always consumed in full, whatever count follows.
	/// </summary>
	public byte[] obstacle_indexs = new byte[10];
	public bool[] actives = new bool[10];

	public fcPacket_ActiveObstacleListAck()
	{
		type = 11040;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		// The preallocated array is what gets passed to Deserialize, so the field must not be null
		// or resized before ByteToPacket runs.
		obstacle_indexs = (byte[])Deserialize(ref ztbs, obstacle_indexs);
		actives = (bool[])Deserialize(ref ztbs, actives);
		// info_count comes last on the stream, after both arrays, even though it is declared
		// first.
		info_count = (byte)Deserialize(ref ztbs, info_count);
	}
}

public class fcPacket_WarpPositionAck : fcPacketBase
{
	public long tmp1;
	public ushort battle_uid;
	public float pos_x;
	public float pos_z;

	public fcPacket_WarpPositionAck()
	{
		type = 11041;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		battle_uid = (ushort)Deserialize(ref ztbs, battle_uid);
		pos_x = (float)Deserialize(ref ztbs, pos_x);
		pos_z = (float)Deserialize(ref ztbs, pos_z);
	}
}

public class fcPacket_BattleScoreReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	
	public fcPacket_BattleScoreReq()
	{
		type = 11042;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		return ztbs.Data;
	}
}

public class fcPacket_BattleScoreAck : fcPacketBase
{
	public long tmp1;
	public bool start;
	public bool end;
	public byte score_count;
	/// <summary>
	/// Starts with ten null slots; ByteToPacket replaces every slot with a new instance on each
	/// call, so earlier references from a previous parse are not updated.
	/// </summary>
	public BattleScore[] score = new BattleScore[10];

	public fcPacket_BattleScoreAck()
	{
		type = 11043;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		start = (bool)Deserialize(ref ztbs, start);
		end = (bool)Deserialize(ref ztbs, end);
		int i = 0;
		
		// The loop always runs ten times regardless of score_count. Each BattleScore reads its own
		// fields from the shared stream, so its layout sits between end and score_count.
		for(i = 0; i < 10; i++)
		{
			score[i] = new BattleScore();
			score[i].Deserialize(ref ztbs);
		}

		// score_count is read only after all ten entries; with score_count 3, for instance, ten
		// entries are still parsed first.
		score_count = (byte)Deserialize(ref ztbs, score_count);
	}
}

public class fcPacket_BattleZoneReturnReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	
	public fcPacket_BattleZoneReturnReq()
	{
		type = 11044;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		return ztbs.Data;
	}
}

public class fcPacket_BattleZoneRemainTimeAck : fcPacketBase
{
	public long tmp1;
	public float remian_time;
	
	public fcPacket_BattleZoneRemainTimeAck()
	{
		type = 11045;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		remian_time = (float)Deserialize(ref ztbs, remian_time);
	}
}

public class fcPacket_ActiveMapEventAck : fcPacketBase
{
	public long tmp1;
	public uint hash_code;
	public bool active;

	public fcPacket_ActiveMapEventAck()
	{
		type = 11046;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		hash_code = (uint)Deserialize(ref ztbs, hash_code);
		active = (bool)Deserialize(ref ztbs, active);
	}
}

public class fcPacket_ActiveMapEventListAck : fcPacketBase
{
	public long tmp1;
	public byte info_count;
	/// <summary>
	/// Fixed at 10 slots, like the obstacle list; both arrays are read in full before info_count.
	/// </summary>
	public uint[] map_event_hash = new uint[10];
	public bool[] actives = new bool[10];

	public fcPacket_ActiveMapEventListAck()
	{
		type = 11047;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		map_event_hash = (uint[])Deserialize(ref ztbs, map_event_hash);
		actives = (bool[])Deserialize(ref ztbs, actives);
		info_count = (byte)Deserialize(ref ztbs, info_count);
	}
}

public class fcPacket_BattleRunAck : fcPacketBase
{
	public long tmp1;

	public fcPacket_BattleRunAck()
	{
		type = 11048;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
	}
}

public class fcPacket_SetNormalPlayTimeAck : fcPacketBase
{
	public long tmp1;
	public float normal_play_time;

	public fcPacket_SetNormalPlayTimeAck()
	{
		type = 11049;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		normal_play_time = (float)Deserialize(ref ztbs, normal_play_time);
	}
}

public class fcPacket_NotifyUpdateTeamScoreAck : fcPacketBase
{
	public long tmp1;
	public int win_team_id;
	public bool is_process_score;
	/// <summary>
	/// Two team slots, read in the loop before win_team_id and is_process_score even though they
	/// are declared after them.
	/// </summary>
	public int[] team_score = new int[2];

	public fcPacket_NotifyUpdateTeamScoreAck()
	{
		type = 11050;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		int i = 0;

		// The fixed bound of 2 matches the array length; a longer array would still only have two
		// entries filled.
		for (i = 0; i < 2; i++)
		{
			team_score[i] = (int)Deserialize(ref ztbs, team_score[i]);
		}

		win_team_id = (int)Deserialize(ref ztbs, win_team_id);
		is_process_score = (bool)Deserialize(ref ztbs, is_process_score);
	}
}

public class fcPacket_NotifyFinishedDeathMatchAck : fcPacketBase
{
	public long tmp1;
	public int old_rating;
	public int new_rating;
	/// <summary>
	/// Two entries, read last after both ratings; the loop writes into the existing array rather
	/// than allocating a new one.
	/// </summary>
	public int[] team_hp_rates = new int[2];

	public fcPacket_NotifyFinishedDeathMatchAck()
	{
		type = 11051;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		old_rating = (int)Deserialize(ref ztbs, old_rating);
		new_rating = (int)Deserialize(ref ztbs, new_rating);
		
		int i = 0;
		
		for(i = 0; i < 2; i++)
		{
			team_hp_rates[i] = (int)Deserialize(ref ztbs, team_hp_rates[i]);
		}
	}
}

public class fcPacket_MoveDirectionReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	public float direction;
	
	public fcPacket_MoveDirectionReq()
	{
		type = 11052;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		Serialize(ref ztbs, direction);
		return ztbs.Data;
	}
}

public class fcPacket_SetBattleLocationPointReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	/// <summary>
	/// Written as a full int here and read as int in the matching ack, unlike the ushort battle_uid
	/// in WarpPositionAck and SetPotionInfoAck.
	/// </summary>
	public int battle_uid;

	public fcPacket_SetBattleLocationPointReq()
	{
		type = 11053;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		// battle_uid follows the tmp1/tmp2 pair, the same position payloads take in every battle
		// request.
		Serialize(ref ztbs, battle_uid);
		return ztbs.Data;
	}
}

public class fcPacket_SetBattleLocationPointAck : fcPacketBase
{
	public long tmp1;
	public int team_id;
	public int battle_uid;

	public fcPacket_SetBattleLocationPointAck()
	{
		type = 11054;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		team_id = (int)Deserialize(ref ztbs, team_id);
		battle_uid = (int)Deserialize(ref ztbs, battle_uid);
	}
}

public class fcPacket_FirstClearMissionRewardAck : fcPacketBase
{
	public long tmp1;
	public byte attach_type;
	/// <summary>
	/// attach_value and attach_cnt are both unsigned 32-bit values read after the single-byte
	/// attach_type.
	/// </summary>
	public uint attach_value;
	public uint attach_cnt;

	public fcPacket_FirstClearMissionRewardAck()
	{
		type = 11055;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp1 = (long)Deserialize(ref ztbs, tmp1);
		attach_type = (byte)Deserialize(ref ztbs, attach_type);
		attach_value = (uint)Deserialize(ref ztbs, attach_value);
		attach_cnt = (uint)Deserialize(ref ztbs, attach_cnt);
	}
}

public class fcPacket_StartRankingMatchReq : fcPacketBase
{
	public long tmp1;
	public short tmp2;
	public int mission_key;
	public int rank;

	public fcPacket_StartRankingMatchReq()
	{
		type = 11056;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp1);
		Serialize(ref ztbs, tmp2);
		// mission_key is written before rank; the peer reads them in this order.
		Serialize(ref ztbs, mission_key);
		Serialize(ref ztbs, rank);
		return ztbs.Data;
	}
}

//community packet

public class fcPacket_GetCommunityGatewayInfoReq : fcPacketBase
{
	/// <summary>
	/// Community packets use this lone unsigned tmp instead of the tmp1/tmp2 pair, and most of the
	/// later group packets carry neither.
	/// </summary>
	public uint tmp;

	public fcPacket_GetCommunityGatewayInfoReq()
	{
		type = 19104;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, tmp);
		return ztbs.Data;
	}
}

public class fcPacket_GetCommunityGatewayInfoAck : fcPacketBase
{
	public uint tmp;
	public byte result;
	public ushort port;
	/// <summary>
	/// A fixed 257-char buffer that is read before port, even though port is declared first.
	/// </summary>
	public char[] ip = new char[257];

	public fcPacket_GetCommunityGatewayInfoAck()
	{
		type = 19105;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		tmp = (uint)Deserialize(ref ztbs, tmp);
		result = (byte)Deserialize(ref ztbs, result);
		ip = (char[])Deserialize(ref ztbs, ip);
		port = (ushort)Deserialize(ref ztbs, port);
	}
}

public class fcPacket_RegisterToStringGroupReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 account_no;
	/// <summary>
	/// Fixed-length char buffers, 17 for names and 25 for group names, are passed whole to
	/// Serialize. Callers fill them in place so the lengths keep matching the buffers the ack side
	/// reads into.
	/// </summary>
	public char[] name = new char[17];
	public char[] old_group = new char[25];
	public bool move;
	public char[] group = new char[25];
	public byte group_no;
	public bool numbering;
	public bool enable_notification;

	public fcPacket_RegisterToStringGroupReq()
	{
		type = 19106;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, game_id);
		Serialize(ref ztbs, world_no);
		Serialize(ref ztbs, group_type);
		Serialize(ref ztbs, account_no);
		Serialize(ref ztbs, name);
		// old_group and move are written between name and group; the ack reads the same sequence
		// back.
		Serialize(ref ztbs, old_group);
		Serialize(ref ztbs, move);
		Serialize(ref ztbs, group);
		Serialize(ref ztbs, group_no);
		Serialize(ref ztbs, numbering);
		Serialize(ref ztbs, enable_notification);
		return ztbs.Data;
	}
}

public class fcPacket_RegisterToStringGroupAck : fcPacketBase
{
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 account_no;
	public char[] name = new char[17];
	public char[] old_group = new char[25];
	public bool move;
	public char[] group = new char[25];
	public byte group_no;
	/// <summary>
	/// count appears only in the ack, read after group_no and before enable_notification.
	/// </summary>
	public int count;
	public bool enable_notification;

	public fcPacket_RegisterToStringGroupAck()
	{
		type = 19107;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		result = (byte)Deserialize(ref ztbs, result);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		name = (char[])Deserialize(ref ztbs, name);
		old_group = (char[])Deserialize(ref ztbs, old_group);
		move = (bool)Deserialize(ref ztbs, move);
		group = (char[])Deserialize(ref ztbs, group);
		group_no = (byte)Deserialize(ref ztbs, group_no);
		count = (int)Deserialize(ref ztbs, count);
		enable_notification = (bool)Deserialize(ref ztbs, enable_notification);
	}

	/// <summary>
	/// Codes for the result byte. This variant has max_count (4), which the scalar-group enum
	/// lacks.
	/// </summary>
	public enum result_type
	{
		success								= 0,
		invalid_account						= 1,
		no_community_server					= 2,
		failed_to_register_to_community		= 3,
		max_count							= 4,
	};
}

public class fcPacket_RegisterToScalarGroupReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 account_no;
	public char[] name = new char[17];
	/// <summary>
	/// Scalar groups are identified by a long rather than a 25-char name, which is the only layout
	/// difference from the string-group request apart from the missing old_group, move, group_no
	/// and numbering fields.
	/// </summary>
	public long group;
	public bool enable_notification;

	public fcPacket_RegisterToScalarGroupReq()
	{
		type = 19108;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, game_id);
		Serialize(ref ztbs, world_no);
		Serialize(ref ztbs, group_type);
		Serialize(ref ztbs, account_no);
		Serialize(ref ztbs, name);
		Serialize(ref ztbs, group);
		Serialize(ref ztbs, enable_notification);
		return ztbs.Data;
	}
}

public class fcPacket_RegisterToScalarGroupAck : fcPacketBase
{
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 account_no;
	public char[] name = new char[17];
	public long group;
	public int count;
	public bool enable_notification;

	public fcPacket_RegisterToScalarGroupAck()
	{
		type = 19109;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		result = (byte)Deserialize(ref ztbs, result);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		name = (char[])Deserialize(ref ztbs, name);
		group = (long)Deserialize(ref ztbs, group);
		count = (int)Deserialize(ref ztbs, count);
		enable_notification = (bool)Deserialize(ref ztbs, enable_notification);
	}

	/// <summary>
	/// Holds codes 0 through 3 like the string-group enum but has no max_count, and it is declared
	/// without public, so it is private to this class.
	/// </summary>
	enum result_type
	{
		success								= 0,
		invalid_account						= 1,
		no_community_server					= 2,
		failed_to_register_to_community		= 3,
	};
}

public class fcPacket_NotifyRegisteredToStringGroupAck : fcPacketBase
{
	/// <summary>
	/// The notify acks begin with community_no instead of a result byte, then the game, world and
	/// group_type ints.
	/// </summary>
	public Int16 community_no;
	public int game_id;
	public int world_no;
	public int group_type;
	public char[] group = new char[25];
	public UInt64 account_no;
	public char[] name = new char[17];

	public fcPacket_NotifyRegisteredToStringGroupAck()
	{
		type = 19110;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		community_no = (Int16)Deserialize(ref ztbs, community_no);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		// Unlike the register request and ack, the group is read before account_no here and name
		// comes last.
		group = (char[])Deserialize(ref ztbs, group);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		name = (char[])Deserialize(ref ztbs, name);
	}
}

public class fcPacket_NotifyRegisteredToScalarGroupAck : fcPacketBase
{
	public Int16 community_no;
	public int game_id;
	public int world_no;
	public int group_type;
	public long group;
	public UInt64 account_no;
	public char[] name = new char[17];

	public fcPacket_NotifyRegisteredToScalarGroupAck()
	{
		type = 19111;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		community_no = (Int16)Deserialize(ref ztbs, community_no);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		group = (long)Deserialize(ref ztbs, group);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		name = (char[])Deserialize(ref ztbs, name);
	}
}

public class fcPacket_NotifyUnregisteredFromStringGroupAck : fcPacketBase
{
	public Int16 community_no;
	public int game_id;
	public int world_no;
	public int group_type;
	public char[] group = new char[25];
	public UInt64 account_no;
	public char[] name = new char[17];

	public fcPacket_NotifyUnregisteredFromStringGroupAck()
	{
		// The unregister notifications use ids 19117 and 19118, and their layout is identical to
		// the matching register notifications 19110 and 19111.
		type = 19117;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		community_no = (Int16)Deserialize(ref ztbs, community_no);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		group = (char[])Deserialize(ref ztbs, group);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		name = (char[])Deserialize(ref ztbs, name);
	}
}

public class fcPacket_NotifyUnregisteredFromScalarGroupAck : fcPacketBase
{
	public Int16 community_no;
	public int game_id;
	public int world_no;
	public int group_type;
	public long group;
	public UInt64 account_no;
	public char[] name = new char[17];

	public fcPacket_NotifyUnregisteredFromScalarGroupAck()
	{
		type = 19118;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		community_no = (Int16)Deserialize(ref ztbs, community_no);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		group = (long)Deserialize(ref ztbs, group);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		name = (char[])Deserialize(ref ztbs, name);
	}
}

public class fcPacket_EnableNotificationToStringGroupReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 account_no;
	public char[] group = new char[25];
	public bool enable_notification;

	public fcPacket_EnableNotificationToStringGroupReq()
	{
		type = 19119;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, game_id);
		Serialize(ref ztbs, world_no);
		Serialize(ref ztbs, group_type);
		// group is written before account_no, the reverse of RegisterToStringGroupReq, which
		// writes account_no first; the matching ack reads group first too.
		Serialize(ref ztbs, group);
		Serialize(ref ztbs, account_no);
		Serialize(ref ztbs, enable_notification);
		return ztbs.Data;
	}
}

public class fcPacket_EnableNotificationToStringGroupAck : fcPacketBase
{
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 account_no;
	public char[] group = new char[25];
	public bool enable_notification;

	public fcPacket_EnableNotificationToStringGroupAck()
	{
		type = 19120;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		result = (byte)Deserialize(ref ztbs, result);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		// Reads group then account_no, matching the request's order rather than the register
		// ack's.
		group = (char[])Deserialize(ref ztbs, group);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		enable_notification = (bool)Deserialize(ref ztbs, enable_notification);
	}

	/// <summary>
	/// Adds failed_to_enable_to_community_gateway (4) alongside the community failure (3).
	/// </summary>
	public enum result_type
	{
		success									= 0,
		invalid_account							= 1,
		no_community_server						= 2,
		failed_to_enable_to_community			= 3,
		failed_to_enable_to_community_gateway	= 4,
	};
}

public class fcPacket_EnableNotificationToScalarGroupReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public long group;
	public UInt64 account_no;
	public bool enable_notification;

	public fcPacket_EnableNotificationToScalarGroupReq()
	{
		type = 19121;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, game_id);
		Serialize(ref ztbs, world_no);
		Serialize(ref ztbs, group_type);
		// The scalar variant likewise puts the long group before account_no.
		Serialize(ref ztbs, group);
		Serialize(ref ztbs, account_no);
		Serialize(ref ztbs, enable_notification);
		return ztbs.Data;
	}
}

public class fcPacket_EnableNotificationToScalarGroupAck : fcPacketBase
{
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public long group;
	public UInt64 account_no;
	public bool enable_notification;

	public fcPacket_EnableNotificationToScalarGroupAck()
	{
		type = 19122;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		result = (byte)Deserialize(ref ztbs, result);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		group = (long)Deserialize(ref ztbs, group);
		account_no = (UInt64)Deserialize(ref ztbs, account_no);
		enable_notification = (bool)Deserialize(ref ztbs, enable_notification);
	}

	public enum result_type
	{
		success									= 0,
		invalid_account							= 1,
		no_community_server						= 2,
		failed_to_enable_to_community			= 3,
		failed_to_enable_to_community_gateway	= 4,
	};
}

public class fcPacket_UnicastStringReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 sender_account_no;
	public char[] sender_name = new char[17];
	public UInt64 sender_player_no;
	public char[] receiver_name = new char[17];
	public byte cast_type;
	/// <summary>
	/// The message buffer holds 65 chars and language 21; language is sent only in the request and
	/// the ack does not carry it back.
	/// </summary>
	public char[] message = new char[65];
	public char[] language = new char[21];

	public fcPacket_UnicastStringReq()
	{
		type = 19123;
	}

	public byte[] PacketToByte()
	{
		fcByteStream ztbs = new fcByteStream();
		Serialize(ref ztbs);
		Serialize(ref ztbs, game_id);
		Serialize(ref ztbs, world_no);
		Serialize(ref ztbs, group_type);
		Serialize(ref ztbs, sender_account_no);
		Serialize(ref ztbs, sender_name);
		Serialize(ref ztbs, sender_player_no);
		// Only the receiver's name is sent; the ack carries back receiver_account_no in addition.
		Serialize(ref ztbs, receiver_name);
		Serialize(ref ztbs, cast_type);
		Serialize(ref ztbs, message);
		Serialize(ref ztbs, language);
		return ztbs.Data;
	}
}

public class fcPacket_UnicastStringAck : fcPacketBase
{
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public UInt64 sender_account_no;
	public char[] sender_name = new char[17];
	public UInt64 sender_player_no;
	/// <summary>
	/// This field exists only in the ack and sits between sender_player_no and receiver_name, so
	/// inserting or removing it shifts every later read.
	/// </summary>
	public UInt64 receiver_account_no;
	public char[] receiver_name = new char[17];
	public byte cast_type;
	public char[] message = new char[65];

	public fcPacket_UnicastStringAck()
	{
		type = 19124;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream ztbs = new fcByteStream(data);
		Deserialize(ref ztbs);
		result = (byte)Deserialize(ref ztbs, result);
		game_id = (int)Deserialize(ref ztbs, game_id);
		world_no = (int)Deserialize(ref ztbs, world_no);
		group_type = (int)Deserialize(ref ztbs, group_type);
		sender_account_no = (UInt64)Deserialize(ref ztbs, sender_account_no);
		sender_name = (char[])Deserialize(ref ztbs, sender_name);
		sender_player_no = (UInt64)Deserialize(ref ztbs, sender_player_no);
		receiver_account_no = (UInt64)Deserialize(ref ztbs, receiver_account_no);
		receiver_name = (char[])Deserialize(ref ztbs, receiver_name);
		cast_type = (byte)Deserialize(ref ztbs, cast_type);
		// message is the last value read; the ack ends here without the language buffer the
		// request sent.
		message = (char[])Deserialize(ref ztbs, message);
	}

	/// <summary>
	/// Codes for the result byte: 0 success, 1 returning, 2 not_connected_account.
	/// </summary>
	public enum result_type
	{
		success						= 0,
		returning					= 1,
		not_connected_account		= 2,
	};
}
