/*
 * Defines the world boss packets: acknowledgements parse a byte array and requests build one, each
 * through fcByteStream. Every method handles the base header first with the parameterless
 * Serialize or Deserialize, then tmp1, then its own fields. The fixed order of these reads and
 * writes has to match the byte layout on the wire. Acks that hold arrays always read every slot, 5
 * or 20, before the count fields that follow them, so slots beyond the real count are still
 * allocated and parsed.
 */
using UnityEngine;

using GAME_PLAY_ID   = System.UInt64;
using ACCOUNT_NO    = System.UInt64;
using HUNT_INDEX    = System.UInt16;

public class fcPacket_GetWorldBossInfoAck : fcPacketBase
{
    public ulong tmp1;
	public byte world_boss_count;
	public uint all_rank;
	public uint all_participant;
	public uint before_all_rank;
	public uint before_all_participant;

	/// <summary>
	/// Starts as five null slots; ByteToPacket replaces each one with a parsed WorldBossInfo.
	/// </summary>
	public WorldBossInfo[] world_boss_info = new WorldBossInfo[5];

	public fcPacket_GetWorldBossInfoAck()
	{
		type = fcPacketType.Packet_GetWorldBossInfoAck;
	}
	public void ByteToPacket(byte[] data)
	{
        // Each call advances the stream, so reordering or dropping any read shifts every field
        // after it.
        fcByteStream stream = new fcByteStream(data);
        Deserialize(ref stream);		
        // Deserialize is handed the field's current value, and its result is cast back to the
        // field's type.
        tmp1 = (ulong)Deserialize(ref stream, tmp1);
        // The bound is fixed at five because world_boss_count is only read after the array.
        for (int i = 0; i < 5; ++i)
        {
            world_boss_info[i] = new WorldBossInfo();
            world_boss_info[i].Deserialize(ref stream);
        }
		
		world_boss_count = (byte)Deserialize(ref stream, world_boss_count);
		all_rank = (uint)Deserialize(ref stream, all_rank);
		all_participant = (uint)Deserialize(ref stream, all_participant);
		before_all_rank = (uint)Deserialize(ref stream, before_all_rank);
		before_all_participant = (uint)Deserialize(ref stream, before_all_participant);
	}
};

/// <summary>
/// Carries tmp1 and one PlayerWorldBossInfo, parsed in that order after the header.
/// </summary>
public class fcPacket_GetPlayerWorldBossInfoAck : fcPacketBase
{
    public ulong tmp1;
	public PlayerWorldBossInfo info = new PlayerWorldBossInfo();

	public fcPacket_GetPlayerWorldBossInfoAck()
	{
		type = fcPacketType.Packet_GetPlayerWorldBossInfoAck;
	}
	public void ByteToPacket(byte[] data)
	{
        fcByteStream stream = new fcByteStream(data);
        Deserialize(ref stream);		
        tmp1 = (ulong)Deserialize(ref stream, tmp1);
        info.Deserialize(ref stream);
	}
};

/// <summary>
/// Writes the header, then tmp1, then tmp2, each with whatever value the caller set.
/// </summary>
public class fcPacket_RequestWorldBossRewardReq : fcPacketBase
{
    public ulong tmp1;
    public ushort tmp2;

	public fcPacket_RequestWorldBossRewardReq()
	{
		type = fcPacketType.Packet_RequestWorldBossRewardReq;
	}
	public byte[] PacketToByte()
	{
        fcByteStream stream = new fcByteStream();
        Serialize(ref stream);		
        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);
		// Returns the bytes collected by the three writes above.
		return stream.Data;
	}
};

/// <summary>
/// After the header and tmp1, reads the result byte and then three int amounts, in field order.
/// </summary>
public class fcPacket_RequestWorldBossRewardAck : fcPacketBase
{
    public ulong tmp1;
	public byte result;
	public int rank_point;
	public int rank_carat;
	public int ret_point;

