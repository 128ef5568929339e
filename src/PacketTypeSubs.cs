using UnityEngine;


/// <summary>
/// guild skill info
/// </summary>
public class GuildSkillInfo : fcSerializedObject
{
    /// <summary>
    /// 1 number skill pid
    /// </summary>
    public int         skill_key;

    /// <summary>
    /// 1 number skill level
    /// </summary>
    public ushort      skill_level;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public GuildSkillInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // skill_key is written as an int and skill_level as a ushort. Deserialize casts each value
        // back to the same type.
        Serialize(ref stream, skill_key);
        Serialize(ref stream, skill_level);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        skill_key = (int)Deserialize(ref stream, skill_key);
        skill_level = (ushort)Deserialize(ref stream, skill_level);
    }
}


/// <summary>
/// death match info
/// </summary>
public class fcDeathMatchInfo : fcSerializedObject
{
    /// <summary>
    /// 1 number  map key
    /// </summary>
    public int       map_key;

    /// <summary>
    /// 1 number  mode
    /// </summary>
    public int       mode;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public fcDeathMatchInfo()
	{
	}

	/// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Serialize(ref fcByteStream stream)
    {
        // map_key is written before mode, and Deserialize reads them in the same order.
        Serialize(ref stream, map_key);
        Serialize(ref stream, mode);
     }

	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Deserialize(ref fcByteStream stream)
	{
		map_key = (int)Deserialize(ref stream, map_key);
		mode = (int)Deserialize(ref stream, mode);
	}
}

/// <summary>
/// guild war opponent data
/// </summary>
public class GuildWarOpponent : fcSerializedObject
{
    /// <summary>
    /// guild no
    /// </summary>
    public long guild_no;

    /// <summary>
    /// guild nation code
    /// </summary>
    public uint guild_nation_code;

    /// <summary>
    /// guild war win count
    /// </summary>
    public short guild_war_win_count;

    /// <summary>
    /// guild war lose count
    /// </summary>
    public short guild_war_lose_count;

    /// <summary>
    /// guild name
    /// </summary>
    public char[] guild_name = new char[17];

    /// <summary>
    /// guild symbol
    /// </summary>
    public GuildSymbol guild_symbol = new GuildSymbol();

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="none"></param>
    /// <returns>none</returns>
    public GuildWarOpponent() 
	{ 
	}

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The name is written second, between guild_no and guild_nation_code, even though it is
        // declared later. The symbol is nested between the nation code and the win count.
        Serialize(ref stream, guild_no);
        Serialize(ref stream, guild_name);
        Serialize(ref stream, guild_nation_code);
        // guild_symbol is created with the object, so this call never sees a null symbol unless
        // the field is reassigned.
        guild_symbol.Serialize(ref stream);
        Serialize(ref stream, guild_war_win_count);
        Serialize(ref stream, guild_war_lose_count);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // The read order must match Serialize: guild_no, name, nation code, symbol, wins, losses.
        guild_no = (long)Deserialize(ref stream, guild_no);
        guild_name = (char[])Deserialize(ref stream, guild_name);
        guild_nation_code = (uint)Deserialize(ref stream, guild_nation_code);
        // The symbol fills itself from the stream in place. The existing object is reused.
        guild_symbol.Deserialize(ref stream);
        guild_war_win_count = (short)Deserialize(ref stream, guild_war_win_count);
        guild_war_lose_count = (short)Deserialize(ref stream, guild_war_lose_count);
    }
}

/// <summary>
/// guild war member
/// </summary>
public class GuildWarMember : fcSerializedObject
{
    /// <summary>
    /// player no
    /// </summary>
    public ulong player_no;

    /// <summary>
    /// player level
    /// </summary>
    public short player_level;

    /// <summary>
    /// player nation code
    /// </summary>
    public uint player_nation_code;

    /// <summary>
    /// player leader hero no
    /// </summary>
    public ulong player_leader_hero_no;

    /// <summary>
    /// player leader hero key
    /// </summary>
    public short player_leader_hero_key;

