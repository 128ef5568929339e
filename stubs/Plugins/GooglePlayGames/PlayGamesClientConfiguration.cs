// Stand-in for the Google Play Games plug-in's GooglePlayGames.BasicApi.PlayGamesClientConfiguration and its Builder.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
