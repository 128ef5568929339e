// Stand-in for the asset bundle build: a folder as <name>.assetbundle (a ZIP of its files, as the engine stand-in reads it) with its manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class BundlePack
    {
        public string Name;       // e.g. "ui.assetbundle", as Android.txt lists it
        public byte[] Bundle;
        public byte[] Manifest;
        public string Hash;       // 32 hex digits (Hash128)

        // assetPrefix is the path the manifest shows before each file, e.g. "Assets/Bundles/ui/".
        public static BundlePack Build(string name, string folder, string assetPrefix)
        {
            List<string> files = new List<string>();
            foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                files.Add(Path.GetRelativePath(folder, f).Replace('\\', '/'));
            files.Sort(StringComparer.Ordinal);

            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                foreach (string rel in files)
                {
                    ZipArchiveEntry entry = archive.CreateEntry(rel);
                    entry.LastWriteTime = new DateTimeOffset(1980, 1, 1, 0, 0, 0, TimeSpan.Zero);
                    using (Stream s = entry.Open())
                    {
                        byte[] bytes = File.ReadAllBytes(Path.Combine(folder, rel));
                        s.Write(bytes, 0, bytes.Length);
                    }
                }
            }

            BundlePack pack = new BundlePack();
            pack.Name = name + ".assetbundle";
            pack.Bundle = zip.ToArray();
            pack.Hash = Convert.ToHexString(MD5.HashData(pack.Bundle)).ToLowerInvariant();

            // fcResourcesAssetBundles._SetManifest reads the lines after "Assets:" that contain "Assets/".
            StringBuilder manifest = new StringBuilder();
            manifest.Append("ManifestFileVersion: 0\n");
            manifest.Append("Assets:\n");
            foreach (string rel in files)
                manifest.Append("- ").Append(assetPrefix).Append(rel).Append('\n');
            pack.Manifest = Encoding.UTF8.GetBytes(manifest.ToString());
            return pack;
        }
    }
}