    /// <summary>
    /// player leader hero level
    /// </summary>
    public short player_leader_hero_level;

    /// <summary>
    /// player vip point
    /// </summary>
    public ulong player_vip_point;

    /// <summary>
    /// player frame no
    /// </summary>
    public ulong player_frame_no;

    /// <summary>
    /// player name
    /// </summary>
    public char[] player_name = new char[17];

    /// <summary>
    /// constructor
    /// </summary>
    public GuildWarMember() { }

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The name is written second, right after player_no, even though it is declared last.
        // Deserialize follows the same order.
        Serialize(ref stream, player_no);
        Serialize(ref stream, player_name);
        Serialize(ref stream, player_level);
        Serialize(ref stream, player_nation_code);
        Serialize(ref stream, player_leader_hero_no);
        Serialize(ref stream, player_leader_hero_key);
        Serialize(ref stream, player_leader_hero_level);
        Serialize(ref stream, player_vip_point);
        Serialize(ref stream, player_frame_no);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // The read order must mirror Serialize, with the name directly after player_no.
        player_no = (ulong)Deserialize(ref stream, player_no);
        player_name = (char[])Deserialize(ref stream, player_name);
        player_level = (short)Deserialize(ref stream, player_level);
        player_nation_code = (uint)Deserialize(ref stream, player_nation_code);
        player_leader_hero_no = (ulong)Deserialize(ref stream, player_leader_hero_no);
        player_leader_hero_key = (short)Deserialize(ref stream, player_leader_hero_key);
        player_leader_hero_level = (short)Deserialize(ref stream, player_leader_hero_level);
        player_vip_point = (ulong)Deserialize(ref stream, player_vip_point);
        player_frame_no = (ulong)Deserialize(ref stream, player_frame_no);
    }
}

/// <summary>
/// guild war buff info
/// </summary>
public class GuildWarBuffInfo : fcSerializedObject
{
    /// <summary>
    /// guild no
    /// </summary>
    public long guild_no;

    /// <summary>
    /// buff point
    /// </summary>
    public int buff_point;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="none"></param>
    /// <returns></returns>
    public GuildWarBuffInfo() { }

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Serialize(ref fcByteStream stream)
    {
        // guild_no is a long and buff_point is an int. The order is guild_no, then buff_point.
        Serialize(ref stream, guild_no);
        Serialize(ref stream, buff_point);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Deserialize(ref fcByteStream stream)
    {
        guild_no = (long)Deserialize(ref stream, guild_no);
        buff_point = (int)Deserialize(ref stream, buff_point);
    }
}

/// <summary>
/// guild war battle info
/// </summary>
public class GuildWarBattleInfo : fcSerializedObject
{
    /// <summary>
    /// guild no
    /// </summary>
    public long guild_no;

    /// <summary>
    /// battle point
    /// </summary>
    public int point;
    
    /// <summary>
    /// kill count
    /// </summary>
    public int kills;
    
    /// <summary>
    /// player count
    /// </summary>
    public byte player_count;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="none"></param>
    /// <returns></returns>
    public GuildWarBattleInfo() { }

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The order is guild_no, point, kills, and player_count last as a single byte.
        Serialize(ref stream, guild_no);
        Serialize(ref stream, point);
        Serialize(ref stream, kills);
        Serialize(ref stream, player_count);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Deserialize(ref fcByteStream stream)
    {
        guild_no = (long)Deserialize(ref stream, guild_no);
        point = (int)Deserialize(ref stream, point);
        kills = (int)Deserialize(ref stream, kills);
        // player_count is a byte, so it ranges from 0 to 255.
        player_count = (byte)Deserialize(ref stream, player_count);
    }
}

/// <summary>
/// combination info
/// </summary>
public class CombinationInfo : fcSerializedObject
{
    /// <summary>
    /// combination key
    /// </summary>
    public int combination_key;

