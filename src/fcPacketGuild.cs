/*
 * Packets for listing, searching and creating guilds. Requests are built by PacketToByte and
 * replies are read by ByteToPacket; both begin with the fcPacketBase part and tmp1, and requests
 * add tmp2. Each list reply holds five GuildPublicInfo records created once in its constructor and
 * overwritten in place, and all five are read whatever guild_count says. Wire order follows the
 * call order in each method, which in some classes differs from the order of the field
 * declarations.
 */
using System.Net.Sockets;

///////////////////////////////////////////////////
// DO NOT MODIFY BECAUSE WE WILL OVERWRITE IT!!! //
///////////////////////////////////////////////////

public class fcPacket_GetGuildListReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;

	public fcPacket_GetGuildListReq()
	{
		type = (uint)PACKETID.GET_GUILD_LIST_REQ;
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

public class fcPacket_GetGuildListAck:fcPacketBase
{
	public ulong		tmp1;
	public bool		start;
	public bool		end;
	public int		guild_count;
	public GuildPublicInfo[] guild_public_infos = new GuildPublicInfo[5];

	public fcPacket_GetGuildListAck()
	{
		type = (uint)PACKETID.GET_GUILD_LIST_ACK;
		// Slots are built once so that ByteToPacket can call Deserialize on them directly. Without
		// this, the first read would hit a null entry.
		for (int i = 0; i < 5; i++)
		{
			guild_public_infos[i] = new GuildPublicInfo();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 start = (bool)Deserialize(ref stream, start);
		 end = (bool)Deserialize(ref stream, end);
		 guild_count = (int)Deserialize(ref stream, guild_count);
		 for (int i = 0; i < 5; i++)
		 {
		 	 guild_public_infos[i].Deserialize(ref stream);
		 }
	}
}

public class fcPacket_SearchGuildReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	/// <summary>
	/// Elements the caller leaves unset keep the default value '\0' when the array is handed to
	/// Serialize.
	/// </summary>
	public char[]		word = new char[17];

	public fcPacket_SearchGuildReq()
	{
		type = (uint)PACKETID.SEARCH_GUILD_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, word);
		return stream.Data;
	}
}

public class fcPacket_SearchGuildAck:fcPacketBase
{
	public ulong		tmp1;
	public bool		start;
	public bool		end;
	public int		guild_count;
	public char[]		word = new char[17];
	public GuildPublicInfo[] guild_public_infos = new GuildPublicInfo[5];

	public fcPacket_SearchGuildAck()
	{
		type = (uint)PACKETID.SEARCH_GUILD_ACK;
		for (int i = 0; i < 5; i++)
		{
			guild_public_infos[i] = new GuildPublicInfo();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 // word is read right after tmp1, ahead of start, end and guild_count, even though it is
		 // declared after them.
		 word = (char[])Deserialize(ref stream, word);
		 start = (bool)Deserialize(ref stream, start);
		 end = (bool)Deserialize(ref stream, end);
		 guild_count = (int)Deserialize(ref stream, guild_count);
		 for (int i = 0; i < 5; i++)
		 {
		 	 guild_public_infos[i].Deserialize(ref stream);
		 }
	}
}

public class fcPacket_SearchGuildAdvancedReq:fcPacketBase
{
	public ulong		tmp1;									// 임시 변수
	public short		tmp2;									// 임시 변수
	public uint		nation_code;							// 사용국
	public short		acceptable_leader_hero_level_min;		// 허용할 군주와 군주로 게임 시작한 계정의 가장 높은 영웅 레벨 최소치
	public short		acceptable_leader_hero_level_max;		// 허용할 군주와 군주로 게임 시작한 계정의 가장 높은 영웅 레벨 최대치
	public byte		join_type;								// 가입 방법
	public ulong		last_guild_no;							// 이전 이후 목록 요청에 사용 (최초에는 0으로).

	public fcPacket_SearchGuildAdvancedReq()
	{
		type = (uint)PACKETID.SEARCH_GUILD_ADVANCED_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, nation_code);
		Serialize(ref stream, acceptable_leader_hero_level_min);
		Serialize(ref stream, acceptable_leader_hero_level_max);
		Serialize(ref stream, join_type);
		Serialize(ref stream, last_guild_no);
		return stream.Data;
	}
}

public class fcPacket_SearchGuildAdvancedAck:fcPacketBase
{
	public ulong		tmp1;									// 임시 변수
	public bool		start;									// 첫 목록을 의미함
	public bool		end;									// 마지막 목록을 의미함
	public int		guild_count;							// 배열의 크기, search_count
	public GuildPublicInfo[] guild_public_infos = new GuildPublicInfo[5];			// 요청한 수만큼 검색한 인원 정보 목록 배열 (최대 5개)

	public fcPacket_SearchGuildAdvancedAck()
	{
		type = (uint)PACKETID.SEARCH_GUILD_ADVANCED_ACK;
		for (int i = 0; i < 5; i++)
		{
			guild_public_infos[i] = new GuildPublicInfo();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 start = (bool)Deserialize(ref stream, start);
		 end = (bool)Deserialize(ref stream, end);
		 // guild_count is read before the records but does not bound the loop; all five are read.
		 guild_count = (int)Deserialize(ref stream, guild_count);
		 for (int i = 0; i < 5; i++)
		 {
		 	 guild_public_infos[i].Deserialize(ref stream);
		 }
	}
}

public class fcPacket_CreateGuildReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public byte		join_type;
	public char[]		guild_name = new char[17];
	public short[]		symbol = new short[4];
	public char[]		language = new char[21];

	public fcPacket_CreateGuildReq()
	{
		type = (uint)PACKETID.CREATE_GUILD_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		// guild_name is written before join_type, the reverse of their declaration order, and
		// language goes last.
		Serialize(ref stream, guild_name);
		Serialize(ref stream, join_type);
		// The four symbol values are passed to Serialize as a single short array.
		Serialize(ref stream, symbol);
		Serialize(ref stream, language);
		return stream.Data;
	}
}
