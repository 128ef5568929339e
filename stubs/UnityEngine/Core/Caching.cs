// Stand-in for UnityEngine.Caching: remembers the bundles that WWW.LoadFromCacheOrDownload fetched in this run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Caching
    {
        static readonly Dictionary<string, byte[]> s_cache = new Dictionary<string, byte[]>();

        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;

        public static bool IsVersionCached(string url, Hash128 hash)
        {
            lock (s_cache) return s_cache.ContainsKey(url + "|" + hash);
        }

        public static bool MarkAsUsed(string url, Hash128 hash) { return IsVersionCached(url, hash); }

        public static bool ClearCache()
        {
            lock (s_cache) s_cache.Clear();
            return true;
        }

        internal static void Store(string key, byte[] bytes)
        {
            lock (s_cache) s_cache[key] = bytes;
        }

        internal static byte[] Get(string key)
        {
            byte[] b;
            lock (s_cache) return s_cache.TryGetValue(key, out b) ? b : null;
        }

        internal static void Reset() { ClearCache(); }
    }
}
