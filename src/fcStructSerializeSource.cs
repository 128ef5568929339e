/*
 * Defines records that turn themselves into an fcByteStream and back. Each class pairs a Serialize
 * that writes its fields one after another through the base fcSerializedObject helpers with a
 * Deserialize that reads them back in the same sequence, casting each returned object to the
 * field's type. Nested records and fixed-count arrays are built up front in field initializers or
 * constructors, and the outer methods call the inner ones in place. The stream is passed by ref
 * down the chain, so every nested call works on the same stream variable. Nothing in these classes
 * writes tags or length prefixes, so reader and writer agree only by keeping the same field
 * sequence on both sides.
 */
using System; 

/// <summary>
/// Written as key then point. The Deserialize sequence must match, because reading a uint where a
/// byte was written would misalign every later field in the stream.
/// </summary>
public class ShopPoint : fcSerializedObject 
{
	public uint key;
	public byte point;
	public ShopPoint()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.key); 
		this.Serialize(ref stream, this.point); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		// The current field value is passed in, and the returned object is cast to the field's own
		// type. That cast must name the exact boxed type, because unboxing an object to any other
		// type throws InvalidCastException.
		key = (System.UInt32)this.Deserialize(ref stream, key); 
		point = (System.Byte)this.Deserialize(ref stream, point); 
	}
}
/// <summary>
/// Party member record with virtual Serialize and Deserialize, so a subclass can append its own
/// fields after these seven. A call made through a PartyPlayerInfo reference runs the method of the
/// object's runtime type.
/// </summary>
public class PartyPlayerInfo : fcSerializedObject 
{
	public ulong account_no;
	public ulong player_no;
	public short gameplay_no;
	public bool is_master;
	public bool ready;
	public bool battle;
	public bool connected;
	public PartyPlayerInfo()
	{
	}
	/// <summary>
	/// Stream order is account_no, player_no, gameplay_no, then the four flags is_master, ready,
	/// battle and connected. Deserialize below reads the same seven values in the same order.
	/// </summary>
	public virtual void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.account_no); 
		this.Serialize(ref stream, this.player_no); 
		this.Serialize(ref stream, this.gameplay_no); 
		this.Serialize(ref stream, this.is_master); 
		this.Serialize(ref stream, this.ready); 
		this.Serialize(ref stream, this.battle); 
		this.Serialize(ref stream, this.connected); 
	}
	public virtual void Deserialize(ref fcByteStream stream)
	{
		account_no = (System.UInt64)this.Deserialize(ref stream, account_no); 
		player_no = (System.UInt64)this.Deserialize(ref stream, player_no); 
		gameplay_no = (System.Int16)this.Deserialize(ref stream, gameplay_no); 
		is_master = (System.Boolean)this.Deserialize(ref stream, is_master); 
		ready = (System.Boolean)this.Deserialize(ref stream, ready); 
		battle = (System.Boolean)this.Deserialize(ref stream, battle); 
		connected = (System.Boolean)this.Deserialize(ref stream, connected); 
	}
}
/// <summary>
/// Extends the party member with hero_key and hero_level, which travel after the seven inherited
/// fields.
/// </summary>
public class RaidPartyPlayerInfo : PartyPlayerInfo 
{
	public int hero_key;
	public int hero_level;
	public RaidPartyPlayerInfo()
	{
	}
	public override void Serialize(ref fcByteStream stream)
	{
		// The base call comes first so the inherited fields lead the record. Moving it after the
		// hero fields would change the layout, and Deserialize would need the same move.
		base.Serialize(ref stream);
		this.Serialize(ref stream, this.hero_key); 
		this.Serialize(ref stream, this.hero_level); 
	}
	public override void Deserialize(ref fcByteStream stream)
	{
		// Mirrors Serialize: the base fields first, then hero_key and hero_level.
		base.Deserialize(ref stream);
		hero_key = (System.Int32)this.Deserialize(ref stream, hero_key); 
		hero_level = (System.Int32)this.Deserialize(ref stream, hero_level); 
	}
}

