/*
 * Builds and parses the client's request and reply packets for player records, activity, skills,
 * decks, battle records, tutorials, buffs, coupons, stamina and evaluations. Every class extends
 * fcPacketBase and sets its packet type in its constructor. Classes ending in Req create an empty
 * fcByteStream in PacketToByte, run the base Serialize, then write their fields in a fixed order
 * and return the stream's Data. Classes ending in Ack do the reverse in ByteToPacket: they wrap
 * the received bytes, run the base Deserialize, then read fields back in a fixed order. That call
 * order, not the order the fields are declared in, is the wire layout, and it must match the other
 * side field by field.
 */
using UnityEngine;

/// <summary>
/// Reply to a create-player request. ByteToPacket fills tmp1, tmp2, player_no, result, name and
/// nation_code from the received bytes, and result can be checked against result_type.
/// </summary>
public class fcPacket_CreatePlayerAck : fcPacketBase
{
    /// <summary>
    /// Codes carried in result. Zero is the success member and the negative members are query
    /// failures. The positive members split by their service_ and gameplay_ prefixes into the 10 to
    /// 30 range and the 1 to 8 range, with name_filtered at 40.
    /// </summary>
    public enum result_type
    {
        service_query_failed    = -10,
        gameplay_query_failed   = -1,
        succsss                 = 0,
        service_name_exist_already              = 10,
        service_player_exist_already_in_the_world   = 20,
        service_internal_db_error               = 30,
        name_filtered                           = 40,
        gameplay_player_exist_already           = 1,
        gameplay_name_exist_already             = 2,
        gameplay_internal_db_error_basic_info       = 3,
        gameplay_internal_db_error_resource_info    = 4,
        gameplay_internal_db_error_extendable_info  = 5,
        gameplay_system_error                       = 6,
        gameplay_recommand_not_exist                = 7,
        gameplay_player_create_error                = 8,
    }

    public int tmp1;                    // Result(8 byte)
    public long tmp2;
    public long player_no;
    /// <summary>
    /// Holds a result_type value as a plain int. Cast it to result_type to compare; for example, 10
    /// compares equal to service_name_exist_already.
    /// </summary>
    public int result;
    public uint nation_code;
    /// <summary>
    /// Preallocated with 17 slots. ByteToPacket passes this array to Deserialize and replaces the
    /// field with the array that comes back.
    /// </summary>
    public char[] name = new char[17];

    public fcPacket_CreatePlayerAck()
    {
        // The type is fixed here at construction, so it is already set before any base Serialize
        // or Deserialize call runs.
        type = (ushort)EnPacketType.CretePlayer;
    }

    public void ByteToPacket(byte[] data)
    {

        // Wraps the received buffer. The same stream is passed by ref to every call below, so each
        // read continues where the previous one stopped.
        fcByteStream t = new fcByteStream(data);
        // The base part is read before any field of this packet. Moving this call would shift
        // every later read.
        Deserialize(ref t);

        // Each call is given the field's current value, and the returned value is cast back to
        // that field's declared type.
        tmp1 = (int)Deserialize(ref t, tmp1);
        tmp2 = (long)Deserialize(ref t, tmp2);
        player_no = (long)Deserialize(ref t, player_no);
        result = (int)Deserialize(ref t, result);
        // name is read before nation_code even though nation_code is declared first. The wire
        // order is set here, not by the declarations.
        name = (char[])Deserialize(ref t, name);
        nation_code = (uint)Deserialize(ref t, nation_code);
    }

}

/// <summary>
/// Request for the basic player record. After the base part it writes tmp1, tmp2 and tmp3, then the
/// player_no being asked about.
/// </summary>
public class fcPacket_GetPlayerBasicInfoReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public uint tmp3;
    public ulong player_no;

    public fcPacket_GetPlayerBasicInfoReq()
    {
        type = (ushort)EnPacketType.GetStandardData;
    }

    /// <summary>
    /// Builds the outgoing bytes on a fresh stream from the current field values. Each call returns
    /// a new array, so the packet can be changed and sent again.
    /// </summary>
    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        // The base part is written first. The fields follow it in exactly the order of the calls
        // below.
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        Serialize(ref t, tmp3);
        // player_no is the last field in the request, after the three leading fields.
        Serialize(ref t, player_no);

        return t.Data;
    }
}


