// Stand-in for UnityEngine.QualitySettings: holds the values set on it.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static BlendWeights blendWeights { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }

        /// <summary>
        /// Both overloads do nothing here, whereas Unity switches to the given quality level.
        /// </summary>
        public static void SetQualityLevel(int index) { }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }
}
