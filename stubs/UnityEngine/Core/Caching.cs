// Stand-in for UnityEngine.Caching: the bundles that WWW.LoadFromCacheOrDownload fetched, kept on disk as Unity's
// cache keeps them (<persistentDataPath>/UnityCache/Shared/<bundle file name>/<hash>/__data), so a later start finds them.
using System.IO;

namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;

        static string Root { get { return Path.Combine(Application.persistentDataPath, "UnityCache", "Shared"); } }

        // The bundle is named by the URL's file name (the query left out), its version by the hash.
        static string PathOf(string url, Hash128 hash)
        {
            string name = url.Split('?')[0];
            name = name.Substring(name.LastIndexOf('/') + 1);
            return Path.Combine(Root, name, hash.ToString(), "__data");
        }

        public static bool IsVersionCached(string url, Hash128 hash) { return File.Exists(PathOf(url, hash)); }

        public static bool MarkAsUsed(string url, Hash128 hash) { return IsVersionCached(url, hash); }

        public static bool ClearCache()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            return true;
        }

        internal static void Store(string url, Hash128 hash, byte[] bytes)
        {
            string path = PathOf(url, hash);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        internal static byte[] Get(string url, Hash128 hash)
        {
            string path = PathOf(url, hash);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
