/*
 * Defines the guild and guild-war messages. Each Req class turns its public fields into a byte
 * array with PacketToByte, and each Ack class fills its public fields from a received byte array
 * with ByteToPacket. Every such method follows one pattern: create an fcByteStream, run the
 * single-argument Serialize or Deserialize inherited from fcPacketBase, then handle the class's
 * own fields one at a time. The order of those calls is the wire format. Nested records such as
 * GuildInfo and GuildWarMember read themselves from the same stream, continuing where the previous
 * field stopped. Each constructor sets the inherited type field to a number that no other class
 * here uses.
 */
using System;

/// <summary>
/// Reply to guild creation: result holds a result_type code stored as a byte, and guild_no and
/// join_limit_remain_time_seconds follow it on the wire.
/// </summary>
public class fcPacket_CreateGuildAck : fcPacketBase
{
	/// <summary>
	/// Names with the service_ prefix use multiples of ten and names with the gameplay_ prefix use
	/// 1 through 8, skipping 7, so the two groups never share a number; name_filtered sits at 40
	/// among the tens, and the two query failures are the only negative codes.
	/// </summary>
	public enum result_type : int {
		service_query_failed = -10, /// 서비스 DB 쿼리 실패(database error)
		gameplay_query_failed = -1, /// 게임플레이 DB 쿼리 실패(database error)
		succsss = 0,	/// 성공
		service_invalid_player = 10, /// 서비스 DB에서 플레이어를 찾을 수 없음
		service_name_exist_already = 20, /// 길드 이름이 이미 존재 함
		service_internal_db_error = 30, /// 알 수 없는 오류
		name_filtered = 40, /// 부적절한 길드 이름
		gameplay_invalid_player = 1,	/// 유효하지 않은 플레이어임(게임플레이 db에 없는 플레이어임)
		gameplay_player_joined_other_guild_already = 2,	/// 이미 다른 길드에 가입된 상태임(길드 생성 요청시 탈퇴되지 않은 상태인 경우)
		gameplay_name_exist_already = 3,	/// 이미 존재하는 길드 이름임
		gameplay_update_gold_faild = 4,	/// 골드 차감 실패(유저 골드 갱신 실패)
		gameplay_internal_db_error = 5,	/// 알 수 없는 DB 오류
		gameplay_internal_db_error2 = 6,	/// 알 수 없는 DB 오류(service db는 문제가 없으나 gameplay db에 존재하거나 지려진 길드가 있는 경우)
		gameplay_join_guild_limit_time = 8 /// 길드 탈퇴 후 아직 가입 제한 시간(6시간)이 지나지 않은 경우
	}
	/// <summary>
	/// Every class in this document begins its own fields with this 64-bit tmp1, handled
	/// immediately after the base portion.
	/// </summary>
	public ulong tmp1;
	public byte result;
	public Int64 guild_no;
	public Int32 join_limit_remain_time_seconds;
	
	public fcPacket_CreateGuildAck() { type = 19308; }

	/// <summary>
	/// Reads in declaration order. The sender must have written tmp1, result, guild_no and
	/// join_limit_remain_time_seconds in exactly this order, because each Deserialize call
	/// continues from where the previous one stopped on the shared stream.
	/// </summary>
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		// Consumes the base portion first so that the reads below start at tmp1; dropping this
		// call would shift every following value.
		Deserialize(ref stream);
		
		// The current field value is passed in, and the returned object is cast back to the
		// field's own type; the same idiom repeats for every scalar field in the file.
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		guild_no = (Int64) Deserialize(ref stream, guild_no);
		join_limit_remain_time_seconds = (Int32) Deserialize(ref stream, join_limit_remain_time_seconds);
	}
}

