// Stand-in for a hero record of the game servers.
namespace GameServer
{
	public class Hero
	{
		public readonly long Uid;
		public readonly int Key;
		public ushort Level = 1;
		public uint Exp;
		public byte MaxInvenSlot = 30;
		public uint CurrentDeckNo = 1;
		public int RankingMatchDeckNo;
		public readonly ulong CreateTime;

		public Hero(long uid, int key, ulong createTime)
		{
			Uid = uid;
			Key = key;
			CreateTime = createTime;
		}
	}
}
