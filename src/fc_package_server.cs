/*
 * Defines request and acknowledgement messages for guild war, hero, item and player-info traffic,
 * each deriving from fcPacketBase and setting its own PacketType code in the inherited type field
 * in its constructor. Request classes turn their public fields into bytes through PacketToByte: an
 * empty fcByteStream receives the base header and then each body field, and its Data bytes are
 * returned. Acknowledgement classes do the reverse through ByteToPacket: the received bytes are
 * wrapped in a stream, the header is read, and then each field is read. The sequence of these
 * calls alone fixes the byte layout of a message, so reordering, adding or retyping a field
 * changes what the other side must send or expect. Lists travel as fixed-size arrays with a
 * separate count field, and no reading code here uses that count to limit how many entries it
 * reads.
 */
using System;
using System.Net.Sockets;

/// <summary>
/// Guild war entry request; it only has a serializer, so no class in this file parses it back from
/// bytes.
/// </summary>
public class fcPacket_EnterGuildWarReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//short
	public Int16 tmp2;

	//ulong
	public UInt64 account_no;

	//long
	public Int64 guild_no;

	//short
	public Int16 gameplay_no;


	public fcPacket_EnterGuildWarReq()
	{
		// Sets the message code when the object is built, so every instance carries it before
		// PacketToByte is ever called.
		type = (int)PacketType.EnterGuildWarReq;
	}

	/// <summary>
	/// Appends to an empty stream in a fixed order: header, tmp1, tmp2, account_no, guild_no,
	/// gameplay_no. It then returns the stream's accumulated bytes, and the receiver must read the
	/// fields back in that same order.
	/// </summary>
	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		// The header is written before any body field, matching every ByteToPacket in this file,
		// which reads the header first.
		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		// tmp2 is declared as a signed Int16 here, while every other request in this file declares
		// tmp2 as UInt16.
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, account_no);
		base.Serialize(ref data, guild_no);
		base.Serialize(ref data, gameplay_no);

		return data.Data;
	}
};

/// <summary>
/// Tower notification, read from bytes only; the body after the header is tmp1, tower_no,
/// tower_battle_uid.
/// </summary>
public class fcPacket_NotifyGuildWarTowerCreatedAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//int
	public Int32 tower_no;

	//int
	public Int32 tower_battle_uid;


	public fcPacket_NotifyGuildWarTowerCreatedAck()
	{
		type = (int)PacketType.NotifyGuildWarTowerCreatedAck;
	}

	public void ByteToPacket(byte[] data)
	{
		// Every Deserialize call below takes this one stream by ref, so each read continues from
		// where the previous one stopped, and the order of the calls is the order of the bytes.
		fcByteStream dataStream = new fcByteStream(data);
		// Called without the base qualifier, but no class here overrides it, so it runs the
		// fcPacketBase header reader before any body field.
		Deserialize(ref dataStream);
		// Each typed read passes in the field's current value and casts the result back to the
		// field's declared type. The declared type therefore has to match what the sender wrote at
		// that position.
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		tower_no = (Int32)base.Deserialize(ref dataStream, tower_no);
		tower_battle_uid = (Int32)base.Deserialize(ref dataStream, tower_battle_uid);
	}
};

/// <summary>
/// Finish notification: after the header, the body is only tmp1 and continent_key.
/// </summary>
public class fcPacket_NotifyGuildWarFinishedAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//int
	public Int32 continent_key;


	public fcPacket_NotifyGuildWarFinishedAck()
	{
		type = (int)PacketType.NotifyGuildWarFinishedAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		continent_key = (Int32)base.Deserialize(ref dataStream, continent_key);
	}
};

/// <summary>
/// Kill point notification that pairs a guild_no with its kill_point.
/// </summary>
public class fcPacket_NotifyGuildWarKillPointAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//long
	public Int64 guild_no;

	//int
	public Int32 kill_point;


	public fcPacket_NotifyGuildWarKillPointAck()
	{
		type = (int)PacketType.NotifyGuildWarKillPointAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		guild_no = (Int64)base.Deserialize(ref dataStream, guild_no);
		kill_point = (Int32)base.Deserialize(ref dataStream, kill_point);
	}
};

