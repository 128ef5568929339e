// Stand-in for UnityEngine.Application: paths under the Player's folders, platform Android.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_persistentDataPath = "";
        internal static string s_dataPath = "";

        public static string persistentDataPath { get { return s_persistentDataPath; } }
        public static string dataPath { get { return s_dataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(s_dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.Combine(s_persistentDataPath, "cache"); } }

        /// <summary>
        /// Always Android here, whatever the host; Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get { return "1.0"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// Only prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { EngineHost.QuitRequested = true; }
    }
}
