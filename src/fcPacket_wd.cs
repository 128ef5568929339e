/*
 * Defines the request and reply message classes a game client exchanges with its server, each
 * built on fcPacketBase. A request class sets its message type in the constructor and turns its
 * fields into bytes through PacketToByte. A reply class fills its fields from received bytes
 * through ByteToPacket. Both directions handle the stream-only base part first, then a placeholder
 * tmp1, with requests adding a 16-bit tmp2, then the payload in a fixed order. The order of the
 * calls is the byte layout, so it must match the other side exactly. Replies that carry lists
 * always read a fixed number of entry slots, whatever their count field says.
 */
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Parses the server's reply to a player info change: base part, tmp1, a one-byte result, the
/// change kind, the nickname and guild name buffers, and finally nation_code.
/// </summary>
public class fcPacket_PlayerInfoChangeAck : fcPacketBase
{
	/// <summary>
	/// Names the codes the byte field result can hold. The enum is int-backed but every value fits
	/// in a byte, so comparing needs a cast: (byte)result_type.name_filtered is 100.
	/// </summary>
	public enum result_type : int {
		success = 0,											// 성공
		already_exist = 2, 										// 이미 존재함
		name_filtered = 100,									// 이름이 필터에 걸림.
	}
	
    /// <summary>
    /// tmp1 is still read right after the base part, so removing the field or its Deserialize call
    /// would shift every later value and misparse the reply.
    /// </summary>
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    /// <summary>
    /// Holds success (0) until ByteToPacket assigns the value actually received.
    /// </summary>
    public byte result = (byte)result_type.success;
	public byte change_type;
    public uint nation_code = 0;
    /// <summary>
    /// These buffers are sized from CDefinesServer constants, but ByteToPacket assigns whatever
    /// array Deserialize returns, so the preallocated arrays only matter before the first parse.
    /// </summary>
    public char[] nickname = new char[CDefinesServer.nickname_max_length];
    public char[] guildname = new char[CDefinesServer.guildname_len];

    public fcPacket_PlayerInfoChangeAck() { // player info change -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_PLAYER_INFO_CHANGE_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        // One stream is shared by every read below; each call picks up where the previous one
        // stopped, so the order of the calls defines the expected layout.
        fcByteStream stream = new fcByteStream(data);

        // The stream-only overload runs before any of this packet's fields, mirroring the
        // stream-only Serialize call in the request classes; dropping it would misalign every
        // later read.
        Deserialize(ref stream);

        // The second argument's type decides which Deserialize overload runs, and the returned
        // value is what lands in the field, so changing a field's type changes how it is read.
        tmp1 = Deserialize(ref stream, tmp1);
        result = Deserialize(ref stream, result);
        change_type = Deserialize(ref stream, change_type);
		nickname = Deserialize(ref stream, nickname);
		guildname = Deserialize(ref stream, guildname);
        // nation_code is declared before the name buffers but read after them; the call order
        // here, not the declaration order, has to match the sender.
        nation_code = Deserialize(ref stream, nation_code);
    }
}

/// <summary>
/// Asks for one player's ranking. Layout is base part, tmp1, tmp2, then ranking_player_no.
/// </summary>
public class fcPacket_GetPlayerRankingReq : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong ranking_player_no = 0;

    public fcPacket_GetPlayerRankingReq() { // get_player_ranking -> req
        type = fdDefine.MSG_TYPE.CG_GAME_GET_PLAYER_RANKING_REQ;
    }

    /// <summary>
    /// Builds a fresh stream on every call, so the returned bytes always reflect the field values
    /// at the moment of the call and the method can be called again after edits.
    /// </summary>
    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        // Base part first, matching the stream-only Deserialize the reply classes start with.
        Serialize(ref stream);

        Serialize(ref stream, tmp1);
        // tmp2 is sent as a zero placeholder between tmp1 and the payload. Requests carry it and
        // replies in this file do not, so request and reply layouts diverge after tmp1.
        Serialize(ref stream, tmp2);

        Serialize(ref stream, ranking_player_no);

        return stream.Data;
    }
}

/// <summary>
/// Reads the ranking reply: tmp1, the echoed ranking_player_no, then a world boss ranking and score
/// followed by a death match ranking and score. All four are int, so swapping two reads would
/// silently swap values rather than break the parse.
/// </summary>
public class fcPacket_GetPlayerRankingAck : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong ranking_player_no = 0;
    public int world_boss_ranking = 0;
    public int world_boss_score = 0;
    public int death_match_ranking = 0;
    public int death_match_score = 0;

    public fcPacket_GetPlayerRankingAck() { // get_player_ranking -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_GET_PLAYER_RANKING_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);

        ranking_player_no = Deserialize(ref stream, ranking_player_no);
        world_boss_ranking = Deserialize(ref stream, world_boss_ranking );
        world_boss_score = Deserialize(ref stream, world_boss_score);
        death_match_ranking = Deserialize(ref stream, death_match_ranking);
        death_match_score = Deserialize(ref stream, death_match_score);
    }
}