	public fcPacket_RequestWorldBossRewardAck()
	{
		type = fcPacketType.Packet_RequestWorldBossRewardAck;
	}
	public void ByteToPacket(byte[] data)
	{
        fcByteStream stream = new fcByteStream(data);
        Deserialize(ref stream);		
        tmp1 = (ulong)Deserialize(ref stream, tmp1);
		result = (byte)Deserialize(ref stream, result);
		rank_point = (int)Deserialize(ref stream, rank_point);
		rank_carat = (int)Deserialize(ref stream, rank_carat);
		ret_point = (int)Deserialize(ref stream, ret_point);
	}
};

/// <summary>
/// ranking_type and page_no follow tmp1 and tmp2 on the wire, in that order.
/// </summary>
public class fcPacket_RequestWorldBossRankingInfoReq : fcPacketBase
{
    public ulong tmp1;
    public ushort tmp2;
	public byte ranking_type;
	public short page_no;
	
	public fcPacket_RequestWorldBossRankingInfoReq()
	{
		type = fcPacketType.Packet_RequestWorldBossRankingInfoReq;
	}
	public byte[] PacketToByte()
	{
        fcByteStream stream = new fcByteStream();
        Serialize(ref stream);		
        Serialize(ref stream, tmp1);
        Serialize(ref stream, tmp2);
		Serialize(ref stream, ranking_type);
		Serialize(ref stream, page_no);
		
		return stream.Data;
	}
};

/// <summary>
/// Paged ranking reply: the start and end flags precede ranking_type, then come twenty entries,
/// then info_count and total_count.
/// </summary>
public class fcPacket_RequestWorldBossRankingInfoAck : fcPacketBase
{
    public ulong tmp1;
    public bool start;
    public bool end;
	public byte ranking_type;
	public byte info_count;
	public int total_count;
	
	public WorldBossRankingInfo[] info = new WorldBossRankingInfo[20];

	public fcPacket_RequestWorldBossRankingInfoAck()
	{
		type = fcPacketType.Packet_RequestWorldBossRankingInfoAck;
	}
	public void ByteToPacket(byte[] data)
	{
        fcByteStream stream = new fcByteStream(data);
        Deserialize(ref stream);		
        tmp1 = (ulong)Deserialize(ref stream, tmp1);
        start = (bool)Deserialize(ref stream, start);
		end = (bool)Deserialize(ref stream, end);
		ranking_type = (byte)Deserialize(ref stream, ranking_type);
        // All twenty slots are allocated and parsed whatever info_count turns out to be, since
        // info_count comes after them in the stream.
        for (int i = 0; i < 20; ++i)
        {
            info[i] = new WorldBossRankingInfo();
            info[i].Deserialize(ref stream);
        }
		
		info_count = (byte)Deserialize(ref stream, info_count);
		total_count = (int)Deserialize(ref stream, total_count);
	}
};

/// <summary>
/// Same layout as the player ranking reply but without ranking_type, so the entry array follows the
/// end flag directly.
/// </summary>
public class fcPacket_RequestWorldBossGuildRankingInfoAck : fcPacketBase
{
    public ulong tmp1;
    public bool start;
    public bool end;
	public byte info_count;
	public int total_count;
	
	public WorldBossGuildRankingInfo[] info = new WorldBossGuildRankingInfo[20];

	public fcPacket_RequestWorldBossGuildRankingInfoAck()
	{
		type = fcPacketType.Packet_RequestWorldBossGuildRankingInfoAck;
	}
	public void ByteToPacket(byte[] data)
	{
        fcByteStream stream = new fcByteStream(data);
        Deserialize(ref stream);		
        tmp1 = (ulong)Deserialize(ref stream, tmp1);
        start = (bool)Deserialize(ref stream, start);
		end = (bool)Deserialize(ref stream, end);
        for (int i = 0; i < 20; ++i)
        {
            info[i] = new WorldBossGuildRankingInfo();
            info[i].Deserialize(ref stream);
        }
		
		info_count = (byte)Deserialize(ref stream, info_count);
		total_count = (int)Deserialize(ref stream, total_count);
	}
};