/// <summary>
/// Hero list request whose body holds only the tmp1 and tmp2 values common to all requests in this
/// file.
/// </summary>
public class fcPacket_GetHeroListReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;


	public fcPacket_GetHeroListReq()
	{
		// The matching reply is parsed by fcPacket_GetHeroListAck below.
		type = (int)PacketType.GetHeroListReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);

		return data.Data;
	}
};

/// <summary>
/// Hero list reply: a fixed block of ten HeroInfo records is followed by hero_list_count.
/// </summary>
public class fcPacket_GetHeroListAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//HeroInfo
	public byte hero_list_count;
	/// <summary>
	/// All ten slots start as null and are filled only by ByteToPacket, so reading hero_list before
	/// parsing yields null entries.
	/// </summary>
	public HeroInfo[] hero_list = new HeroInfo[10];


	public fcPacket_GetHeroListAck()
	{
		type = (int)PacketType.GetHeroListAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		// Always reads exactly ten HeroInfo records, whatever the count says. With hero_list_count
		// equal to 3, slots 3 through 9 still receive freshly parsed records from the stream.
		for (int i = 0; i < 10; i++)
		{
			// A new HeroInfo replaces each slot, so records from an earlier parse of this object
			// are dropped, not overwritten in place.
			hero_list[i] = new HeroInfo();
			hero_list[i].Deserialize(ref dataStream);
		}
		// The count comes after the list on the wire, so it cannot limit the loop above unless the
		// layout itself changes.
		hero_list_count = (byte)base.Deserialize(ref dataStream, hero_list_count);
	}
};

/// <summary>
/// Hero creation request; hero_key is a UInt32 here.
/// </summary>
public class fcPacket_CreateHeroReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//uint
	public UInt32 hero_key;


	public fcPacket_CreateHeroReq()
	{
		type = (int)PacketType.CreateHeroReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, hero_key);

		return data.Data;
	}
};

/// <summary>
/// Creation reply, carrying only a UInt32 result after tmp1.
/// </summary>
public class fcPacket_CreateHeroAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//uint
	public UInt32 result;


	public fcPacket_CreateHeroAck()
	{
		type = (int)PacketType.CreateHeroAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		result = (UInt32)base.Deserialize(ref dataStream, result);
	}
};

/// <summary>
/// Hero deletion request that identifies the hero by its 64-bit hero_no.
/// </summary>
public class fcPacket_DeleteHeroReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 hero_no;


	public fcPacket_DeleteHeroReq()
	{
		type = (int)PacketType.DeleteHeroReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, hero_no);

		return data.Data;
	}
};

/// <summary>
/// Deletion reply that echoes hero_no and adds a wait_delete integer.
/// </summary>
public class fcPacket_DeleteHeroAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 hero_no;

	//int
	public Int32 wait_delete;


	public fcPacket_DeleteHeroAck()
	{
		type = (int)PacketType.DeleteHeroAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
		wait_delete = (Int32)base.Deserialize(ref dataStream, wait_delete);
	}
};

/// <summary>
/// Flat hero description: id, key, level, exp, name characters, max_inven_slot, deck numbers,
/// creation time and an add_hero_type code, read strictly in that order.
/// </summary>
public class fcPacket_AddHeroAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 hero_no;

	//ushort
	public UInt16 hero_key;

	//ushort
	public UInt16 level;

	//uint
	public UInt32 exp;


	//char
	public char[] name = new char[17];


	//byte
	public byte max_inven_slot;

	//uint
	public UInt32 current_deck_no;

	//int
	public Int32 ranking_match_deck_no;

	//ulong
	public UInt64 create_hero_time;

	//byte
	public byte add_hero_type;


	public fcPacket_AddHeroAck()
	{
		type = (int)PacketType.AddHeroAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
		hero_key = (UInt16)base.Deserialize(ref dataStream, hero_key);
		level = (UInt16)base.Deserialize(ref dataStream, level);
		exp = (UInt32)base.Deserialize(ref dataStream, exp);
		// The 17-element array from the field initializer is passed in, and the field is replaced
		// by whatever char array the call returns.
		name = (char[])base.Deserialize(ref dataStream, name);
		max_inven_slot = (byte)base.Deserialize(ref dataStream, max_inven_slot);
		current_deck_no = (UInt32)base.Deserialize(ref dataStream, current_deck_no);
		// ranking_match_deck_no is signed while current_deck_no just above is unsigned, so each is
		// read with its own type.
		ranking_match_deck_no = (Int32)base.Deserialize(ref dataStream, ranking_match_deck_no);
		create_hero_time = (UInt64)base.Deserialize(ref dataStream, create_hero_time);
		add_hero_type = (byte)base.Deserialize(ref dataStream, add_hero_type);
	}
};