/// <summary>
/// Reply to GetPlayerBasicInfoReq, carrying the player's name, message, hero numbers, guild,
/// nation, last login day and warehouse slot.
/// </summary>
public class fcPacket_GetPlayerBasicInfoAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public uint tmp2;
    public int result;
    public ulong leader_hero_no;
    public ulong hero_no;
    public uint last_login_day;
    public ulong guild_no;
    public uint nation_code;
    public ushort warehouse_slot;
    public char[] name = new char[17];
    /// <summary>
    /// 33 slots, against 17 for name. Each array is replaced by what Deserialize returns for it.
    /// </summary>
    public char[] message = new char[33];

    public fcPacket_GetPlayerBasicInfoAck()
    {
        type = (ushort)EnPacketType.GetStandardAckData;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        tmp2 = (uint)Deserialize(ref t, tmp2);

        // result is followed directly by the two char arrays. The numeric fields declared between
        // them on the class come after the arrays on the wire.
        result = (int)Deserialize(ref t, result);
        name = (char[])Deserialize(ref t, name);
        message = (char[])Deserialize(ref t, message);
        leader_hero_no = (ulong)Deserialize(ref t, leader_hero_no);
        hero_no = (ulong)Deserialize(ref t, hero_no);
        last_login_day = (uint)Deserialize(ref t, last_login_day);
        guild_no = (ulong)Deserialize(ref t, guild_no);
        nation_code = (uint)Deserialize(ref t, nation_code);
        // warehouse_slot is the final ushort. It is read after nation_code, even though it is
        // declared before the two arrays.
        warehouse_slot = (ushort)Deserialize(ref t, warehouse_slot);
    }

}

/// <summary>
/// Request with no payload beyond the base part, tmp1 and tmp2. Only its type sets it apart from
/// the other two-field requests in this file.
/// </summary>
public class fcPacket_GetPlayerAdditoryInfoReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public fcPacket_GetPlayerAdditoryInfoReq()
    {
        type = (ushort)EnPacketType.GetPlayerMoreInfo;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }
}

/// <summary>
/// Reply to GetPlayerAdditoryInfoReq, carrying level, experience, the four gold and carat counters
/// and a reason byte.
/// </summary>
public class fcPacket_GetPlayerAdditoryInfoAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public ushort level;
    public uint exp;
    public int gold_purchase;
    public int gold_reward;
    public int carat_purchase;
    public int carat_reward;
    public byte reason;

    public fcPacket_GetPlayerAdditoryInfoAck()
    {
        type = (ushort)EnPacketType.GetPlayerMoreInfoAckData;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        // Reads follow the declaration order: tmp1, level, exp, the four int counters, then
        // reason.
        tmp1 = (ulong)Deserialize(ref t, tmp1);
        level = (ushort)Deserialize(ref t, level);
        exp = (uint)Deserialize(ref t, exp);
        gold_purchase = (int)Deserialize(ref t, gold_purchase);
        gold_reward = (int)Deserialize(ref t, gold_reward);
        carat_purchase = (int)Deserialize(ref t, carat_purchase);
        carat_reward = (int)Deserialize(ref t, carat_reward);
        reason = (byte)Deserialize(ref t, reason);
    }

}

/// <summary>
/// Same two-field payload as GetPlayerAdditoryInfoReq, sent under the GetExtraInfo type.
/// </summary>
public class fcPacket_GetPlayerExpandableInfoReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public fcPacket_GetPlayerExpandableInfoReq()
    {
        type = (ushort)EnPacketType.GetExtraInfo;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }
}

/// <summary>
/// Reply carrying hero slot capacity, the last stamina value received, endless dungeon progress,
/// frame_no and ranking_match_time.
/// </summary>
public class fcPacket_GetPlayerExpandableInfoAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public byte max_hero_slot;
    public int last_received_stamina;
    public ushort endless_dungeon_step;
    public uint endless_dungeon_clear_time;
    public ulong frame_no;
    public ulong ranking_match_time;

    public fcPacket_GetPlayerExpandableInfoAck()
    {
        type = (ushort)EnPacketType.GetExtraInfoAckData;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        // max_hero_slot is a single byte on the wire. The later fields move if its type changes.
        max_hero_slot = (byte)Deserialize(ref t, max_hero_slot);
        last_received_stamina = (int)Deserialize(ref t, last_received_stamina);
        endless_dungeon_step = (ushort)Deserialize(ref t, endless_dungeon_step);
        endless_dungeon_clear_time = (uint)Deserialize(ref t, endless_dungeon_clear_time);
        frame_no = (ulong)Deserialize(ref t, frame_no);
        ranking_match_time = (ulong)Deserialize(ref t, ranking_match_time);
    }

}

