using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One fresh run of the game per test, as a new launch of the app: empty singletons, own data folder.
static class GameRun
{
    public static string Data;
    static string _cwd;

    public static string RepoRoot([CallerFilePath] string file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
    }

    // The game's fcSingleton<T> instances live for the process; a launch starts without them.
    public static void ClearSingletons()
    {
        foreach (Type t in typeof(fcGameManager).Assembly.GetTypes())
        {
            if (t.BaseType == null || !t.BaseType.IsGenericType || t.BaseType.GetGenericTypeDefinition() != typeof(fcSingleton<>))
                continue;
            t.BaseType.GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
    }

    public static void Start(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "t1-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STANDIN_DATA", Data);
        _cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(RepoRoot());
        ClearSingletons();
        // Frames a third of real time: the game's own network time-outs count game time.
        Host.FrameMilliseconds = 10;
        // A new launch: its own device activity and the handlers the new fcNetManager registers.
        com.unity3d.player.UnityPlayer.currentActivity = new com.unity3d.player.UnityPlayerActivity();
        typeof(fcJalvetixSDK).GetField("_Activity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // The game's log sends each type once a launch.
        typeof(WebApiValrelioLogPacket).GetField("_send_log", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new bool[(int)WebApiValrelioLogPacket.WebLogType.Count]);
        fcNetManager.m_HandlerList.Clear();
        Host.Start(new string[0]);
    }

    public static void Stop(bool keepData = false)
    {
        Host.Stop();
        Environment.SetEnvironmentVariable("STANDIN_DATA", null);
        Directory.SetCurrentDirectory(_cwd);
        if (!keepData && Directory.Exists(Data))
            Directory.Delete(Data, true);
    }
}

public class EngineTests
{
    [Fact]
    public void LogoCoroutineWaitsThenTheReadySdkLetsTheLoadingScreenIn()
    {
        GameRun.Start();
        try
        {
            Host.Run(1f);
            // fcUIS_Logo's coroutine shows the title and waits 5.25 s (WaitForSeconds) before the download may start.
            Assert.NotNull(GameObject.Find("ValrelioTitle01"));
            Assert.False(fcSingleton<fcUIManager>.Instance.p_start_download);
            Assert.Null(GameObject.Find("UIS_Loading_Ani02"));

            // The SDK stand-in answered Init_JalvetixSDK with Jalvetix_InitSuccess.
            Assert.True(fcJalvetixSDK.p_instance.p_is_jalvetix_ready);
            Assert.NotNull(fcDownloadManager.Instance);

            Host.Run(5f);
            Assert.True(fcSingleton<fcUIManager>.Instance.p_start_download);
            Assert.NotNull(GameObject.Find("UIS_Loading_Ani02"));
            Assert.Null(GameObject.Find("UIS_Logo"));
        }
        finally
        {
            GameRun.Stop();
        }
    }

    [Fact]
    public void ChangeSceneBuildsTheNextSceneAndKeepsTheDontDestroyOnLoadObjects()
    {
        GameRun.Start();
        try
        {
            Host.Run(0.2f);
            fcGlobalObject global = fcGlobalObject.p_GlobalObject;
            GameObject uiGlobal = GameObject.Find("UI_Global");
            GameObject uiRoot = GameObject.Find("UI_Root");
            Assert.True(global != null && uiGlobal != null && uiRoot != null);

            // MainScene: a change to Login or SelectServer also opens the chat popup, which comes with the bundles.
            fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.MainScene);
            Host.Run(0.2f);

            Assert.Equal((int)fcE_GAMESCENE_TYPE.MainScene, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(GameObject.Find("MainSceneObject"));
            Assert.Null(GameObject.Find("StartSceneObject"));
            // fcGlobalObject and UI_Global called DontDestroyOnLoad; the start scene's UI_Root went with the scene.
            Assert.True(global != null && global == fcGlobalObject.p_GlobalObject);
            Assert.True(uiGlobal != null);
            Assert.True(uiRoot == null);
        }
        finally
        {
            GameRun.Stop();
        }
    }
}
