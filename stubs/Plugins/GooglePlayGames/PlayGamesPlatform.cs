// Stand-in for the Google Play Games plug-in's GooglePlayGames.PlayGamesPlatform: no Play Games service on this device, so sign-in always fails.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform _instance;

        PlayGamesClientConfiguration _configuration;
        readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            _configuration = configuration;
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
                return _instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform(configuration);
        }

        // Makes this platform the one behind UnityEngine.Social.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        // The sign-in is answered as failed.
        public void Authenticate(Action<bool> callback)
        {
            _localUser.Authenticate(callback);
        }

        public bool IsAuthenticated()
        {
            return _localUser.authenticated;
        }

        // No signed-in user, so no token.
        public string GetAccessToken()
        {
            return string.Empty;
        }

        public void SignOut()
        {
        }

        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }

        // Nobody is signed in, so nothing can be reported.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }
    }
}
