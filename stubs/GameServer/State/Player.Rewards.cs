// Stand-in for the game servers' record of a player's purchases of the day: the day its day's purchase quests count for.
namespace GameServer
{
	public partial class Player
	{
		public System.DateTime PurchaseDay;
	}
}
