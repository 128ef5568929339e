// Stand-in for the game server's answers to the requests of the jobs: shop, cash purchase, trade market.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleShop()
		{
		}
	}
}