    /// <summary>
    /// remain time
    /// </summary>
    public int remain_time;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public CombinationInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // combination_key is written before remain_time.
        Serialize(ref stream, combination_key);
        Serialize(ref stream, remain_time);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        combination_key = (int)Deserialize(ref stream, combination_key);
        remain_time = (int)Deserialize(ref stream, remain_time);
    }
}

/// <summary>
/// item deck list data
/// </summary>
public class ItemDeckListInfo : fcSerializedObject
{
    /// <summary>
    /// deck type
    /// </summary>
    public byte deck_type;

    /// <summary>
    /// item no
    /// </summary>
    public long item_no;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="none"></param>
    /// <returns></returns>
    public ItemDeckListInfo() { }

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The byte deck_type is written before the long item_no, and Deserialize reads them in the
        // same order.
        Serialize(ref stream, deck_type);
        Serialize(ref stream, item_no);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Deserialize(ref fcByteStream stream)
    {
        deck_type = (byte)Deserialize(ref stream, deck_type);
        item_no = (long)Deserialize(ref stream, item_no);
    }
}

/// <summary>
/// ranking match candidate info data
/// </summary>
public class RankingMatchCandidateInfo : fcSerializedObject
{
    /// <summary>
    /// rank
    /// </summary>
    public int rank;

    /// <summary>
    /// player no
    /// </summary>
    public ulong player_no;

    /// <summary>
    /// level
    /// </summary>
    public short level;

    /// <summary>
    /// battle point
    /// </summary>
    public int battle_point;

    /// <summary>
    /// vip
    /// </summary>
    public ulong vip;

    /// <summary>
    /// frame
    /// </summary>
    public ulong frame;

    /// <summary>
    /// guild
    /// </summary>
    public long guild_no;

    /// <summary>
    /// nation
    /// </summary>
    public int nation_code;

    /// <summary>
    /// hero
    /// </summary>
    public ulong hero_no;

    /// <summary>
    /// hero
    /// </summary>
    public short hero_key;

    /// <summary>
    /// hero
    /// </summary>
    public short hero_level;

    /// <summary>
    /// name
    /// </summary>
    public char[] name = new char[17];

/// <summary>
/// ctor
/// </summary>
/// <param name="none"></param>
/// <returns></returns>
public RankingMatchCandidateInfo() { }

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The name is written third, after player_no, even though it is declared last. The
        // remaining fields follow the declaration order.
        Serialize(ref stream, rank);
        Serialize(ref stream, player_no);
        Serialize(ref stream, name);
        Serialize(ref stream, level);
        Serialize(ref stream, battle_point);
        Serialize(ref stream, vip);
        Serialize(ref stream, frame);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, nation_code);
        Serialize(ref stream, hero_no);
        Serialize(ref stream, hero_key);
        Serialize(ref stream, hero_level);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // The read order must mirror Serialize, with the name after player_no.
        rank = (int)Deserialize(ref stream, rank);
        player_no = (ulong)Deserialize(ref stream, player_no);
        name = (char[])Deserialize(ref stream, name);
        level = (short)Deserialize(ref stream, level);
        battle_point = (int)Deserialize(ref stream, battle_point);
        vip = (ulong)Deserialize(ref stream, vip);
        frame = (ulong)Deserialize(ref stream, frame);
        guild_no = (long)Deserialize(ref stream, guild_no);
        nation_code = (int)Deserialize(ref stream, nation_code);
        hero_no = (ulong)Deserialize(ref stream, hero_no);
        hero_key = (short)Deserialize(ref stream, hero_key);
        hero_level = (short)Deserialize(ref stream, hero_level);
    }
}

/// <summary>
/// ranking match history info
/// </summary>
public class RankingMatchHistoryInfo : fcSerializedObject
{
    /// <summary>
    /// The wire order differs from the declaration order. The opponent name is written fifth, after
    /// _after_rank, even though it is declared last.
    /// </summary>
    public ulong _opponent_player_no;
    public int _result;
    public int _before_rank;
    public int _after_rank;
    public short _opponent_player_level;
    public uint _opponent_nation_code;
    public long _opponent_guild_no;
    public ulong _opponent_hero_no;
    public ulong _opponent_battle_point;
    public ulong _opponent_vip;
    public ulong _opponent_frame;
    public short _opponent_hero_key;
    public short _opponent_hero_level;
    public int _update_time_minutes;
    public char[] _opponent_player_name = new char[17];

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public RankingMatchHistoryInfo()
    {
    }

