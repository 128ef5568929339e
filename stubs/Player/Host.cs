// The start: the Unity player's part that builds the scenes' root objects, loads scene 0 and runs frames.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    // The build settings' scene list: each scene's root objects, as the editor saved them.
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene(0, "StartScene", () =>
        {
            new GameObject("GlobalObject", typeof(fcGlobalObject));
            new GameObject("StartSceneObject", typeof(fcStartSceneObject));
        });
        EngineHost.RegisterScene(1, "LoginScene", () => new GameObject("LoginSceneObject", typeof(fcLoginSceneObject)));
        EngineHost.RegisterScene(2, "SelectServerScene", () => new GameObject("SelectServerSceneObject", typeof(fcSelectServerSceneObject)));
        EngineHost.RegisterScene(3, "MainScene", () => new GameObject("MainSceneObject", typeof(fcMainSceneObject)));
        EngineHost.RegisterScene(4, "BattleScene", () => new GameObject("BattleSceneObject", typeof(fcBattleSceneObject)));
        ToolScenes.Register();
    }

    // The folder that holds Resources/ and the data the download server packs.
    public static string FindAssets([CallerFilePath] string source = "")
    {
        foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source) })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "Assets");
                if (Directory.Exists(Path.Combine(path, "Resources")))
                    return path;
            }
        return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
    }

    public static void Start(string[] args)
    {
        string persistent = Environment.GetEnvironmentVariable("STANDIN_DATA")
            ?? Path.Combine(Path.GetTempPath(), "game-player");
        string assets = FindAssets();
        // STANDIN_SERVER=external: the servers' stand-in already runs by itself at STANDIN_HOST/STANDIN_PORT.
        if (Environment.GetEnvironmentVariable("STANDIN_SERVER") != "external")
            GameServer.StandIn.Start(assets);
        EngineHost.Init(assets, persistent);
        RegisterScenes();
        // As Unity opens a tool's scene in place of the first one: "charactermaker" or "cutscenemaker".
        int scene = 0;
        if (args.Length > 0 && args[0] == "charactermaker") scene = ToolScenes.CharacterMaker;
        if (args.Length > 0 && args[0] == "cutscenemaker") scene = ToolScenes.CutSceneMaker;
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
    }

    // Real milliseconds a frame lasts; tests shorten it (sockets and HTTP here answer within it).
    public static int FrameMilliseconds = (int)(EngineHost.FrameStep * 1000);

    // Runs frames for the given game time, paced in real time so that sockets and HTTP can answer.
    public static void Run(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameStep));
        for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Frame();
            Thread.Sleep(FrameMilliseconds);
        }
    }

    public static void Stop()
    {
        try
        {
            EngineHost.Reset();
        }
        finally
        {
            GameServer.StandIn.Stop();
        }
    }
}
