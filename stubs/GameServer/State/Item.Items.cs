// Stand-in for an item record of the game servers (an item a player owns) and the item facts the server keeps.
using System.Collections.Generic;

namespace GameServer
{
	public class Item
	{
		public readonly long Uid;
		public readonly int Key;
		// Owning hero (0 = the player's warehouse) and place: 0 = the hero's inventory, else the equip slot.
		public long HeroNo;
		public byte Position;
		public byte Reinforce;
		public uint Exp;
		public uint StackCount = 1;
		// 0x01 tradable: the market's release (ItemTable.TradableCost) or a sale taken back sets it, as
		// the game's registration popup asks for it; 0x02 locked.
		public byte State;

		public Item(long uid, int key, long heroNo)
		{
			Uid = uid;
			Key = key;
			HeroNo = heroNo;
		}

		public ItemProperty Property()
		{
			ItemProperty property = new ItemProperty();
			property.no = (ulong)Uid;
			property.key = Key;
			property.reinforce = Reinforce;
			property.exp = Exp;
			property.stack_count = StackCount;
			property.position = Position;
			property.state = State;
			property.hero_no = (ulong)HeroNo;
			return property;
		}
	}

	// The server's item table: the starting equipment, and the prices and costs of the sheets the
	// client also loads (Item's grade, OtherDataList's EquipItemSalesPrice, SellItemPrice and
	// ReinforceCost rows).
	public static class ItemTable
	{
		// The equipment a new Knight starts with (in its inventory), and a new hero's reinforce stones.
		public static readonly int[] Starting = { 1001, 1002, 1003, 1004, 1006 };
		public const int ReinforceStone = 1005;
		public const uint StartingStones = 5;

		// The equipment a new hero of this character (Character's key) starts with: for each of the
		// Knight's pieces, the piece of the hero's class (Item's CharacterType) of the same item type,
		// slot (SubType) and grade in Item's rows; none where the class has no such piece.
		public static List<int> StartingOf(int characterKey)
		{
			string type = GameState.SheetRow("Character", characterKey)["CharacterType"].Trim();
			List<int> keys = new List<int>();
			foreach (int key in Starting)
			{
				Dictionary<string, string> piece = GameState.SheetRow("Item", key);
				Dictionary<string, string> own = piece["CharacterType"].Trim() == type ? piece : GameState.SheetRows("Item").Find(row => row["CharacterType"].Trim() == type
					&& row["ItemType"] == piece["ItemType"] && row["SubType"] == piece["SubType"] && row["ItemGrade"] == piece["ItemGrade"]);
				if (own != null)
					keys.Add(int.Parse(own["Key"]));
			}
			return keys;
		}

		// The OtherDataList row of this type for the item's grade (null if none).
		public static Dictionary<string, string> GradeRow(string type, int itemKey)
		{
			Dictionary<string, string> item = GameState.SheetRow("Item", itemKey);
			return item != null ? GameState.OtherDataListRow(type, item["ItemGrade"].Trim()) : null;
		}

		// The purchased (red) carat that makes the item tradable on the market: the OtherDataList
		// TradeMarketTradableItem row of its type and grade, for equipment, artifacts and costumes as
		// the client reads it (0: the market does not take it).
		public static int TradableCost(int itemKey)
		{
			Dictionary<string, string> item = GameState.SheetRow("Item", itemKey);
			string type = item != null ? item["ItemType"].Trim() : "";
			if (type != "Equip" && type != "Artifact" && type != "Avatar")
				return 0;
			foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
			{
				if (row["Type"].Trim() == "TradeMarketTradableItem" && row["Param1"].Trim() == type && row["Param2"].Trim() == item["ItemGrade"].Trim())
					return int.Parse(row["Param3"]);
			}
			return 0;
		}

		// The sale price of one piece: equipment, artifacts and costumes by grade, other items by key
		// (0 for an item without a price), as the client prices it.
		public static int SalePrice(int itemKey)
		{
			Dictionary<string, string> item = GameState.SheetRow("Item", itemKey);
			if (item == null)
				return 0;
			string type = item["ItemType"].Trim();
			Dictionary<string, string> row = type == "Equip" || type == "Artifact" || type == "Avatar"
				? GameState.OtherDataListRow("EquipItemSalesPrice", item["ItemGrade"].Trim())
				: GameState.OtherDataListRow("SellItemPrice", itemKey.ToString());
			return row != null ? int.Parse(row["Param2"]) : 0;
		}
	}
}