/// <summary>
/// Asks for one player's endless-mode score, using the same base, tmp1, tmp2, player number layout
/// as the ranking request but a different message type.
/// </summary>
public class fcPacket_GetPlayerEndlessScoreReq : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong score_player_no = 0;

    public fcPacket_GetPlayerEndlessScoreReq() { // get_player_endless_score -> req
        type = fdDefine.MSG_TYPE.CG_GAME_GET_PLAYER_ENDLESS_SCORE_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);

        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);

        Serialize(ref stream, score_player_no);

        return stream.Data;
    }
}

/// <summary>
/// Reads the endless score reply. step is a short while clear_time_seconds is an int, so each uses
/// a different Deserialize overload; changing either type changes how the rest of the reply lines
/// up.
/// </summary>
public class fcPacket_GetPlayerEndlessScoreAck : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong score_player_no = 0;
    public short step = 0;
	public int clear_time_seconds = 0;

    public fcPacket_GetPlayerEndlessScoreAck() { // get_player_endless_score -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_GET_PLAYER_ENDLESS_SCORE_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);

		score_player_no = Deserialize(ref stream, score_player_no);
        step = Deserialize(ref stream, step);
		clear_time_seconds = Deserialize(ref stream, clear_time_seconds);
    }
}

/// <summary>
/// Carries nothing beyond the base part and tmp1; the message type alone is the information.
/// </summary>
public class fcPacket_ReviewAck : fcPacketBase
{
    public ulong tmp1 = 0;										///< #### deprecated 필드 에요 지우지 마세요 ####

    public fcPacket_ReviewAck() { // review -> ack
        type = fdDefine.MSG_TYPE.GC_POST_REVIEW_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
    }
}

/// <summary>
/// Sends the review answer as the bool is_ok after the two placeholders; is_ok stays false unless
/// the caller sets it before PacketToByte.
/// </summary>
public class fcPacket_ReviewWriteReq : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;										///< #### deprecated 필드 에요 지우지 마세요 ####
    public bool is_ok;                                          

    public fcPacket_ReviewWriteReq() { // Review -> Write Request
        type = fdDefine.MSG_TYPE.CG_POST_REVIEW_WRITE_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize( ref stream );

        Serialize( ref stream, tmp1 );
        Serialize( ref stream, tmp2 );
        Serialize( ref stream, is_ok );

        return stream.Data;
    }
}

/// <summary>
/// Like the review reply, this reads only the base part and tmp1.
/// </summary>
public class fcPacket_ReviewWriteAck : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####

    public fcPacket_ReviewWriteAck() { // review  -> write -> ack
        type = fdDefine.MSG_TYPE.GC_POST_REVIEW_WRITE_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
    }
}

/// <summary>
/// Reads a batch of combination timers: start and end flags, then always MaxSlot entries, then
/// combination_info_cnt last. In the other list replies here the count comes before the entries.
/// </summary>
public class fcPacket_CombinationRemainTimeListAck : fcPacketBase {
    public ulong tmp1 = 0;                                  ///< #### deprecated 필드 에요 지우지 마세요 ####
    public bool start;
    public bool end;
    public byte combination_info_cnt;
    /// <summary>
    /// The length comes from casting the PlayerEquipSlotSize.MaxSlot enum value to int; the loop
    /// below uses the same cast, so array and loop stay the same size.
    /// </summary>
    public CombinationInfo[] combination_info_list = new CombinationInfo[ ( int )CDefinesServer.PlayerEquipSlotSize.MaxSlot ];

    public fcPacket_CombinationRemainTimeListAck() { // combination remaintime list -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_COMBINATION_REMAIN_TIME_LIST_ACK;
    }

    public void ByteToPacket( byte[] data ) {
        fcByteStream stream = new fcByteStream( data );

        Deserialize( ref stream );

        tmp1 = Deserialize( ref stream, tmp1 );
        start = Deserialize( ref stream, start );
        end = Deserialize( ref stream, end );

        // Every slot is read even though the count is not known until after the loop. A new
        // CombinationInfo is made per slot on each parse, so objects from an earlier parse are
        // left untouched.
        for (int i = 0; i < ( int )CDefinesServer.PlayerEquipSlotSize.MaxSlot; i++) {
            combination_info_list[i] = new CombinationInfo();

            combination_info_list[i].Deserialize(ref stream);
        }
        // The count is the last field of this reply, so it must stay after the loop.
        combination_info_cnt = Deserialize ( ref stream, combination_info_cnt );
    }
}