/// <summary>
/// Asks to join the guild named by guild_no with a short message; like every Req class here, tmp2
/// is written between tmp1 and the payload.
/// </summary>
public class fcPacket_RequestToJoinGuildReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public Int64 guild_no;
	/// <summary>
	/// A 65-element buffer; text shorter than that leaves the remaining elements at '\0', the
	/// default char value, and the array is handed to Serialize as it stands.
	/// </summary>
	public char[] message = new char[65];
	
	public fcPacket_RequestToJoinGuildReq() { type = 19309; }
	
	/// <summary>
	/// Each call starts from a new empty stream, writes the base portion, then tmp1, tmp2, guild_no
	/// and message, and returns the stream's Data; the receiver must read in that same order.
	/// </summary>
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		// Must run before the field writes, because the receiving side's Deserialize(ref stream)
		// expects the base portion ahead of tmp1.
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);
		Serialize(ref stream, message);

		return stream.Data;
	}
}

/// <summary>
/// Reply to a join request; its layout matches fcPacket_CreateGuildAck field for field (tmp1, byte
/// result, Int64 guild_no, Int32 seconds), though its result codes differ.
/// </summary>
public class fcPacket_RequestToJoinGuildAck : fcPacketBase
{
	/// <summary>
	/// Values run from -1, then 0 through 8 with none skipped.
	/// </summary>
	public enum result_type : int {
		query_failed = -1, /// db 쿼리 실패
		success = 0,	/// 성공
		not_exist_guild = 1, /// 길드가 존재하지 않음
		not_exist_player = 2, /// 캐릭터가 존재하지 않음
		joined_other_guild_already = 3,	/// 가입 하고자 하는 캐릭터가 이미 다른 길드에 가입된 상태임
		requested_to_join_guild_already = 4,	/// 캐릭터가 이미 해당 길드에 가입을 요청 했음
		denied_by_guild_condition = 5,	/// 길드 가입 조건 불충족(길드 레벨, 유저 레벨)
		internal_db_error = 6, /// db 에러
		join_guild_limit_time = 7, /// 가입제한 시간이 지나지 않음
		max_guild_member_count = 8	/// 길드 멤버 인원 초과
	}
	public ulong tmp1;
	public byte result;
	public Int64 guild_no;
	public Int32 join_guild_limit_time_seconds;
	
	public fcPacket_RequestToJoinGuildAck() { type = 19310; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		guild_no = (Int64) Deserialize(ref stream, guild_no);
		join_guild_limit_time_seconds = (Int32) Deserialize(ref stream, join_guild_limit_time_seconds);
	}
}

/// <summary>
/// Names the applicant to accept by the UInt64 accept_player_no; the reply class below carries a
/// field of the same name and type after result.
/// </summary>
public class fcPacket_AcceptRequestToJoinGuildReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public UInt64 accept_player_no;
	
	public fcPacket_AcceptRequestToJoinGuildReq() { type = 19311; }
	
	/// <summary>
	/// Writes tmp1, tmp2 and accept_player_no after the base portion and returns the resulting
	/// bytes.
	/// </summary>
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, accept_player_no);

		return stream.Data;
	}
}

/// <summary>
/// Reads tmp1, result and accept_player_no in that order.
/// </summary>
public class fcPacket_AcceptRequestToJoinGuildAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public UInt64 accept_player_no;
	
	public fcPacket_AcceptRequestToJoinGuildAck() { type = 19312; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		accept_player_no = (UInt64) Deserialize(ref stream, accept_player_no);
	}
}

/// <summary>
/// Names the member leaving the guild by quit_player_no; its shape mirrors the accept request
/// above.
/// </summary>
public class fcPacket_QuitGuildReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public UInt64 quit_player_no;
	
	public fcPacket_QuitGuildReq() { type = 19313; }
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, quit_player_no);

		return stream.Data;
	}
}

/// <summary>
/// Mirrors fcPacket_AcceptRequestToJoinGuildAck: result first, then the player number.
/// </summary>
public class fcPacket_QuitGuildAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public UInt64 quit_player_no;
	
	public fcPacket_QuitGuildAck() { type = 19314; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		quit_player_no = (UInt64)Deserialize(ref stream, quit_player_no);
	}
}