/// <summary>
/// Hero change request carrying both the target hero_no and its change_hero_key.
/// </summary>
public class fcPacket_ChangeHeroReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 change_hero_no;

	//ushort
	public UInt16 change_hero_key;


	public fcPacket_ChangeHeroReq()
	{
		type = (int)PacketType.ChangeHeroReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, change_hero_no);
		base.Serialize(ref data, change_hero_key);

		return data.Data;
	}
};

/// <summary>
/// Change reply; it echoes hero_no and change_hero_key but has no result field.
/// </summary>
public class fcPacket_ChangeHeroAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 hero_no;

	//ushort
	public UInt16 change_hero_key;


	public fcPacket_ChangeHeroAck()
	{
		type = (int)PacketType.ChangeHeroAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
		change_hero_key = (UInt16)base.Deserialize(ref dataStream, change_hero_key);
	}
};

/// <summary>
/// Level and experience update that also carries battle_uid, the new max_hp and max_mana, and a
/// level_up_time value.
/// </summary>
public class fcPacket_UpdateHeroLevelAndExpAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 hero_no;

	//int
	public Int32 battle_uid;

	//ushort
	public UInt16 level;

	//uint
	public UInt32 exp;


	//int
	public Int32 max_hp;

	//int
	public Int32 max_mana;

	//ulong
	public UInt64 level_up_time;


	public fcPacket_UpdateHeroLevelAndExpAck()
	{
		type = (int)PacketType.UpdateHeroLevelAndExpAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
		// battle_uid sits between hero_no and level on the wire, unlike the layout of
		// fcPacket_AddHeroAck.
		battle_uid = (Int32)base.Deserialize(ref dataStream, battle_uid);
		level = (UInt16)base.Deserialize(ref dataStream, level);
		exp = (UInt32)base.Deserialize(ref dataStream, exp);
		max_hp = (Int32)base.Deserialize(ref dataStream, max_hp);
		max_mana = (Int32)base.Deserialize(ref dataStream, max_mana);
		level_up_time = (UInt64)base.Deserialize(ref dataStream, level_up_time);
	}
};

/// <summary>
/// Leader hero request; leader_hero_key is a signed Int16 and is written last.
/// </summary>
public class fcPacket_SetLeaderHeroReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 leader_hero_no;

	//short
	public Int16 leader_hero_key;


	public fcPacket_SetLeaderHeroReq()
	{
		type = (int)PacketType.SetLeaderHeroReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, leader_hero_no);
		base.Serialize(ref data, leader_hero_key);

		return data.Data;
	}
};

/// <summary>
/// Leader reply: a one-byte result comes before the echoed leader_hero_no and leader_hero_key.
/// </summary>
public class fcPacket_SetLeaderHeroAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//byte
	public Byte result;

	//ulong
	public UInt64 leader_hero_no;

	//short
	public Int16 leader_hero_key;


	public fcPacket_SetLeaderHeroAck()
	{
		type = (int)PacketType.SetLeaderHeroAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		result = (Byte)base.Deserialize(ref dataStream, result);
		leader_hero_no = (UInt64)base.Deserialize(ref dataStream, leader_hero_no);
		leader_hero_key = (Int16)base.Deserialize(ref dataStream, leader_hero_key);
	}
};

/// <summary>
/// Restore request with the same body layout as fcPacket_DeleteHeroReq: tmp1, tmp2, hero_no.
/// </summary>
public class fcPacket_RestoreHeroReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 hero_no;


	public fcPacket_RestoreHeroReq()
	{
		type = (int)PacketType.RestoreHeroReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, hero_no);

		return data.Data;
	}
};