/// <summary>
/// Reports a frame sequence number to the server. tmp2 is a ushort here rather than a short, which
/// selects a different Serialize overload.
/// </summary>
public class fcPacket_UpdateFrameInfoReq : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ushort tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong frame_no = 0;                                   // 동영상 감상 이벤트 미션 업데이트용 동영상 시퀀스 번호

    public fcPacket_UpdateFrameInfoReq() { // update frame info -> req
        type = fdDefine.MSG_TYPE.CG_GAME_UPDATE_FRAME_INFO_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);

        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);
        Serialize(ref stream, frame_no);

        return stream.Data;
    }
}

/// <summary>
/// Reads back the frame_no the server acknowledges, after tmp1.
/// </summary>
public class fcPacket_UpdateFrameInfoAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong frame_no = 0;                                  // 동영상 감상 이벤트 미션 업데이트용 동영상 시퀀스 번호

    public fcPacket_UpdateFrameInfoAck() { // update frame info -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_UPDATE_FRAME_INFO_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        frame_no = Deserialize(ref stream, frame_no);
    }
}

// 컨텐츠 랭킹 오픈
public class fcPacket_PlayerRewardAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int ranking_type = 0;
    public int ranking = 0;							        // 상점에서 종료할 경우 -1  
    public int total_join_count = 0;
    public int next_reward_time_seconds = 0;
    public int gamepoint_type = 0;
    public int point_count = 0;
    public int item_key = 0;
    public int item_count = 0;
    public int carat = 0;                                       // 상점 뽑기용 캐럿

    public fcPacket_PlayerRewardAck() {	// player reward -> ack
		type = fdDefine.MSG_TYPE.GC_GAME_PLAYER_REWARD_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        ranking_type = Deserialize(ref stream, ranking_type);
        ranking = Deserialize(ref stream, ranking);
        total_join_count = Deserialize(ref stream, total_join_count);
        next_reward_time_seconds = Deserialize(ref stream, next_reward_time_seconds);
        gamepoint_type = Deserialize(ref stream, gamepoint_type);
        point_count = Deserialize(ref stream, point_count);
        item_key = Deserialize(ref stream, item_key);
        item_count = Deserialize(ref stream, item_count);
        carat = Deserialize(ref stream, carat);
    }
}

/// <summary>
/// Asks for one page of a ranking list: rank_type then page_no after the placeholders.
/// </summary>
public class fcPacket_GetRankingListReq : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int rank_type;   // 랭킹 타입
    public int page_no;     // 페이지 번호

    public fcPacket_GetRankingListReq() 
    {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_RANKING_LIST_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);
        
        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);

        Serialize(ref stream, rank_type);
        Serialize(ref stream, page_no);

        return stream.Data;
    }
}