/// <summary>
/// Carries only tmp1 and tmp2 after the base portion; no guild number is written.
/// </summary>
public class fcPacket_DeleteGuildReq : fcPacketBase
{
	
	public ulong tmp1;
	public UInt16 tmp2;
	public fcPacket_DeleteGuildReq() { type = 19315; }
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

		return stream.Data;
	}
}

/// <summary>
/// guild_no is declared and read before result here, unlike the other replies in this document.
/// </summary>
public class fcPacket_DeleteGuildAck : fcPacketBase
{
	public ulong tmp1;
	public UInt64 guild_no;
	public byte result;

	public fcPacket_DeleteGuildAck() { type = 19316; }
	
	/// <summary>
	/// Because guild_no is read ahead of result, the sender must write those two fields in that
	/// order; swapping these lines would misread both values.
	/// </summary>
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		guild_no = (UInt64) Deserialize(ref stream, guild_no);
		result = (byte) Deserialize(ref stream, result);
	}
}

/// <summary>
/// Requests information about the guild identified by guild_no.
/// </summary>
public class fcPacket_GetGuildInfoReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public Int64 guild_no;
	
	public fcPacket_GetGuildInfoReq() { type = 19317; }
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);

		return stream.Data;
	}
}

/// <summary>
/// Reply whose body after result is a whole GuildInfo record.
/// </summary>
public class fcPacket_GetGuildInfoAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	/// <summary>
	/// Created once with the packet; ByteToPacket refills this same object rather than making a new
	/// one.
	/// </summary>
	public GuildInfo guild_info = new GuildInfo();

	public fcPacket_GetGuildInfoAck() { type = 19318; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (ulong)Deserialize(ref stream, tmp1);
		result = (byte)Deserialize(ref stream, result);
		// Hands the rest of the stream to GuildInfo, which continues immediately after result.
		guild_info.Deserialize(ref stream);
	}
}

/// <summary>
/// Carries a guild number followed by a GuildSymbol record, read from the same stream.
/// </summary>
public class fcPacket_GetGuildSymbolAck : fcPacketBase
{
	public ulong tmp1;
	public Int64 guild_no;
	public GuildSymbol guild_symbol = new GuildSymbol();

	public fcPacket_GetGuildSymbolAck() { type = 19319; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (ulong)Deserialize(ref stream, tmp1);
		guild_no = (Int64)Deserialize(ref stream, guild_no);
		guild_symbol.Deserialize(ref stream);
	}
}

/// <summary>
/// List reply with start and end flags and guild_member_count, followed by a fixed block of five
/// GuildMemberInfo records.
/// </summary>
public class fcPacket_GetGuildMemberListAck : fcPacketBase
{
	public ulong tmp1;
	public Int64 guild_no;
	public bool start;
	public bool end;
	public Int32 guild_member_count;
	public GuildMemberInfo[] guild_member_infos = new GuildMemberInfo[5];
	
	/// <summary>
	/// Fills all five slots so that ByteToPacket can call Deserialize on each without a null check;
	/// the array size and both loop bounds of 5 must stay equal.
	/// </summary>
	public fcPacket_GetGuildMemberListAck() { type = 19320;
		for(int i=0; i<5; ++i)
			guild_member_infos[i] = new GuildMemberInfo();
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (ulong)Deserialize(ref stream, tmp1);
		guild_no = (Int64)Deserialize(ref stream, guild_no);
		start = (bool)Deserialize(ref stream, start);
		end = (bool)Deserialize(ref stream, end);
		guild_member_count = (Int32)Deserialize(ref stream, guild_member_count);
		// Always reads exactly five records, whatever guild_member_count holds; for example, a
		// count of 2 still consumes five records, so the sender must write five.
		for(int i=0; i<5; ++i)
			guild_member_infos[i].Deserialize(ref stream);
	}
}


