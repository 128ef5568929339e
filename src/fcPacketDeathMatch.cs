using System.Net.Sockets;

///////////////////////////////////////////////////
// DO NOT MODIFY BECAUSE WE WILL OVERWRITE IT!!! //
///////////////////////////////////////////////////

public class fcPacket_CreateDeathMatchPartyReq:fcPacketBase
{
	public ulong		tmp1;
	/// <summary>
	/// tmp2 is a signed short here, while the buddy and guild requests use ushort. The width is the
	/// same two bytes either way.
	/// </summary>
	public short		tmp2;
	public DeathMatchPartyPlayerInfo party_player_info = new DeathMatchPartyPlayerInfo();

	public fcPacket_CreateDeathMatchPartyReq()
	{
		type = (uint)PACKETID.CREATE_DEATH_MATCH_PARTY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		// Nested info is written through its own Serialize after the header fields. Its internal
		// layout must match the server.
		party_player_info.Serialize(ref stream);
		return stream.Data;
	}
}

public	class	fcPacket_CreateDeathMatchPartyAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;																// 생성 결과 (enum result_type 참조)
	public ulong		party_no;															// 데스매치 파티 번호

	public fcPacket_CreateDeathMatchPartyAck()
	{
		type = (uint)PACKETID.CREATE_DEATH_MATCH_PARTY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 party_no = (ulong)Deserialize(ref stream, party_no);
	}

	/// <summary>
	/// The wire value is a byte. Cast result to this enum to compare. invalid_party_no means the
	/// caller should retry with a different party number.
	/// </summary>
	public enum result_type:int
	{
		success = 0,						// 성공
		failed_to_create_party = 1,			// 생성 실패
		invalid_party_no = 2				// 유효하지 않은 파티 번호 (다른 파티번호로 재시도를 바람)
	}
}

public class fcPacket_GetDeathMatchPartyPlayersReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;
	public ulong		party_no;															// 데스매치 파티 번호

	public fcPacket_GetDeathMatchPartyPlayersReq()
	{
		type = (uint)PACKETID.GET_DEATH_MATCH_PARTY_PLAYERS_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, party_no);
		return stream.Data;
	}
}

public class fcPacket_GetDeathMatchPartyPlayersAck:fcPacketBase
{
	public ulong		tmp1;
	public DeathMatchPartyInfo party_info = new DeathMatchPartyInfo();						// 데스매치 파티에 참여한 플레이어들의 정보

	public fcPacket_GetDeathMatchPartyPlayersAck()
	{
		type = (uint)PACKETID.GET_DEATH_MATCH_PARTY_PLAYERS_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 // party_info is reused across calls and filled in place. A fresh instance is not created
		 // per packet.
		 party_info.Deserialize(ref stream);
	}
}

// 데스매치 파티에 다른 플레이어를 하위 클라이언트를 통해 추가
public class fcPacket_AddDeathMatchPartyPlayerReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;
	public ulong		party_no;															// 데스매치 파티 번호
	public DeathMatchPartyPlayerInfo party_player_info = new DeathMatchPartyPlayerInfo();	// 하위 클라이언트를 통해 추가될 플레이어 정보

	public fcPacket_AddDeathMatchPartyPlayerReq()
	{
		type = (uint)PACKETID.ADD_DEATH_MATCH_PARTY_PLAYER_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, party_no);
		party_player_info.Serialize(ref stream);
		return stream.Data;
	}
}

public class fcPacket_AddDeathMatchPartyPlayerAck:fcPacketBase
{
	public ulong		tmp1;
	public ulong		party_no;															// 데스매치 파티 번호
	public DeathMatchPartyPlayerInfo party_player_info = new DeathMatchPartyPlayerInfo();	// 추가된 플레이어 정보

	public fcPacket_AddDeathMatchPartyPlayerAck()
	{
		type = (uint)PACKETID.ADD_DEATH_MATCH_PARTY_PLAYER_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 party_no = (ulong)Deserialize(ref stream, party_no);
		 party_player_info.Deserialize(ref stream);
	}
}

// 데스매치 파티에서 플레이어를 하위 클라이언트를 통해 제거
public class fcPacket_RemoveDeathMatchPartyPlayerReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;
	public ulong		party_no;															// 데스매치 파티 번호
	/// <summary>
	/// Despite the name, this byte is the removal reason sent by the client. The values are listed
	/// in the field comment.
	/// </summary>
	public byte		result;																// 결과 코드 (0 : 스스로 탈퇴, 1 : 방장이 강퇴, 2 : 누적된 점수 부족, 3 : 데스매치 파티에서 게임로비로 복귀)

	public fcPacket_RemoveDeathMatchPartyPlayerReq()
	{
		type = (uint)PACKETID.REMOVE_DEATH_MATCH_PARTY_PLAYER_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, party_no);
		Serialize(ref stream, result);
		return stream.Data;
	}
}