/// <summary>
/// Its payload is a single long tmp1 after the base part, unlike the ulong tmp1 in most other
/// replies here.
/// </summary>
public class fcPacket_PlayerInfoFinishAck : fcPacketBase
{
    public long tmp1;              

    public fcPacket_PlayerInfoFinishAck()
    {
        type = (ushort)EnPacketType.GetPlayerInfoComplete;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);
        tmp1 = (long)Deserialize(ref t, tmp1);
    }

}

/// <summary>
/// Reply with the same tmp1, level and exp leading layout as fcPacket_GetPlayerAdditoryInfoAck,
/// under its own packet type.
/// </summary>
public class fcPacket_UpdatePlayerLevelAndExpAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public ushort level;
    public uint exp;

    public fcPacket_UpdatePlayerLevelAndExpAck()
    {
        type = (ushort)EnPacketType.UpdatePlayerLevelAndExp;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        level = (ushort)Deserialize(ref t, level);
        exp = (uint)Deserialize(ref t, exp);
    }
}

/// <summary>
/// Request with only tmp1 and tmp2 after the base part, asking for the latest activity.
/// </summary>
public class fcPacket_GetLatestActivityReq : fcPacketBase
{
    public ulong tmp1;              // protocol
    public ushort tmp2;

    public fcPacket_GetLatestActivityReq()
    {
        type = (ushort)EnPacketType.GetLatestActivity;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }
}

/// <summary>
/// Reply carrying one ActivityInfo, which is read through that type's own Deserialize on the shared
/// stream.
/// </summary>
public class fcPacket_GetLatestActivityAck : fcPacketBase
{
    public ulong tmp1;
    public ActivityInfo info = new ActivityInfo();

    public fcPacket_GetLatestActivityAck()
    {
        type = (ushort)EnPacketType.GetLatestActivityAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);
        tmp1 = (ulong)Deserialize(ref t, tmp1);
        // A new ActivityInfo replaces the current one on every parse. A reference taken from an
        // earlier parse keeps its old values.
        info = new ActivityInfo();
        info.Deserialize(ref t);
    }
}

/// <summary>
/// Reply carrying a fixed block of ActivityInfo records followed by their count.
/// </summary>
public class fcPacket_GetLatestActivityListAck : fcPacketBase
{
    public ulong tmp1;
    public byte info_count;
    /// <summary>
    /// Ten slots, matching the hard-coded loop bound in ByteToPacket. Changing one without the
    /// other breaks the read.
    /// </summary>
    public ActivityInfo[] info = new ActivityInfo[10];

    public fcPacket_GetLatestActivityListAck()
    {
        type = (ushort)EnPacketType.GetLatestActivityListAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);
        tmp1 = (ulong)Deserialize(ref t, tmp1);

        // All 10 entries are read whatever the count. For example, with info_count 3 the stream
        // still holds ten ActivityInfo records, and info_count arrives only after them. Each slot
        // is filled with a fresh instance first, so the array's slots start null until a parse.
        for (int i = 0; i < 10; ++i)
        {
            info[i] = new ActivityInfo();
            info[i].Deserialize(ref t);
        }

        info_count = (byte)Deserialize(ref t, info_count);
    }

}

/// <summary>
/// Reply whose only payload after the base part is tmp1.
/// </summary>
public class fcPacket_NotifyOutOfSyncAck : fcPacketBase
{
    public ulong tmp1;

    public fcPacket_NotifyOutOfSyncAck()
    {
        type = (ushort)EnPacketType.NotifyOutOfSync;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
    }
}

/// <summary>
/// Reply reporting the activity type consumed, the resulting activity value and the seconds until
/// the next update. The fields are read in declaration order.
/// </summary>
public class fcPacket_ConsumeActivityAck : fcPacketBase
{
    public ulong tmp1;
    public int activity_type;
    public int activity;
    public int next_activity_update_second;

    public fcPacket_ConsumeActivityAck()
    {
        type = (ushort)EnPacketType.ConsumeActivityAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);
        tmp1 = (ulong)Deserialize(ref t, tmp1);
        activity_type = (int)Deserialize(ref t, activity_type);
        activity = (int)Deserialize(ref t, activity);
        next_activity_update_second = (int)Deserialize(ref t, next_activity_update_second);
    }

}

