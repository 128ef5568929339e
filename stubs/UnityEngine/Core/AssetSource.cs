// Stand-in for Unity's asset storage: files under Resources/ or inside an asset bundle, loaded as assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal abstract class AssetSource
    {
        readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // Every file as a '/'-separated path relative to the source, with its extension.
        internal abstract IList<string> Files { get; }

        internal abstract byte[] Read(string key);

        internal static string Ext(string key)
        {
            return Path.GetExtension(key).ToLowerInvariant();
        }

        internal static string StripExt(string key)
        {
            string ext = Path.GetExtension(key);
            return ext.Length == 0 ? key : key.Substring(0, key.Length - ext.Length);
        }

        static string ArtType(string ext)
        {
            switch (ext)
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": return "UnityEngine.Texture2D";
                case ".mp3": case ".wav": case ".ogg": return "UnityEngine.AudioClip";
                case ".mat": return "UnityEngine.Material";
                case ".shader": return "UnityEngine.Shader";
                case ".anim": return "UnityEngine.AnimationClip";
            }
            return null;
        }

        // Loads the file as the asset it holds; null when it is not of the asked type.
        internal Object Load(string key, Type want)
        {
            if (want == null) want = typeof(Object);
            Object asset;
            if (!_cache.TryGetValue(key, out asset) || asset._destroyed)
            {
                asset = Create(key, want);
                if (asset == null) return null;
                _cache[key] = asset;
            }
            if (want.IsInstanceOfType(asset)) return asset;
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(want)) return go.GetComponent(want);
            return null;
        }

        Object Create(string key, Type want)
        {
            string ext = Ext(key);
            string name = Path.GetFileNameWithoutExtension(key);
            if (ext == ".prefab") return ViewLoader.Load(this, key);
            string art = ArtType(ext);
            if (art != null)
            {
                Type t = typeof(Object).Assembly.GetType(art);
                if (want != typeof(Object) && !want.IsAbstract && (t == null || !want.IsAssignableFrom(t))) t = want;
                if (t == null) return null;
                // Art files give a blank object named after the file, with none of the file's
                // pixels or samples; Unity loads the real image, sound or material data.
                Object o = Placeholder(t);
                if (o != null) o.name = name;
                if (o is Material && ((Material)o).shader == null) ((Material)o).shader = Shader.Find(name); // a material file names its shader
                return o;
            }
            // Any other file, whatever its extension, becomes a TextAsset of its raw bytes; Unity
            // gives a TextAsset only for text-like extensions such as .txt, .json or .bytes and
            // imports other files as their own asset types.
            TextAsset ta = new TextAsset();
            ta._bytes = Read(key);
            ta._name = name;
            return ta;
        }

        // A blank object of an art type: its parameterless constructor, else the first constructor that
        // takes zero/null arguments without failing (e.g. a 0x0 Texture2D).
        internal static Object Placeholder(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return (Object)Activator.CreateInstance(t, true);
            ConstructorInfo[] ctors = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Array.Sort(ctors, (a, b) => a.GetParameters().Length.CompareTo(b.GetParameters().Length));
            foreach (ConstructorInfo c in ctors)
            {
                ParameterInfo[] ps = c.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                try
                {
                    return (Object)c.Invoke(args);
                }
                catch (TargetInvocationException)
                {
                }
            }
            return null;
        }

        // Keys whose path without extension is the given one (case-insensitive), prefabs first.
        internal List<string> Match(string pathNoExt)
        {
            List<string> found = new List<string>();
            string p = pathNoExt.Replace('\\', '/').Trim('/');
            foreach (string key in Files)
                if (string.Equals(StripExt(key), p, StringComparison.OrdinalIgnoreCase)) found.Add(key);
            found.Sort((a, b) => (Ext(a) == ".prefab" ? 0 : 1).CompareTo(Ext(b) == ".prefab" ? 0 : 1));
            return found;
        }

        internal Object LoadPath(string pathNoExt, Type want)
        {
            foreach (string key in Match(pathNoExt))
            {
                Object o = Load(key, want);
                if (o != null) return o;
            }
            return null;
        }

        // A file named by its name alone (with or without extension), nearest to the given key first.
        internal string FindByName(string name, string near)
        {
            string n = name.Replace('\\', '/').Trim('/');
            string folder = near == null ? "" : (Path.GetDirectoryName(near) ?? "").Replace('\\', '/');
            string best = null;
            foreach (string key in Files)
            {
                bool hit = string.Equals(key, n, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(StripExt(key), n, StringComparison.OrdinalIgnoreCase)
                    || key.EndsWith("/" + n, StringComparison.OrdinalIgnoreCase)
                    || StripExt(key).EndsWith("/" + n, StringComparison.OrdinalIgnoreCase);
                if (!hit) continue;
                string kf = (Path.GetDirectoryName(key) ?? "").Replace('\\', '/');
                if (string.Equals(kf, folder, StringComparison.OrdinalIgnoreCase)) return key;
                if (best == null || (Ext(key) == ".prefab" && Ext(best) != ".prefab")) best = key;
            }
            return best;
        }

        internal void Clear() { _cache.Clear(); }
    }

    internal sealed class FolderSource : AssetSource
    {
        readonly string _root;
        List<string> _files;

        internal FolderSource(string root) { _root = root; }

        internal override IList<string> Files
        {
            get
            {
                if (_files != null) return _files;
                _files = new List<string>();
                if (Directory.Exists(_root))
                    foreach (string f in Directory.GetFiles(_root, "*", SearchOption.AllDirectories))
                        _files.Add(Path.GetRelativePath(_root, f).Replace('\\', '/'));
                _files.Sort(StringComparer.Ordinal);
                return _files;
            }
        }

        internal override byte[] Read(string key) { return File.ReadAllBytes(Path.Combine(_root, key)); }
    }

    internal sealed class MemorySource : AssetSource
    {
        readonly Dictionary<string, byte[]> _data;
        readonly List<string> _files;

        internal MemorySource(Dictionary<string, byte[]> data)
        {
            _data = data;
            _files = new List<string>(data.Keys);
            _files.Sort(StringComparer.Ordinal);
        }

        internal override IList<string> Files { get { return _files; } }

        internal override byte[] Read(string key) { return _data[key]; }
    }

    internal static class TypeFinder
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        // As Unity loads every script assembly at start: the game's references (NGUI, the plug-ins) too.
        static void LoadReferenced()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    if (r.Name == "Assembly-CSharp" || r.Name == "NGUI" || r.Name == "Plugins")
                        try { Assembly.Load(r); } catch (Exception) { }
        }

        // A type by full or simple name over the loaded assemblies (the game's first, the engine's last).
        internal static Type Find(string name)
        {
            Type found;
            if (s_types.TryGetValue(name, out found)) return found;
            LoadReferenced();
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in all)
            {
                Type t = a.GetType(name, false);
                if (t != null) { found = t; break; }
            }
            if (found == null)
            {
                int bestRank = int.MaxValue;
                foreach (Assembly a in all)
                {
                    string an = a.GetName().Name;
                    if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "netstandard" || an == "mscorlib") continue;
                    int rank = an == "Assembly-CSharp" ? 0 : an == "UnityEngine" ? 2 : 1;
                    if (rank >= bestRank) continue;
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && t.Name == name) { found = t; bestRank = rank; break; }
                }
            }
            s_types[name] = found;
            return found;
        }
    }
}