/// <summary>
/// Restore reply: a one-byte result, then hero_no.
/// </summary>
public class fcPacket_RestoreHeroAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//byte
	public Byte result;

	//ulong
	public UInt64 hero_no;


	public fcPacket_RestoreHeroAck()
	{
		type = (int)PacketType.RestoreHeroAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		result = (Byte)base.Deserialize(ref dataStream, result);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
	}
};

/// <summary>
/// One page of an item list: twenty ItemProperty records, then item_count, the start and end flags,
/// and item_type.
/// </summary>
public class fcPacket_ItemListAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//ItemProperty
	public byte item_count;
	/// <summary>
	/// Like hero_list, these slots stay null until ByteToPacket fills all twenty.
	/// </summary>
	public ItemProperty[] item_list = new ItemProperty[20];


	//bool
	public bool start;

	//bool
	public bool end;

	//byte
	public byte item_type;


	public fcPacket_ItemListAck()
	{
		type = (int)PacketType.ItemListAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		// Reads all twenty records regardless of item_count, which is only known after the loop
		// finishes.
		for (int i = 0; i < 20; i++)
		{
			item_list[i] = new ItemProperty();
			item_list[i].Deserialize(ref dataStream);
		}
		item_count = (byte)base.Deserialize(ref dataStream, item_count);
		// start and end come after the records. They are the only fields here that can mark the
		// first and last of several such messages.
		start = (bool)base.Deserialize(ref dataStream, start);
		end = (bool)base.Deserialize(ref dataStream, end);
		item_type = (byte)base.Deserialize(ref dataStream, item_type);
	}
};

/// <summary>
/// Single-item reply: one ItemProperty followed by a reason byte.
/// </summary>
public class fcPacket_AddItemAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//ItemProperty
	public ItemProperty item = new ItemProperty();


	//byte
	public byte reason;


	public fcPacket_AddItemAck()
	{
		type = (int)PacketType.AddItemAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		// Replaces the instance created by the field initializer, so nothing from an earlier parse
		// survives in item.
		item = new ItemProperty();
		item.Deserialize(ref dataStream);
		reason = (byte)base.Deserialize(ref dataStream, reason);
	}
};

/// <summary>
/// Batch item reply: ten ItemProperty records, then info_count and reason.
/// </summary>
public class fcPacket_AddItemListAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//ItemProperty
	public byte info_count;
	public ItemProperty[] info_list = new ItemProperty[10];

	//byte
	public byte reason;


	public fcPacket_AddItemListAck()
	{
		type = (int)PacketType.AddItemListAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		// Exactly ten records are consumed even when info_count is smaller, keeping reason at a
		// fixed position after them.
		for (int i = 0; i < 10; i++)
		{
			info_list[i] = new ItemProperty();
			info_list[i].Deserialize(ref dataStream);
		}
		info_count = (byte)base.Deserialize(ref dataStream, info_count);
		reason = (byte)base.Deserialize(ref dataStream, reason);
	}
};

/// <summary>
/// Removal reply carrying the item_no, a signed move_count and a reason byte.
/// </summary>
public class fcPacket_RemoveItemAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 item_no;

	//int
	public Int32 move_count;

	//byte
	public byte reason;


	public fcPacket_RemoveItemAck()
	{
		type = (int)PacketType.RemoveItemAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		item_no = (UInt64)base.Deserialize(ref dataStream, item_no);
		move_count = (Int32)base.Deserialize(ref dataStream, move_count);
		reason = (byte)base.Deserialize(ref dataStream, reason);
	}
};

/// <summary>
/// Equip request: item_no, the target slot byte and a deck_no, in that order after the common
/// prefix.
/// </summary>
public class fcPacket_EquipOnReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 item_no;

	//byte
	public byte slot;

	//uint
	public UInt32 deck_no;


	public fcPacket_EquipOnReq()
	{
		type = (int)PacketType.EquipOnReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, item_no);
		base.Serialize(ref data, slot);
		base.Serialize(ref data, deck_no);

		return data.Data;
	}
};

/// <summary>
/// Equip reply that echoes item_no and slot only.
/// </summary>
public class fcPacket_EquipOnAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 item_no;

	//byte
	public byte slot;


	public fcPacket_EquipOnAck()
	{
		type = (int)PacketType.EquipOnAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		item_no = (UInt64)base.Deserialize(ref dataStream, item_no);
		slot = (byte)base.Deserialize(ref dataStream, slot);
	}
};