/// <summary>
/// Request that sends one PlayerSkillInfo after tmp1 and tmp2.
/// </summary>
public class fcPacket_SetPlayerSkillPointReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public PlayerSkillInfo player_skill = new PlayerSkillInfo();

    public fcPacket_SetPlayerSkillPointReq()
    {
        type = (ushort)EnPacketType.AddPlayerSkillPoint;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        // player_skill writes itself into the same stream after tmp2, so its bytes are appended to
        // this packet rather than produced separately.
        player_skill.Serialize(ref t);

        return t.Data;
    }
}

/// <summary>
/// Reply with a result byte and the updated PlayerSkillInfo.
/// </summary>
public class fcPacket_SetPlayerSkillPointAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public byte result;
    public PlayerSkillInfo player_skill = new PlayerSkillInfo();

    public fcPacket_SetPlayerSkillPointAck()
    {
        type = (ushort)EnPacketType.AddPlayerSkillPointAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);

        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        result = (byte)Deserialize(ref t, result);
        // This reads into the instance created by the field initializer instead of a new one, so
        // the same object is overwritten on each parse.
        player_skill.Deserialize(ref t);

    }

}

/// <summary>
/// Request with only tmp1 and tmp2, asking for the player's skill points.
/// </summary>
public class fcPacket_GetPlayerSkillPointReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public fcPacket_GetPlayerSkillPointReq()
    {
        type = (ushort)EnPacketType.GetPlayerSkillPoint;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }
}

/// <summary>
/// Reply carrying up to 20 PlayerSkillInfo records, plus start and end flags and a count.
/// </summary>
public class fcPacket_GetPlayerSkillPointAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public ulong player_no;
    public bool start;
    public bool end;
    public int player_skill_count;
    public byte info_case;
    public PlayerSkillInfo[] player_skills = new PlayerSkillInfo[20];


    public fcPacket_GetPlayerSkillPointAck()
    {
        type = (ushort)EnPacketType.GetPlayerSkillPointAckData;

        // All 20 slots are allocated once here, because ByteToPacket reads into these existing
        // objects. A null slot would make that loop throw.
        for (int i = 0; i < 20; ++i)
        {
            player_skills[i] = new PlayerSkillInfo();
        }
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);

        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        player_no = (ulong)Deserialize(ref t, player_no);
        start = (bool)Deserialize(ref t, start);
        end = (bool)Deserialize(ref t, end);
        // player_skill_count comes before the array but does not bound the loop. Exactly 20
        // entries are read regardless of its value.
        player_skill_count = (int)Deserialize(ref t, player_skill_count);

        for (int i = 0; i < 20; ++i)
        {
            player_skills[i].Deserialize(ref t);
        }
        // info_case is the last byte, after all 20 skill records.
        info_case = (byte)Deserialize(ref t, info_case);

    }

}

/// <summary>
/// Request with only tmp1 and tmp2, sent under the ClearAllPoint type.
/// </summary>
public class fcPacket_ClearPlayerSkillPointReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public fcPacket_ClearPlayerSkillPointReq()
    {
        type = (ushort)EnPacketType.ClearAllPoint;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }
}

/// <summary>
/// Reply whose payload after tmp1 is a single result byte.
/// </summary>
public class fcPacket_ClearPlayerSkillPointAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public byte result;

    public fcPacket_ClearPlayerSkillPointAck()
    {
        type = (ushort)EnPacketType.ClearAllPointAckData;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        result = (byte)Deserialize(ref t, result);

    }

}

/// <summary>
/// Request with only tmp1 and tmp2, sent under the DisconnectReq type.
/// </summary>
public class fcPacket_DisconnectReq : fcPacketBase
{
    public ulong tmp1;              // 프로토콜
    public ushort tmp2;

    public fcPacket_DisconnectReq()
    {
        type = (ushort)EnPacketType.DisconnectReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }
}

/// <summary>
/// Reply carrying an attendance key as a short, followed by two single-byte counters.
/// </summary>
public class fcPacket_EventDataInfoAck : fcPacketBase
{
    public ulong tmp1;              // 프로토콜
    public short attendance_key;
    public byte attendance_count;
    public byte today_received;


    public fcPacket_EventDataInfoAck()
    {
        type = (ushort)EnPacketType.GetEventDataInfoAck;
    }


    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        attendance_key = (short)Deserialize(ref t, attendance_key);
        attendance_count = (byte)Deserialize(ref t, attendance_count);
        today_received = (byte)Deserialize(ref t, today_received);

    }

}


/// <summary>
/// Request naming an expansion type and the amount to expand by, written after tmp1 and tmp2.
/// </summary>
public class fcPacket_ExpandItemSlotReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public byte expand_type;
    public uint expand_count;

    public fcPacket_ExpandItemSlotReq()
    {
        type = (ushort)EnPacketType.ExpandItemReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        // expand_type is written as one byte, before the uint expand_count. The receiver must read
        // them in this order.
        Serialize(ref t, expand_type);
        Serialize(ref t, expand_count);

        return t.Data;
    }
}