/// <summary>
/// Sets grade for the member given by grade_player_no; grade is written last, as a single byte.
/// </summary>
public class fcPacket_SetGuildMemberGradeReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public UInt64 grade_player_no;
	public byte grade;
	public fcPacket_SetGuildMemberGradeReq() { type = 19321; }
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, grade_player_no);
		Serialize(ref stream, grade);

		return stream.Data;
	}
}

/// <summary>
/// Reads result, then grade_player_no and grade, so the caller learns which member and grade the
/// result refers to.
/// </summary>
public class fcPacket_SetGuildMemberGradeAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public UInt64 grade_player_no;
	public byte grade;
	
	public fcPacket_SetGuildMemberGradeAck() { type = 19322; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		grade_player_no = (UInt64)Deserialize(ref stream, grade_player_no);
		grade = (byte)Deserialize(ref stream, grade);
	}
}

/// <summary>
/// Names the member to receive the master role by new_master_player_no.
/// </summary>
public class fcPacket_HandOverGuildMasterReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public UInt64 new_master_player_no;
	public fcPacket_HandOverGuildMasterReq() { type = 19323; }
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, new_master_player_no);

		return stream.Data;
	}
}

/// <summary>
/// Reads result followed by the new master's player number.
/// </summary>
public class fcPacket_HandOverGuildMasterAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public UInt64 new_master_player_no;
	public fcPacket_HandOverGuildMasterAck() { type = 19324; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		new_master_player_no = (UInt64) Deserialize(ref stream, new_master_player_no);
	}
}

/// <summary>
/// Updates guild settings: join_type, acceptable_leader_hero_level and a four-entry symbol array.
/// </summary>
public class fcPacket_SetGuildInfoReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public Int64 guild_no;
	public byte join_type;
	public Int16 acceptable_leader_hero_level;
	/// <summary>
	/// Four Int16 values, all zero until set.
	/// </summary>
	public Int16[] symbol = new Int16[4];
	public fcPacket_SetGuildInfoReq() { type = 19325; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);
		// Wire order differs from declaration order: symbol goes out before join_type and
		// acceptable_leader_hero_level, and the receiver depends on this write order, not on how
		// the fields are declared.
		Serialize(ref stream, symbol);
		Serialize(ref stream, join_type);
		Serialize(ref stream, acceptable_leader_hero_level);

		return stream.Data;
	}
}

/// <summary>
/// Carries only tmp1 and result.
/// </summary>
public class fcPacket_SetGuildInfoAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public fcPacket_SetGuildInfoAck() { type = 19326; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
	}
}

/// <summary>
/// Carries only tmp1 and tmp2; the reply below delivers the pending join requests.
/// </summary>
public class fcPacket_GetRequestsToJoinGuildReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;

	public fcPacket_GetRequestsToJoinGuildReq() { type = 19327; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

		return stream.Data;
	}
}

/// <summary>
/// Same shape as the member list reply, but without guild_no: flags, request_count, then five
/// GuildRequestsToJoin records.
/// </summary>
public class fcPacket_GetRequestsToJoinGuildAck : fcPacketBase
{
	public ulong tmp1;
	public bool start;
	public bool end;
	public Int32 request_count;
	public GuildRequestsToJoin[] requests = new GuildRequestsToJoin[5];
	
	/// <summary>
	/// Creates all five slots up front so the loop in ByteToPacket can call Deserialize on each
	/// one.
	/// </summary>
	public fcPacket_GetRequestsToJoinGuildAck() { type = 19328;
		for(int i=0; i<5; ++i)
			requests[i] = new GuildRequestsToJoin();
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (ulong)Deserialize(ref stream, tmp1);
		start = (bool)Deserialize(ref stream, start);
		end = (bool)Deserialize(ref stream, end);
		request_count = (Int32)Deserialize(ref stream, request_count);
		// Reads five records on every call, independent of request_count.
		for(int i=0; i<5; ++i)
			requests[i].Deserialize(ref stream);
	}
}