    /// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Serialize(ref fcByteStream stream)
    {
        // This order must match Deserialize exactly, because the stream carries no field tags.
        Serialize(ref stream, _opponent_player_no);
        Serialize(ref stream, _result);
        Serialize(ref stream, _before_rank);
        Serialize(ref stream, _after_rank);
        // The name comes after the two rank fields and before the opponent level.
        Serialize(ref stream, _opponent_player_name);
        Serialize(ref stream, _opponent_player_level);
        Serialize(ref stream, _opponent_nation_code);
        Serialize(ref stream, _opponent_guild_no);
        Serialize(ref stream, _opponent_hero_no);
        Serialize(ref stream, _opponent_battle_point);
        Serialize(ref stream, _opponent_vip);
        Serialize(ref stream, _opponent_frame);
        Serialize(ref stream, _opponent_hero_key);
        Serialize(ref stream, _opponent_hero_level);
        Serialize(ref stream, _update_time_minutes);
    }

    /// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Deserialize(ref fcByteStream stream)
    {
        // The read order must mirror Serialize, including the name in fifth position.
        _opponent_player_no = (ulong)Deserialize(ref stream, _opponent_player_no);
        _result = (int)Deserialize(ref stream, _result);
        _before_rank = (int)Deserialize(ref stream, _before_rank);
        _after_rank = (int)Deserialize(ref stream, _after_rank);
        _opponent_player_name = (char[])Deserialize(ref stream, _opponent_player_name);
        _opponent_player_level = (short)Deserialize(ref stream, _opponent_player_level);
        _opponent_nation_code = (uint)Deserialize(ref stream, _opponent_nation_code);
        _opponent_guild_no = (long)Deserialize(ref stream, _opponent_guild_no);
        _opponent_hero_no = (ulong)Deserialize(ref stream, _opponent_hero_no);
        _opponent_battle_point = (ulong)Deserialize(ref stream, _opponent_battle_point);
        _opponent_vip = (ulong)Deserialize(ref stream, _opponent_vip);
        _opponent_frame = (ulong)Deserialize(ref stream, _opponent_frame);
        _opponent_hero_key = (short)Deserialize(ref stream, _opponent_hero_key);
        _opponent_hero_level = (short)Deserialize(ref stream, _opponent_hero_level);
        _update_time_minutes = (int)Deserialize(ref stream, _update_time_minutes);
    }
}

/// <summary>
/// ranking match player info data
/// </summary>
public class RankingMatchPlayer : fcSerializedObject
{
    /// <summary>
    /// hero key
    /// </summary>
    public int hero_key;

    /// <summary>
    /// name
    /// </summary>
    public char[] name = new char[17];

    /// <summary>
    /// battle point
    /// </summary>
    public int battle_point;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="none"></param>
    /// <returns></returns>
    public RankingMatchPlayer() { }

    /// <summary>
    /// serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The name sits between hero_key and battle_point on the wire.
        Serialize(ref stream, hero_key);
        Serialize(ref stream, name);
        Serialize(ref stream, battle_point);
    }

    /// <summary>
    /// deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public void Deserialize(ref fcByteStream stream)
    {
        hero_key = (int)Deserialize(ref stream, hero_key);
        name = (char[])Deserialize(ref stream, name);
        battle_point = (int)Deserialize(ref stream, battle_point);
    }
}

/// <summary>
/// ranking info data
/// </summary>
public class RankingInfo : fcSerializedObject
{
    /// <summary>
    /// 플레이어 no
    /// </summary>
    public ulong _player_no;