/// <summary>
/// Party record holding a fixed block of three member slots.
/// </summary>
public class PartyInfo : fcSerializedObject 
{
	public ulong party_no;
	public int party_player_count;
	/// <summary>
	/// Exactly three slots. The loops below index 0..2 by a literal, so assigning a shorter array
	/// to this field would throw IndexOutOfRangeException in Serialize or Deserialize.
	/// </summary>
	public PartyPlayerInfo[] party_players = new PartyPlayerInfo[3];
	public PartyInfo()
	{
		// Every slot gets an instance up front because Deserialize reads into existing objects and
		// never creates them. A null slot would throw NullReferenceException.
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1] = new PartyPlayerInfo();
		}
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.party_no); 
		// party_player_count is written only as data and does not bound the loop. For example, a
		// count of 1 still emits all three member records, the unused two carrying whatever values
		// they hold.
		this.Serialize(ref stream, this.party_player_count); 
		for (int i1 = 0; i1 < 3; i1++)
		{
			// This call is virtual. If a RaidPartyPlayerInfo were stored in this array, it would
			// add its two hero ints to the stream, and the reader would have to expect them.
			this.party_players[i1].Serialize(ref stream);
			}
		}
	public void Deserialize(ref fcByteStream stream)
	{
		party_no = (System.UInt64)this.Deserialize(ref stream, party_no); 
		party_player_count = (System.Int32)this.Deserialize(ref stream, party_player_count); 
		for (int i1 = 0; i1 < 3; i1++)
		{
			// Reads into the slot objects the constructor created, overwriting their fields rather
			// than replacing the objects.
			this.party_players[i1].Deserialize(ref stream);
			}
		}
}
/// <summary>
/// Same layout as PartyInfo, but each of the three slots is a RaidPartyPlayerInfo. Every member
/// record is therefore nine values: seven inherited, then hero_key and hero_level.
/// </summary>
public class RaidPartyInfo : fcSerializedObject 
{
	public ulong party_no;
	public int party_player_count;
	public RaidPartyPlayerInfo[] party_players = new RaidPartyPlayerInfo[3];
	public RaidPartyInfo()
	{
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1] = new RaidPartyPlayerInfo();
		}
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.party_no); 
		this.Serialize(ref stream, this.party_player_count); 
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1].Serialize(ref stream);
			}
		}
	public void Deserialize(ref fcByteStream stream)
	{
		party_no = (System.UInt64)this.Deserialize(ref stream, party_no); 
		party_player_count = (System.Int32)this.Deserialize(ref stream, party_player_count); 
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1].Deserialize(ref stream);
			}
		}
}