/// <summary>
/// Unequip request; it has no slot field, only item_no and deck_no.
/// </summary>
public class fcPacket_EquipOffReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 item_no;

	//uint
	public UInt32 deck_no;


	public fcPacket_EquipOffReq()
	{
		type = (int)PacketType.EquipOffReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, item_no);
		base.Serialize(ref data, deck_no);

		return data.Data;
	}
};

/// <summary>
/// Unequip reply carrying just item_no after tmp1.
/// </summary>
public class fcPacket_EquipOffAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 item_no;


	public fcPacket_EquipOffAck()
	{
		type = (int)PacketType.EquipOffAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		item_no = (UInt64)base.Deserialize(ref dataStream, item_no);
	}
};

/// <summary>
/// Single sale request with an item_no and a UInt32 item_count.
/// </summary>
public class fcPacket_SellItemReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 item_no;

	//uint
	public UInt32 item_count;


	public fcPacket_SellItemReq()
	{
		type = (int)PacketType.SellItemReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, item_no);
		base.Serialize(ref data, item_count);

		return data.Data;
	}
};

/// <summary>
/// Sale reply: item_no, a signed remove_count, then a UInt32 result.
/// </summary>
public class fcPacket_SellItemAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 item_no;

	//int
	public Int32 remove_count;

	//uint
	public UInt32 result;


	public fcPacket_SellItemAck()
	{
		type = (int)PacketType.SellItemAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		item_no = (UInt64)base.Deserialize(ref dataStream, item_no);
		remove_count = (Int32)base.Deserialize(ref dataStream, remove_count);
		result = (UInt32)base.Deserialize(ref dataStream, result);
	}
};

/// <summary>
/// Dismantle request for up to ten items at once, plus an auto_combination flag.
/// </summary>
public class fcPacket_DismantleReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64[] item_no = new UInt64[10];

	//bool
	public bool auto_combination;


	public fcPacket_DismantleReq()
	{
		type = (int)PacketType.DismantleReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		// The whole ten-element item_no array is passed in one Serialize call. Slots never
		// assigned hold 0, the UInt64 default for a new instance.
		base.Serialize(ref data, item_no);
		base.Serialize(ref data, auto_combination);

		return data.Data;
	}
};

/// <summary>
/// Dismantle reply: ten item numbers, a count, and two parallel ten-element arrays of new item keys
/// and amounts.
/// </summary>
public class fcPacket_DismantleAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//ulong
	public UInt64[] item_no = new UInt64[10];

	//byte
	public byte item_count;

	//uint
	public UInt32[] new_item_key = new UInt32[10];

	//uint
	public UInt32[] new_item_cnt = new UInt32[10];


	//uint
	public UInt32 result;

	//bool
	public bool auto_combination;


	public fcPacket_DismantleAck()
	{
		type = (int)PacketType.DismantleAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		// The returned array replaces the field, so the initializer's ten-element array only
		// serves as the value passed in.
		item_no = (UInt64[])base.Deserialize(ref dataStream, item_no);
		item_count = (byte)base.Deserialize(ref dataStream, item_count);
		// new_item_key and new_item_cnt are read back to back. Entry i of one pairs with entry i
		// of the other by position alone.
		new_item_key = (UInt32[])base.Deserialize(ref dataStream, new_item_key);
		new_item_cnt = (UInt32[])base.Deserialize(ref dataStream, new_item_cnt);
		result = (UInt32)base.Deserialize(ref dataStream, result);
		auto_combination = (bool)base.Deserialize(ref dataStream, auto_combination);
	}
};

/// <summary>
/// Reinforce request carrying item_no, a reinforce_count and a signed gold amount.
/// </summary>
public class fcPacket_ReinforceReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 item_no;

	//int
	public Int32 reinforce_count;

	//int
	public Int32 gold;


	public fcPacket_ReinforceReq()
	{
		type = (int)PacketType.ReinforceReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, item_no);
		base.Serialize(ref data, reinforce_count);
		base.Serialize(ref data, gold);

		return data.Data;
	}
};

