using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the Player's typed commands, as a player at the screen does.
static class Play
{
    public static readonly StringWriter Output = new StringWriter();

    public static void Start()
    {
        GameRun.Start();
    }

    // Runs frames until the object at the path is active; fails after the game time given.
    public static GameObject Until(string path, float seconds = 60f)
    {
        for (float t = 0f; t < seconds; t += EngineHost.FrameStep)
        {
            GameObject go = Commands.Find(path);
            if (go != null && go.activeInHierarchy)
                return go;
            Host.Run(EngineHost.FrameStep);
        }
        throw new Exception("not shown: " + path + "\n" + Screen());
    }

    public static void Click(string path)
    {
        Until(path);
        Commands.Execute("click " + path, Output);
    }

    // The path of an object on the screen as the Player takes it: Name[N] where active siblings share its name.
    public static string PathOf(Transform t)
    {
        string path = "";
        for (; t != null; t = t.parent)
        {
            System.Collections.Generic.List<Transform> siblings = new System.Collections.Generic.List<Transform>();
            if (t.parent == null) foreach (GameObject root in EngineHost.Roots) siblings.Add(root.transform);
            else for (int i = 0; i < t.parent.childCount; i++) siblings.Add(t.parent.GetChild(i));
            int index = siblings.FindAll(s => s.name == t.name && s.gameObject.activeSelf).IndexOf(t);
            path = "/" + t.name + (index > 0 ? "[" + index + "]" : "") + path;
        }
        return path.Substring(1);
    }

    public static void Type(string path, string text)
    {
        Until(path);
        Commands.Execute("type " + path + " " + text, Output);
    }

    public static string Screen(string path = "")
    {
        StringWriter screen = new StringWriter();
        Commands.Execute(("show " + path).Trim(), screen);
        return screen.ToString();
    }

    public const string MessageBox = "UI_Global/Camera/UIG_MessageBox/UI/";

    // A new account from the start to the main menu: download, login, world, nickname, hero,
    // tutorial 1. The steps go through the given player's click, type and wait (another device's,
    // or this game's).
    public static void ToMainMenu(string nickname = "Hero1", Action<string> click = null, Action<string, string> type = null, Action<string> until = null)
    {
        click = click ?? Click;
        type = type ?? Type;
        until = until ?? (path => Until(path));
        click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
        click("UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin");
        click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
        click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/ScrollView/Items/UIS_ServerItem/SelectBG");
        click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/Btn_SelectEnter");
        type("UI_Root/Camera/UIM_NickName/InputNickName", nickname);
        click("UI_Root/Camera/UIM_NickName/CreateButton");
        click(MessageBox + "Buttons/OKButton");
        click("UI_Root/Camera/UIM_CreateHero/BTN_Create");
        Tutorial1(click, until);
    }

    public const string TalkBox = "UI_Global/Camera/UIG_TalkBox/CollisionBG";
    public const string Tutorial = "UI_Global/Camera/UIT_Battle/";

    // The new hero's first battle, in the tutorial map: each message of the talk box, the move
    // type, the three skills at their prompts, auto battle; the boss's message, and once the hero
    // has fallen, the main menu. Each touch on the talk box is followed by what its answer shows.
    public static void Tutorial1(Action<string> click = null, Action<string> until = null)
    {
        click = click ?? Click;
        until = until ?? (path => Until(path));
        click(TalkBox);
        click(Tutorial + "UI_Tutorial_Select_MoveType/Btn_VirtualPad");
        click(TalkBox);
        click(Tutorial + "Step2/Skill1");
        click(TalkBox);
        click(Tutorial + "Step3/Skill2");
        click(Tutorial + "Step3_Target");
        click(TalkBox);
        click(Tutorial + "Step4/Skill3");
        click(TalkBox);
        click(Tutorial + "Step4/BTN_Auto");
        click(TalkBox);
        until("UI_Root/Camera/UIM_Main");
    }
}

public class StartTests
{
    [Fact]
    public void SceneZeroStartsTheGlobalObjectAndTheStartScene()
    {
        Play.Start();
        try
        {
            Host.Run(0.2f);
            // fcGlobalObject.Start keeps itself across scenes and starts the web API's object.
            Assert.NotNull(fcGlobalObject.p_GlobalObject);
            Assert.NotNull(GameObject.Find("WebApi"));
            Assert.Contains(EngineHost.Roots, go => go.name == "StartSceneObject");
        }
        finally
        {
            GameRun.Stop();
        }
    }