    /// <summary>
    /// player name
    /// </summary>
    public char[] _player_name = new char[17];

    /// <summary>
    /// 랭킹 순위
    /// </summary>
    public ulong _rank;

    /// <summary>
    /// 히어로 키
    /// </summary>
    public short _hero_key;

    /// <summary>
    /// 랭킹 점수
    /// </summary>
    public ulong _score;

    /// <summary>
    /// 랭킹정보에 필요한 기타 데이터 (enum 에 데이터 종류정함)
    /// </summary>
    public ulong _score_data1;

    /// <summary>
    /// 랭킹정보에 필요한 기타 데이터 (enum 에 데이터 종류정함)
    /// </summary>
    public ulong _score_data2;

    /// <summary>
    /// 랭킹정보에 필요한 기타 데이터 (enum 에 데이터 종류정함)
    /// </summary>
    public ulong _score_data3;

    /// <summary>
    /// 랭킹정보에 필요한 기타 데이터 (enum 에 데이터 종류정함)
    /// </summary>
    public ulong _score_data4;

    /// <summary>
    /// 랭킹정보에 필요한 기타 데이터 (enum 에 데이터 종류정함)
    /// </summary>
    public ulong _score_data5;

    /// <summary>
    /// These fields follow _score_data5 on the wire, in the order they are declared.
    /// </summary>
    public char[] _guild_name = new char[17];
    public short _guild_mark1;
    public short _guild_mark2;
    public short _guild_mark3;
    public short _guild_mark4;
    public short _guild_level;
    public int _nation_code;
    public short _player_level;
    public ulong _vip;
    public ulong _character_frame;
    public ulong _hero_no;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public RankingInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The wire order is the declaration order: player fields, the score and its five extra
        // values, guild fields, then the player's level, vip, frame and hero number.
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _player_name);
        Serialize(ref stream, _rank);
        Serialize(ref stream, _hero_key);
        Serialize(ref stream, _score);
        Serialize(ref stream, _score_data1);
        Serialize(ref stream, _score_data2);
        Serialize(ref stream, _score_data3);
        Serialize(ref stream, _score_data4);
        Serialize(ref stream, _score_data5);
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _guild_mark1);
        Serialize(ref stream, _guild_mark2);
        Serialize(ref stream, _guild_mark3);
        Serialize(ref stream, _guild_mark4);
        Serialize(ref stream, _guild_level);
        Serialize(ref stream, _nation_code);
        Serialize(ref stream, _player_level);
        Serialize(ref stream, _vip);
        Serialize(ref stream, _character_frame);
        Serialize(ref stream, _hero_no);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // The read order must mirror Serialize. Inserting or removing a field shifts every field
        // after it.
        _player_no = (ulong)Deserialize(ref stream, _player_no);
        _player_name = (char[])Deserialize(ref stream, _player_name);
        _rank = (ulong)Deserialize(ref stream, _rank);
        _hero_key = (short)Deserialize(ref stream, _hero_key);
        _score = (ulong)Deserialize(ref stream, _score);
        _score_data1 = (ulong)Deserialize(ref stream, _score_data1);
        _score_data2 = (ulong)Deserialize(ref stream, _score_data2);
        _score_data3 = (ulong)Deserialize(ref stream, _score_data3);
        _score_data4 = (ulong)Deserialize(ref stream, _score_data4);
        _score_data5 = (ulong)Deserialize(ref stream, _score_data5);
        _guild_name = (char[])Deserialize(ref stream, _guild_name);
        _guild_mark1 = (short)Deserialize(ref stream, _guild_mark1);
        _guild_mark2 = (short)Deserialize(ref stream, _guild_mark2);
        _guild_mark3 = (short)Deserialize(ref stream, _guild_mark3);
        _guild_mark4 = (short)Deserialize(ref stream, _guild_mark4);
        _guild_level = (short)Deserialize(ref stream, _guild_level);
        _nation_code = (int)Deserialize(ref stream, _nation_code);
        _player_level = (short)Deserialize(ref stream, _player_level);
        _vip = (ulong)Deserialize(ref stream, _vip);
        _character_frame = (ulong)Deserialize(ref stream, _character_frame);
        _hero_no = (ulong)Deserialize(ref stream, _hero_no);
    }
}