/// <summary>
/// Reads one page of ranking entries into a fixed ten-slot array, preceded by total_count, the
/// start and end flags and ranking_count.
/// </summary>
public class fcPacket_GetRankingListAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int total_count;
    public bool start;
    public bool end;
    public int ranking_count;
    public RankingInfo[] rankings = new RankingInfo[10];

    /// <summary>
    /// All ten RankingInfo objects are created here so ByteToPacket can fill them in place. Parsing
    /// a second reply into the same packet overwrites those same objects, so references taken from
    /// an earlier parse see the new data.
    /// </summary>
    public fcPacket_GetRankingListAck()
    {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_RANKING_LIST_ACK;

        for (int i = 0; i < rankings.Length; i++) {
            rankings[i] = new RankingInfo();
        }
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        
        total_count = Deserialize(ref stream, total_count);
        start = Deserialize(ref stream, start);
        end = Deserialize(ref stream, end);
        // ranking_count is only stored; it does not bound the loop below.
        ranking_count = Deserialize(ref stream, ranking_count);

        // Consumes rankings.Length (ten) entries every time. With ranking_count 3, slots 3 through
        // 9 are still filled from the stream.
        for (int i = 0; i < rankings.Length; i++)
        {
            rankings[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Same layout as the player ranking list request (rank_type, page_no) with the guild ranking
/// message type.
/// </summary>
public class fcPacket_GetGuildRankingListReq : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int rank_type;   // 랭킹 타입
    public int page_no;     // 페이지 번호

    public fcPacket_GetGuildRankingListReq() 
    {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_GUILD_RANKING_LIST_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);
        
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

        Serialize(ref stream, rank_type);
        Serialize(ref stream, page_no);

        return stream.Data;
    }
}

/// <summary>
/// Same layout as the player ranking list reply, but the ten preallocated slots hold
/// GuildRankingInfo and are filled in place.
/// </summary>
public class fcPacket_GetGuildRankingListAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int total_count;
    public bool start;
    public bool end;
    public int ranking_count;
    public GuildRankingInfo[] rankings = new GuildRankingInfo[10];

    public fcPacket_GetGuildRankingListAck()
    {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_GUILD_RANKING_LIST_ACK;

        for (int i = 0; i < rankings.Length; i++) {
            rankings[i] = new GuildRankingInfo();
        }
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

		tmp1 = Deserialize(ref stream, tmp1);

        total_count = Deserialize(ref stream, total_count);
        start = Deserialize(ref stream, start);
        end = Deserialize(ref stream, end);
        ranking_count = Deserialize(ref stream, ranking_count);

        for (int i = 0; i < rankings.Length; i++)
        {
            rankings[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Asks for guild member rankings by rank_type only; unlike the other ranking requests there is no
/// page_no.
/// </summary>
public class fcPacket_GetGuildMemberRankingListReq : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int rank_type;   // 랭킹 타입

    public fcPacket_GetGuildMemberRankingListReq() 
    {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_GUILD_MEMBER_RANKING_LIST_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);
        
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);

        Serialize(ref stream, rank_type);

        return stream.Data;
    }
}

/// <summary>
/// Reads guild member rankings: start and end flags, ranking_count, then ten entries. There is no
/// total_count in this reply.
/// </summary>
public class fcPacket_GetGuildMemberRankingListAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public bool start;
    public bool end;
    public int ranking_count;
    public RankingInfo[] rankings = new RankingInfo[10];

    /// <summary>
    /// Unlike the other ranking replies, the constructor leaves rankings as ten nulls; entries
    /// exist only after ByteToPacket runs.
    /// </summary>
    public fcPacket_GetGuildMemberRankingListAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_GUILD_MEMBER_RANKING_LIST_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

		tmp1 = Deserialize(ref stream, tmp1);
		start = Deserialize( ref stream, start );
        end = Deserialize(ref stream, end);
        ranking_count = Deserialize(ref stream, ranking_count);

        // The literal 10 matches the array length. Each parse creates fresh RankingInfo objects,
        // so objects handed out from an earlier parse are not changed.
        for (int i = 0; i < 10; i++)
        {
            rankings[i] = new RankingInfo();
            rankings[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Sends only the base part and the two placeholders; the message type itself is the request.
/// </summary>
public class fcPacket_UpdatePlayerTimeAttendReq : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####

    public fcPacket_UpdatePlayerTimeAttendReq() { // update player time attend -> req
        type = fdDefine.MSG_TYPE.CG_GAME_UPDATE_PLAYER_TIME_ATTEND_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize( ref stream );

        Serialize( ref stream, tmp1 );
        Serialize( ref stream, tmp2 );

        return stream.Data;
    }
}

/// <summary>
/// Reads the timed attendance state: a short attendance_key, two byte counters and an int
/// connect_time, in that order.
/// </summary>
public class fcPacket_UpdatePlayerTimeAttendAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short attendance_key = 0;
    public byte received_count = 0;
    public byte receive_count = 0;
    public int connect_time = 0;

    public fcPacket_UpdatePlayerTimeAttendAck() { // update player time attend -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_UPDATE_PLAYER_TIME_ATTEND_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        attendance_key = Deserialize(ref stream, attendance_key);
        received_count = Deserialize(ref stream, received_count);
        receive_count = Deserialize(ref stream, receive_count);
        connect_time = Deserialize(ref stream, connect_time);
    }
}

/// <summary>
/// Reads pension entries into five slots created in the constructor and filled in place.
/// pension_count is read first as a uint and does not limit the loop.
/// </summary>
public class fcPacket_GetPlayerPensionInfoAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public bool start;
    public bool end;
    public uint pension_count = 0;
    public PensionInfo[] pension_info = new PensionInfo[5];

    public fcPacket_GetPlayerPensionInfoAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_PLAYER_PENSION_INFO_LIST_ACK;

        for (int i = 0; i < pension_info.Length; i++) {
            pension_info[i] = new PensionInfo();
        }
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

		tmp1 = Deserialize(ref stream, tmp1);

        start = Deserialize(ref stream, start);
        end = Deserialize(ref stream, end);
        pension_count = Deserialize(ref stream, pension_count);

        for (int i = 0; i < pension_info.Length; i++)
        {
            pension_info[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Reads a reward-received notice as two uint values, reason_type then data_key, after tmp1.
/// </summary>
public class fcPacket_NotifyRewardReceivedAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public uint reason_type = 0;
    public uint data_key = 0;

    public fcPacket_NotifyRewardReceivedAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_NOTIFY_REWARD_RECEIVED_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        reason_type = Deserialize(ref stream, reason_type);
        data_key = Deserialize(ref stream, data_key);
    }
}

/// <summary>
/// Same layout as the player ranking request (base, tmp1, tmp2, ranking_player_no) with the ranking
/// match message type.
/// </summary>
public class fcPacket_GetPlayerRankingMatchReq : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong ranking_player_no = 0;

    public fcPacket_GetPlayerRankingMatchReq() { // get_player_ranking -> req
        type = fdDefine.MSG_TYPE.CG_GAME_GET_PLAYER_RANKING_MATCH_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);

        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);

        Serialize(ref stream, ranking_player_no);

        return stream.Data;
    }
}

