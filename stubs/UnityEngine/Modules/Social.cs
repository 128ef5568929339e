// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local platform whose user signs in only when asked.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_active;

        // The active platform; a local one until a plug-in activates its own.
        public static ISocialPlatform Active
        {
            // The local platform is always the default here, whereas Unity selects Game Center on
            // iOS.
            get { if (s_active == null) s_active = new LocalSocialPlatform(); return s_active; }
            set { s_active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    internal sealed class LocalUser : ILocalUser
    {
        public string userName { get; private set; } = "";
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            userName = "Local User";
            if (callback != null) callback(true);
        }
    }

    // Reports succeed once the local user has signed in.
    internal sealed class LocalSocialPlatform : ISocialPlatform
    {
        readonly LocalUser _user = new LocalUser();

        public ILocalUser localUser { get { return _user; } }

        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(_user.authenticated); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(_user.authenticated); }
    }
}
