// Stand-in for the download server's content: every file the client fetches, packed from Assets/ at start, by URL path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using StandIn;

namespace GameServer
{
    public class CdnPack
    {
        // URL path below http://HOST:PORT/ → file bytes.
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.Ordinal);

        // Shop sheet rows with an Android product, for the billing product list: product id → price.
        public readonly List<KeyValuePair<string, string>> Products = new List<KeyValuePair<string, string>>();

        public static CdnPack Build(string assets)
        {
            CdnPack pack = new CdnPack();
            string data = Path.Combine(assets, "Data");

            int dataVersion;
            byte[] tables = SheetPack.Build(Path.Combine(data, "Sheets"), out dataVersion);
            pack.Files[GameDataName] = Lzma.Compress(tables);
            pack.ReadProducts(Path.Combine(data, "Sheets", "Shop.txt"));

            // GameText_<LANG>.txt → the name fcDataName.SERVICE_GAMETEXT builds for that language.
            MemoryStream allTexts = new MemoryStream();
            if (Directory.Exists(data))
            {
                List<string> texts = new List<string>(Directory.GetFiles(data, "GameText_*.txt"));
                texts.Sort(StringComparer.Ordinal);
                foreach (string file in texts)
                {
                    string lang = Path.GetFileNameWithoutExtension(file).Substring("GameText_".Length);
                    string name = lang == fcE_LANGUAGE_TYPE.KOR.ToString()
                        ? "GameText" + CompressExt
                        : "GameText_" + lang + CompressExt;
                    byte[] bytes = File.ReadAllBytes(file);
                    allTexts.Write(bytes, 0, bytes.Length);
                    pack.Files[name] = Lzma.Compress(bytes);
                }
            }
            int textVersion = VersionOf(allTexts.ToArray());

            // The lists: at the root as they are (event.txt is fetched from there), and as the bundle "lists",
            // where fcResourceManager.LoadText finds EffectList.txt and the others.
            List<BundlePack> bundles = new List<BundlePack>();
            string lists = Path.Combine(data, "Lists");
            if (Directory.Exists(lists))
            {
                foreach (string file in Directory.GetFiles(lists, "*.txt"))
                    pack.Files[Path.GetFileName(file)] = File.ReadAllBytes(file);
                bundles.Add(BundlePack.Build("lists", lists, "Assets/Data/Lists/"));
            }

            string terms = Path.Combine(data, "Terms");
            if (Directory.Exists(terms))
            {
                foreach (string file in Directory.GetFiles(terms))
                    pack.Files["Terms/" + Path.GetFileName(file)] = File.ReadAllBytes(file);
            }

            string bundleRoot = Path.Combine(assets, "Bundles");
            if (Directory.Exists(bundleRoot))
            {
                List<string> folders = new List<string>(Directory.GetDirectories(bundleRoot));
                folders.Sort(StringComparer.Ordinal);
                foreach (string folder in folders)
                {
                    string name = Path.GetFileName(folder);
                    bundles.Add(BundlePack.Build(name, folder, "Assets/Bundles/" + name + "/"));
                }
            }

            // Android/Android.txt: the count, then name, Hash128 and size of each bundle (fcResourcesAssetBundles._SetAssetList).
            StringBuilder list = new StringBuilder();
            list.Append(bundles.Count).Append('\n');
            foreach (BundlePack bundle in bundles)
            {
                list.Append(bundle.Name).Append('\n').Append(bundle.Hash).Append('\n').Append(bundle.Bundle.Length).Append('\n');
                pack.Files["Android/" + bundle.Name] = bundle.Bundle;
                pack.Files["Android/" + bundle.Name + ".manifest"] = bundle.Manifest;
            }
            pack.Files["Android/Android.txt"] = Encoding.UTF8.GetBytes(list.ToString());

            pack.Files[VersionFileName] = Encoding.UTF8.GetBytes(VersionFile(dataVersion, textVersion));
            return pack;
        }

        public const string VersionFileName = "version.txt";

        // The names fcDataName gives the packed files.
        const string CompressExt = ".compress";
        const string GameDataName = "GameData_Client" + CompressExt;

        // The version file as fcVersionInfo.LoadInfo reads it. The version line names this same file for the
        // app version, so the chain ends here and no client update is asked for.
        static string VersionFile(int dataVersion, int textVersion)
        {
            string web = StandinSettings.HttpBase;
            StringBuilder v = new StringBuilder();
            v.Append("; version file of the servers' stand-in\n");
            v.Append("version=Android,").Append(StandinSettings.AppVersion).Append(',').Append(VersionFileName).Append('\n');
            v.Append("data=").Append(dataVersion).Append('\n');
            v.Append("data_cdn=").Append(web).Append("/\n");
            v.Append("text_ver=").Append(textVersion).Append('\n');
            v.Append("cdn=").Append(web).Append("/\n");
            v.Append("web_url=").Append(web).Append("/\n");
            v.Append("server_manager_base_address=").Append(web).Append('\n');
            v.Append("device_base_address=").Append(web).Append('\n');
            v.Append("relay_base_address=").Append(web).Append('\n');
            v.Append("board_base_address=").Append(web).Append('\n');
            v.Append("event_base_address=").Append(web).Append('\n');
            v.Append("community_port=").Append(StandinSettings.Port + 3).Append('\n');
            return v.ToString();
        }

        void ReadProducts(string shopSheet)
        {
            if (!File.Exists(shopSheet))
                return;
            string[] lines = File.ReadAllText(shopSheet, Encoding.UTF8).Replace("\r", string.Empty).TrimStart('\ufeff').Split('\n');
            if (lines.Length < 2)
                return;
            List<string> names = new List<string>(SheetPack.Cells(lines[0]));
            int product = names.IndexOf("Android");
            int price = names.IndexOf("BuyValue");
            if (product < 0 || price < 0)
                return;
            for (int i = 2; i < lines.Length; i++)
            {
                string[] cells = SheetPack.Cells(lines[i]);
                if (cells.Length <= product || cells.Length <= price || cells[product].Trim().Length == 0)
                    continue;
                if (Products.Exists(p => p.Key == cells[product].Trim()))
                    continue;
                Products.Add(new KeyValuePair<string, string>(cells[product].Trim(), cells[price].Trim()));
            }
        }

        // A positive version number that changes whenever the content does, so the client's saved copy is replaced.
        public static int VersionOf(byte[] content)
        {
            byte[] hash = SHA256.HashData(content);
            return (int)(BitConverter.ToUInt32(hash, 0) % 999999999) + 1;
        }
    }
}
