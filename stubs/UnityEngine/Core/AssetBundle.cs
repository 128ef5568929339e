// Stand-in for UnityEngine.AssetBundle: a ZIP archive of the bundle's folder, read like Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        MemorySource _source;

        internal static AssetBundle FromZip(byte[] bytes, string name)
        {
            Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (Stream s = e.Open())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            data[e.FullName.Replace('\\', '/')] = ms.ToArray();
                        }
                    }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The asset bundle '" + name + "' can't be loaded because it is not a valid bundle.");
                return null;
            }
            AssetBundle b = new AssetBundle();
            b._source = new MemorySource(data);
            b._name = name;
            return b;
        }

        string Find(string name)
        {
            return _source.FindByName(name, null);
        }

        public bool Contains(string name) { return Find(name) != null; }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public Object LoadAsset(string name, Type type)
        {
            string key = Find(name);
            return key == null ? null : _source.Load(key, type);
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

        /// <summary>
        /// Loads at once and marks the request done before it returns, where a Unity request
        /// completes asynchronously.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest req = new AssetBundleRequest();
            req._asset = LoadAsset(name, type);
            req._done = true;
            return req;
        }

        public string[] GetAllAssetNames()
        {
            List<string> names = new List<string>();
            foreach (string key in _source.Files) names.Add(key.ToLowerInvariant());
            return names.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) _source.Clear();
            _destroyed = true;
        }
    }
}