/// <summary>
/// guild ranking info
/// </summary>
public class GuildRankingInfo : fcSerializedObject
{
    /// <summary>
    /// 길드랭킹
    /// </summary>
    public int _guild_rank;

    /// <summary>
    /// The four guild marks are written in order, mark1 through mark4, right after _guild_rank.
    /// </summary>
    public short _guild_mark1;
    public short _guild_mark2;
    public short _guild_mark3;
    public short _guild_mark4;

    /// <summary>
    /// 길드 pid
    /// </summary>
    public long _guild_no;

    /// <summary>
    /// 길드명칭
    /// </summary>
    public char[] _guild_name = new char[17];

    /// <summary>
    /// 길드 랭킹점수
    /// </summary>
    public ulong _guild_score;

    /// <summary>
    /// 길드 소속 국가
    /// </summary>
    public int _guild_nation_code;

    /// <summary>
    /// 길드 레벨
    /// </summary>
    public short _guild_level;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public GuildRankingInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The wire order is the declaration order, with the four marks directly after the rank.
        Serialize(ref stream, _guild_rank);
        Serialize(ref stream, _guild_mark1);
        Serialize(ref stream, _guild_mark2);
        Serialize(ref stream, _guild_mark3);
        Serialize(ref stream, _guild_mark4);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _guild_score);
        Serialize(ref stream, _guild_nation_code);
        Serialize(ref stream, _guild_level);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // The read order must mirror Serialize.
        _guild_rank = (int)Deserialize(ref stream, _guild_rank);
        _guild_mark1 = (short)Deserialize(ref stream, _guild_mark1);
        _guild_mark2 = (short)Deserialize(ref stream, _guild_mark2);
        _guild_mark3 = (short)Deserialize(ref stream, _guild_mark3);
        _guild_mark4 = (short)Deserialize(ref stream, _guild_mark4);
        _guild_no = (long)Deserialize(ref stream, _guild_no);
        _guild_name = (char[])Deserialize(ref stream, _guild_name);
        _guild_score = (ulong)Deserialize(ref stream, _guild_score);
        _guild_nation_code = (int)Deserialize(ref stream, _guild_nation_code);
        _guild_level = (short)Deserialize(ref stream, _guild_level);
    }
}

/// <summary>
/// 펜션 정보
/// </summary>
public class PensionInfo : fcSerializedObject
{
    /// <summary>
    /// 펜션 상품id
    /// </summary>
    public uint _pension_product_key;

    /// <summary>
    /// 펜션 남은 일 카운트
    /// </summary>
    public uint _pension_remain_day;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public PensionInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The product key is written before the remaining day count, and both are uint.
        Serialize(ref stream, _pension_product_key);
        Serialize(ref stream, _pension_remain_day);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        _pension_product_key = (uint)Deserialize(ref stream, _pension_product_key);
        _pension_remain_day = (uint)Deserialize(ref stream, _pension_remain_day);
    }
}

/// <summary>
/// 거래소 아이템 베이스
/// </summary>
public class TradeItemBase : fcSerializedObject
{
    /// <summary>
    /// 거래번호 pid
    /// </summary>
    public ulong _trade_no;
    