/// <summary>
/// Names the applicant to turn down by reject_player_no.
/// </summary>
public class fcPacket_RejectRequestToJoinGuildReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public UInt64 reject_player_no;

	public fcPacket_RejectRequestToJoinGuildReq() { type = 19329; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, reject_player_no);

		return stream.Data;
	}
}

/// <summary>
/// Reads result, then reject_player_no.
/// </summary>
public class fcPacket_RejectRequestToJoinGuildAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public UInt64 reject_player_no;

	public fcPacket_RejectRequestToJoinGuildAck() { type = 19330; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		reject_player_no = (UInt64)Deserialize(ref stream, reject_player_no);
	}
}

/// <summary>
/// Sends a 101-character introduction buffer; unused trailing elements stay '\0'.
/// </summary>
public class fcPacket_SetGuildIntroductionReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public char[] introduction = new char[101];
	public fcPacket_SetGuildIntroductionReq() { type = 19331; }
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, introduction);

		return stream.Data;
	}
}

/// <summary>
/// Reply that echoes an introduction array after result.
/// </summary>
public class fcPacket_SetGuildIntroductionAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public char[] introduction = new char[101];
	public fcPacket_SetGuildIntroductionAck() { type = 19332; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		// The returned array is assigned back to introduction, so after this call the field holds
		// whatever array Deserialize returned; a reference taken earlier sees the new text only if
		// Deserialize filled that same array.
		introduction = (char[])Deserialize(ref stream, introduction);
	}
}

/// <summary>
/// Sends a 101-character notice buffer after tmp2.
/// </summary>
public class fcPacket_SetGuildNoticeReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public char[] notice = new char[101];
	public fcPacket_SetGuildNoticeReq() { type = 19333; }
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, notice);

		return stream.Data;
	}
}

public class fcPacket_SetGuildNoticeAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public char[] notice = new char[101];
	public fcPacket_SetGuildNoticeAck() { type = 19334; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (ulong)Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		// As with the introduction reply, notice is replaced by the array Deserialize returns.
		notice = (char[])Deserialize(ref stream, notice);
	}
}

/// <summary>
/// Sends a single bool, united, as its payload.
/// </summary>
public class fcPacket_SetGuildNationCodeReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public bool united;
	public fcPacket_SetGuildNationCodeReq() { type = 19335; }
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, united);

		return stream.Data;
	}
}

/// <summary>
/// The reply carries a UInt32 nation_code after result, not an echo of the bool that was sent.
/// </summary>
public class fcPacket_SetGuildNationCodeAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public UInt32 nation_code;
	public fcPacket_SetGuildNationCodeAck() { type = 19336; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		result = (byte) Deserialize(ref stream, result);
		nation_code = (UInt32)Deserialize(ref stream, nation_code);
	}
}

/// <summary>
/// Reads one bool, new_request, after tmp1.
/// </summary>
public class fcPacket_GetNewRequestToJoinGuildAck : fcPacketBase
{
	public ulong tmp1;
	public bool new_request;
	public fcPacket_GetNewRequestToJoinGuildAck() { type = 19337; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (ulong)Deserialize(ref stream, tmp1);
		new_request = (bool)Deserialize(ref stream, new_request);
	}
}

/// <summary>
/// Carries only tmp1 and tmp2.
/// </summary>
public class fcPacket_GuildLevelUpReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;

	public fcPacket_GuildLevelUpReq() { type = 19338; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

		return stream.Data;
	}
}

/// <summary>
/// Reads ret_level as UInt16, then ret_point as uint.
/// </summary>
public class fcPacket_GuildLevelUpAck : fcPacketBase
{
	public ulong tmp1;
	public UInt16 ret_level;
	public uint ret_point;
	public fcPacket_GuildLevelUpAck() { type = 19339; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		ret_level = (UInt16) Deserialize(ref stream, ret_level);
		ret_point = (uint) Deserialize(ref stream, ret_point);
	}
}

