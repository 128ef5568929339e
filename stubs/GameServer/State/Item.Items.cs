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

	// The server's item table: each item's grade (fcE_ITEM_GRADE value) and the sale price per grade.
	public static class ItemTable
	{
		public const int GradeC = 0;
		public const int GradeB = 1;

		public static readonly Dictionary<int, int> Grade = new Dictionary<int, int>
		{
			{ 1001, GradeC }, { 1002, GradeC }, { 1003, GradeC }, { 1004, GradeB }, { 1006, GradeB },
		};

		public static readonly Dictionary<int, int> SalePrice = new Dictionary<int, int>
		{
			{ GradeC, 100 }, { GradeB, 200 },
		};

		// The equipment a new hero starts with (in its inventory), and its reinforce stones.
		public static readonly int[] Starting = { 1001, 1002, 1003, 1004, 1006 };
		public const int ReinforceStone = 1005;
		public const uint StartingStones = 5;

		// Reinforcing costs stones and gold per grade (the game's ReinforceCost rows).
		public static readonly Dictionary<int, int> ReinforceStones = new Dictionary<int, int> { { GradeC, 1 }, { GradeB, 2 } };
		public static readonly Dictionary<int, int> ReinforceGold = new Dictionary<int, int> { { GradeC, 50 }, { GradeB, 100 } };

		// The gold that resetting the player skill points costs (the game's SkillInitializationCash).
		public const int PlayerSkillResetGold = 100;

		public static int SaleOf(Item item)
		{
			int grade, price;
			if (!Grade.TryGetValue(item.Key, out grade) || !SalePrice.TryGetValue(grade, out price))
				return 0;
			return price * (int)item.StackCount;
		}
	}
}
