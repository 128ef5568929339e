/*
 * Defines fixed-layout records for players, heroes, battle characters, items, quests and guilds
 * that write themselves to an fcByteStream and read themselves back. Each Serialize call writes
 * fields in one fixed order, and the matching Deserialize reads them in that same order, so the
 * two method bodies must change together. Constructors allocate the char and int arrays and nested
 * objects ahead of time. Nested records such as GuildSymbol, GuildJoinInfo and ItemOption write
 * their own fields inline at their place in the parent's sequence. ItemProperty can also fill its
 * option list from item data through SetItemOption.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Record with a player number, a 17-char name and a nation code, written and read in that order.
/// </summary>
public class PlayerListInfo: fcSerializedObject
{
    public PlayerListInfo()
    {
        // The array exists before Deserialize runs because the current name value is passed into
        // the base Deserialize call.
        name = new char[17];
    }

    public ulong player_no;                // [ 8] 유저 번호
    public char[] name;               // [17] 이름
    public uint nation_code;           // [ 4] 국가 코드

    /// <summary>
    /// The call order fixes the byte layout on the stream; Deserialize below repeats it exactly.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, name);
        Serialize(ref stream, nation_code);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        // The base Deserialize returns an object, so each result is cast back to the field's own
        // type; the cast type must match what Serialize wrote.
        player_no = (ulong)Deserialize(ref stream, player_no);
        name = (char[])Deserialize(ref stream, name);
        nation_code = (uint)Deserialize(ref stream, nation_code);
    }
}

/// <summary>
/// Hero record; its stream order differs from its declaration order.
/// </summary>
public class HeroInfo: fcSerializedObject
{
    public HeroInfo()
    {
        name = new char[17];
    }

    public ulong hero_no;              // [ 8] 영웅 번호
    public uint hero_key;             // [ 4] 영웅 키
    public ushort level;               // [ 2] 레벨
    public int wait_time;
    public char[] name;               // [17] 이름

    /// <summary>
    /// wait_time is declared before name, but it is written after name, so the method order decides
    /// the layout.
    /// </summary>
    public void Serialize(ref fcByteStream stream) // [35]
    {
        Serialize(ref stream, hero_no);
        Serialize(ref stream, hero_key);
        Serialize(ref stream, level);
        Serialize(ref stream, name);
        // Deserialize reads wait_time last as well, which keeps both sides aligned.
        Serialize(ref stream, wait_time);
    }

    public void Deserialize(ref fcByteStream stream) // [35]
    {
        hero_no = (ulong)Deserialize(ref stream, hero_no);
        hero_key = (uint)Deserialize(ref stream, hero_key);
        level = (ushort)Deserialize(ref stream, level);
        name = (char[])Deserialize(ref stream, name);
        wait_time = (int)Deserialize(ref stream, wait_time);
    }
}

/// <summary>
/// Snapshot of one character in a battle, including identity, stats, team, position, facing, speeds
/// and creation type, written as twenty fields in sequence.
/// </summary>
public class CharacterBattleInfo: fcSerializedObject
{
    public CharacterBattleInfo()
    {
        name = new char[17];
    }

    public ulong player_no;              // [ 8] 플레이어 번호
    public ulong hero_no;                // [ 8] 영웅 번호
    public int battle_id;                // [ 4] 배틀 ID
    public int summoner_id;              // 소환자
    public int character_key;             // [ 4] 캐릭터 키
    public ushort level;               // [ 2] 레벨
    public char[] name;               // [17] 이름

    public int hp;                     // [ 4] HP
    public int max_hp;                 // [ 4] 최대HP
    public int mana;
    public int max_mana;
    public byte team_id;                 // [ 1] 팀 ID
    public float pos_x;                 // [ 4] 위치 X
    public float pos_z;                 // [ 4] 위치 Z
    public float dir_x;                 // [ 4] 방향 X
    public float dir_z;                 // [ 4] 방향 Z
    public float move_speed;            // [ 4] 이동 속도
    public float attack_speed;
    public byte create_type;
    public int battle_point;

    /// <summary>
    /// Positions and directions are written as X then Z pairs, with no Y value on the stream.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, hero_no);
        Serialize(ref stream, battle_id);
        Serialize(ref stream, summoner_id);
        Serialize(ref stream, character_key);
        Serialize(ref stream, level);
        Serialize(ref stream, name);
        Serialize(ref stream, hp);
        Serialize(ref stream, max_hp);
        Serialize(ref stream, mana);
        Serialize(ref stream, max_mana);
        Serialize(ref stream, team_id);
        Serialize(ref stream, pos_x);
        Serialize(ref stream, pos_z);
        Serialize(ref stream, dir_x);
        Serialize(ref stream, dir_z);
        Serialize(ref stream, move_speed);
        Serialize(ref stream, attack_speed);
        Serialize(ref stream, create_type);
        Serialize(ref stream, battle_point);
    }

    /// <summary>
    /// Reads the twenty fields in the order Serialize wrote them; inserting a field on only one
    /// side shifts every field that follows it.
    /// </summary>
    public void Deserialize(ref fcByteStream stream)
    {
        player_no = (ulong)Deserialize(ref stream, player_no);
        hero_no = (ulong)Deserialize(ref stream, hero_no);
        battle_id = (int)Deserialize(ref stream, battle_id);
        summoner_id = (int)Deserialize(ref stream, summoner_id);
        character_key = (int)Deserialize(ref stream, character_key);
        level = (ushort)Deserialize(ref stream, level);
        name = (char[])Deserialize(ref stream, name);
        hp = (int)Deserialize(ref stream, hp);
        max_hp = (int)Deserialize(ref stream, max_hp);
        mana = (int)Deserialize(ref stream, mana);
        max_mana = (int)Deserialize(ref stream, max_mana);
        team_id = (byte)Deserialize(ref stream, team_id);
        pos_x = (float)Deserialize(ref stream, pos_x);
        pos_z = (float)Deserialize(ref stream, pos_z);
        dir_x = (float)Deserialize(ref stream, dir_x);
        dir_z = (float)Deserialize(ref stream, dir_z);
        move_speed = (float)Deserialize(ref stream, move_speed);
        attack_speed = (float)Deserialize(ref stream, attack_speed);
        create_type = (byte)Deserialize(ref stream, create_type);
        battle_point = (int)Deserialize(ref stream, battle_point);
    }
}

/// <summary>
/// Per-player battle extras: skills, equipped items, guild identity and symbol, nation and score
/// values.
/// </summary>
public class PlayerHeroBattleInfo: fcSerializedObject
{
    /// <summary>
    /// Sizes here are ten skills, fifteen items and a 17-char guild name; guild_symbol must be
    /// non-null because Serialize and Deserialize call methods on it.
    /// </summary>
    public PlayerHeroBattleInfo()
    {
        skill_key_list = new int[10];
        item_key_list = new int[15];
        guild_name = new char[17];

        guild_symbol = new GuildSymbol();
    }

    public int battle_id;                // [ 4] 캐릭터 번호
    public byte skill_key_count;          // [ 1] 보유 스킬 수
    public int[] skill_key_list;      // [40] 보유 스킬 목록
    public byte item_key_count;         // [ 1] 장착 아이템 수
    public int[] item_key_list;       // [60] 장착 아이템 목록
    public long guild_no;				// [ 8] 길드 번호	
    public char[] guild_name;			// [17] 길드 명
    public GuildSymbol guild_symbol;	// [13] 길드 문양
    public uint nation_code;			// [ 4] 국가 코드
    public int battle_point;					// 공적점수
    public int player_level;
    public int rating_value;

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, battle_id);
        // The count is written as a separate byte, and the full array follows it whatever the
        // count holds.
        Serialize(ref stream, skill_key_count);
        Serialize(ref stream, skill_key_list);
        Serialize(ref stream, item_key_count);
        Serialize(ref stream, item_key_list);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, guild_name);
        // The symbol writes itself in the middle of the sequence, so its bytes sit between
        // guild_name and nation_code.
        guild_symbol.Serialize(ref stream);
        Serialize(ref stream, nation_code);
        Serialize(ref stream, battle_point);
        Serialize(ref stream, player_level);
        Serialize(ref stream, rating_value);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        battle_id = (int)Deserialize(ref stream, battle_id);
        skill_key_count = (byte)Deserialize(ref stream, skill_key_count);
        skill_key_list = (int[])Deserialize(ref stream, skill_key_list);
        item_key_count = (byte)Deserialize(ref stream, item_key_count);
        item_key_list = (int[])Deserialize(ref stream, item_key_list);
        guild_no = (long)Deserialize(ref stream, guild_no);
        guild_name = (char[])Deserialize(ref stream, guild_name);
        // Fills the existing guild_symbol instance in place instead of replacing it.
        guild_symbol.Deserialize(ref stream);
        nation_code = (uint)Deserialize(ref stream, nation_code);
        battle_point = (int)Deserialize(ref stream, battle_point);
        player_level = (int)Deserialize(ref stream, player_level);
        rating_value = (int)Deserialize(ref stream, rating_value);
    }
}

/// <summary>
/// One item option: an option number and its float value.
/// </summary>
public class ItemOption : fcSerializedObject
{
    public ItemOption()
    {
    }

    public ushort item_option_no;      // [ 2] 아이템 옵션값 no
    public float item_option_value;   // [ 4] 옵션 값

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, item_option_no);
        Serialize(ref stream, item_option_value);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        item_option_no = (ushort)Deserialize(ref stream, item_option_no);
        item_option_value = (float)Deserialize(ref stream, item_option_value);
    }
}

/// <summary>
/// Item record that adds an option count and an option array to the fields of ItemBase.
/// </summary>
public class ItemProperty: ItemBase
{
    public byte option_count;          // [ 1] 옵션 개수
    public ItemOption[] item_options;  // [30] 아이템 옵션

    /// <summary>
    /// Starts with stack_count at 1 and every other base field at 0.
    /// </summary>
    public ItemProperty()
    {
        no = 0;
        key = 0;
        reinforce = 0;
        exp = 0;
        stack_count = 1;
        position = 0;
        use_period = 0;
        state = 0;
        hero_no = 0;
        transcendence = 0;

        // Five default options are created so the five-entry loops in Serialize and Deserialize
        // have objects to call.
        item_options = new ItemOption[5];

        for(int i = 0; i < item_options.Length; ++i)
        {
            item_options[i] = new ItemOption();
        }
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, no);
        Serialize(ref stream, key);
        Serialize(ref stream, reinforce);
        Serialize(ref stream, exp);
        Serialize(ref stream, stack_count);
        Serialize(ref stream, position);
        Serialize(ref stream, use_period);
        Serialize(ref stream, state);
        Serialize(ref stream, hero_no);
        Serialize(ref stream, transcendence);
        Serialize(ref stream, option_count);

        // The loop always writes exactly five options, whatever option_count holds.
        for(int i = 0; i < 5; ++i)
        {
            item_options[i].Serialize(ref stream);
        }
    }

    public void Deserialize(ref fcByteStream stream)
    {
        no = (ulong)Deserialize(ref stream, no);
        key = (int)Deserialize(ref stream, key);
        reinforce = (byte)Deserialize(ref stream, reinforce);
        exp = (uint)Deserialize(ref stream, exp);
        stack_count = (uint)Deserialize(ref stream, stack_count);
        position = (byte)Deserialize(ref stream, position);
        use_period = (long)Deserialize(ref stream, use_period);
        state = (byte)Deserialize(ref stream, state);
        hero_no = (ulong)Deserialize(ref stream, hero_no);
        transcendence = (byte)Deserialize(ref stream, transcendence);
        option_count = (byte)Deserialize(ref stream, option_count);

        // Reads five options into the existing entries, which must already be present.
        for(int i = 0; i < 5; ++i)
        {
            item_options[i].Deserialize(ref stream);
        }
    }

    #region 수치값으로 변경(주사위가 적용된)
    /// <summary>
    /// Replaces the option array with numbers built from the item data's option list.
    /// </summary>
    public void SetItemOption(fcDataInfoItem data_item)
    {
        List<fcItemOptionValue> items = new List<fcItemOptionValue>();
        
        // GetItemOption fills the list through ref; the 0 argument is passed as it stands.
        data_item.GetItemOption(ref items, 0);

        // The count is cast to byte, so a list longer than 255 wraps around.
        option_count = (byte)items.Count;

        // With no options, option_count becomes 0 and the current item_options array is kept.
        if (option_count > 0)
        {
            // The array keeps at least five slots. For example, 3 options gives length 5, and 7
            // options gives length 7.
            item_options = new ItemOption[Math.Max((int)option_count, 5)];

            // Slots past the real options get default ItemOption objects; with 3 options, indices
            // 3 and 4 are filled here.
            for (int i = option_count; i < item_options.Length; ++i)
            {
                item_options[i] = new ItemOption();
            }

            // Copies each key, cast to ushort, and each value into slots 0 to option_count minus
            // 1.
            for (byte i = 0; i < option_count; ++i)
            {
                item_options[i] = new ItemOption();

                item_options[i].item_option_no = (ushort)items[i]._key;
                item_options[i].item_option_value = items[i]._value;
            }
        }
    }
    #endregion
}

/// <summary>
/// Quest progress: quest key, run count and reward step, written in that order.
/// </summary>
public class QuestInfo: fcSerializedObject
{
    public QuestInfo()
    {
    }

    public int quest_key;              // [ 4] 퀘스트 키
    public int count;					// 수행 횟수
    public int reward_step;				// 보상 단계

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, quest_key);
        Serialize(ref stream, count);
        Serialize(ref stream, reward_step);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        quest_key = (int)Deserialize(ref stream, quest_key);
        count = (int)Deserialize(ref stream, count);
        reward_step = (int)Deserialize(ref stream, reward_step);
    }
}

/// <summary>
/// Public guild details, with names, join settings, symbol, a 101-char introduction, nation, member
/// count, points, level and guild-war results.
/// </summary>
public class GuildPublicInfo: fcSerializedObject
{
    /// <summary>
    /// Both nested objects must exist before Deserialize, because it calls their own Deserialize on
    /// these instances.
    /// </summary>
    public GuildPublicInfo()
    {
        name = new char[17];
        master_name = new char[17];

        join_info = new GuildJoinInfo();
        symbol = new GuildSymbol();

        introduction = new char[101];
    }

    public long no;                // 길드 번호
    public char[] name;            // 길드 명
    public char[] master_name;     // 길드 마스터 명
    public GuildJoinInfo join_info;
    public GuildSymbol symbol;
    public char[] introduction;    // 길드 소개
	public uint nation_code;
    public byte member_count;      // 길드 인원
    public int point;              // 길드 포인트
    public short level;            // 길드 레벨
    public int guild_war_win_count;
    public int guild_war_lose_count;

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, no);
        Serialize(ref stream, name);
        Serialize(ref stream, master_name);

        // Join info is written before the symbol, and Deserialize reads them in that same order.
        join_info.Serialize(ref stream);
        symbol.Serialize(ref stream);

        Serialize(ref stream, introduction);
		Serialize(ref stream, nation_code);
        Serialize(ref stream, member_count);
        Serialize(ref stream, point);
        Serialize(ref stream, level);
        Serialize(ref stream, guild_war_win_count);
        Serialize(ref stream, guild_war_lose_count);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        no = (long)Deserialize(ref stream, no);
        name = (char[])Deserialize(ref stream, name);
        master_name = (char[])Deserialize(ref stream, master_name);

        join_info.Deserialize(ref stream);
        symbol.Deserialize(ref stream);

        introduction = (char[])Deserialize(ref stream, introduction);
		nation_code = (uint)Deserialize(ref stream, nation_code);
        member_count = (byte)Deserialize(ref stream, member_count);
        point = (int)Deserialize(ref stream, point);
        level = (short)Deserialize(ref stream, level);
        guild_war_win_count = (int)Deserialize(ref stream, guild_war_win_count);
        guild_war_lose_count = (int)Deserialize(ref stream, guild_war_lose_count);
    }
}