/// <summary>
/// Reply echoing expand_type and giving the resulting size.
/// </summary>
public class fcPacket_ExpandItemSlotAck : fcPacketBase
{
    public ulong tmp1;              // Result(8 byte)
    public byte expand_type;
    public uint result_expand_size;

    public fcPacket_ExpandItemSlotAck()
    {
        type = (ushort)EnPacketType.ExpandItemAckData;
    }

    public void ByteToPacket(byte[] data)
    {

        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        expand_type = (byte)Deserialize(ref t, expand_type);
        result_expand_size = (uint)Deserialize(ref t, result_expand_size);
    }
}


/// <summary>
/// Reply carrying a fixed block of 60 battle records, followed by a count, a refresh day and start
/// and end flags.
/// </summary>
public class fcPacket_GetPlayerBattleRecordAck : fcPacketBase
{
    public ulong tmp1;              // Protocol                    
    public byte record_count;
    public int refresh_day;
    public bool start;
    public bool end;
    public BattleRecordInfo[] record_info = new BattleRecordInfo[60];

    public fcPacket_GetPlayerBattleRecordAck()
    {
        type = (ushort)EnPacketType.GetPlayerBattleRecordAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);

        // All 60 records are read first, and each slot gets a new BattleRecordInfo, so
        // record_count, refresh_day, start and end sit after the full array in the stream.
        for (int i = 0; i < 60; ++i)
        {
            record_info[i] = new BattleRecordInfo();
            record_info[i].Deserialize(ref t);
        }

        record_count = (byte)Deserialize(ref t, record_count);
        refresh_day = (int)Deserialize(ref t, refresh_day);
        start = (bool)Deserialize(ref t, start);
        end = (bool)Deserialize(ref t, end);
    }
}


/// <summary>
/// Reply giving the new grade byte for one mission_key.
/// </summary>
public class fcPacket_UpdatePlayerBattleRecordGradeAck : fcPacketBase
{
    public ulong tmp1;              // Protocol   
    public int mission_key;
    public byte grade;

    public fcPacket_UpdatePlayerBattleRecordGradeAck()
    {
        type = (ushort)EnPacketType.UpdatePlayerBattleRecordGradeAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        mission_key = (int)Deserialize(ref t, mission_key);
        grade = (byte)Deserialize(ref t, grade);
    }
}

/// <summary>
/// Reply carrying a set of mission keys, followed by their count and a shared play_count.
/// </summary>
public class fcPacket_UpdatePlayerBattleRecordPlayCountAck : fcPacketBase
{
    public ulong tmp1;              // Protocol   
    public byte info_count;
    public int play_count;
    /// <summary>
    /// Its Length sets how many ints ByteToPacket reads. Assigning an array of a different size
    /// changes the layout the reader expects.
    /// </summary>
    public int[] mission_key = new int[5];

    public fcPacket_UpdatePlayerBattleRecordPlayCountAck()
    {
        type = (ushort)EnPacketType.UpdatePlayerBattleRecordPlayCountAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        // With the default five slots, five ints are read before info_count and play_count.
        for (int i = 0; i < mission_key.Length; ++i)
        {
            mission_key[i] = (int)Deserialize(ref t, mission_key[i]);
        }
        info_count = (byte)Deserialize(ref t, info_count);
        play_count = (int)Deserialize(ref t, play_count);
    }
}

/// <summary>
/// Same layout as fcPacket_UpdatePlayerBattleRecordPlayCountAck, with init_count read last.
/// </summary>
public class fcPacket_UpdatePlayerBattleRecordInitCountAck : fcPacketBase
{
    public ulong tmp1;              // Protocol   
    public byte info_count;
    public int play_count;
    public int init_count;
    public int[] mission_key = new int[5];

    public fcPacket_UpdatePlayerBattleRecordInitCountAck()
    {
        type = (ushort)EnPacketType.UpdatePlayerBattleRecordInitCountAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);

        // The loop bound again comes from mission_key.Length, five by default, and not from
        // info_count.
        for (int i = 0; i < mission_key.Length; ++i)
        {
            mission_key[i] = (int)Deserialize(ref t, mission_key[i]);
        }
        info_count = (byte)Deserialize(ref t, info_count);
        play_count = (int)Deserialize(ref t, play_count);
        init_count = (int)Deserialize(ref t, init_count);
    }
}