/// <summary>
/// Reads the echoed ranking_player_no and a uint ranking_no; ranking_no has no initializer but
/// ByteToPacket always assigns it.
/// </summary>
public class fcPacket_GetPlayerRankingMatchAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ulong ranking_player_no = 0;
    public uint ranking_no;

    public fcPacket_GetPlayerRankingMatchAck() { // get_player_ranking -> ack
        type = fdDefine.MSG_TYPE.GC_GAME_GET_PLAYER_RANKING_MATCH_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        ranking_player_no = Deserialize(ref stream, ranking_player_no);
        ranking_no = Deserialize(ref stream, ranking_no);
    }
}


/// <summary>
/// Reads server_utc as a uint after tmp1; no conversion to a time value happens here.
/// </summary>
public class fcPacket_SendServerUtcAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public uint server_utc = 0;

    public fcPacket_SendServerUtcAck() { // Send Server Utc
        type = fdDefine.MSG_TYPE.GC_GAME_SEND_SERVER_UTC_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        server_utc = Deserialize(ref stream, server_utc);
    }
}


/// <summary>
/// Asks for the quest list with only the base part and the two placeholders.
/// </summary>
public class fcPacket_GetQuestListReq : fcPacketBase
{
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;									    ///< #### deprecated 필드 에요 지우지 마세요 ####

    public fcPacket_GetQuestListReq() 
    {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_QUEST_LIST_REQ;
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

/// <summary>
/// Reads start and end flags, quest_count, then always ten QuestInfo entries. The constructor
/// leaves the slots null, and each parse creates new objects.
/// </summary>
public class fcPacket_GetQuestListAck : fcPacketBase {
    public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public bool start;
    public bool end;
    public int quest_count;
    public QuestInfo[] quests = new QuestInfo[10];

    public fcPacket_GetQuestListAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_QUEST_LIST_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

		tmp1 = Deserialize(ref stream, tmp1);
		start = Deserialize( ref stream, start );
        end = Deserialize(ref stream, end);
        quest_count = Deserialize(ref stream, quest_count);

        for (int i = 0; i < 10; i++)
        {
            quests[i] = new QuestInfo();
            quests[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Claims a quest reward by sending three ints, quest_key, count and reward_step, in that order
/// after the placeholders.
/// </summary>
public class fcPacket_RewardQuestReq : fcPacketBase
{
    public ulong tmp1 = 0;                              ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;							    ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int quest_key;
    public int count;
    public int reward_step;

    public fcPacket_RewardQuestReq()
    {
        type = fdDefine.MSG_TYPE.CG_GAME_REWARD_QUEST_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize( ref stream );

        Serialize( ref stream, tmp1 );
        Serialize( ref stream, tmp2 );
        Serialize( ref stream, quest_key );
        Serialize( ref stream, count );
        Serialize( ref stream, reward_step );

        return stream.Data;
    }
}

/// <summary>
/// Reads back the quest_key and reward_step the server settled on.
/// </summary>
public class fcPacket_RewardQuestAck : fcPacketBase {
    public ulong tmp1 = 0;                                          ///< #### deprecated 필드 에요 지우지 마세요 ####
    public int quest_key;
    public int reward_step;

    public fcPacket_RewardQuestAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_REWARD_QUEST_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        quest_key = Deserialize(ref stream, quest_key);
        reward_step = Deserialize(ref stream, reward_step);
    }
}

/// <summary>
/// Reads a quest completion notice: quest_key then step, both int.
/// </summary>
public class fcPacket_CompleteQuestAck : fcPacketBase {
    public ulong tmp1 = 0;																///< #### deprecated 필드 에요 지우지 마세요 ####
    public int quest_key;
    public int step;

    public fcPacket_CompleteQuestAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_COMPLETE_QUEST_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
        quest_key = Deserialize(ref stream, quest_key);
        step = Deserialize(ref stream, step);
    }
}

/// <summary>
/// Looks up another player by name. The name buffer is the whole payload after the placeholders.
/// </summary>
public class fcPacket_GetRecivedPlayerInfoReq : fcPacketBase {
    public ulong tmp1 = 0;                   ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;				     ///< #### deprecated 필드 에요 지우지 마세요 ####
    /// <summary>
    /// Preallocated to CDefinesServer.nickname_max_length; the whole array, whatever it holds, is
    /// passed to Serialize, so callers write characters into this buffer.
    /// </summary>
    public char[] received_player_name = new char[CDefinesServer.nickname_max_length];

    public fcPacket_GetRecivedPlayerInfoReq() {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_RECEIVED_PLAYER_INFO_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);

		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
        Serialize(ref stream, received_player_name);

        return stream.Data;
    }
}

/// <summary>
/// Reads the looked-up player's details, with the guild-invite hero fields at the end.
/// </summary>
public class fcPacket_GetRecivedPlayerInfoAck : fcPacketBase {
    public ulong tmp1 = 0;                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public ushort reason = 0;
    // 공통
    public ulong received_player_no = 0;
    public uint received_player_level = 0;
    
    // 길드 초대 파라미터
    public ulong received_hero_no = 0;
    public uint received_hero_level = 0;
    public uint received_hero_key = 0;
    public char[] server_name = new char[CDefinesServer.server_name_len];
    public char[] received_player_name = new char[CDefinesServer.nickname_max_length];

    public fcPacket_GetRecivedPlayerInfoAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_RECEIVED_PLAYER_INFO_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);
			// reason is a ushort read straight after tmp1 and before any player data.
			reason = Deserialize(ref stream, reason);
        // Wire order differs from declaration: server_name comes before received_player_no, and
        // received_player_name comes before received_player_level. The three hero fields follow in
        // order.
        server_name = Deserialize(ref stream, server_name);
        received_player_no = Deserialize(ref stream, received_player_no);
        received_player_name = Deserialize(ref stream, received_player_name);
        received_player_level = Deserialize(ref stream, received_player_level);
        received_hero_no = Deserialize(ref stream, received_hero_no);
        received_hero_level = Deserialize(ref stream, received_hero_level);
        received_hero_key = Deserialize(ref stream, received_hero_key);
    }
}

