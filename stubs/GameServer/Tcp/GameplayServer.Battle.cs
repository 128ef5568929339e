// Stand-in for the game server's answers to the requests of the jobs: stages and battle.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleBattle()
		{
		}
	}
}
