// Stand-in for the game server's answers to the requests of the jobs: quests, rewards, events, options, tutorial, account, admin.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleQuests()
		{
		}
	}
}
