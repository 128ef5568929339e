// Stand-in for UnityEngine.Random: a shared pseudo-random generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random();

        // Float range includes max; int range excludes max.
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }

        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }

        /// <summary>
        /// NextDouble stays below 1, so 1 never comes back, unlike Unity's inclusive range.
        /// </summary>
        public static float value { get { return (float)s_random.NextDouble(); } }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
