// Stand-in for the Google Play Games plug-in's GooglePlayGames.PlayGamesLocalUser: the local user, who never gets signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public string userName
        {
            get { return string.Empty; }
        }

        public bool authenticated
        {
            get { return false; }
        }

        public void Authenticate(Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }
    }
}