/// <summary>
/// Asks for a skill ranking by hero_key and skill_key, both ushort, after the placeholders.
/// </summary>
public class fcPacket_GetPlayerSkillRankListReq : fcPacketBase {
    public ulong tmp1 = 0;
    public ushort tmp2 = 0;                    ///< #### deprecated 필드 에요 지우지 마세요 ####    
    public ushort hero_key = 0;
    public ushort skill_key = 0;

    public fcPacket_GetPlayerSkillRankListReq() {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_PLAYER_SKILL_RANK_LIST_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);

        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);

        Serialize(ref stream, hero_key);
        Serialize(ref stream, skill_key);

        return stream.Data;
    }
}

/// <summary>
/// Reads a skill ranking page: skill_key, then skill_player_count entries, then rank_count, start
/// and end. Here the flags follow the entries instead of leading them.
/// </summary>
public class fcPacket_GetPlayerSkillRankListAck : fcPacketBase {
    public ulong tmp1 = 0;                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short skill_key;
    public byte rank_count;
    public bool start;
    public bool end;

    /// <summary>
    /// Sized by CDefinesServer.skill_player_count, the same bound the loop uses; entries are
    /// created fresh on every parse.
    /// </summary>
    public PlayerSkillRankInfo[] rank_list = new PlayerSkillRankInfo[CDefinesServer.skill_player_count];

    public fcPacket_GetPlayerSkillRankListAck() {
        type = fdDefine.MSG_TYPE.GC_GAME_GET_PLAYER_SKILL_RANK_LIST_ACK;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream stream = new fcByteStream(data);

        Deserialize(ref stream);

        tmp1 = Deserialize(ref stream, tmp1);

        skill_key = Deserialize(ref stream, skill_key);

        for (int i = 0; i < CDefinesServer.skill_player_count; i++)
        {
            rank_list[i] = new PlayerSkillRankInfo();
            rank_list[i].Deserialize(ref stream);
        }

        rank_count = Deserialize(ref stream, rank_count);
        start = Deserialize(ref stream, start);
        end = Deserialize(ref stream, end);
    }
}

public class fcPacket_GetTradeListReq : fcPacketBase {
	/// <summary>
	/// Numbers the sort orders from Default = 0 to PriceDesc = 10; for example PriceAsc is 9.
	/// sort_method is a plain int, so callers cast, as in (int)sort_methods.PriceAsc, and the enum
	/// only names the values.
	/// </summary>
	public enum sort_methods : int {
		Default,
		ItemNameAsc,
		ItemNameDesc,
		OptionValueAsc,
		OptionValueDesc,
		ReinforceValueAsc,
		ReinforceValueDesc,
		GradeAsc,
		GradeDesc,
		PriceAsc,
		PriceDesc
	};
	
	public ulong tmp1 = 0;                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;						///< #### deprecated 필드 에요 지우지 마세요 ####
	/// <summary>
	/// Sent in order: page_no, page_size, category1, category2, sort_method, all int.
	/// </summary>
	public int page_no;
	public int page_size;
	public int category1;
	public int category2;
	public int sort_method;
	