    [Fact]
    public void ANewAccountPicksAWorldNamesItsPlayerCreatesAHeroAndReachesTheMainMenu()
    {
        Play.Start();
        try
        {
            Play.Click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
            Play.Click("UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin");
            // No last world for a new account: the world list.
            Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/ScrollView/Items/UIS_ServerItem/SelectBG");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/Btn_SelectEnter");

            // An empty nickname is refused with the game's own message.
            Play.Click("UI_Root/Camera/UIM_NickName/CreateButton");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            string refusal = fcGameText.Instance.GetText("GT_Name_System_Message_02").Replace("{Value}", "2");
            Assert.Contains("Message \"" + refusal + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            Play.Type("UI_Root/Camera/UIM_NickName/InputNickName", "Hero1");
            Play.Click("UI_Root/Camera/UIM_NickName/CreateButton");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            // No hero yet: no class is marked as made.
            Play.Until("UI_Root/Camera/UIM_CreateHero/BTN_Create");
            Assert.DoesNotContain("DisableLabel", Play.Screen("UI_Root/Camera/UIM_CreateHero"));
            Play.Click("UI_Root/Camera/UIM_CreateHero/BTN_Create");
            Play.Tutorial1();

            string menu = Play.Screen("UI_Root/Camera/UIM_Main");
            Assert.Contains("PlayerName_Label \"Hero1\"", menu);
            Assert.Contains("ID \"Lv.1 Hero1\"", menu);
            Assert.Contains("Label_Money", Play.Screen("UI_Global/Camera/UIM_TitleBar"));
        }
        finally
        {
            GameRun.Stop();
        }
    }

    [Fact]
    public void AWorldInMaintenanceShowsItsEndTimeOnceAndNoConnectIsTried()
    {
        GameServer.World world = GameServer.GameState.Instance.World(1);
        ItemsJobTests.Start("maintenance-" + Guid.NewGuid().ToString("N"));
        try
        {
            lock (GameServer.GameState.Instance.Sync) world.Maintenance = true;
            Play.Click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
            Play.Click("UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/ScrollView/Items/UIS_ServerItem/SelectBG");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/Btn_SelectEnter");

            // The world manager reports maintenance: its end time, once; OK leaves the world list.
            string message = fcGameText.Instance.GetText("GT_Maintenance", true);
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + message.Substring(0, message.IndexOf("{Hour}")), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            Host.Run(5f);
            Assert.DoesNotContain("UIG_MessageBox", Play.Screen("UI_Global/Camera"));
            Assert.Contains("Btn_SelectEnter", Play.Screen("UI_Root/Camera/UIS_ServerSelect/ChangeWindow"));
        }
        finally
        {
            lock (GameServer.GameState.Instance.Sync) world.Maintenance = false;
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void ASecondStartWithTheSameDataFindsTheBundlesCachedAndDoesNotAskToDownload()
    {
        const string login = "UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin";
        Play.Start();
        string data = GameRun.Data;
        try
        {
            Play.Click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
            Play.Until(login);
        }
        finally
        {
            GameRun.Stop(keepData: true);
        }

        GameRun.Start(data);
        try
        {
            Play.Until(login);
            Assert.DoesNotContain("UIS_MessageBox", Play.Screen());
        }
        finally
        {
            GameRun.Stop();
        }
    }

    [Fact]
    public void ASoundListThatFailsToLoadAfterTheBundlesIsShownAsAnError()
    {
        // The download server's lists with the sound list one sound short.
        string assets = Path.Combine(Path.GetTempPath(), "t1-assets-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(Path.Combine(GameRun.RepoRoot(), "Assets"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(assets, Path.GetRelativePath(Path.Combine(GameRun.RepoRoot(), "Assets"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        string sounds = Path.Combine(assets, "Data", "Lists", "SoundList.txt");
        string[] rows = File.ReadAllLines(sounds);
        File.WriteAllLines(sounds, rows.Take(rows.Length - 1));

        Play.Start();
        try
        {
            GameServer.StandIn.Start(assets);
            Play.Click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
            string error = fcGameText.Instance.GetText("GT_Web_Down_Error_GameData");
            PartyJobTests.RunUntil(() => Play.Screen("UI_Global/Camera/UIS_MessageBox").Contains("Message \"" + error + "\""));
        }
        finally
        {
            GameRun.Stop();
            Directory.Delete(assets, true);
        }
    }

    [Fact]
    public void TheStartsDownloadStepsReachTheLogServersStandIn()
    {
        int before;
        lock (GameServer.GameState.Instance.Sync) before = GameServer.GameState.Instance.LogEntries.Count;
        Play.Start();
        try
        {
            // Before it asks to download, the game logs the download's start (WebApiValrelioLogPacket).
            GameServer.LogEntry entry = null;
            PartyJobTests.RunUntil(() =>
            {
                lock (GameServer.GameState.Instance.Sync)
                    entry = GameServer.GameState.Instance.LogEntries.Skip(before).FirstOrDefault(e => e.Type == "ResDown_Start");
                return entry != null;
            });
            Assert.Equal("Android", entry.Platform);
            Assert.Equal(SystemInfo.deviceModel, entry.DeviceModel);
        }
        finally
        {
            GameRun.Stop();
        }
    }
}