/// <summary>
/// Request sending a mission type and nine SkillStoneDeckInfo entries.
/// </summary>
public class fcPacket_UpdateDeckInfoReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public ushort mission_type;
    public SkillStoneDeckInfo[] deck_info = new SkillStoneDeckInfo[9];

    public fcPacket_UpdateDeckInfoReq()
    {
        type = (ushort)EnPacketType.UpdateDeckInfo;

        // All nine slots are filled here because PacketToByte calls Serialize on each one. Setting
        // a slot to null would make that call throw.
        for (int i = 0; i < 9; ++i )
        {
            deck_info[i] = new SkillStoneDeckInfo();
        }
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        // mission_type comes before the deck entries. The entries follow in slot order, from 0 to
        // 8.
        Serialize(ref t, mission_type);
        // The bound is a literal 9 rather than deck_info.Length. The array size and this loop have
        // to change together.
        for (int i = 0; i < 9; ++i)
        {
            deck_info[i].Serialize(ref t);
        }

        return t.Data;
    }
}

/// <summary>
/// Reply giving one deck list for owner_player_no.
/// </summary>
public class fcPacket_UpdateDeckInfoAck : fcPacketBase
{
    public ulong tmp1;
    public ulong owner_player_no;
    public SkillDeckListInfo deck_info = new SkillDeckListInfo();

    public fcPacket_UpdateDeckInfoAck()
    {
        type = (ushort)EnPacketType.UpdateDeckAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        owner_player_no = (ulong)Deserialize(ref t, owner_player_no);
        // A new SkillDeckListInfo replaces the previous one on every parse.
        deck_info = new SkillDeckListInfo();
        deck_info.Deserialize(ref t);
    }
}

/// <summary>
/// Reply with the owner followed by a fixed block of deck lists and their count.
/// </summary>
public class fcPacket_UpdateDeckInfoListAck : fcPacketBase
{
    public ulong tmp1;
    public ulong owner_player_no;
    public byte info_count;
    public SkillDeckListInfo[] deck_info = new SkillDeckListInfo[10];

    public fcPacket_UpdateDeckInfoListAck()
    {
        type = (ushort)EnPacketType.UpdateDeckListAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        owner_player_no = (ulong)Deserialize(ref t, owner_player_no);

        // Reads deck_info.Length entries, ten by default, each into a new instance. info_count
        // comes after the whole block.
        for (int i = 0; i < deck_info.Length; ++i)
        {
            deck_info[i] = new SkillDeckListInfo();
            deck_info[i].Deserialize(ref t);
        }
        info_count = (byte)Deserialize(ref t, info_count);
    }
}

/// <summary>
/// Request reporting one completed tutorial key after tmp1 and tmp2.
/// </summary>
public class fcPacket_TutorialCompleteReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public uint key;

    public fcPacket_TutorialCompleteReq()
    {
        type = (ushort)EnPacketType.TutorialCompleteData;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        Serialize(ref t, key);

        return t.Data;
    }
}

/// <summary>
/// Reply echoing the completed key as a uint.
/// </summary>
public class fcPacket_TutorialCompleteAck : fcPacketBase
{
     public ulong tmp1;
     public uint key;

     public fcPacket_TutorialCompleteAck()
    {
        type = (ushort)EnPacketType.TutorialCompleteAckData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);

        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        key = (uint)Deserialize(ref t, key);
    }

}

/// <summary>
/// Reply carrying a fixed block of tutorial keys followed by their count.
/// </summary>
public class fcPacket_TutorialCompleteListAck : fcPacketBase
{
    public ulong tmp1;
    public byte key_count;
    public uint[] key = new uint[100];

    public fcPacket_TutorialCompleteListAck()
    {
        type = (ushort)EnPacketType.TutorialCompleteAckList;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        // Reads key.Length values, 100 by default, before key_count. For example, four completed
        // keys still cost 100 reads, and the count follows them.
        for (int i = 0; i < key.Length; ++i)
        {
            key[i] = (uint)Deserialize(ref t, key[i]);
        }
        key_count = (byte)Deserialize(ref t, key_count);

    }
}

/// <summary>
/// Reply carrying a fixed block of ten BuffInfo entries followed by their count.
/// </summary>
public class fcPacket_BuffListAck : fcPacketBase
{
    public ulong tmp1;
    public byte buff_count;
    public BuffInfo[] buff_list = new BuffInfo[10];

