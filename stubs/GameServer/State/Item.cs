// Stand-in for an item record of the game servers.
namespace GameServer
{
	public class Item
	{
		public readonly long Uid;
		public readonly int Key;
		public int Count;
		// Hero that holds it in its bag (0 = warehouse).
		public long HeroNo;

		public Item(long uid, int key, int count, long heroNo)
		{
			Uid = uid;
			Key = key;
			Count = count;
			HeroNo = heroNo;
		}
	}
}