/// <summary>
/// Carries only tmp1 and tmp2.
/// </summary>
public class fcPacket_GuildSkillListReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;

	public fcPacket_GuildSkillListReq() { type = 19340; }
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

		return stream.Data;
	}
}

/// <summary>
/// List reply for guild skills with flags, five GuildSkillInfo records, and a byte skill_count.
/// </summary>
public class fcPacket_GuildSkillListAck : fcPacketBase
{
	public ulong tmp1;
	public Int64 guild_no;
	public bool start;
	public bool end;
	public byte skill_count;
	public GuildSkillInfo[] skill_infos = new GuildSkillInfo[5];
	/// <summary>
	/// Unlike the other list replies, the constructor leaves all five skill_infos entries null;
	/// they exist only after ByteToPacket has run.
	/// </summary>
	public fcPacket_GuildSkillListAck() { type = 19341; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		guild_no = (Int64) Deserialize(ref stream, guild_no);
		start = (bool) Deserialize(ref stream, start);
		end = (bool) Deserialize(ref stream, end);
		
		// Creates new GuildSkillInfo objects on every call, so a reference taken from an earlier
		// call keeps the old values.
		for(int i=0; i<5; ++i)
		{
			skill_infos[i] = new GuildSkillInfo();
			skill_infos[i].Deserialize(ref stream);
		}
		
		// skill_count comes after the five records on the wire, whereas the other list replies
		// read their count before the records.
		skill_count = (byte) Deserialize(ref stream, skill_count);
	}
}

/// <summary>
/// Sends skill_key after tmp1 and tmp2.
/// </summary>
public class fcPacket_GuildSkillLevelUpReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public int skill_key;

	public fcPacket_GuildSkillLevelUpReq() { type = 19342; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, skill_key);

		return stream.Data;
	}
}

/// <summary>
/// Reads skill_key, then ret_level and ret_point.
/// </summary>
public class fcPacket_GuildSkillLevelUpAck : fcPacketBase
{
	public ulong tmp1;
	public uint skill_key;
	public UInt16 ret_level;
	public uint ret_point;

	public fcPacket_GuildSkillLevelUpAck() { type = 19343; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);
		
		tmp1 = (UInt64) Deserialize(ref stream, tmp1);
		skill_key = (uint) Deserialize(ref stream, skill_key);
		ret_level = (UInt16) Deserialize(ref stream, ret_level);
		ret_point = (uint) Deserialize(ref stream, ret_point);
	}
}

/// <summary>
/// Carries only tmp1 and an Int16 tmp2; no player number is sent.
/// </summary>
public class fcPacket_TakeOverGuildMasterReq : fcPacketBase
{
	public ulong tmp1;
	public Int16 tmp2;
	public fcPacket_TakeOverGuildMasterReq() { type = 19344; }
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);

		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

		return stream.Data;
	}
}

/// <summary>
/// Reads tmp1 and result.
/// </summary>
public class fcPacket_TakeOverGuildMasterAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public fcPacket_TakeOverGuildMasterAck() { type = 19345; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		result = (byte)Deserialize(ref stream, result);
	}
}

/// <summary>
/// Requests guild war information for guild_no; the classes numbered 20801 through 20805 that
/// follow carry that kind of information in different layouts.
/// </summary>
public class fcPacket_GetGuildWarInfoReq : fcPacketBase
{
	public ulong tmp1;
	public UInt16 tmp2;
	public Int64 guild_no;

	public fcPacket_GetGuildWarInfoReq() { type = 20800; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);

		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);

		return stream.Data;
	}
}

/// <summary>
/// Reads only tmp1 after the base portion.
/// </summary>
public class fcPacket_GetGuildWarInfoNoneAck : fcPacketBase
{
	public ulong tmp1;

	public fcPacket_GetGuildWarInfoNoneAck() { type = 20801; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
	}
}