    public fcPacket_BuffListAck()
    {
        type = (ushort)EnPacketType.BuffInfoListData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);

        // Each slot gets a new BuffInfo before reading. buff_count is read only after all slots,
        // so it cannot limit the loop.
        for (int i = 0; i < buff_list.Length; ++i)
        {
            buff_list[i] = new BuffInfo();
            buff_list[i].Deserialize(ref t);
        }

        buff_count = (byte)Deserialize(ref t, buff_count);
    }
}

/// <summary>
/// Same layout as fcPacket_BuffRemoveAck; only the packet type differs. It reads into the BuffInfo
/// created by the field initializer.
/// </summary>
public class fcPacket_BuffAddAck : fcPacketBase
{
    public ulong tmp1;
    public BuffInfo buff_list = new BuffInfo();

    public fcPacket_BuffAddAck()
    {
        type = (ushort)EnPacketType.BuffInfoAddData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        buff_list.Deserialize(ref t);
    }
}

/// <summary>
/// Reuses the field-initialized BuffInfo on every parse, so the same object is overwritten each
/// time.
/// </summary>
public class fcPacket_BuffRemoveAck : fcPacketBase
{
    public ulong tmp1;
    public BuffInfo buff_list = new BuffInfo();

    public fcPacket_BuffRemoveAck()
    {
        type = (ushort)EnPacketType.BuffInfoRemoveData;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);
        Deserialize(ref t);

        tmp1 = (ulong)Deserialize(ref t, tmp1);
        buff_list.Deserialize(ref t);
    }
}


/// <summary>
/// Request sending a mission_key and a skip_count, both ints, after tmp1 and tmp2.
/// </summary>
public class fcPacket_SkipMissionReq : fcPacketBase
{
    public ulong tmp1;
    public ushort tmp2;


    public int mission_key;
    public int skip_count;

    public fcPacket_SkipMissionReq()
    {
        type = (ushort)EnPacketType.SkipMissionData;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        Serialize(ref t, mission_key);
        Serialize(ref t, skip_count);

        return t.Data;
    }
}

/// <summary>
/// Request sending a mission_key and an add_init_count after tmp1 and tmp2.
/// </summary>
public class fcPacket_BattleRecordInitReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public int mission_key;
    public int add_init_count;

    public fcPacket_BattleRecordInitReq()
    {
        type = (ushort)EnPacketType.BattleRecordInitData;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();

        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        Serialize(ref t, mission_key);
        Serialize(ref t, add_init_count);

        return t.Data;
    }
}

/// <summary>
/// Request sending one attend_type byte after tmp1 and tmp2.
/// </summary>
public class fcPacket_AttendanceReceiveReq : fcPacketBase
{
    public ulong tmp1;              //Protocol
    public ushort tmp2;
    public byte attend_type;

    public fcPacket_AttendanceReceiveReq()
    {
        type = (ushort)EnPacketType.ReceiveAttendanceRewardData;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        Serialize(ref t, attend_type);
        return t.Data;
    }
}

/// <summary>
/// Request sending expand_skip_cnt as a ushort after tmp1 and tmp2.
/// </summary>
public class fcPacket_PurchaseSkipCntReq : fcPacketBase
{
    public ulong tmp1;
    public ushort tmp2;
    public ushort expand_skip_cnt;

    public fcPacket_PurchaseSkipCntReq()
    {
        type = (ushort)EnPacketType.PurchaseSkipCountData;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);

        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        Serialize(ref t, expand_skip_cnt);
        return t.Data;
    }
}

/// <summary>
/// Request sending a 17-slot coupon_id after tmp1 and tmp2.
/// </summary>
public class fcPacket_UseCouponReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public char[] coupon_id = new char[17];

    public fcPacket_UseCouponReq()
    {
        type = (ushort)EnPacketType.UseCouponReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        Serialize(ref t, coupon_id);

        return t.Data;
    }

}

/// <summary>
/// Reply giving the coupon result as one byte.
/// </summary>
public class fcPacket_UseCouponAck : fcPacketBase
{
    public enum result_type
    {
        query_failed    = -1,
        succes          = 0,
        coupon_invalid  = 1,
        coupon_expired  = 2,
        coupon_already_used = 3,
        query_insert_failed = 4,
        tried_invalid_coupon_5_times_more           = 5,
        not_available_coupon_use_period             = 6,
        not_available_world                         = 7,
        no_gameplay                                 = 8,
    }

    public ulong tmp1;
    /// <summary>
    /// Cast it to result_type to compare; for example, 3 corresponds to coupon_already_used.
    /// </summary>
    public byte result;