	public fcPacket_GetTradeListReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_TRADE_LIST_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		Serialize( ref stream, page_no );
		Serialize( ref stream, page_size );
		Serialize( ref stream, category1 );
		Serialize( ref stream, category2 );
		Serialize( ref stream, sort_method );
		
		return stream.Data;
	}
};
/// <summary>
/// Reads one page of trade listings: flags, trade_item_count, TradeInfoLoadCount entries, then
/// page_no.
/// </summary>
public class fcPacket_GetTradeListAck : fcPacketBase {
	public ulong tmp1 = 0;															///< #### deprecated 필드 에요 지우지 마세요 ####
	public bool start;
	public bool end;
	public int trade_item_count; 
	public int page_no;
	public TradeItemInfo[] trade_items = new TradeItemInfo[CDefinesServer.TradeInfoLoadCount];

	public fcPacket_GetTradeListAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_TRADE_LIST_ACK;
	}

	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		start = Deserialize( ref stream, start );
		end = Deserialize( ref stream, end );
		trade_item_count = Deserialize( ref stream, trade_item_count );

		// Always reads TradeInfoLoadCount entries regardless of trade_item_count, creating a new
		// TradeItemInfo for each.
		for( int i = 0; i < CDefinesServer.TradeInfoLoadCount;  i++ ) {
			trade_items[i] = new TradeItemInfo();
			trade_items[i].Deserialize( ref stream );
		}
		// page_no is declared before the array but read after it; this position is the one the
		// reply uses.
		page_no = Deserialize( ref stream, page_no );
	}
};

/// <summary>
/// Asks for one trade's details by trade_no. The tmp2 placeholder is still sent between tmp1 and
/// trade_no.
/// </summary>
public class fcPacket_GetTradeItemReq : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
	public short tmp2 = 0;
	public ulong trade_no;
	
	public fcPacket_GetTradeItemReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_GET_TRADE_ITEM_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		Serialize( ref stream, trade_no );
	
		return stream.Data;
	}
};
/// <summary>
/// Reads one trade's details into a TradeItemInfoDetail created with the packet; repeated parses
/// refill that same object.
/// </summary>
public class fcPacket_GetTradeItemAck : fcPacketBase {
	public ulong tmp1 = 0;								///< #### deprecated 필드 에요 지우지 마세요 ####
	public TradeItemInfoDetail trade_item = new TradeItemInfoDetail();
	
	public fcPacket_GetTradeItemAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_GET_TRADE_ITEM_ACK;
	}
	
	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		trade_item.Deserialize( ref stream );
	}
};

/// <summary>
/// Buys an item by sending trade_no then item_no; both are ulong, so their order must match the
/// receiver.
/// </summary>
public class fcPacket_BuyTradeItemReq : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
	public short tmp2 = 0;
	public ulong trade_no;
	public ulong item_no;
	
	public fcPacket_BuyTradeItemReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_BUY_TRADE_ITEM_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		Serialize( ref stream, trade_no );
		Serialize( ref stream, item_no );
		
		return stream.Data;
	}
};

/// <summary>
/// Reads a buy result as one byte after tmp1; compare it with (byte)result_type.sold_out, which is
/// 4.
/// </summary>
public class fcPacket_BuyTradeItemAck : fcPacketBase {
	public ulong tmp1 = 0; 										///< #### deprecated 필드 에요 지우지 마세요 ####
	public byte result;
	
	public fcPacket_BuyTradeItemAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_BUY_TRADE_ITEM_ACK;
	}

	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		result = Deserialize(ref stream, result );
	}

	/// <summary>
	/// The codes are local to this reply; the cancel reply names sold_out as 1 instead.
	/// </summary>
	public enum result_type : int {
		success = 0,										///< 성공
		sold_out = 4,										///< 매진
	}
};

/// <summary>
/// Lists an item for sale: item_no as ulong, then price as int.
/// </summary>
public class fcPacket_SellTradeItemReq : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
	public short tmp2 = 0;
	public ulong item_no;
	public int price;
	
	public fcPacket_SellTradeItemReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_SELL_TRADE_ITEM_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		Serialize( ref stream, item_no );
		Serialize( ref stream, price );
		
		return stream.Data;
	}
};

/// <summary>
/// Reads a sell result byte; only success (0) has a name, so other values stay raw numbers.
/// </summary>
public class fcPacket_SellTradeItemAck : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
	public byte result;
	
	public fcPacket_SellTradeItemAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_SELL_TRADE_ITEM_ACK;
	}
	
	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		result = Deserialize(ref stream, result );
	}
	
	public enum result_type : int {
		success = 0,										///< 성공
	}
};