/// <summary>
/// Reinforce reply: item_no and the resulting reinforce byte.
/// </summary>
public class fcPacket_ReinforceAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 item_no;

	//byte
	public byte reinforce;


	public fcPacket_ReinforceAck()
	{
		type = (int)PacketType.ReinforceAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		item_no = (UInt64)base.Deserialize(ref dataStream, item_no);
		reinforce = (byte)base.Deserialize(ref dataStream, reinforce);
	}
};

/// <summary>
/// Equipment list request for one hero_no.
/// </summary>
public class fcPacket_CharacterEquipListReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;


	//ulong
	public UInt64 hero_no;


	public fcPacket_CharacterEquipListReq()
	{
		type = (int)PacketType.CharacterEquipListReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, hero_no);

		return data.Data;
	}
};

/// <summary>
/// Equipment list reply: hero_no, a fifteen-slot item_key array and then item_count.
/// </summary>
public class fcPacket_CharacterEquipListAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//ulong
	public UInt64 hero_no;


	//uint
	public UInt32[] item_key = new UInt32[15];

	//byte
	public byte item_count;


	public fcPacket_CharacterEquipListAck()
	{
		type = (int)PacketType.CharacterEquipListAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
		// All fifteen keys are read as one array before item_count, so the count cannot limit this
		// read.
		item_key = (UInt32[])base.Deserialize(ref dataStream, item_key);
		item_count = (byte)base.Deserialize(ref dataStream, item_count);
	}
};

/// <summary>
/// Player info request: an info_case byte, the caller and receiver player numbers, a
/// receiver_hero_no and a signed deck_info_type.
/// </summary>
public class fcPacket_SelectPlayerinfoReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//byte
	public byte info_case;


	//ulong
	public UInt64 caller_player_no;

	//ulong
	public UInt64 receiver_player_no;

	//ulong
	public UInt64 receiver_hero_no;

	//int
	public Int32 deck_info_type;


	public fcPacket_SelectPlayerinfoReq()
	{
		type = (int)PacketType.SelectPlayerinfoReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		// info_case is written before the player numbers, making it the first body field after the
		// common prefix.
		base.Serialize(ref data, info_case);
		base.Serialize(ref data, caller_player_no);
		base.Serialize(ref data, receiver_player_no);
		base.Serialize(ref data, receiver_hero_no);
		base.Serialize(ref data, deck_info_type);

		return data.Data;
	}
};

/// <summary>
/// Its body is only tmp1.
/// </summary>
public class fcPacket_SelectPlayerInfoAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	public fcPacket_SelectPlayerInfoAck()
	{
		type = (int)PacketType.SelectPlayerInfoAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
	}
};

/// <summary>
/// Player summary reply: receiver_player_no, a char-array name, level, nation_code, frame_no and
/// vip_point.
/// </summary>
public class fcPacket_GetPlayerInfoAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 receiver_player_no;


	//char
	public char[] player_name = new char[17];

	//short
	public Int16 player_level;

	//uint
	public UInt32 nation_code;

	//long
	public Int64 frame_no;

	//long
	public Int64 vip_point;


	public fcPacket_GetPlayerInfoAck()
	{
		type = (int)PacketType.GetPlayerInfoAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		receiver_player_no = (UInt64)base.Deserialize(ref dataStream, receiver_player_no);
		// As with the hero name, the 17-element initializer array is replaced by the array the
		// call returns.
		player_name = (char[])base.Deserialize(ref dataStream, player_name);
		player_level = (Int16)base.Deserialize(ref dataStream, player_level);
		nation_code = (UInt32)base.Deserialize(ref dataStream, nation_code);
		frame_no = (Int64)base.Deserialize(ref dataStream, frame_no);
		vip_point = (Int64)base.Deserialize(ref dataStream, vip_point);
	}
};

/// <summary>
/// Guild summary for a player: guild_no, a char-array guild_name and a four-element Int16
/// guild_symbol.
/// </summary>
public class fcPacket_GetPlayerGuildInfoAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 receiver_player_no;

	//long
	public Int64 guild_no;


	//char
	public char[] guild_name = new char[17];

	//short
	public Int16[] guild_symbol = new Int16[4];


	public fcPacket_GetPlayerGuildInfoAck()
	{
		type = (int)PacketType.GetPlayerGuildInfoAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		receiver_player_no = (UInt64)base.Deserialize(ref dataStream, receiver_player_no);
		guild_no = (Int64)base.Deserialize(ref dataStream, guild_no);
		guild_name = (char[])base.Deserialize(ref dataStream, guild_name);
		// The symbol is read as one Int16 array that replaces the four-element initializer array.
		guild_symbol = (Int16[])base.Deserialize(ref dataStream, guild_symbol);
	}
};

