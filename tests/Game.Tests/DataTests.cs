/*
 * Checks that the game's shipped data reaches it and parses. Most tests launch a fresh run with
 * GameRun.Start, run frames with Host.Run, then read what the game's singletons hold, and stop the
 * run in finally so each launch starts clean. Download and DownloadGameData put files into the
 * running game through fcDownloadManager one frame at a time, so they need a started run. The last
 * two tests read the sheet text files directly, without a run, and check that rows the game looks
 * up exactly are present.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    // Hands a file to the game's downloader as the loading screen does and runs frames until it is in.
    static void Download(string path)
    {
        // Set only by the download callback, and only when it reports no error, so a failed
        // download leaves it false.
        bool done = false;
        fcDownloadManager.Instance.AddDown(new fcDownInfo(Path.GetFileName(path), "file://" + path, (info, error) => done = !error));
        // The downloader works across frames, so this runs at most 100 frame steps and stops as
        // soon as the callback fires; the assert below then names the path that did not arrive.
        for (int i = 0; i < 100 && !done; i++)
            Host.Run(EngineHost.FrameStep);
        Assert.True(done, "downloaded " + path);
    }

    // GameData_Client.compress as the download server packs it: the sheets as binary tables, LZMA.
    static void DownloadGameData(string sheets)
    {
        int version;
        // The file goes into the run's own data folder under the name fcDataName.GAMEDATA, which
        // Download then uses as the download entry's name.
        string path = Path.Combine(GameRun.Data, fcDataName.GAMEDATA);
        // The steps run in this order: sheets folder, then binary tables, then LZMA bytes. The
        // file must exist before Download points a file URL at it.
        File.WriteAllBytes(path, GameServer.Lzma.Compress(GameServer.SheetPack.Build(sheets, out version)));
        Download(path);
    }

    [Fact]
    public void StartTextsLoadForTheLanguageAndFallBackToEnglish()
    {
        GameRun.Start();
        try
        {
            // A tenth of a second of frames lets the start scene load its texts before the lookup.
            Host.Run(0.1f);
            fcGameText text = fcSingleton<fcGameText>.Instance;
            Assert.Equal("取消", text.GetText("GT_Cancel"));
        }
        finally
        {
            GameRun.Stop();
        }

        // No start texts in Japanese: fcStartSceneObject switches to English and loads again.
        minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.JPN;
        // LANGUAGE_TYPE is static and is not among the singletons that GameRun.Start clears, so
        // this second launch starts in Japanese. The finally puts it back so later launches in the
        // process do not start in English.
        GameRun.Start();
        try
        {
            Host.Run(0.1f);
            // The fallback changes the language setting itself, not only the loaded texts.
            Assert.Equal(fcE_LANGUAGE_TYPE.ENG, minoNiaerviceType.LANGUAGE_TYPE);
            Assert.Equal("Cancel", fcSingleton<fcGameText>.Instance.GetText("GT_Cancel"));
        }
        finally
        {
            minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.CHN;
            GameRun.Stop();
        }
    }

    [Fact]
    public void SavedConfigIsReadBackByTheNextLaunch()
    {
        GameRun.Start();
        // The folder is read before the run stops. Stop(keepData: true) leaves it in place, and
        // Start(data) relaunches on the same saved preferences.
        string data = GameRun.Data;
        try
        {
            Host.Run(0.1f);
            fcPlayerInfo player = fcSingleton<fcPlayerInfo>.Instance;
            // These values are set only here, so the next launch can hold them only by reading
            // them back from what was saved.
            player.p_base_info.m_account_no = 7700123456L;
            player.p_auth_credentials = 4242;
            fcSingleton<fcAccountConfig>.Instance.SaveCredentials();
            fcSingleton<fcUserConfig>.Instance.SaveOpenMinimap(false);
        }
        finally
        {
            GameRun.Stop(keepData: true);
        }

        GameRun.Start(data);
        try
        {
            // fcStartSceneObject.Start ran LoadOption and LoadInfo from the saved preferences.
            Host.Run(0.1f);
            Assert.Equal(7700123456L, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no);
            Assert.Equal(4242, fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials);
            Assert.False(fcSingleton<fcUserConfig>.Instance.p_open_mini_map);
        }
        finally
        {
            GameRun.Stop();
        }
    }

    [Fact]
    public void DataManagerParsesTheDownloadedSheetsAndFailsWithoutOne()
    {
        string sheets = Path.Combine(GameRun.RepoRoot(), "Assets", "Data", "Sheets");
        GameRun.Start();
        try
        {
            Host.Run(0.1f);
            DownloadGameData(sheets);
            float progress = 0f;
            // LoadData reports its progress through the ref, and a full parse must end at exactly
            // 1.
            Assert.True(fcSingleton<fcDataManager>.Instance.LoadData(ref progress));
            Assert.Equal(1f, progress);

            // Level 2's experience as the PlayerLevel sheet gives it.
            string[] header = File.ReadAllLines(Path.Combine(sheets, "PlayerLevel.txt"))[0].Split('\t');
            // The Exp column is found by name in the header row, and the level-2 row by its
            // leading "2" and tab, so the expected value follows the sheet and not a constant.
            string[] row = File.ReadAllLines(Path.Combine(sheets, "PlayerLevel.txt")).First(l => l.StartsWith("2\t")).Split('\t');
            Assert.Equal(uint.Parse(row[System.Array.IndexOf(header, "Exp")]), fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp(2));
        }
        finally
        {
            GameRun.Stop();
        }

        // This second launch gets its own empty data folder. The sheets are copied there without
        // Quest.txt, so the packed game data lacks that sheet and LoadData has to return false.
        GameRun.Start();
        try
        {
            string partial = Path.Combine(GameRun.Data, "Sheets");
            Directory.CreateDirectory(partial);
            foreach (string file in Directory.GetFiles(sheets, "*.txt").Where(f => Path.GetFileName(f) != "Quest.txt"))
                File.Copy(file, Path.Combine(partial, Path.GetFileName(file)));
            Host.Run(0.1f);
            DownloadGameData(partial);
            float progress = 0f;
            Assert.False(fcSingleton<fcDataManager>.Instance.LoadData(ref progress));
        }
        finally
        {
            GameRun.Stop();
        }
    }

    // The main menu and the screens it opens show texts, not their keys.
    [Fact]
    public void TheMainMenuAndItsScreensShowNoTextKey()
    {
        // ItemsJobTests.Start and Play.ToMainMenu reach the main menu the way a player does; Stop
        // in finally tears that down.
        ItemsJobTests.Start("texts1");
        try
        {
            Play.ToMainMenu("Texts1");
            Host.Run(0.5f);
            // Texts use keys such as GT_Cancel, so any GT_ left on screen is a text that was never
            // looked up.
            Assert.DoesNotContain("GT_", Play.Screen());
            // The array holds pairs of a main-menu button and the screen it opens. The loop steps
            // by two, so the array must keep an even length.
            string[] screens = { "Btn_Hero", "UIM_HeroInfo_Scene_Equip", "Btn_Shop", "UIM_Shop", "StartButton", "UIM_Stage",
                "Btn_Achievement", "UIM_Quest", "Btn_MailBox", "UIM_MailBox", "Btn_FriendInfo", "UIM_Friend",
                "Btn_Guild", "UIM_Guild_GuildList", "Btn_Rank", "UIM_Ranking" };
            for (int i = 0; i < screens.Length; i += 2)
            {
                Play.Click("UI_Root/Camera/UIM_Main/" + screens[i]);
                Play.Until("UI_Root/Camera/" + screens[i + 1]);
                Host.Run(0.5f);
                Assert.DoesNotContain("GT_", Play.Screen());
                // Home goes back to the main menu before the next pair is tried, because every
                // button path starts under UIM_Main.
                Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
                Play.Until("UI_Root/Camera/UIM_Main");
            }
            // Options opens from the title bar, and its four tabs are clicked in turn without
            // leaving the screen.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Option");
            foreach (string part in new[] { "GameQuality", "Sound", "GamePlay", "AccountLinking" })
            {
                Play.Click("UI_Root/Camera/UIM_Option/" + part);
                Host.Run(0.2f);
                Assert.DoesNotContain("GT_", Play.Screen());
            }
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The emoticon list as the loading screen reads it (fcUIManager.LoadDataEmoticonList): a mark for each
    // emoticon type, its rows in the enum's order (a type past the list's end throws).
    [Fact]
    public void EachEmoticonTypeHasItsMarkInTheList()
    {
        GameRun.Start();
        try
        {
            Host.Run(0.1f);
            // LoadDataEmoticonList reads the downloaded copy, so the list goes through the
            // downloader first.
            Download(Path.Combine(GameRun.RepoRoot(), "Assets", "Data", "Lists", "EmoticonList.txt"));
            Assert.True(fcSingleton<fcUIManager>.Instance.LoadDataEmoticonList());
            // Every value of the enum is looked up, and an empty mark for any of them fails the
            // test.
            foreach (fcE_EMOTICON_TYPE type in System.Enum.GetValues(typeof(fcE_EMOTICON_TYPE)))
                Assert.NotEqual("", fcSingleton<fcUIManager>.Instance.GetEmoticon(type));
        }
        finally
        {
            GameRun.Stop();
        }
    }

    [Fact]
    public void StageManagerReadsTheMapDataAndMapInfoXml()
    {
        // These are small XML fixtures kept with the tests, so the expected values below are the
        // fixtures' own.
        string testData = Path.Combine(GameRun.RepoRoot(), "tests", "Game.Tests", "TestData");
        GameRun.Start();
        try
        {
            Host.Run(0.1f);
            Download(Path.Combine(testData, "MapData_Test.xml"));
            Download(Path.Combine(testData, "MapInfo_Test.xml"));

            fcStageManager stage = fcSingleton<fcStageManager>.Instance;
            // Only the MapData name is given, yet p_map_info is filled too, as checked below. That
            // is why both files are downloaded first.
            Assert.True(stage.LoadMapInfo("MapData_Test.xml"));

            Assert.Equal("BGM_Test", stage.p_map_data._bgm_name);
            fcMapInfoSector sector = stage.p_map_data.FindSector(1);
            Assert.Equal(new Vector3(30f, 1f, 40f), sector._size);
            // Single holds because the fixture's sector 1 has exactly one obstacle, a gate between
            // sectors 1 and 2.
            fcMapInfoObstacle gate = sector.GetChilds<fcMapInfoObstacle>().Single();
            Assert.Equal(new Vector3(5f, 0f, 6f), gate._position);
            Assert.Equal(new[] { 1, 2 }, gate._sector_gate);

            fcMapInfo info = stage.p_map_info;
            Assert.True(info._use_fog);
            Assert.Equal(new Color(0.5f, 0.25f, 0f, 1f), info._fog_color);
            Assert.Equal(new[] { "LM_Test_0", "LM_Test_1" }, info._light_map_names);
            // The MapInfo file has its own obstacle, placed apart from the sector's gate.
            Assert.Equal(new Vector3(1f, 0f, 2f), info.GetElementList<fcMapInfoObstacle>().Single()._position);
        }
        finally
        {
            GameRun.Stop();
        }
    }

    // The artifact book reads the artifacts of every grade and lists on each tab the upgrade chains
    // (ChangeItemKey) of its kind (fcUIM_Artifact_Collection.SetData); the emblem maker icon 1 and a
    // part of each layer (fcUIM_Guild_GuildIcon); the exact lookups of a skill stone's engraving limit
    // by grade (SkillReinforceMaxLevel) and of each VIP right at the level below (fcUIG_Shop_VIPBenefit):
    // the sheets hold them.
    [Fact]
    public void TheSheetsHoldAnArtifactOfEachGradeAndAnEmblemPartOfEachLayer()
    {
        string sheets = Path.Combine(GameRun.RepoRoot(), "Assets", "Data", "Sheets");
        string[][] items = File.ReadAllLines(Path.Combine(sheets, "Item.txt")).Select(l => l.Split('\t')).ToArray();
        // Columns are found by name in the header row, so the column order in Item.txt does not
        // matter for these two.
        int type = System.Array.IndexOf(items[0], "ItemType"), grade = System.Array.IndexOf(items[0], "ItemGrade");
        // Grades run from 0 up to the enum's Count member, which is left out, and the sheet's
        // grade text must match the enum name.
        for (int g = 0; g < (int)fcE_ITEM_GRADE.Count; g++)
            Assert.Contains(items, r => r[type] == "Artifact" && r[grade] == ((fcE_ITEM_GRADE)g).ToString());
        // Artifact kinds start at 1, so kind 0 is left out. Each kind needs an artifact row whose
        // fixed columns 11 and 17 are not "0".
        for (int k = 1; k < (int)fcE_ITEM_ARTIFACT_TYPE.Count; k++)
            Assert.Contains(items, r => r[type] == "Artifact" && r[3] == ((fcE_ITEM_ARTIFACT_TYPE)k).ToString() && r[11] != "0" && r[17] != "0");
        string[][] other = File.ReadAllLines(Path.Combine(sheets, "OtherDataList.txt")).Select(l => l.Split('\t')).ToArray();
        // The grade count is the third cell of the MaxSkillGrade row; grades 1 through that count
        // each need a SkillReinforceMaxLevel row.
        int grades = int.Parse(File.ReadAllLines(Path.Combine(sheets, "OtherDataOne.txt")).First(l => l.Contains("\tMaxSkillGrade\t")).Split('\t')[2]);
        for (int g = 1; g <= grades; g++)
            Assert.Contains(other, r => r[1] == "SkillReinforceMaxLevel" && r[2] == g.ToString());
        // Skip(2) drops the two heading rows. For example, a right listed at level 3 passes only
        // if the same right is also listed at level 2, and level-0 rows are exempt.
        string[][] vip = File.ReadAllLines(Path.Combine(sheets, "VIP.txt")).Skip(2).Select(l => l.Split('\t')).ToArray();
        foreach (string[] right in vip.Where(r => r[1] != "0"))
            Assert.Contains(vip, r => r[1] == (int.Parse(right[1]) - 1).ToString() && r[2] == right[2]);
        string[][] icons = File.ReadAllLines(Path.Combine(sheets, "GuildIcon.txt")).Skip(2).Select(l => l.Split('\t')).ToArray();
        // Icon 1 must exist, and each layer type from 0 up to Count (excluded) needs at least one
        // part in the third column.
        Assert.Contains(icons, r => r[0] == "1");
        for (int t = 0; t < (int)fcE_GUILD_ICON_TYPE.Count; t++)
            Assert.Contains(icons, r => r[2] == ((fcE_GUILD_ICON_TYPE)t).ToString());
    }

    // Every piece of equipment is for a hero class (fcItemInfo.IsCanEquip compares the hero's), the
    // CharacterLevel sheet has a row for each level up to MaxHeroLevel (a skill stone's level-up reads
    // each), and a tutorial that waits for a hero level also waits for the main menu (condition 2).
    [Fact]
    public void EquipmentHasAClassEachHeroLevelARowAndLevelTutorialsWaitForTheMainMenu()
    {
        string sheets = Path.Combine(GameRun.RepoRoot(), "Assets", "Data", "Sheets");
        // Reads a sheet by name into rows of tab-split cells; row 0 is the header.
        System.Func<string, string[][]> rows = name => File.ReadAllLines(Path.Combine(sheets, name + ".txt")).Select(l => l.Split('\t')).ToArray();
        string[][] items = rows("Item");
        int type = System.Array.IndexOf(items[0], "ItemType"), hero = System.Array.IndexOf(items[0], "CharacterType");
        // Any equipment row whose hero class is "None" fails the test.
        Assert.DoesNotContain(items, r => r[type] == "Equip" && r[hero] == "None");
        int max = int.Parse(rows("OtherDataOne").Single(r => r[1] == "MaxHeroLevel")[2]);
        // After two heading rows, the first cells must read 1 through max in order, with no gap or
        // duplicate. With MaxHeroLevel 3 they must be exactly 1, 2, 3.
        Assert.Equal(Enumerable.Range(1, max).Select(l => l.ToString()), rows("CharacterLevel").Skip(2).Select(r => r[0]));
        string[] levels = rows("TutorialCondition").Where(r => r[1] == "HeroLevel").Select(r => r[0]).ToArray();
        // A tutorial has three condition cells after its first two columns. If any of them is a
        // HeroLevel condition, one of the three must be 2. For example, {5, 2, 0} passes when 5 is
        // a hero-level key, and {5, 0, 0} fails.
        Assert.All(rows("Tutorial").Skip(2).Where(r => r.Skip(2).Take(3).Any(levels.Contains)), r => Assert.Contains("2", r.Skip(2).Take(3)));
    }
}
