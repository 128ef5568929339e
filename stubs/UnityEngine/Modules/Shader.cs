// Stand-in for UnityEngine.Shader: shaders by name, property ids and global shader values.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> s_globals = new Dictionary<int, object>();
        static readonly HashSet<string> s_keywords = new HashSet<string>();

        Shader() { }

        public static int globalMaximumLOD { get; set; } = int.MaxValue;

        /// <summary>
        /// Any name gives a shader here, created and cached on first use; Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_shaders[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_ids.TryGetValue(name, out id))
            {
                id = s_ids.Count;
                s_ids[name] = id;
            }
            return id;
        }

        public static void SetGlobalTexture(string name, Texture value) { SetGlobalTexture(PropertyToID(name), value); }
        public static void SetGlobalTexture(int nameID, Texture value) { s_globals[nameID] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { SetGlobalVector(PropertyToID(name), value); }
        public static void SetGlobalVector(int nameID, Vector4 value) { s_globals[nameID] = value; }
        public static void SetGlobalFloat(string name, float value) { SetGlobalFloat(PropertyToID(name), value); }
        public static void SetGlobalFloat(int nameID, float value) { s_globals[nameID] = value; }

        public static void EnableKeyword(string keyword) { s_keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_keywords.Remove(keyword); }
    }
}