    /// <summary>
    /// 아이템 키 id
    /// </summary>
    public int _item_key;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public TradeItemBase()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public virtual void Serialize(ref fcByteStream stream)
    {
        // Subclasses call this first, so every trade record starts with _trade_no and _item_key.
        Serialize(ref stream, _trade_no);
        Serialize(ref stream, _item_key);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public virtual void Deserialize(ref fcByteStream stream)
    {
        // Subclass Deserialize methods call this first to consume the shared prefix.
        _trade_no = (ulong)Deserialize(ref stream, _trade_no);
        _item_key = (int)Deserialize(ref stream, _item_key);
    }
}

/// <summary>
/// 거래소 아이템 정보
/// </summary>
public class TradeItemInfo : TradeItemBase
{
    /// <summary>
    /// 판매자 pid
    /// </summary>
    public ulong _seller_player_no;
    /// <summary>
    /// 아이템 pid
    /// </summary>
    public ulong _item_no;
    /// <summary>
    /// 강화레벨
    /// </summary>
    public byte _reinforce_level;
    /// <summary>
    /// 옵션 능력치값
    /// </summary>
    public float _option_value;
    /// <summary>
    /// 등급코드
    /// </summary>
    public int _grade_code;
    /// <summary>
    /// 판매가격
    /// </summary>
    public int _price;
    /// <summary>
    /// 판매 기간 : 월드오픈 시간부터 진행된 분수(시간이 지나면 0이됨)
    /// </summary>
    public int _end_time_minute;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public TradeItemInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Serialize(ref fcByteStream stream)
    {
        // The base prefix comes first, then the seller and item fields, with _end_time_minute
        // last.
        base.Serialize(ref stream);
        Serialize(ref stream, _seller_player_no);
        Serialize(ref stream, _item_no);
        Serialize(ref stream, _reinforce_level);
        // _option_value is a float, and Deserialize casts it back to float.
        Serialize(ref stream, _option_value);
        Serialize(ref stream, _grade_code);
        Serialize(ref stream, _price);
        Serialize(ref stream, _end_time_minute);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Deserialize(ref fcByteStream stream)
    {
        // The base call must run first so the shared prefix is read before the seller fields.
        base.Deserialize(ref stream);
        _seller_player_no = (ulong)Deserialize(ref stream, _seller_player_no);
        _item_no = (ulong)Deserialize(ref stream, _item_no);
        _reinforce_level = (byte)Deserialize(ref stream, _reinforce_level);
        _option_value = (float)Deserialize(ref stream, _option_value);
        _grade_code = (int)Deserialize(ref stream, _grade_code);
        _price = (int)Deserialize(ref stream, _price);
        _end_time_minute = (int)Deserialize(ref stream, _end_time_minute);
    }
}

/// <summary>
/// 거래소 아이템 상세 정보
/// </summary>
public class TradeItemInfoDetail : TradeItemBase
{

    /// <summary>
    /// 전수치
    /// </summary>
    public byte _transcend_level;
    /// <summary>
    /// 경험치
    /// </summary>
    public int _exp;
    /// <summary>
    /// 판매 기간
    /// </summary>
    public int _end_time_minutes;
    /// <summary>
    /// 옵션정보
    /// </summary>
    public ItemOption[] _options = new ItemOption[5];

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public TradeItemInfoDetail()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Serialize(ref fcByteStream stream)
    {
        // After the base prefix, the layout is transcend level, exp, five option blocks, then
        // _end_time_minutes, which comes last even though it is declared before _options.
        base.Serialize(ref stream);
        Serialize(ref stream, _transcend_level);
        Serialize(ref stream, _exp);
        // Exactly _options.Length blocks are written, which is 5. Null slots are filled with a new
        // ItemOption so that a block is always emitted for each slot.
        for (int i = 0; i < _options.Length; ++i)
        {
            if (_options[i] == null)
                _options[i] = new ItemOption();
            _options[i].Serialize(ref stream);
        }
        // _end_time_minutes goes after the options, and Deserialize reads it in the same position.
        Serialize(ref stream, _end_time_minutes);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Deserialize(ref fcByteStream stream)
    {
        base.Deserialize(ref stream);

        _transcend_level = (byte)Deserialize(ref stream, _transcend_level);
        _exp = (int)Deserialize(ref stream, _exp);
        // Each slot gets a new ItemOption before reading, so any earlier option objects are
        // replaced.
        for (int i = 0; i < _options.Length; ++i)
        {
            _options[i] = new ItemOption();
            _options[i].Deserialize(ref stream);
        }
        // This must be read after all five option blocks to match Serialize.
        _end_time_minutes = (int)Deserialize(ref stream, _end_time_minutes);
    }
}

/// <summary>
/// 거래소 판매 아이템 정보
/// </summary>
public class TradeItemSellInfo : TradeItemBase
{
    /// <summary>
    /// ready = 1,
    /// sale = 2,
    /// complete = 3
    /// </summary>
    public enum status
    {
        /// <summary>
        /// These are the values expected in _status, which is stored and sent as a plain int.
        /// </summary>
        ready = 1,
        sale = 2,
        complete = 3,
    }