/// <summary>
/// Asks for the caller's own sale listings with only the base part and the placeholders.
/// </summary>
public class fcPacket_GetTradeSellListReq : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;
	
	public fcPacket_GetTradeSellListReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_SELL_TRADE_LIST_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		
		return stream.Data;
	}
};
/// <summary>
/// Reads sale listings: flags, trade_item_count, then always TradeSellListLoadCount new
/// TradeItemSellInfo entries.
/// </summary>
public class fcPacket_GetTradeSellListAck : fcPacketBase {
	public ulong tmp1 = 0;												///< #### deprecated 필드 에요 지우지 마세요 ####
	public bool start;
	public bool end;
	public int trade_item_count; 
	public TradeItemSellInfo[] trade_items = new TradeItemSellInfo[CDefinesServer.TradeSellListLoadCount];

	public fcPacket_GetTradeSellListAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_SELL_TRADE_LIST_ACK;
	}

	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		start = Deserialize( ref stream, start );
		end = Deserialize( ref stream, end );
		trade_item_count = Deserialize( ref stream, trade_item_count );

		for( int i = 0; i < CDefinesServer.TradeSellListLoadCount;  i++ ) {
			trade_items[i] = new TradeItemSellInfo();
			trade_items[i].Deserialize( ref stream );
		}
	}
};

/// <summary>
/// Same payload as the buy request (trade_no then item_no) under the cancel message type.
/// </summary>
public class fcPacket_CancelTradeReq : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;
	public ulong trade_no;
	public ulong item_no;
	
	public fcPacket_CancelTradeReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_CANCEL_TRADE_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		Serialize( ref stream, trade_no );
		Serialize( ref stream, item_no );
		
		return stream.Data;
	}
};

/// <summary>
/// Reads a cancel result byte. Here sold_out is 1, while the buy reply uses 4, so compare against
/// the enum of the packet that was actually parsed.
/// </summary>
public class fcPacket_CancelTradeAck : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
	public byte result;
	
	public fcPacket_CancelTradeAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_CANCEL_TRADE_ITEM_ACK;
	}
	
	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		result = Deserialize(ref stream, result );
	}
	
	public enum result_type : int {
		success = 0,										///< 성공
		sold_out = 1,										///< 판매되었습니다.
	}
};

/// <summary>
/// Asks for trade history with only the base part and the placeholders.
/// </summary>
public class fcPacket_GetTradeHistoryReq : fcPacketBase {
	public ulong tmp1 = 0;                                      ///< #### deprecated 필드 에요 지우지 마세요 ####
    public short tmp2 = 0;
	
	public fcPacket_GetTradeHistoryReq() {
		type = fdDefine.MSG_TYPE.CG_GAME_TRADE_HISTORY_REQ;
	}
	
	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		
		Serialize( ref stream );
		
		Serialize( ref stream, tmp1 );
		Serialize( ref stream, tmp2 );
		
		return stream.Data;
	}
};
/// <summary>
/// Reads history: flags, history_count, then always TradeHistoryLoadCount new TradeHistoryInfo
/// entries.
/// </summary>
public class fcPacket_GetTradeHistoryAck : fcPacketBase {
	public ulong tmp1 = 0;												///< #### deprecated 필드 에요 지우지 마세요 ####
	public bool start;
	public bool end;
	public int history_count;
	public TradeHistoryInfo[] histories = new TradeHistoryInfo[CDefinesServer.TradeHistoryLoadCount];

	public fcPacket_GetTradeHistoryAck() {
		type = fdDefine.MSG_TYPE.GC_GAME_TRADE_HISTORY_ACK;
	}

	public void ByteToPacket( byte[] data ) {
		fcByteStream stream = new fcByteStream(data);
		
		Deserialize(ref stream);
		
		tmp1 = Deserialize(ref stream, tmp1);
		start = Deserialize( ref stream, start );
		end = Deserialize( ref stream, end );
		history_count = Deserialize( ref stream, history_count );

		for( int i = 0; i < CDefinesServer.TradeHistoryLoadCount;  i++ ) {
			histories[i] = new TradeHistoryInfo();
			histories[i].Deserialize( ref stream );
		}
	}
};
/// <summary>
/// Asks for world boss info with only placeholders. tmp2 is a ushort, as in the frame info request,
/// so it uses the unsigned overload.
/// </summary>
public class fcPacket_GetWorldBossInfoReq : fcPacketBase
{
    public ulong tmp1 = 0;										///< #### deprecated 필드 에요 지우지 마세요 ####
    public ushort tmp2 = 0;                                     ///< #### deprecated 필드 에요 지우지 마세요 ####

    public fcPacket_GetWorldBossInfoReq()
    {
        type = fdDefine.MSG_TYPE.CG_GAME_GET_WORLD_BOSS_INFO_REQ;
    }

    public byte[] PacketToByte()
    {
        fcByteStream stream = new fcByteStream();

        Serialize(ref stream);

        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);

        return stream.Data;
    }
};