/// <summary>
/// Hero summary for another player: receiver player and hero numbers, then signed hero_key and
/// hero_level.
/// </summary>
public class fcPacket_GetHeroInfoAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 receiver_player_no;

	//ulong
	public UInt64 receiver_hero_no;

	//short
	public Int16 hero_key;

	//short
	public Int16 hero_level;


	public fcPacket_GetHeroInfoAck()
	{
		type = (int)PacketType.GetHeroInfoAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		receiver_player_no = (UInt64)base.Deserialize(ref dataStream, receiver_player_no);
		receiver_hero_no = (UInt64)base.Deserialize(ref dataStream, receiver_hero_no);
		hero_key = (Int16)base.Deserialize(ref dataStream, hero_key);
		hero_level = (Int16)base.Deserialize(ref dataStream, hero_level);
	}
};

/// <summary>
/// Equipped item page for a player: start and end flags and item_count come before a fixed block of
/// twenty ItemProperty records.
/// </summary>
public class fcPacket_GetHeroEquipItemListAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 owner_player_no;


	//bool
	public bool start;

	//bool
	public bool end;

	//byte
	public byte item_count;


	//ItemProperty
	public ItemProperty[] item_list = new ItemProperty[20];


	public fcPacket_GetHeroEquipItemListAck()
	{
		type = (int)PacketType.GetHeroEquipItemListAck;

		// The twenty records are created once here, not in ByteToPacket, so parsing has objects
		// ready to fill.
		for (int i = 0; i < 20; i++)
		{
			item_list[i] = new ItemProperty();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		owner_player_no = (UInt64)base.Deserialize(ref dataStream, owner_player_no);
		start = (bool)base.Deserialize(ref dataStream, start);
		end = (bool)base.Deserialize(ref dataStream, end);
		// Unlike fcPacket_ItemListAck, the count here precedes the records, yet the loop below
		// still reads all twenty.
		item_count = (byte)base.Deserialize(ref dataStream, item_count);
		for (int i = 0; i < 20; i++)
		{
			// Reads into the objects built by the constructor. A second ByteToPacket call on the
			// same instance overwrites those same twenty objects instead of allocating new ones.
			item_list[i].Deserialize(ref dataStream);
		}
	}
};

/// <summary>
/// Skill list request naming the owner_player_no and the hero_no whose skills are wanted.
/// </summary>
public class fcPacket_GetHeroSkillListReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;


	//ulong
	public UInt64 owner_player_no;

	//ulong
	public UInt64 hero_no;


	public fcPacket_GetHeroSkillListReq()
	{
		type = (int)PacketType.GetHeroSkillListReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, owner_player_no);
		base.Serialize(ref data, hero_no);

		return data.Data;
	}
};

/// <summary>
/// Skill list page: hero_no, start and end flags, an Int32 skill_info_count, then fifty SkillInfo
/// records.
/// </summary>
public class fcPacket_GetHeroSkillListAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 hero_no;


	//bool
	public bool start;

	//bool
	public bool end;

	//int
	public Int32 skill_info_count;


	//SkillInfo
	public SkillInfo[] skill_info = new SkillInfo[50];


	public fcPacket_GetHeroSkillListAck()
	{
		type = (int)PacketType.GetHeroSkillListAck;

		// Fifty SkillInfo objects are allocated up front; ByteToPacket fills these in place.
		for (int i = 0; i < 50; i++)
		{
			skill_info[i] = new SkillInfo();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
		start = (bool)base.Deserialize(ref dataStream, start);
		end = (bool)base.Deserialize(ref dataStream, end);
		skill_info_count = (Int32)base.Deserialize(ref dataStream, skill_info_count);
		// Fifty records are always read, whatever skill_info_count says. A page announcing 12
		// skills still consumes all fifty records from the stream.
		for (int i = 0; i < 50; i++)
		{
			skill_info[i].Deserialize(ref dataStream);
		}
	}
};