/// <summary>
/// Same three-slot party layout with DeathMatchPartyPlayerInfo members. What each member writes
/// depends on that class's own Serialize and Deserialize.
/// </summary>
public class DeathMatchPartyInfo : fcSerializedObject 
{
	public ulong party_no;
	public int party_player_count;
	public DeathMatchPartyPlayerInfo[] party_players = new DeathMatchPartyPlayerInfo[3];
	public DeathMatchPartyInfo()
	{
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1] = new DeathMatchPartyPlayerInfo();
		}
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.party_no); 
		this.Serialize(ref stream, this.party_player_count); 
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1].Serialize(ref stream);
			}
		}
	public void Deserialize(ref fcByteStream stream)
	{
		party_no = (System.UInt64)this.Deserialize(ref stream, party_no); 
		party_player_count = (System.Int32)this.Deserialize(ref stream, party_player_count); 
		for (int i1 = 0; i1 < 3; i1++)
		{
			this.party_players[i1].Deserialize(ref stream);
			}
		}
}
/// <summary>
/// Buddy record whose stream order differs from its declaration order. name goes first, then the
/// identity and level numbers, guild_name, the guild symbol, and the trailing guild and profile
/// numbers.
/// </summary>
public class BuddyInfo : fcSerializedObject 
{
	public ulong account_no;
	public ulong player_no;
	public ulong hero_no;
	public short player_level;
	public ushort level;
	public ushort image;
	public byte is_login;
	public byte can_get_stamina;
	public long last_logout_time;
	public int help_remain_sec;
	/// <summary>
	/// Fixed 17-char buffers created up front. Deserialize passes the current array and stores
	/// whatever array the base call returns.
	/// </summary>
	public char[] name = new char[17];
	public char[] guild_name = new char[17];
	/// <summary>
	/// GuildSymbol is serialized by its own methods in the middle of the sequence, so any change to
	/// its layout moves every field written after it.
	/// </summary>
	public GuildSymbol symbol = new GuildSymbol();
	public ulong guild_no;
	public uint nation_code;
	public ulong vip_point;
	public ulong frame_no;
	public BuddyInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		// name leads the stream even though it is declared after the numeric fields. The reader
		// must follow this write order, not the declaration order.
		this.Serialize(ref stream, this.name); 
		this.Serialize(ref stream, this.account_no); 
		this.Serialize(ref stream, this.player_no); 
		this.Serialize(ref stream, this.hero_no); 
		this.Serialize(ref stream, this.player_level); 
		this.Serialize(ref stream, this.level); 
		this.Serialize(ref stream, this.image); 
		this.Serialize(ref stream, this.is_login); 
		this.Serialize(ref stream, this.can_get_stamina); 
		this.Serialize(ref stream, this.last_logout_time); 
		this.Serialize(ref stream, this.help_remain_sec); 
		this.Serialize(ref stream, this.guild_name); 
		// The nested symbol writes straight into the shared stream, between guild_name and
		// guild_no.
		this.symbol.Serialize(ref stream); 
		this.Serialize(ref stream, this.guild_no); 
		this.Serialize(ref stream, this.nation_code); 
		this.Serialize(ref stream, this.vip_point); 
		this.Serialize(ref stream, this.frame_no); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		name = (System.Char[])this.Deserialize(ref stream, name); 
		account_no = (System.UInt64)this.Deserialize(ref stream, account_no); 
		player_no = (System.UInt64)this.Deserialize(ref stream, player_no); 
		hero_no = (System.UInt64)this.Deserialize(ref stream, hero_no); 
		player_level = (System.Int16)this.Deserialize(ref stream, player_level); 
		level = (System.UInt16)this.Deserialize(ref stream, level); 
		image = (System.UInt16)this.Deserialize(ref stream, image); 
		is_login = (System.Byte)this.Deserialize(ref stream, is_login); 
		can_get_stamina = (System.Byte)this.Deserialize(ref stream, can_get_stamina); 
		last_logout_time = (System.Int64)this.Deserialize(ref stream, last_logout_time); 
		help_remain_sec = (System.Int32)this.Deserialize(ref stream, help_remain_sec); 
		guild_name = (System.Char[])this.Deserialize(ref stream, guild_name); 
		// Reads into the instance built by the field initializer, so symbol must not be null when
		// Deserialize runs.
		this.symbol.Deserialize(ref stream); 
		guild_no = (System.UInt64)this.Deserialize(ref stream, guild_no); 
		nation_code = (System.UInt32)this.Deserialize(ref stream, nation_code); 
		vip_point = (System.UInt64)this.Deserialize(ref stream, guild_no); 
		frame_no = (System.UInt64)this.Deserialize(ref stream, guild_no); 
	}
}
/// <summary>
/// Single-value record; its stream form is just the int _battle_zone_count.
/// </summary>
public class ContentCountInfo : fcSerializedObject 
{
	public int _battle_zone_count;
	public ContentCountInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this._battle_zone_count); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		_battle_zone_count = (System.Int32)this.Deserialize(ref stream, _battle_zone_count); 
	}
}
/// <summary>
/// Ranking entry written as player_no, name, rank, leader_key, guild_name, symbol, point,
/// nation_code, player_level, guild_level, hero_no, vip_point and frame_no. This differs from
/// declaration order, where point is declared before name.
/// </summary>
public class WorldBossRankingInfo : fcSerializedObject 
{
	public ulong player_no;
	public uint rank;
	public ushort leader_key;
	public uint point;
	public char[] name = new char[17];
	public char[] guild_name = new char[17];
	public GuildSymbol symbol = new GuildSymbol();
	public uint nation_code;
	public short player_level;
	public short guild_level;
	public ulong hero_no;
	public ulong vip_point;
	public ulong frame_no;
	public WorldBossRankingInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.player_no); 
		this.Serialize(ref stream, this.name); 
		this.Serialize(ref stream, this.rank); 
		this.Serialize(ref stream, this.leader_key); 
		this.Serialize(ref stream, this.guild_name); 
		this.symbol.Serialize(ref stream); 
		this.Serialize(ref stream, this.point); 
		this.Serialize(ref stream, this.nation_code); 
		this.Serialize(ref stream, this.player_level); 
		this.Serialize(ref stream, this.guild_level); 
		this.Serialize(ref stream, this.hero_no); 
		this.Serialize(ref stream, this.vip_point); 
		this.Serialize(ref stream, this.frame_no); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		player_no = (System.UInt64)this.Deserialize(ref stream, player_no); 
		name = (System.Char[])this.Deserialize(ref stream, name); 
		rank = (System.UInt32)this.Deserialize(ref stream, rank); 
		leader_key = (System.UInt16)this.Deserialize(ref stream, leader_key); 
		guild_name = (System.Char[])this.Deserialize(ref stream, guild_name); 
		this.symbol.Deserialize(ref stream); 
		point = (System.UInt32)this.Deserialize(ref stream, point); 
		nation_code = (System.UInt32)this.Deserialize(ref stream, nation_code); 
		player_level = (System.Int16)this.Deserialize(ref stream, player_level); 
		guild_level = (System.Int16)this.Deserialize(ref stream, guild_level); 
		hero_no = (System.UInt64)this.Deserialize(ref stream, hero_no); 
		vip_point = (System.UInt64)this.Deserialize(ref stream, vip_point); 
		frame_no = (System.UInt64)this.Deserialize(ref stream, frame_no); 
	}
}
/// <summary>
/// Guild ranking entry written as player_no, rank, guild_no, guild_name, symbol, point, nation_code
/// and guild_level. guild_no goes third although it is declared after symbol.
/// </summary>
public class WorldBossGuildRankingInfo : fcSerializedObject 
{
	public ulong player_no;
	public uint rank;
	public char[] guild_name = new char[17];
	public GuildSymbol symbol = new GuildSymbol();
	public ulong guild_no;
	public uint point;
	public uint nation_code;
	public short guild_level;
	public WorldBossGuildRankingInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.player_no); 
		this.Serialize(ref stream, this.rank); 
		this.Serialize(ref stream, this.guild_no); 
		this.Serialize(ref stream, this.guild_name); 
		this.symbol.Serialize(ref stream); 
		this.Serialize(ref stream, this.point); 
		this.Serialize(ref stream, this.nation_code); 
		this.Serialize(ref stream, this.guild_level); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		player_no = (System.UInt64)this.Deserialize(ref stream, player_no); 
		rank = (System.UInt32)this.Deserialize(ref stream, rank); 
		guild_no = (System.UInt64)this.Deserialize(ref stream, guild_no); 
		guild_name = (System.Char[])this.Deserialize(ref stream, guild_name); 
		this.symbol.Deserialize(ref stream); 
		point = (System.UInt32)this.Deserialize(ref stream, point); 
		nation_code = (System.UInt32)this.Deserialize(ref stream, nation_code); 
		guild_level = (System.Int16)this.Deserialize(ref stream, guild_level); 
	}
}
/// <summary>
/// Skill deck slot sent as skill_key then slot.
/// </summary>
public class SkillStoneDeckInfo : fcSerializedObject 
{
	public int skill_key;
	public byte slot;
	public SkillStoneDeckInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.skill_key); 
		this.Serialize(ref stream, this.slot); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		skill_key = (System.Int32)this.Deserialize(ref stream, skill_key); 
		slot = (System.Byte)this.Deserialize(ref stream, slot); 
	}
}
/// <summary>
/// Deck with nine fixed entries. type is written before the entries and count after them.
/// </summary>
public class SkillDeckListInfo : fcSerializedObject 
{
	public ushort type;
	/// <summary>
	/// count is not used to bound the loops, so all nine entries are always written and read,
	/// whatever count holds.
	/// </summary>
	public SkillStoneDeckInfo[] info = new SkillStoneDeckInfo[9];
	public byte count;
	public SkillDeckListInfo()
	{
		for (int i1 = 0; i1 < 9; i1++)
		{
			this.info[i1] = new SkillStoneDeckInfo();
		}
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.type); 
		// Resulting order: type, then skill_key and slot for entry 0 and so on through entry 8 (18
		// values), then count as the last value.
		for (int i1 = 0; i1 < 9; i1++)
		{
			this.info[i1].Serialize(ref stream);
			}
		this.Serialize(ref stream, this.count); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		type = (System.UInt16)this.Deserialize(ref stream, type); 
		for (int i1 = 0; i1 < 9; i1++)
		{
			this.info[i1].Deserialize(ref stream);
			}
		count = (System.Byte)this.Deserialize(ref stream, count); 
	}
}
/// <summary>
/// Battle score written in declaration order: battle_uid, kill, then gold.
/// </summary>
public class BattleScore : fcSerializedObject 
{
	public ushort battle_uid;
	public ushort kill;
	public uint gold;
	public BattleScore()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.battle_uid); 
		this.Serialize(ref stream, this.kill); 
		this.Serialize(ref stream, this.gold); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		battle_uid = (System.UInt16)this.Deserialize(ref stream, battle_uid); 
		kill = (System.UInt16)this.Deserialize(ref stream, kill); 
		gold = (System.UInt32)this.Deserialize(ref stream, gold); 
	}
}
/// <summary>
/// Buff entry written as buff_key (int) followed by buff_time (long).
/// </summary>
public class BuffInfo : fcSerializedObject 
{
	public int buff_key;
	public long buff_time;
	public BuffInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.buff_key); 
		this.Serialize(ref stream, this.buff_time); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		buff_key = (System.Int32)this.Deserialize(ref stream, buff_key); 
		buff_time = (System.Int64)this.Deserialize(ref stream, buff_time); 
	}
}
/// <summary>
/// Skill record of five values sent in declaration order: skill_key, level, grade, point and
/// reinforce_level.
/// </summary>
public class SkillInfo : fcSerializedObject 
{
	public int skill_key;
	public ushort level;
	public byte grade;
	public int point;
	public ushort reinforce_level;
	public SkillInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.skill_key); 
		this.Serialize(ref stream, this.level); 
		this.Serialize(ref stream, this.grade); 
		this.Serialize(ref stream, this.point); 
		this.Serialize(ref stream, this.reinforce_level); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		skill_key = (System.Int32)this.Deserialize(ref stream, skill_key); 
		level = (System.UInt16)this.Deserialize(ref stream, level); 
		grade = (System.Byte)this.Deserialize(ref stream, grade); 
		point = (System.Int32)this.Deserialize(ref stream, point); 
		reinforce_level = (System.UInt16)this.Deserialize(ref stream, reinforce_level); 
	}
}
/// <summary>
/// World boss summary sent in declaration order: two ushort keys, then the two uint counters.
/// </summary>
public class WorldBossInfo : fcSerializedObject 
{
	public ushort boss_no;
	public ushort boss_map_key;
	public uint total_participant;
	public uint player_rank;
	public WorldBossInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.boss_no); 
		this.Serialize(ref stream, this.boss_map_key); 
		this.Serialize(ref stream, this.total_participant); 
		this.Serialize(ref stream, this.player_rank); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		boss_no = (System.UInt16)this.Deserialize(ref stream, boss_no); 
		boss_map_key = (System.UInt16)this.Deserialize(ref stream, boss_map_key); 
		total_participant = (System.UInt32)this.Deserialize(ref stream, total_participant); 
		player_rank = (System.UInt32)this.Deserialize(ref stream, player_rank); 
	}
}
/// <summary>
/// One boss's per-player progress. Five of these make up the start of PlayerWorldBossInfo.
/// </summary>
public class PlayerWorldBossDetail : fcSerializedObject 
{
	public ushort boss_map_key;
	public uint point;
	public ushort max_step;
	public ushort receive_reward_step;
	public uint attend_count;
	public PlayerWorldBossDetail()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.boss_map_key); 
		this.Serialize(ref stream, this.point); 
		this.Serialize(ref stream, this.max_step); 
		this.Serialize(ref stream, this.receive_reward_step); 
		this.Serialize(ref stream, this.attend_count); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		boss_map_key = (System.UInt16)this.Deserialize(ref stream, boss_map_key); 
		point = (System.UInt32)this.Deserialize(ref stream, point); 
		max_step = (System.UInt16)this.Deserialize(ref stream, max_step); 
		receive_reward_step = (System.UInt16)this.Deserialize(ref stream, receive_reward_step); 
		attend_count = (System.UInt32)this.Deserialize(ref stream, attend_count); 
	}
}
/// <summary>
/// Holds five detail records followed by three trailing values. The details are written first, so
/// the flags come after 5 × 5 = 25 detail values.
/// </summary>
public class PlayerWorldBossInfo : fcSerializedObject 
{
	public PlayerWorldBossDetail[] _info = new PlayerWorldBossDetail[5];
	public bool is_rewarded;
	public byte world_boss_result_grade;
	public byte reward_time_hour;
	public PlayerWorldBossInfo()
	{
		// All five details must exist before Deserialize runs, because it only fills objects that
		// are already there.
		for (int i1 = 0; i1 < 5; i1++)
		{
			this._info[i1] = new PlayerWorldBossDetail();
		}
	}
	public void Serialize(ref fcByteStream stream)
	{
		for (int i1 = 0; i1 < 5; i1++)
		{
			this._info[i1].Serialize(ref stream);
			}
		this.Serialize(ref stream, this.is_rewarded); 
		this.Serialize(ref stream, this.world_boss_result_grade); 
		this.Serialize(ref stream, this.reward_time_hour); 
	}
	/// <summary>
	/// Reads the five details in index order, then is_rewarded, world_boss_result_grade and
	/// reward_time_hour, matching Serialize exactly.
	/// </summary>
	public void Deserialize(ref fcByteStream stream)
	{
		for (int i1 = 0; i1 < 5; i1++)
		{
			this._info[i1].Deserialize(ref stream);
			}
		is_rewarded = (System.Boolean)this.Deserialize(ref stream, is_rewarded); 
		world_boss_result_grade = (System.Byte)this.Deserialize(ref stream, world_boss_result_grade); 
		reward_time_hour = (System.Byte)this.Deserialize(ref stream, reward_time_hour); 
	}
}
/// <summary>
/// Recommended buddy entry written in declaration order. Its guild symbol again sits between
/// guild_name and guild_no.
/// </summary>
public class RecommendBuddyInfo : fcSerializedObject 
{
	public ulong buddy_player_no;
	public ulong hero_no;
	public char[] name = new char[17];
	public short player_level;
	public ushort leader_key;
	public ushort level;
	public char[] guild_name = new char[17];
	public GuildSymbol symbol = new GuildSymbol();
	public ulong guild_no;
	public uint nation_code;
	public ulong vip_point;
	public ulong frame_no;
	public RecommendBuddyInfo()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.buddy_player_no); 
		this.Serialize(ref stream, this.hero_no); 
		this.Serialize(ref stream, this.name); 
		this.Serialize(ref stream, this.player_level); 
		this.Serialize(ref stream, this.leader_key); 
		this.Serialize(ref stream, this.level); 
		this.Serialize(ref stream, this.guild_name); 
		this.symbol.Serialize(ref stream); 
		this.Serialize(ref stream, this.guild_no); 
		this.Serialize(ref stream, this.nation_code); 
		this.Serialize(ref stream, this.vip_point); 
		this.Serialize(ref stream, this.frame_no); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		buddy_player_no = (System.UInt64)this.Deserialize(ref stream, buddy_player_no); 
		hero_no = (System.UInt64)this.Deserialize(ref stream, hero_no); 
		// The name array read here replaces the one created by the field initializer.
		name = (System.Char[])this.Deserialize(ref stream, name); 
		player_level = (System.Int16)this.Deserialize(ref stream, player_level); 
		leader_key = (System.UInt16)this.Deserialize(ref stream, leader_key); 
		level = (System.UInt16)this.Deserialize(ref stream, level); 
		guild_name = (System.Char[])this.Deserialize(ref stream, guild_name); 
		this.symbol.Deserialize(ref stream); 
		guild_no = (System.UInt64)this.Deserialize(ref stream, guild_no); 
		nation_code = (System.UInt32)this.Deserialize(ref stream, nation_code); 
		vip_point = (System.UInt64)this.Deserialize(ref stream, vip_point); 
		frame_no = (System.UInt64)this.Deserialize(ref stream, frame_no); 
	}
}
/// <summary>
/// Random shop slot of seven values sent in declaration order, ending with the is_sell flag.
/// </summary>
public class RandomShopInfoDetail : fcSerializedObject 
{
	public ushort type;
	public int value;
	public int count;
	public ushort buy_type;
	public int buy_value;
	public ushort index;
	public bool is_sell;
	public RandomShopInfoDetail()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.type); 
		this.Serialize(ref stream, this.value); 
		this.Serialize(ref stream, this.count); 
		this.Serialize(ref stream, this.buy_type); 
		this.Serialize(ref stream, this.buy_value); 
		this.Serialize(ref stream, this.index); 
		this.Serialize(ref stream, this.is_sell); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		type = (System.UInt16)this.Deserialize(ref stream, type); 
		value = (System.Int32)this.Deserialize(ref stream, value); 
		count = (System.Int32)this.Deserialize(ref stream, count); 
		buy_type = (System.UInt16)this.Deserialize(ref stream, buy_type); 
		buy_value = (System.Int32)this.Deserialize(ref stream, buy_value); 
		index = (System.UInt16)this.Deserialize(ref stream, index); 
		is_sell = (System.Boolean)this.Deserialize(ref stream, is_sell); 
	}
}
/// <summary>
/// Ten shop slots followed by refresh_random_shop_time. The count of 10 is repeated in the
/// constructor and in both loops, so changing it means changing all three places together.
/// </summary>
public class RandomShopInfo : fcSerializedObject 
{
	public RandomShopInfoDetail[] random_shop_info_detail = new RandomShopInfoDetail[10];
	public int refresh_random_shop_time;
	public RandomShopInfo()
	{
		for (int i1 = 0; i1 < 10; i1++)
		{
			this.random_shop_info_detail[i1] = new RandomShopInfoDetail();
		}
	}
	public void Serialize(ref fcByteStream stream)
	{
		for (int i1 = 0; i1 < 10; i1++)
		{
			this.random_shop_info_detail[i1].Serialize(ref stream);
			}
		// The refresh time comes after all ten slots, so it is the last value of this record in
		// the stream.
		this.Serialize(ref stream, this.refresh_random_shop_time); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		for (int i1 = 0; i1 < 10; i1++)
		{
			this.random_shop_info_detail[i1].Deserialize(ref stream);
			}
		refresh_random_shop_time = (System.Int32)this.Deserialize(ref stream, refresh_random_shop_time); 
	}
}
/// <summary>
/// Event condition written as a short type followed by an int value.
/// </summary>
public class EventCondition : fcSerializedObject 
{
	public short type;
	public int value;
	public EventCondition()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.type); 
		this.Serialize(ref stream, this.value); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		type = (System.Int16)this.Deserialize(ref stream, type); 
		value = (System.Int32)this.Deserialize(ref stream, value); 
	}
}
/// <summary>
/// Reward entry written as type, then every element of values, then count.
/// </summary>
public class EventReward : fcSerializedObject 
{
	public short type;
	/// <summary>
	/// Unlike the literal-bounded record loops elsewhere, the loops below run to values.Length, so
	/// the number of ints written follows the array's actual length. Both sides must hold
	/// two-element arrays to give the order type, values[0], values[1], count.
	/// </summary>
	public int[] values = new int[2];
	public int count;
	public EventReward()
	{
	}
	public void Serialize(ref fcByteStream stream)
	{
		this.Serialize(ref stream, this.type); 
		for (int i1 = 0; i1 < values.Length; i1++)
		{
			this.Serialize(ref stream, values[i1]); 
			}
		this.Serialize(ref stream, this.count); 
	}
	public void Deserialize(ref fcByteStream stream)
	{
		type = (System.Int16)this.Deserialize(ref stream, type); 
		for (int i1 = 0; i1 < values.Length; i1++)
		{
			// Each element is read back in place; the values array itself is kept, not replaced.
			values[i1] = (System.Int32)this.Deserialize(ref stream, values[i1]); 
			}
		count = (System.Int32)this.Deserialize(ref stream, count); 
	}
}
