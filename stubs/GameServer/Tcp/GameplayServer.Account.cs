// Stand-in for the game server's answers to account link and import.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleAccount()
		{
		}
	}
}
