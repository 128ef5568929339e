using System;
using System.IO;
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
    // tutorial 1.
    public static void ToMainMenu(string nickname = "Hero1")
    {
        Click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
        Click("UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin");
        Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
        Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/ScrollView/Items/UIS_ServerItem/SelectBG");
        Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/Btn_SelectEnter");
        Type("UI_Root/Camera/UIM_NickName/InputNickName", nickname);
        Click("UI_Root/Camera/UIM_NickName/CreateButton");
        Click(MessageBox + "Buttons/OKButton");
        Click("UI_Root/Camera/UIM_CreateHero/BTN_Create");
        Tutorial1();
    }

    public const string TalkBox = "UI_Global/Camera/UIG_TalkBox/";
    public const string Tutorial = "UI_Global/Camera/UIT_Battle/";

    // The new hero's first battle, in the tutorial map: the move type, the three skills at their
    // prompts, auto battle until the hero falls; then the main menu.
    public static void Tutorial1()
    {
        Talk();
        Click(Tutorial + "UI_Tutorial_Select_MoveType/Btn_VirtualPad");
        Talk();
        Click(Tutorial + "Step2/Skill1");
        Talk();
        Click(Tutorial + "Step3/Skill2");
        Click(Tutorial + "Step3_Target");
        Talk();
        Click(Tutorial + "Step4/Skill3");
        Talk();
        Click(Tutorial + "Step4/BTN_Auto");
        for (float t = 0f; t < 60f && !Shown("UI_Root/Camera/UIM_Main"); t += EngineHost.FrameStep)
        {
            if (Shown(TalkBox + "CollisionBG"))
                Talk();
            Host.Run(EngineHost.FrameStep);
        }
        Until("UI_Root/Camera/UIM_Main");
    }

    // A touch on the talk box once its message shows; its button answers a moment later, when
    // the box closes or shows the next message.
    public static void Talk()
    {
        Until(TalkBox + "CollisionBG");
        string message = Screen(TalkBox + "Message");
        Click(TalkBox + "CollisionBG");
        for (int i = 0; i < 100 && Shown(TalkBox + "CollisionBG") && Screen(TalkBox + "Message") == message; i++)
            Host.Run(EngineHost.FrameStep);
    }

    static bool Shown(string path)
    {
        GameObject go = Commands.Find(path);
        return go != null && go.activeInHierarchy;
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
}