/// <summary>
/// Reads continent_key and time_key after tmp1.
/// </summary>
public class fcPacket_GetGuildWarInfoQueuedAck : fcPacketBase
{
	public ulong tmp1;
	public Int32 continent_key;
	public Int32 time_key;

	public fcPacket_GetGuildWarInfoQueuedAck() { type = 20802; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		continent_key = (Int32)Deserialize(ref stream, continent_key);
		time_key = (Int32)Deserialize(ref stream, time_key);
	}
}

/// <summary>
/// Extends the queued layout with remain_time_seconds, match_no, an opponent record and two buff
/// records, read in that order.
/// </summary>
public class fcPacket_GetGuildWarInfoMatchedAck : fcPacketBase
{
	public ulong tmp1;
	public Int32 continent_key;
	public Int32 time_key;
	public Int64 remain_time_seconds;
	public UInt64 match_no;
	public GuildWarOpponent opponent = new GuildWarOpponent();
	public GuildWarBuffInfo[] buff_info = new GuildWarBuffInfo[2];

	/// <summary>
	/// Creates both buff_info slots so the read loop never meets null; the array size and both loop
	/// bounds of 2 must agree.
	/// </summary>
	public fcPacket_GetGuildWarInfoMatchedAck() { type = 20803;
		for(int i = 0; i < 2; ++i)
			buff_info[i] = new GuildWarBuffInfo();
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		continent_key = (Int32)Deserialize(ref stream, continent_key);
		time_key = (Int32)Deserialize(ref stream, time_key);
		remain_time_seconds = (Int64)Deserialize(ref stream, remain_time_seconds);
		match_no = (UInt64)Deserialize(ref stream, match_no);
		// The opponent record reads itself from the stream before the two buff records.
		opponent.Deserialize(ref stream);

		for(int i = 0; i < 2; ++i)
			buff_info[i].Deserialize(ref stream);
	}
}

/// <summary>
/// Same prefix as the matched reply, except that past_time_seconds takes the place of
/// remain_time_seconds and there is no match_no; two battle_info records follow the opponent.
/// </summary>
public class fcPacket_GetGuildWarInfoBattleAck : fcPacketBase
{
	public ulong tmp1;
	public Int32 continent_key;
	public Int32 time_key;
	public Int64 past_time_seconds;
	public GuildWarOpponent opponent = new GuildWarOpponent();
	public GuildWarBattleInfo[] battle_info = new GuildWarBattleInfo[2];

	/// <summary>
	/// Creates both battle_info slots up front so ByteToPacket can fill them in place.
	/// </summary>
	public fcPacket_GetGuildWarInfoBattleAck() { type = 20804;
		for(int i = 0; i < 2; ++i)
			battle_info[i] = new GuildWarBattleInfo();
	}
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		continent_key = (Int32)Deserialize(ref stream, continent_key);
		time_key = (Int32)Deserialize(ref stream, time_key);
		past_time_seconds = (Int64)Deserialize(ref stream, past_time_seconds);
		opponent.Deserialize(ref stream);

		for(int i = 0; i < 2; ++i)
			battle_info[i].Deserialize(ref stream);
	}
}

/// <summary>
/// Carries guild_no, guild_war_member_count and a fixed block of ten GuildWarMember records.
/// </summary>
public class fcPacket_GetGuildWarInfoBattleMembersAck : fcPacketBase
{
	public ulong tmp1;
	public Int64 guild_no;
	public Int32 guild_war_member_count;
	public GuildWarMember[] guild_war_members = new GuildWarMember[10];

	/// <summary>
	/// Fills all ten slots; this count of 10 must match the read loop below.
	/// </summary>
	public fcPacket_GetGuildWarInfoBattleMembersAck() { type = 20805;
		for(int i = 0; i < 10; ++i)
			guild_war_members[i] = new GuildWarMember();
	}
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		guild_no = (Int64)Deserialize(ref stream, guild_no);
		guild_war_member_count = (Int32)Deserialize(ref stream, guild_war_member_count);

