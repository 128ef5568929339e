/*
 * Defines the byte layouts of messages for a random shop, package purchases, raid parties, help
 * raids, ranking matches, announcements, a negative reply and player creation. Each class sets its
 * numeric type in the constructor and then does one of two things. Senders build bytes with
 * PacketToByte: a new fcByteStream gets the inherited part from the no-argument Serialize, then
 * each field in a fixed order, and the stream's Data is returned. Receivers fill fields with
 * ByteToPacket: the received array is wrapped, the no-argument Deserialize consumes the inherited
 * part, and fields are read in the same fixed order with each result cast to the field's type.
 * Nested structures read or write themselves on the shared stream. Fixed-size arrays are always
 * processed in full, so the layout depends only on call order.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Outgoing packet; the constructor sets only type, so tmp1, tmp2 and shop_type stay zero until the
/// caller assigns them before PacketToByte.
/// </summary>
public class fcPacket_RandomShopListReq : fcPacketBase
{
	public UInt64 tmp1;
	public UInt16 tmp2;
	public UInt16 shop_type;
	
	public fcPacket_RandomShopListReq() {
		type = 19413; //PKID_C2G_RANDOM_SHOP_LIST_REQ
	}
	public byte[] PacketToByte() {
		// A fresh stream is created on every call, so calling PacketToByte twice produces two
		// independent arrays reflecting the field values at each moment.
		fcByteStream lhs = new fcByteStream();
		// The inherited part must go first, because the receiving ByteToPacket methods also call
		// the no-argument Deserialize before any field; moving it would shift every field.
		Serialize(ref lhs);
		// These calls, not the field declarations, fix the byte order; tmp1, tmp2 and shop_type
		// are appended one after another.
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, shop_type);
		return lhs.Data;
	}
}

public class fcPacket_RandomShopListAck : fcPacketBase
{
	public UInt64 tmp1;
	public UInt16 shop_type;
	public RandomShopInfo random_shop_info = new RandomShopInfo();
	public Int32 shop_refresh_count;
	
	public fcPacket_RandomShopListAck() {
		type = 19414;  //PKID_G2C_RANDOM_SHOP_LIST_ACK
	}
	public void ByteToPacket(byte[] data) {
		// The stream is passed by ref to every call, so each read continues where the previous one
		// stopped on this same lhs.
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		// The field's current value is passed so the read matches its declared type; the returned
		// value is cast back to UInt64 and overwrites the field.
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		shop_type = (UInt16)Deserialize(ref lhs, shop_type);
		// random_shop_info comes from the field initializer and is filled in place, so its own
		// fields sit between shop_type and shop_refresh_count.
		random_shop_info.Deserialize(ref lhs);
		shop_refresh_count = (Int32)Deserialize(ref lhs, shop_refresh_count);
	}
}

public class fcPacket_RandomShopPurchaseReq : fcPacketBase
{
	public UInt64 tmp1;
	public UInt16 tmp2;
	public UInt16 shop_type;
	public byte index;
	public UInt16 purchase_type;
	public Int32 value;
	public Int32 buy_value;
	
	public fcPacket_RandomShopPurchaseReq() {
		type = 19415; //PKID_C2G_RANDOM_SHOP_PURCHASE_REQ
	}
	/// <summary>
	/// Writes seven fields after the inherited part; index is a byte and the three after it are
	/// UInt16, Int32 and Int32, and the sequence must stay in this order.
	/// </summary>
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, shop_type);
		Serialize(ref lhs, index);
		Serialize(ref lhs, purchase_type);
		Serialize(ref lhs, value);
		Serialize(ref lhs, buy_value);
		return lhs.Data;
	}
}

public class fcPacket_RandomShopPurchaseAck : fcPacketBase
{
	public UInt64 tmp1;
	public UInt16 shop_type;
	public byte index;
	
	public fcPacket_RandomShopPurchaseAck() {
		type = 19416;  //PKID_G2C_RANDOM_SHOP_PURCHASE_ACK
	}
	/// <summary>
	/// Reads tmp1, shop_type and index in that order; any bytes after index in data are left
	/// unread.
	/// </summary>
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		shop_type = (UInt16)Deserialize(ref lhs, shop_type);
		index = (byte)Deserialize(ref lhs, index);
	}
}

public class fcPacket_RandomShopRefreshReq : fcPacketBase
{
	public UInt64 tmp1;
	public UInt16 tmp2;
	public UInt16 shop_type;
	
	public fcPacket_RandomShopRefreshReq() {
		type = 19417; //PKID_C2G_RANDOM_SHOP_REFRESH_REQ
	}
	/// <summary>
	/// Same layout as the list request, tmp1, tmp2 and shop_type, only the type code set in the
	/// constructor differs.
	/// </summary>
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, shop_type);
		return lhs.Data;
	}
}

public class fcPacket_RandomShopRefreshAck : fcPacketBase
{
	public UInt64 tmp1;
	
	public fcPacket_RandomShopRefreshAck() {
		type = 19418;  //PKID_G2C_RANDOM_SHOP_REFRESH_ACK
	}
	/// <summary>
	/// Only tmp1 is read after the inherited part, so this packet carries no other field.
	/// </summary>
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
	}
}

public class fcPacket_PackagePurchaseListAck : fcPacketBase
{
	public UInt64 tmp1;
	public bool start;
	public bool end;
	/// <summary>
	/// The array starts as 20 null slots; they are filled only when ByteToPacket runs, so reading
	/// an element before that yields null.
	/// </summary>
	public PackagePurchaseInfo[] package_purchase_info = new PackagePurchaseInfo[20];
	public byte package_purchase_cnt;
	
	public fcPacket_PackagePurchaseListAck() {
		type = 19419;  //PKID_G2C_PACKAGE_PURCHASE_LIST_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		start = (bool)Deserialize(ref lhs, start);
		end = (bool)Deserialize(ref lhs, end);
		// All 20 entries are read on every call; package_purchase_cnt comes after them on the
		// wire, so it cannot shorten this loop.
		for(int i=0; i<20; ++i)
		{
			// A new PackagePurchaseInfo is created per slot on each call, so objects from an
			// earlier ByteToPacket are replaced rather than refilled.
			package_purchase_info[i] = new PackagePurchaseInfo();
			package_purchase_info[i].Deserialize(ref lhs);
		}
		package_purchase_cnt = (byte)Deserialize(ref lhs, package_purchase_cnt);
	}
}

public class fcPacket_UpdatePackagePurchaseAck : fcPacketBase
{
	public UInt64 tmp1;
	/// <summary>
	/// Created once by the field initializer and refilled in place by ByteToPacket, so a reference
	/// held elsewhere sees the newly read values.
	/// </summary>
	public PackagePurchaseInfo package_purchase_info = new PackagePurchaseInfo();
	
	public fcPacket_UpdatePackagePurchaseAck() {
		type = 19420;  //PKID_G2C_UPDATE_PACKAGE_PURCHASE_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		package_purchase_info.Deserialize(ref lhs);
	}
}

public class fcPacket_ItemPurchaseMultiAck : fcPacketBase
{
	public UInt64 tmp1;
	/// <summary>
	/// Both arrays start with 10 elements; ByteToPacket assigns whatever arrays Deserialize
	/// returns, so their final length comes from that call.
	/// </summary>
	public int[] item_key = new int[10];
	public UInt32[] item_cnt = new UInt32[10];
	public UInt32 info_count;
	
	public fcPacket_ItemPurchaseMultiAck() {
		type = 19421;  //PKID_G2C_ITEM_PURCHASE_MULTI_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// The existing int[] is handed over so the read matches its type; item_key is read
		// completely before item_cnt and info_count comes last.
		item_key = (int[])Deserialize(ref lhs, item_key);
		item_cnt = (UInt32[])Deserialize(ref lhs, item_cnt);
		info_count = (UInt32)Deserialize(ref lhs, info_count);
	}
}

public class fcPacket_GetPurchaseDataReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;
	public Int32 product_key;
	
	public fcPacket_GetPurchaseDataReq() {
		type = 19422; //PKID_C2G_GET_PURCHASE_DATA_REQ
	}
	/// <summary>
	/// Writes tmp1 as UInt64, tmp2 as Int16 and then product_key as Int32, in that order.
	/// </summary>
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, product_key);
		return lhs.Data;
	}
}

public class fcPacket_GetPurchaseDataAck : fcPacketBase
{
	public UInt64 tmp1;
	public bool start;
	public bool end;
	public Int32 product_data_count;
	public ProductData[] products = new ProductData[10];
	
	public fcPacket_GetPurchaseDataAck() {
		type = 19423;  //PKID_G2C_GET_PURCHASE_DATA_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		start = (bool)Deserialize(ref lhs, start);
		end = (bool)Deserialize(ref lhs, end);
		// Here the count is read before its array, unlike package_purchase_cnt, which follows its
		// array; each layout has to be kept as is.
		product_data_count = (Int32)Deserialize(ref lhs, product_data_count);
		// All 10 slots are read regardless of product_data_count, and each gets a new ProductData
		// on every call.
		for(int i = 0; i < 10; i++) {
			products[i] = new ProductData();
			products[i].Deserialize(ref lhs);
		}
	}
}

public class fcPacket_CreateRaidPartyReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public Int32 content_map_key;
	public RaidPartyPlayerInfo party_player_info = new RaidPartyPlayerInfo();
	
	public fcPacket_CreateRaidPartyReq() {
		type = 20100; //PKID_C2G_CREATE_RAID_PARTY_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, content_map_key);
		// party_player_info writes its own fields after content_map_key; the field initializer
		// makes it non-null unless the caller replaces it.
		party_player_info.Serialize(ref lhs);
		return lhs.Data;
	}
}

public class fcPacket_CreateRaidPartyAck : fcPacketBase
{
	/// <summary>
	/// Named values for the byte result: success is 0, failed_to_create_party 1 and
	/// invalid_party_no 2, so a check reads result == (byte)result_type.success.
	/// </summary>
	public enum result_type
	{
		success=0,
		failed_to_create_party,
		invalid_party_no,
	};

	public UInt64 tmp1;
	public byte result;
	public UInt64 party_no;
	
	public fcPacket_CreateRaidPartyAck() {
		type = 20101;  //PKID_G2C_CREATE_RAID_PARTY_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// result is read as a raw byte, so a value with no name in result_type still parses
		// without error.
		result = (byte)Deserialize(ref lhs, result);
		party_no = (UInt64)Deserialize(ref lhs, party_no);
	}
}

public class fcPacket_GetRaidPartyPlayersReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public UInt64 party_no;
	
	public fcPacket_GetRaidPartyPlayersReq() {
		type = 20102; //PKID_C2G_GET_RAID_PARTY_PLAYERS_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		// party_no follows tmp1 and tmp2 directly; no other field is written.
		Serialize(ref lhs, party_no);
		return lhs.Data;
	}
}

public class fcPacket_GetRaidPartyPlayersAck : fcPacketBase
{
	public UInt64 tmp1;
	public RaidPartyInfo party_info = new RaidPartyInfo();
	
	public fcPacket_GetRaidPartyPlayersAck() {
		type = 20103;  //PKID_G2C_GET_RAID_PARTY_PLAYERS_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// party_info is filled in place from the stream after tmp1 and reads as many bytes as its
		// own Deserialize consumes.
		party_info.Deserialize(ref lhs);
	}
}

public class fcPacket_AddRaidPartyPlayerReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public Int32 map_key;
	public UInt64 party_no;
	public RaidPartyPlayerInfo party_player_info = new RaidPartyPlayerInfo();
	
	public fcPacket_AddRaidPartyPlayerReq() {
		type = 20104; //PKID_C2G_ADD_RAID_PARTY_PLAYER_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		// map_key goes out before party_no, and the nested party_player_info writes its fields
		// last.
		Serialize(ref lhs, map_key);
		Serialize(ref lhs, party_no);
		party_player_info.Serialize(ref lhs);
		return lhs.Data;
	}
}

public class fcPacket_AddRaidPartyPlayerAck : fcPacketBase
{
	public UInt64 tmp1;
	public UInt64 party_no;
	public RaidPartyPlayerInfo party_player_info = new RaidPartyPlayerInfo();
	
	public fcPacket_AddRaidPartyPlayerAck() {
		type = 20105;  //PKID_G2C_ADD_RAID_PARTY_PLAYER_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		party_no = (UInt64)Deserialize(ref lhs, party_no);
		// The nested player info is read last, after party_no, and refills the object created by
		// the field initializer.
		party_player_info.Deserialize(ref lhs);
	}
}

public class fcPacket_RemoveRaidPartyPlayerReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public UInt64 party_no;
	public byte reason;
	
	public fcPacket_RemoveRaidPartyPlayerReq() {
		type = 20106; //PKID_C2G_REMOVE_RAID_PARTY_PLAYER_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, party_no);
		// reason is a raw byte; the only named reason values shown are in
		// fcPacket_RemoveRaidPartyPlayerAck.reason_type.
		Serialize(ref lhs, reason);
		return lhs.Data;
	}
}

public class fcPacket_RemoveRaidPartyPlayerAck : fcPacketBase
{
	/// <summary>
	/// player_determined is 0 and the others follow as 1, 2 and 3; reason is read as a byte, so a
	/// value outside 0 to 3 still parses and matches no name.
	/// </summary>
	public enum reason_type
	{
		player_determined=0,
		disconnected,
		not_enough_activity,
		expired_in_battle_room,
	};

	public UInt64 tmp1;
	public UInt64 party_no;
	public UInt64 remove_player_no;
	public byte reason;
	
	public fcPacket_RemoveRaidPartyPlayerAck() {
		type = 20107;  //PKID_G2C_REMOVE_RAID_PARTY_PLAYER_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		party_no = (UInt64)Deserialize(ref lhs, party_no);
		// remove_player_no is read between party_no and reason; the order must match the sending
		// side's layout.
		remove_player_no = (UInt64)Deserialize(ref lhs, remove_player_no);
		reason = (byte)Deserialize(ref lhs, reason);
	}
}

public class fcPacket_RaidPartyPlayerReadyReq : fcPacketBase
{
	public UInt64 tmp1;
	public UInt16 tmp2;
	public UInt64 party_no;
	public bool ready;
	
	public fcPacket_RaidPartyPlayerReadyReq() {
		type = 20108; //PKID_C2G_RAID_PARTY_PLAYER_READY_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, party_no);
		// The bool goes last, after the UInt64 party_no.
		Serialize(ref lhs, ready);
		return lhs.Data;
	}
}

public class fcPacket_RaidPartyPlayerReadyAck : fcPacketBase
{
	public UInt64 tmp1;
	public bool ready;
	
	public fcPacket_RaidPartyPlayerReadyAck() {
		type = 20109;  //PKID_G2C_RAID_PARTY_PLAYER_READY_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// Only tmp1 and ready follow the inherited part.
		ready = (bool)Deserialize(ref lhs, ready);
	}
}

public class fcPacket_FindRaidPartyPlayersReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public UInt64 party_no;
	
	public fcPacket_FindRaidPartyPlayersReq() {
		type = 20110; //PKID_C2G_FIND_RAID_PARTY_PLAYERS_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, party_no);
		return lhs.Data;
	}
}

public class fcPacket_FindRaidPartyPlayersAck : fcPacketBase
{
	/// <summary>
	/// success is 0 and no_gameplay_server is 1; result is a byte and needs a cast to compare
	/// against these.
	/// </summary>
	public enum result_type
	{
		success=0,
		no_gameplay_server,
	};
	
	public UInt64 tmp1;
	public byte result;
	
	public fcPacket_FindRaidPartyPlayersAck() {
		type = 20111;  //PKID_G2C_FIND_RAID_PARTY_PLAYERS_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		result = (byte)Deserialize(ref lhs, result);
	}
}

public class fcPacket_NotifyFindingRaidPartyPlayersAck : fcPacketBase
{
	public UInt64 tmp1;
	
	public fcPacket_NotifyFindingRaidPartyPlayersAck() {
		type = 20112;  //PKID_G2C_NOTIFY_FINDING_RAID_PARTY_PLAYERS_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		// Only tmp1 is read after the inherited part, so the arrival of this packet carries no
		// other data.
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
	}
}

public class fcPacket_CancelFindingRaidPartyPlayersReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public UInt64 party_no;
	
	public fcPacket_CancelFindingRaidPartyPlayersReq() {
		type = 20113; //PKID_C2G_CANCEL_FINDING_RAID_PARTY_PLAYERS_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		// Same layout as the find request: tmp1, tmp2 and party_no.
		Serialize(ref lhs, party_no);
		return lhs.Data;
	}
}

public class fcPacket_CancelFindingRaidPartyPlayersAck : fcPacketBase
{
	public UInt64 tmp1;
	
	public fcPacket_CancelFindingRaidPartyPlayersAck() {
		type = 20114;  //PKID_G2C_CANCEL_FINDING_RAID_PARTY_PLAYERS_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
	}
}

public class fcPacket_StartRaidBattleReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public UInt64 party_no;
	
	public fcPacket_StartRaidBattleReq() {
		type = 20115; //PKID_C2G_START_RAID_BATTLE_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, party_no);
		return lhs.Data;
	}
}

public class fcPacket_StartRaidBattleAck : fcPacketBase
{
	/// <summary>
	/// success is 0 and no_gameplay_server is 1, the same two values as the find acknowledgement.
	/// </summary>
	public enum result_type
	{
		success=0,
		no_gameplay_server,
	};
	
	public UInt64 tmp1;
	public byte result;
	
	public fcPacket_StartRaidBattleAck() {
		type = 20116;  //PKID_G2C_START_RAID_BATTLE_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		result = (byte)Deserialize(ref lhs, result);
	}
}

public class fcPacket_GetNeedsOfHelpRaidReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	
	public fcPacket_GetNeedsOfHelpRaidReq() {
		type = 20119; //PKID_C2G_GET_NEEDS_OF_HELP_RAID_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		// No payload beyond tmp1 and tmp2 is written.
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_GetNeedsOfHelpRaidAck : fcPacketBase
{
	public UInt64 tmp1;
	public int waiting_count;
	
	public fcPacket_GetNeedsOfHelpRaidAck() {
		type = 20120;  //PKID_G2C_GET_NEEDS_OF_HELP_RAID_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// waiting_count is a single int read right after tmp1.
		waiting_count = (int)Deserialize(ref lhs, waiting_count);
	}
}

public class fcPacket_HelpRaidReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	public UInt64 account_no;
	public Int16 gameplay_no;
	public Int16 hero_key;
	public Int16 hero_level;
	
	public fcPacket_HelpRaidReq() {
		type = 20121; //PKID_C2G_HELP_RAID_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		// account_no is a UInt64 and the three fields after it are Int16, written in the order
		// gameplay_no, hero_key, hero_level.
		Serialize(ref lhs, account_no);
		Serialize(ref lhs, gameplay_no);
		Serialize(ref lhs, hero_key);
		Serialize(ref lhs, hero_level);
		return lhs.Data;
	}
}

public class fcPacket_NotifyFindingHelpRaidPartyPlayersAck : fcPacketBase
{
	public UInt64 tmp1;
	
	public fcPacket_NotifyFindingHelpRaidPartyPlayersAck() {
		type = 20122;  //PKID_G2C_NOTIFY_FINDING_HELP_RAID_PARTY_PLAYERS_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
	}
}

public class fcPacket_HelpRaidAck : fcPacketBase
{
	/// <summary>
	/// success is 0 and no_gameplay_server is 1; compare the byte result with a cast.
	/// </summary>
	public enum result_type
	{
		success=0,
		no_gameplay_server,
	};
	
	public UInt64 tmp1;
	public byte result;
	
	public fcPacket_HelpRaidAck() {
		type = 20123;  //PKID_G2C_HELP_RAID_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		result = (byte)Deserialize(ref lhs, result);
	}
}

public class fcPacket_CancelHelpRaidReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	
	public fcPacket_CancelHelpRaidReq() {
		type = 20124; //PKID_C2G_CANCEL_HELP_RAID_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		// Writes only tmp1 and tmp2, like the other requests without a payload.
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_CancelHelpRaidAck : fcPacketBase
{
	public UInt64 tmp1;
	
	public fcPacket_CancelHelpRaidAck() {
		type = 20125;  //PKID_G2C_CANCEL_HELP_RAID_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
	}
}

public class fcPacket_GetRaidWaitingPlayerCountReq : fcPacketBase
{
	public UInt64 tmp1;
	public short tmp2;
	
	public fcPacket_GetRaidWaitingPlayerCountReq() {
		type = 20126; //PKID_C2G_GET_RAID_WAITING_PLAYER_COUNT_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_GetRaidWaitingPlayerCountAck : fcPacketBase
{
	public UInt64 tmp1;
	public bool start;
	public bool end;
	public int count;
	/// <summary>
	/// Ten default pairs, each (0, 0), until ByteToPacket replaces every slot with what it reads.
	/// </summary>
	public KeyValuePair<int, int>[] waiting_counts = new KeyValuePair<int, int>[10];
	
	public fcPacket_GetRaidWaitingPlayerCountAck() {
		type = 20127;  //PKID_G2C_GET_RAID_WAITING_PLAYER_COUNT_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		start = (bool)Deserialize(ref lhs, start);
		end = (bool)Deserialize(ref lhs, end);
		count = (int)Deserialize(ref lhs, count);
		// All 10 pairs are read whatever count holds; for each slot a key int comes first and then
		// a value int, so bytes for key 3 followed by value 7 produce waiting_counts[i] = (3, 7).
		for(int i = 0; i < 10; ++i) {
			// Starting at 0 only supplies an int for the read to match; the read result replaces
			// it.
			int key = 0;
			key = (int)Deserialize(ref lhs, key);
			int value = 0;
			value = (int)Deserialize(ref lhs, value);
			waiting_counts[i] = new KeyValuePair<int, int>(key, value);
		}
	}
}

public class fcPacket_GetRankingMatchInfoReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;

	public fcPacket_GetRankingMatchInfoReq()
	{
		type = 20900; //PKID_C2G_GET_RANKING_MATCH_INFO_REQ
	}
	public byte[] PacketToByte()
	{
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_GetRankingMatchInfoAck : fcPacketBase
{
	public UInt64 tmp1;
	public bool is_rewarded;
	public Int32 next_reward_time_seconds;
	public Int32 candidate_count;
	public bool start;
	public bool end;
	/// <summary>
	/// Four slots, filled in the constructor, so the array holds no nulls from construction on.
	/// </summary>
	public RankingMatchCandidateInfo[] candidates = new RankingMatchCandidateInfo[4];

	public fcPacket_GetRankingMatchInfoAck()
	{
		type = 20901;  //PKID_G2C_GET_RANKING_MATCH_INFO_ACK
		for(int i=0;i<4;++i)
		{
			// Allocating here means ByteToPacket refills the same four objects on every call
			// instead of creating new ones.
			candidates[i] = new RankingMatchCandidateInfo();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		is_rewarded = (bool)Deserialize(ref lhs, is_rewarded);
		next_reward_time_seconds = (Int32)Deserialize(ref lhs, next_reward_time_seconds);
		// candidate_count comes before the candidates, while start and end come after them even
		// though they are declared earlier; call order, not declaration order, sets the layout.
		candidate_count = (Int32)Deserialize(ref lhs, candidate_count);
		for(int i=0;i<4;++i)
		{
			// All four candidates are read every time, independent of candidate_count.
			candidates[i].Deserialize(ref lhs);
		}
		start = (bool)Deserialize(ref lhs, start);
		end = (bool)Deserialize(ref lhs, end);
	}
}

public class fcPacket_RefreshRankingMatchInfoReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;
	
	public fcPacket_RefreshRankingMatchInfoReq()
	{
		type = 20902; //PKID_C2G_REFRESH_RANKING_MATCH_INFO_REQ
	}
	public byte[] PacketToByte()
	{
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_UpdateRankingMatchDeckInfoReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;

	public UInt16 item_deck_type;
	/// <summary>
	/// Nine entries, each created in the constructor, so PacketToByte never meets a null element
	/// unless the caller stores one.
	/// </summary>
	public SkillStoneDeckInfo[] deck_info = new SkillStoneDeckInfo[9];

	public fcPacket_UpdateRankingMatchDeckInfoReq()
	{
		type = 20903; //PKID_C2G_UPDATE_RANKING_MATCH_DECK_INFO_REQ
		for(int i=0;i<9;++i)
		{
			deck_info[i] = new SkillStoneDeckInfo();
		}
	}

	public byte[] PacketToByte()
	{
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		// All nine entries are written, including any the caller left at their constructor
		// defaults.
		for(int i=0;i<9;++i)
		{
			deck_info[i].Serialize(ref lhs);
		}
		// item_deck_type goes out after the deck entries even though it is declared before them;
		// the receiver expects this order.
		Serialize(ref lhs, item_deck_type);
		return lhs.Data;
	}
}

public class fcPacket_UpdateRankingMatchDeckInfoAck : fcPacketBase
{
	public UInt64 tmp1;
	public byte result;
	public int ranking_match_deck_no;
	
	public fcPacket_UpdateRankingMatchDeckInfoAck() {
		type = 20904;  //PKID_G2C_UPDATE_RANKING_MATCH_DECK_INFO_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		result = (byte)Deserialize(ref lhs, result);
		// ranking_match_deck_no is read after the result byte.
		ranking_match_deck_no = (int)Deserialize(ref lhs, ranking_match_deck_no);
	}
	/// <summary>
	/// Only success, with value 0, is named; any other result byte has no name here.
	/// </summary>
	public enum result_type
	{
		success=0,
	}
}

public class fcPacket_GetRankingMatchHistoryReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;
	
	public fcPacket_GetRankingMatchHistoryReq()
	{
		type = 20905; //PKID_C2G_GET_RANKING_MATCH_HISTORY_REQ
	}
	public byte[] PacketToByte()
	{
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_GetRankingMatchHistoryAck : fcPacketBase
{
	public UInt64 tmp1;
	public int history_count;
	public bool start;
	public bool end;
	/// <summary>
	/// Ten slots are allocated in the constructor and refilled in place by each ByteToPacket.
	/// </summary>
	public RankingMatchHistoryInfo[] history = new RankingMatchHistoryInfo[10];

	public fcPacket_GetRankingMatchHistoryAck()
	{
		type = 20906; //PKID_G2C_GET_RANKING_MATCH_HISTORY_ACK
		for(int i=0;i<10;++i)
		{
			history[i] = new RankingMatchHistoryInfo();
		}
	}

	public void ByteToPacket(byte[] data)
	{
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// history_count comes before the ten entries, and start and end come after them.
		history_count = (int)Deserialize(ref lhs, history_count);
		for(int i=0;i<10;++i)
		{
			// All ten entries are read every call, independent of history_count.
			history[i].Deserialize(ref lhs);
		}
		start = (bool)Deserialize(ref lhs, start);
		end = (bool)Deserialize(ref lhs, end);
	}
}

public class fcPacket_RemoveRankingMatchCooltimeReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;
	
	public fcPacket_RemoveRankingMatchCooltimeReq()
	{
		type = 20907; //PKID_C2G_REMOVE_RANKING_MATCH_COOL_TIME_REQ
	}
	public byte[] PacketToByte()
	{
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

public class fcPacket_RemoveRankingMatchCooltimeAck : fcPacketBase
{
	public UInt64 tmp1;
	public byte result;
	
	public fcPacket_RemoveRankingMatchCooltimeAck() {
		type = 20908;  //PKID_G2C_REMOVE_RANKING_MATCH_COOL_TIME_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// result is read as a byte and matches result_type.success when it is 0.
		result = (byte)Deserialize(ref lhs, result);
	}
	public enum result_type
	{
		success=0,
	}
}

public class fcPacket_RankingMatchCharacterListAck : fcPacketBase
{
	public UInt64 tmp1;
	/// <summary>
	/// Two slots, both created in the constructor.
	/// </summary>
	public RankingMatchPlayer[] players = new RankingMatchPlayer[2];
	
	public fcPacket_RankingMatchCharacterListAck() {
		type = 20909;  //PKID_G2C_GET_RANKING_MATCH_CHARACTER_LIST_ACK
		for(int i=0;i<2;++i)
		{
			players[i] = new RankingMatchPlayer();
		}
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		// Both players are read in array order and refilled in place.
		for(int i=0;i<2;++i)
		{
			players[i].Deserialize(ref lhs);
		}
	}
}

public class fcPacket_RankingMatchResultAck : fcPacketBase
{
	public UInt64 tmp1;
	public bool win;
	public int before_player_rank;
	public int after_player_rank;
	public int before_opponent_rank;
	public int after_opponent_rank;
	
	public fcPacket_RankingMatchResultAck() {
		type = 20910;  //PKID_G2C_RANKING_MATCH_RESULT_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		win = (bool)Deserialize(ref lhs, win);
		// The four ranks are read as before and after pairs, first the player's and then the
		// opponent's, all after win.
		before_player_rank = (int)Deserialize(ref lhs, before_player_rank);
		after_player_rank = (int)Deserialize(ref lhs, after_player_rank);
		before_opponent_rank = (int)Deserialize(ref lhs, before_opponent_rank);
		after_opponent_rank = (int)Deserialize(ref lhs, after_opponent_rank);
	}
}

public class fcPacket_RankingMatchRewardReq : fcPacketBase
{
	public UInt64 tmp1;
	public Int16 tmp2;
	
	public fcPacket_RankingMatchRewardReq()
	{
		type = 20911; //PKID_C2G_RANKING_MATCH_REWARD_REQ
	}
	public byte[] PacketToByte()
	{
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		// No payload beyond tmp1 and tmp2 is written.
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

//////////////////////////////////////////////
/////////////// ANNOUNCE ////////////////
//////////////////////////////////////////////
/// <summary>
/// 공지를 보낸다.
/// </summary>
public class fcPacket_AnnounceAck : fcPacketBase {
	/// <summary>
	/// Unlike the other incoming packets here, no tmp1 is read; start follows the inherited part
	/// directly.
	/// </summary>
	public bool start;
	public bool end;
	public Int16 language;
	/// <summary>
	/// Starts at 129 elements; ByteToPacket replaces it with the array Deserialize returns, so its
	/// final length comes from that call.
	/// </summary>
	public char[] message = new char[129];

	public fcPacket_AnnounceAck() {
		type = 20703; //PKID_G2C_ANNOUNCE_ACK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		start = (bool)Deserialize(ref lhs, start);
		end = (bool)Deserialize(ref lhs, end);
		language = (Int16)Deserialize(ref lhs, language);
		// message is read last, after language.
		message = (char[])Deserialize(ref lhs, message);
	}
}

//////////////////////////////////////////////
/////////////// Basic Packets ////////////////
//////////////////////////////////////////////

/// <summary>
/// 음수 회신 일반적인 부에러 처리를 하는 회신
/// </summary>
public class fcPacket_Nak : fcPacketBase {
	public UInt64 tmp1;
	/// <summary>
	/// packet_type and error_code are read as UInt32 in that order; the two bools and param follow
	/// them.
	/// </summary>
	public UInt32 packet_type;
	public UInt32 error_code;
	public bool show_msg;
	public bool disconnect;
	public Int32 param;

	public fcPacket_Nak() {
		type = 10201; //PKID_G2C_NAK
	}
	public void ByteToPacket(byte[] data) {
		fcByteStream lhs = new fcByteStream(data);
		Deserialize(ref lhs);
		tmp1 = (UInt64)Deserialize(ref lhs, tmp1);
		packet_type = (UInt32)Deserialize(ref lhs, packet_type);
		error_code = (UInt32)Deserialize(ref lhs, error_code);
		// show_msg and disconnect are read as two consecutive bools, then param as Int32.
		show_msg = (bool)Deserialize(ref lhs, show_msg);
		disconnect = (bool)Deserialize(ref lhs, disconnect);
		param = (Int32)Deserialize(ref lhs, param);
	}
}


//////////////////////////////////////////////
/////////////// USER INTERFACE ////////////////
//////////////////////////////////////////////

public class fcPacket_PlayerDisconnectedReq : fcPacketBase {
	/// <summary>
	/// tmp1 is Int64 here while most other packets declare it UInt64, so the signed overload is
	/// chosen for it.
	/// </summary>
	public Int64 tmp1;
	public Int16 tmp2;
	
	public fcPacket_PlayerDisconnectedReq() {
		type = 10204; //PKID_C2G_PLAYER_DISCONNECTED_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		return lhs.Data;
	}
}

/// <summary>
/// 캐릭터 생성 요청
/// </summary>
public class fcPacket_CreatePlayerReq : fcPacketBase {
	/// <summary>
	/// Four leading fields are written here, Int32, Int64, Int64 and Int16, instead of the two that
	/// most requests write.
	/// </summary>
	public Int32 tmp1;
	public Int64 tmp2;
	public Int64 tmp3;
	public Int16 tmp4;
	public byte publisher_type;
	public UInt32 game_id;
	/// <summary>
	/// Serialize receives whatever array the field holds; filling these 17 elements in place keeps
	/// that length, while assigning a new array changes what is written.
	/// </summary>
	public char[] name = new char[17];
	public UInt32 nation_code;
	/// <summary>
	/// The same holds for language, which starts with 21 elements and is written last.
	/// </summary>
	public char[] language = new char[21];

	public fcPacket_CreatePlayerReq() {
		type = 10205; //PKID_C2G_CREATE_PLAYER_REQ
	}
	public byte[] PacketToByte() {
		fcByteStream lhs = new fcByteStream();
		Serialize(ref lhs);
		Serialize(ref lhs, tmp1);
		Serialize(ref lhs, tmp2);
		Serialize(ref lhs, tmp3);
		Serialize(ref lhs, tmp4);
		Serialize(ref lhs, publisher_type);
		Serialize(ref lhs, game_id);
		// name goes out between game_id and nation_code; the order of these calls is the byte
		// layout.
		Serialize(ref lhs, name);
		Serialize(ref lhs, nation_code);
		Serialize(ref lhs, language);
		return lhs.Data;
	}
}
