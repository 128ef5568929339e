// Stand-in for UnityEngine.SystemInfo: this machine's answers.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName.ToLowerInvariant(); } }
        /// <summary>
        /// This is a fixed string, whereas Unity reports the actual device model.
        /// </summary>
        public static string deviceModel { get { return "Stand-in Device"; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static bool supportsImageEffects { get { return false; } }
    }
}
