// Stand-in for UnityEngine.Resources: views and data under <EngineHost.AssetsPath>/Resources/.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static FolderSource s_source;

        static FolderSource Source
        {
            get
            {
                if (s_source == null) s_source = new FolderSource(Path.Combine(EngineHost.AssetsPath, "Resources"));
                return s_source;
            }
        }

        public static Object Load(string path) { return Source.LoadPath(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance) { return Source.LoadPath(path, systemTypeInstance); }

        public static T Load<T>(string path) where T : Object { return (T)Source.LoadPath(path, typeof(T)); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = path.Replace('\\', '/').Trim('/');
            List<Object> list = new List<Object>();
            foreach (string key in Source.Files)
            {
                if (folder.Length > 0 && !key.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase)) continue;
                Object o = Source.Load(key, systemTypeInstance);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is done at once and frees nothing, whereas Unity unloads assets that
            // nothing references.
            AsyncOperation op = new AsyncOperation();
            op._done = true;
            return op;
        }

        internal static void Reset() { s_source = null; }
    }
}