/// <summary>
/// Item use request whose meaning beyond item_no is carried in two untyped Int32 values, param1 and
/// param2.
/// </summary>
public class fcPacket_UseItemReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 item_no;

	//int
	public Int32 param1;

	//int
	public Int32 param2;


	public fcPacket_UseItemReq()
	{
		type = (int)PacketType.UseItemReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, item_no);
		base.Serialize(ref data, param1);
		base.Serialize(ref data, param2);

		return data.Data;
	}
};

/// <summary>
/// Use reply: an attach_type byte, attach_value and attach_cnt, then a signed Int32 reason.
/// </summary>
public class fcPacket_UseItemAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//byte
	public byte attach_type;

	//uint
	public UInt32 attach_value;

	//uint
	public UInt32 attach_cnt;

	//int
	public Int32 reason;


	public fcPacket_UseItemAck()
	{
		type = (int)PacketType.UseItemAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		attach_type = (byte)base.Deserialize(ref dataStream, attach_type);
		attach_value = (UInt32)base.Deserialize(ref dataStream, attach_value);
		attach_cnt = (UInt32)base.Deserialize(ref dataStream, attach_cnt);
		reason = (Int32)base.Deserialize(ref dataStream, reason);
	}
};

/// <summary>
/// Position move request identified only by item_no.
/// </summary>
public class fcPacket_MoveItemPositionReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 item_no;


	public fcPacket_MoveItemPositionReq()
	{
		type = (int)PacketType.MoveItemPositionReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, item_no);

		return data.Data;
	}
};

/// <summary>
/// Move reply pairing item_no with a hero_no.
/// </summary>
public class fcPacket_MoveItemPositionAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ulong
	public UInt64 item_no;

	//ulong
	public UInt64 hero_no;


	public fcPacket_MoveItemPositionAck()
	{
		type = (int)PacketType.MoveItemPositionAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		item_no = (UInt64)base.Deserialize(ref dataStream, item_no);
		hero_no = (UInt64)base.Deserialize(ref dataStream, hero_no);
	}
};

/// <summary>
/// Multi-sale request with no body beyond tmp1 and tmp2.
/// </summary>
public class fcPacket_SellItemMultiReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;


	public fcPacket_SellItemMultiReq()
	{
		type = (int)PacketType.SellItemMultiReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);

		return data.Data;
	}
};

/// <summary>
/// Multi-sale reply page: start and end flags, a ten-slot item_no array and an item_cnt byte.
/// </summary>
public class fcPacket_SellItemMultiAck : fcPacketBase
{
	//ulong
	public UInt64 tmp1;


	//bool
	public bool start;

	//bool
	public bool end;

	//byte
	public byte item_cnt;


	//ulong
	public UInt64[] item_no = new UInt64[10];


	public fcPacket_SellItemMultiAck()
	{
		type = (int)PacketType.SellItemMultiAck;
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream dataStream = new fcByteStream(data);
		Deserialize(ref dataStream);
		tmp1 = (UInt64)base.Deserialize(ref dataStream, tmp1);
		start = (bool)base.Deserialize(ref dataStream, start);
		end = (bool)base.Deserialize(ref dataStream, end);
		// On the wire the array comes before item_cnt, although item_cnt is declared first in the
		// class. The read order, not the declaration order, defines the layout.
		item_no = (UInt64[])base.Deserialize(ref dataStream, item_no);
		item_cnt = (byte)base.Deserialize(ref dataStream, item_cnt);
	}
};

/// <summary>
/// Combination request naming a single material_item_no after the common tmp1 and tmp2 prefix.
/// </summary>
public class fcPacket_CombinationItemReq : fcPacketBase
{
	//ulong
	public UInt64 tmp1;

	//ushort
	public UInt16 tmp2;

	//ulong
	public UInt64 material_item_no;


	public fcPacket_CombinationItemReq()
	{
		type = (int)PacketType.CombinationItemReq;
	}

	public byte[] PacketToByte()
	{
		fcByteStream data = new fcByteStream();

		base.Serialize(ref data);
		base.Serialize(ref data, tmp1);
		base.Serialize(ref data, tmp2);
		base.Serialize(ref data, material_item_no);

		return data.Data;
	}
};