public class fcPacket_RemoveDeathMatchPartyPlayerAck:fcPacketBase
{
	public ulong		tmp1;
	public ulong		party_no;															// 데스매치 파티 번호
	public ulong		remove_player_no;													// 데스매치 파티에서 제거된 플레이어 번호
	/// <summary>
	/// Interpret this via reason_type after casting from the byte.
	/// </summary>
	public byte		reason;																// 제거 사유 (enum reason_type 참조)

	public fcPacket_RemoveDeathMatchPartyPlayerAck()
	{
		type = (uint)PACKETID.REMOVE_DEATH_MATCH_PARTY_PLAYER_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 party_no = (ulong)Deserialize(ref stream, party_no);
		 remove_player_no = (ulong)Deserialize(ref stream, remove_player_no);
		 reason = (byte)Deserialize(ref stream, reason);
	}

	public enum reason_type:int
	{
		player_determined = 0,		// 스스로(또는 방장이) 제거 결정
		/// <summary>
		/// disconnected does not mean immediate removal. The player is kept for a limited time.
		/// </summary>
		disconnected = 1,			// 접속 끊김 (바로 제거되지 않고 일정 시간동안만 지속됨)
		not_enough_activity = 2,	// 활동량이 적다고 판단되어 제거됨 (테스트용도)
		expired_in_battle_room = 3,	// 제한된 시간이 지나 자동으로 탈퇴함.
		death_match_ranking_mode_end = 4,	// 데스매치 랭킹 모드가 끝나서 종료 됨.
	}
}

// 데스매치 파티 플레이어가 준비 상태 여부를 전환
public class fcPacket_DeathMatchPartyPlayerReadyReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		party_no;															// 데스매치 파티 번호
	public bool		ready;																// 준비 상태 여부
	public short		player_level;														// 플레이어 레벨
	public short		hero_level;															// 영웅 레벨
	public int		elo;																// 레이팅

	public fcPacket_DeathMatchPartyPlayerReadyReq()
	{
		type = (uint)PACKETID.DEATH_MATCH_PARTY_PLAYER_READY_REQ;
	}

	/// <summary>
	/// The rating fields are sent with each ready toggle, so they must be current at the moment of
	/// readiness.
	/// </summary>
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, party_no);
		Serialize(ref stream, ready);
		Serialize(ref stream, player_level);
		Serialize(ref stream, hero_level);
		Serialize(ref stream, elo);
		return stream.Data;
	}
}

public class fcPacket_DeathMatchPartyPlayerReadyAck:fcPacketBase
{
	public ulong		tmp1;
	public bool		ready;																// 준비 상태 여부

	public fcPacket_DeathMatchPartyPlayerReadyAck()
	{
		type = (uint)PACKETID.DEATH_MATCH_PARTY_PLAYER_READY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 ready = (bool)Deserialize(ref stream, ready);
	}
}

// 사용자 데스매치 파티를 찾아 하드코어 거점전 대전 요청을 함.
public class fcPacket_FindDeathMatchPartyReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;
	public ulong		party_no;															// 데스매치 파티 번호
	public short		player_level;														// 플레이어 레벨
	public short		hero_level;															// 영웅 레벨
	public int		elo;																// 레이팅

	public fcPacket_FindDeathMatchPartyReq()
	{
		type = (uint)PACKETID.FIND_DEATH_MATCH_PARTY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, party_no);
		Serialize(ref stream, player_level);
		Serialize(ref stream, hero_level);
		Serialize(ref stream, elo);
		return stream.Data;
	}
}

public class fcPacket_FindDeathMatchPartyAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;																// 결과 코드 (enum result_type 참조)

	public fcPacket_FindDeathMatchPartyAck()
	{
		type = (uint)PACKETID.FIND_DEATH_MATCH_PARTY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
	}

	public enum result_type:int
	{
		success = 0,				// 성공
		/// <summary>
		/// disable_time means the request came outside the allowed match window.
		/// </summary>
		disable_time = 1			// 시간이 아니라서 시작할 수 없음.
	}
}

// 파티원들에게 전투 준비 완료를 알림.
public class fcPacket_NotifyFindingDeathMatchPartyAck:fcPacketBase
{
	public ulong		tmp1;

	public fcPacket_NotifyFindingDeathMatchPartyAck()
	{
		type = (uint)PACKETID.NOTIFY_FINDING_DEATH_MATCH_PARTY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
	}
}

// 하드코어 거점전 대전 요청을 취소함.
public class fcPacket_CancelFindingDeathMatchPartyReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;
	public ulong		party_no;															// 데스매치 파티 번호

	public fcPacket_CancelFindingDeathMatchPartyReq()
	{
		type = (uint)PACKETID.CANCEL_FINDING_DEATH_MATCH_PARTY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, party_no);
		return stream.Data;
	}
}

public class fcPacket_CancelFindingDeathMatchPartyAck:fcPacketBase
{
	public ulong		tmp1;

	public fcPacket_CancelFindingDeathMatchPartyAck()
	{
		type = (uint)PACKETID.CANCEL_FINDING_DEATH_MATCH_PARTY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
	}
}

