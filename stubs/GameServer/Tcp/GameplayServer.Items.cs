// Stand-in for the game server's answers to the requests of the jobs: items, smithing, skill stones, player skills.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleItems()
		{
		}
	}
}