    public fcPacket_UseCouponAck()
    {
        type = (ushort)EnPacketType.UseCouponAck;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);

        Deserialize(ref t);
        tmp1 = (ulong)Deserialize(ref t, tmp1);
        result = (byte)Deserialize(ref t, result);
    }

}

/// <summary>
/// Request with only tmp1 and tmp2, sent under the ReLoadContentsReq type.
/// </summary>
public class fcPacket_ReLoadContentsReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public fcPacket_ReLoadContentsReq()
    {
        type = (ushort)EnPacketType.ReLoadContentsReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }

}

/// <summary>
/// Request with only tmp1 and tmp2, sent under the ReceiveStaminaReq type.
/// </summary>
public class fcPacket_ReceiveStaminaReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;

    public fcPacket_ReceiveStaminaReq()
    {
        type = (ushort)EnPacketType.ReceiveStaminaReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);

        return t.Data;
    }

}

/// <summary>
/// Reply giving the stamina added and the resulting stamina, read in that order.
/// </summary>
public class fcPacket_ReceiveStaminaAck : fcPacketBase
{
    public ulong tmp1;
    public int add_stamina;
    public int ret_stamina;

    public fcPacket_ReceiveStaminaAck()
    {
        type = (ushort)EnPacketType.ReceiveStaminaAck;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);

        Deserialize(ref t);
        tmp1 = (ulong)Deserialize(ref t, tmp1);
        add_stamina = (int)Deserialize(ref t, add_stamina);
        ret_stamina = (int)Deserialize(ref t, ret_stamina);
    }

}

/// <summary>
/// Request sending the evaluation fields in declaration order. The two char arrays, 21 and 201
/// slots long, come last.
/// </summary>
public class fcPacket_AddEvaluationReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public int credentials;
    public short evaluation_type;
    public int key;
    public char[] language = new char[21];
    public char[] contents = new char[201];

    public fcPacket_AddEvaluationReq()
    {
        type = (ushort)EnPacketType.AddEvaluationReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        Serialize(ref t, credentials);
        Serialize(ref t, evaluation_type);
        Serialize(ref t, key);
        Serialize(ref t, language);
        Serialize(ref t, contents);

        return t.Data;
    }
}

/// <summary>
/// Reply echoing the evaluation and adding its article_no.
/// </summary>
public class fcPacket_AddEvaluationAck : fcPacketBase
{
    /// <summary>
    /// Codes carried in result. Zero is the success member.
    /// </summary>
    public enum result_type
    {
        success     = 0,
        wrote_already   = 1,
        unknown_error   = 2,
        bad_word        = 3,
        exception       = 4,
    }

    public ulong tmp1;
    public byte result;
    public short evaluation_type;
    public int key;
    public long article_no;
    public char[] language = new char[21];
    public char[] contents = new char[201];

    public fcPacket_AddEvaluationAck()
    {
        type = (ushort)EnPacketType.AddEvaluationAck;
    }

    public void ByteToPacket(byte[] data)
    {
        fcByteStream t = new fcByteStream(data);

        Deserialize(ref t);
        tmp1 = (ulong)Deserialize(ref t, tmp1);
        result = (byte)Deserialize(ref t, result);
        evaluation_type = (short)Deserialize(ref t, evaluation_type);
        key = (int)Deserialize(ref t, key);
        language = (char[])Deserialize(ref t, language);
        contents = (char[])Deserialize(ref t, contents);
        // article_no is read last, after both char arrays, even though it is declared before them.
        article_no = (long)Deserialize(ref t, article_no);
    }
}

/// <summary>
/// Request changing a player value selected by change_type, with a language array and a 17-slot
/// string_value.
/// </summary>
public class fcPacket_PlayerInfoChangeReq : fcPacketBase
{
    public ulong tmp1;              // Protocol
    public ushort tmp2;
    public byte change_type;
    public char[] language = new char[21];
    public char[] string_value = new char[17];

    public fcPacket_PlayerInfoChangeReq()
    {
        type = (ushort)EnPacketType.PlayerInfoChangeReq;
    }

    public byte[] PacketToByte()
    {
        fcByteStream t = new fcByteStream();
        Serialize(ref t);
        Serialize(ref t, tmp1);
        Serialize(ref t, tmp2);
        // language is written before change_type, even though it is declared after it. The
        // receiver expects this order.
        Serialize(ref t, language);
        Serialize(ref t, change_type);
        Serialize(ref t, string_value);
        return t.Data;
    }
}
