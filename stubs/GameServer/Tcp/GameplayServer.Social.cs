// Stand-in for the game server's answers to the requests of the jobs: guild, friends, mail, rankings, other players.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleSocial()
		{
		}
	}
}