		// Reads all ten records regardless of guild_war_member_count.
		for(int i = 0; i < 10; ++i)
			guild_war_members[i].Deserialize(ref stream);
	}
}



/// <summary>
/// Requests war entry for guild_no, with continent_key and time_key written after it.
/// </summary>
public class fcPacket_RequestGuildWarReq : fcPacketBase
{
	public ulong tmp1;
	public Int16 tmp2;
	public Int64 guild_no;
	public Int32 continent_key;
	public Int32 time_key;

	public fcPacket_RequestGuildWarReq() { type = 20806; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);

		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);
		Serialize(ref stream, continent_key);
		Serialize(ref stream, time_key);

		return stream.Data;
	}
}

/// <summary>
/// Reads result, then guild_no, content_key, time_key and result_guild_point, in that order.
/// </summary>
public class fcPacket_RequestGuildWarAck : fcPacketBase
{
	public enum result_type : int {
		success = 0,
		processing = -2
	}
	
	public ulong tmp1;
	public byte result;
	public Int64 guild_no;
	public Int32 content_key;
	public Int32 time_key;
	public Int32 result_guild_point;

	public fcPacket_RequestGuildWarAck() { type = 20807; }

	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		result = (byte)Deserialize(ref stream, result);
		guild_no = (Int64)Deserialize(ref stream, guild_no);
		content_key = (Int32)Deserialize(ref stream, content_key);
		time_key = (Int32)Deserialize(ref stream, time_key);
		result_guild_point = (Int32)Deserialize(ref stream, result_guild_point);
	}
}

/// <summary>
/// Cancels the war entry for guild_no.
/// </summary>
public class fcPacket_CancelGuildWarReq : fcPacketBase
{
	public ulong tmp1;
	public Int16 tmp2;
	public Int64 guild_no;

	public fcPacket_CancelGuildWarReq() { type = 20808; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);

		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);

		return stream.Data;
	}
}

/// <summary>
/// Reads result, guild_no and result_guild_point; there are no continent or time keys in this
/// reply.
/// </summary>
public class fcPacket_CancelGuildWarAck : fcPacketBase
{
	public enum result_type : int {
		success = 0,
		processing = -2
	}

	public ulong tmp1;
	public byte result;
	public Int64 guild_no;
	public Int32 result_guild_point;

	public fcPacket_CancelGuildWarAck() { type = 20809; }
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		result = (byte)Deserialize(ref stream, result);
		guild_no = (Int64)Deserialize(ref stream, guild_no);
		result_guild_point = (Int32)Deserialize(ref stream, result_guild_point);
	}
}

/// <summary>
/// Requests the war member list for guild_no.
/// </summary>
public class fcPacket_GetGuildWarMembersReq : fcPacketBase
{
	public ulong tmp1;
	public Int16 tmp2;
	public Int64 guild_no;

	public fcPacket_GetGuildWarMembersReq() { type = 20810; }

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);

		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, guild_no);

		return stream.Data;
	}
}

/// <summary>
/// List reply with flags, member_count and five GuildWarMember records.
/// </summary>
public class fcPacket_GetGuildWarMembersAck : fcPacketBase
{
	public ulong tmp1;
	public bool start;
	public bool end;
	public Int32 member_count;
	public GuildWarMember[] members = new GuildWarMember[5];

	/// <summary>
	/// Creates all five members so that the read loop can fill each one.
	/// </summary>
	public fcPacket_GetGuildWarMembersAck() { type = 20811;
		for(int i = 0; i < 5; ++i)
			members[i] = new GuildWarMember();
	}
	
	public void ByteToPacket(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data);
		Deserialize(ref stream);

		tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		start = (bool)Deserialize(ref stream, start);
		end = (bool)Deserialize(ref stream, end);
		member_count = (Int32) Deserialize(ref stream, member_count);

		// Reads five records every time, whatever member_count holds.
		for(int i = 0; i < 5; ++i)
			members[i].Deserialize(ref stream);
	}
}
