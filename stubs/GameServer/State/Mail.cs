// Stand-in for a present (mail) record of the game servers.
namespace GameServer
{
	public class Mail
	{
		public readonly long Uid;
		public readonly string Sender;
		public readonly int ItemKey;
		public readonly int Count;
		public bool Opened;

		public Mail(long uid, string sender, int itemKey, int count)
		{
			Uid = uid;
			Sender = sender;
			ItemKey = itemKey;
			Count = count;
		}
	}
}
