// Stand-in for the game server's answers to the requests of the jobs: raid, deathmatch, ranking match, world boss, guild match.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleParty()
		{
		}
	}
}