    /// <summary>
    /// 아이템 pid
    /// </summary>
    public ulong _item_no;

    /// <summary>
    /// 판매 금액
    /// </summary>
    public int _price;

    /// <summary>
    /// 판매 상태
    /// </summary>
    public int _status;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public TradeItemSellInfo()
    { }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Serialize(ref fcByteStream stream)
    {
        // After the base prefix come _item_no, _price and _status. Deserialize reads them in the
        // same order.
        base.Serialize(ref stream);
        Serialize(ref stream, _item_no);
        Serialize(ref stream, _price);
        Serialize(ref stream, _status);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Deserialize(ref fcByteStream stream)
    {
        base.Deserialize(ref stream);
        _item_no = (ulong)Deserialize(ref stream, _item_no);
        _price = (int)Deserialize(ref stream, _price);
        _status = (int)Deserialize(ref stream, _status);
    }
}

/// <summary>
/// Exchange history entry. _trade_type holds a trade_type value as a plain int.
/// </summary>
public class TradeHistoryInfo : fcSerializedObject
{
    /// <summary>
    /// buy = 1,
    /// sell = 2
    /// </summary>
    public enum trade_type
    {
        /// <summary>
        /// These are the values expected in _trade_type.
        /// </summary>
        buy = 1,
        sell = 2,
    }

    public char[] _opponent_name = new char[17];
    public int _item_key;
    public int _trade_type;
    public int _price;
    public int _update_time_minutes;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public TradeHistoryInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The name comes first on the wire, followed by the item key, trade type, price and time.
        Serialize(ref stream, _opponent_name);
        Serialize(ref stream, _item_key);
        Serialize(ref stream, _trade_type);
        Serialize(ref stream, _price);
        Serialize(ref stream, _update_time_minutes);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // The read order must mirror Serialize.
        _opponent_name = (char[])Deserialize(ref stream, _opponent_name);
        _item_key = (int)Deserialize(ref stream, _item_key);
        _trade_type = (int)Deserialize(ref stream, _trade_type);
        _price = (int)Deserialize(ref stream, _price);
        _update_time_minutes = (int)Deserialize(ref stream, _update_time_minutes);
    }
}

/// <summary>
/// 유저가 사용하는 스킬랭킹 데이터
/// </summary>
public class PlayerSkillRankInfo : fcSerializedObject
{
    /// <summary>
    /// 스킬 순위
    /// </summary>
    public int _skill_rank;

    /// <summary>
    /// 스킬 key(pid)
    /// </summary>
    public short _skill_key;

    /// <summary>
    /// 스킬 사용횟수
    /// </summary>
    public int _skill_count;

    /// <summary>
    /// 스킬 사용횟수 점유율
    /// </summary>
    public float _skill_percent;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public PlayerSkillRankInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // The order is rank, key as a short, count, and percent as a float.
        Serialize(ref stream, _skill_rank);
        Serialize(ref stream, _skill_key);
        Serialize(ref stream, _skill_count);
        Serialize(ref stream, _skill_percent);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // Each cast must match the type Serialize wrote for that field.
        _skill_rank = (int)Deserialize(ref stream, _skill_rank);
        _skill_key = (short)Deserialize(ref stream, _skill_key);
        _skill_count = (int)Deserialize(ref stream, _skill_count);
        _skill_percent = (float)Deserialize(ref stream, _skill_percent);
    }
}