// oHaloServer -> Client. 데스매치 캐릭터 정보를 알림 player_no 순서대로. (조건에 따라 AI가 채워코 주기 때문에 반드시 6개이다.)
public class fcPacket_DeathMatchCharacterListAck:fcPacketBase
{
	public ulong		tmp1;
	public DeathMatchPlayer[] players = new DeathMatchPlayer[6];					// 데스매치 플레이어 정보

	public fcPacket_DeathMatchCharacterListAck()
	{
		type = (uint)PACKETID.DEATH_MATCH_CHARACTER_LIST_ACK;
		for (int i = 0; i < 6; i++)
		{
			players[i] = new DeathMatchPlayer();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 // The entries are filled in place in player_no order. Their index is the seat order the
		 // server sent.
		 for (int i = 0; i < 6; i++)
		 {
		 	 players[i].Deserialize(ref stream);
		 }
	}
}

// 데스매치 정보 요청
public class fcPacket_DeathMatchInfoReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;

	public fcPacket_DeathMatchInfoReq()
	{
		type = (uint)PACKETID.DEATH_MATCH_INFO_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		return stream.Data;
	}
}

// 데스매치 정보 응답
public class fcPacket_DeathMatchInfoAck:fcPacketBase
{
	public ulong		tmp1;
	public int		remain_seconds;														// 남은시간
	public int		rating;																// 레이팅
	public int		remain_placement_match_count;										// 남은 배치 경기
	public int		rank;																// 순위
	public int		total_join_count;													// 참가수
	public int		win_count;															// 승리수
	public int		total_match_count;													// 경기수
	/// <summary>
	/// This is a byte matching reward_type: 0 means not yet rewarded, 1 means already rewarded, 2
	/// means placement matches are unfinished.
	/// </summary>
	public byte		rewarded;															// 보상 유무 (0: 아직, 1: 보상 받음, 2: 배치경기 안끝남)

	public fcPacket_DeathMatchInfoAck()
	{
		type = (uint)PACKETID.DEATH_MATCH_INFO_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 // Eight fields in a fixed order. Each read consumes the size of its template argument, so
		 // the argument type decides the bytes taken.
		 remain_seconds = (int)Deserialize(ref stream, remain_seconds);
		 rating = (int)Deserialize(ref stream, rating);
		 remain_placement_match_count = (int)Deserialize(ref stream, rating);
		 rank = (int)Deserialize(ref stream, rank);
		 total_join_count = (int)Deserialize(ref stream, total_join_count);
		 win_count = (int)Deserialize(ref stream, win_count);
		 total_match_count = (int)Deserialize(ref stream, total_match_count);
		 rewarded = (byte)Deserialize(ref stream, rewarded);
	}

	/// <summary>
	/// These values mirror the rewarded byte. They are distinct from
	/// GetDeathMatchRewardAck.result_type, where placement_match_not_enough is 6.
	/// </summary>
	public enum reward_type:int
	{
		not_rewarded = 0,
		rewarded_already = 1,
		placement_match_not_enough = 2
	}
}


// 데스매치 보상을 받기
public class fcPacket_GetDeathMatchRewardReq:fcPacketBase
{
	public ulong		tmp1;
	public short		tmp2;

	public fcPacket_GetDeathMatchRewardReq()
	{
		type = (uint)PACKETID.GET_DEATH_MATCH_REWARD_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		return stream.Data;
	}
}

// 데스매치 보상을 받은 내역
public class fcPacket_GetDeathMatchRewardAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;																// 결과 코드
	public int		ranking;															// 석판별 순위
	public int		total_join_count;													// 순위 보상 받기의 기준이 되는 전체 참가자 수
	public int		death_match_point;													// 계산된 결과 포인트
	public int		artifact_key;														// 보상한 유물의 고유 번호
	public int		artifact_count;														// 보상한 유물의 수
    public int		carat; 																// 캐럿

	public fcPacket_GetDeathMatchRewardAck()
	{
		type = (uint)PACKETID.GET_DEATH_MATCH_REWARD_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 ranking = (int)Deserialize(ref stream, ranking);
		 total_join_count = (int)Deserialize(ref stream, total_join_count);
		 death_match_point = (int)Deserialize(ref stream, death_match_point);
		 artifact_key = (int)Deserialize(ref stream, artifact_key);
		 artifact_count = (int)Deserialize(ref stream, artifact_count);
		 carat = (int)Deserialize(ref stream, carat);
	}

	/// <summary>
	/// The DB error codes 3 to 5 mean the reward may be partly applied on the server. The comments
	/// direct the user to an administrator rather than a retry.
	/// </summary>
	public enum result_type:int
	{
		success = 0,						// 성공
		processing_season_off = 1,			// 시즌이 끝나지 않아 보상을 받을 수 없음.
		already_rewarded = 2,				// 보상을 이미 받음.
		update_db_error = 3,				// 데이터 베이스 수정 도중 실패 (관리자에게 문의바람)
		insert_db_error = 4,				// 데이터 베이스 삽입 실패 (관리자에게 문의바람)
		send_db_error = 5,					// 보상 내역 지급 실패 (관리자에게 문의바람)
		placement_match_not_enough = 6	    // 배치고사 게임을 더 해야한다.
	}
}
