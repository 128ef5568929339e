/*
 * Runs the game's tool scenes without a window and drives them with text commands, checking the
 * OnGUI screen text and the animations and objects in the scene. Each test calls Open first and
 * Close in a finally block, so the host stops, STANDIN_DATA is unset and the temporary folder is
 * removed even when an assert fails. Frames advance only through Host.Run or a "wait" command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ToolSceneTests
{
    // As `dotnet run --project stubs/Player -- <tool>` opens a tool's scene, on a data folder of its own.
    static string Open(string tool)
    {
        // The "N" format gives 32 hex digits with no hyphens, so each test gets its own folder
        // name under the temp path.
        string data = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STANDIN_DATA", data);
        // Cleared before Start, so this run's scene does not reuse singleton instances left by an
        // earlier test.
        GameRun.ClearSingletons();
        Host.FrameMilliseconds = 10;
        Host.Start(new[] { tool });
        return data;
    }

    static void Close(string data)
    {
        Host.Stop();
        Environment.SetEnvironmentVariable("STANDIN_DATA", null);
        Directory.Delete(data, true);
    }

    static void Do(string command)
    {
        Commands.Execute(command, Play.Output);
    }

    // The tool's start bundles, asked for in its Awake, are loaded: the start threw nothing.
    static void Started()
    {
        // The 300-frame cap keeps a load that never finishes from hanging the test; the assert
        // below then reports the failure.
        for (int i = 0; i < 300 && !fcSingleton<fcResourceManager>.Instance.IsBundleLoadComplete(); i++)
            Host.Run(EngineHost.FrameStep);
        Assert.True(fcSingleton<fcResourceManager>.Instance.IsBundleLoadComplete());
    }

    [Fact]
    public void CharacterMakerListsTheClickedCharactersAnimationsAndPlaysThePickedOne()
    {
        string data = Open("charactermaker");
        try
        {
            Started();
            Animation animation = GameObject.Find("Character").GetComponent<Animation>();
            Do("click Character");
            Do("click OnGUI/Animation");
            // Carriage returns are stripped so the expected text matches on either line ending.
            Assert.Equal("OnGUI\n  TextField \"0\"\n  Animation\n  Idle\n  Run\n  Atk_Slash\n", Play.Screen("OnGUI").Replace("\r", ""));

            // The combo's button shows the picked clip; picking another plays it alone.
            string shown = "Animation";
            foreach (string clip in new[] { "Run", "Atk_Slash", "Idle" })
            {
                // The first click on OnGUI/Animation already opened the list; after each pick the
                // button shows that clip's name, so clicking it reopens the list.
                if (shown != "Animation")
                    Do("click OnGUI/" + shown);
                Do("click OnGUI/" + clip);
                shown = clip;
                // The picked clip's button is followed directly by the pause button "||".
                Assert.Contains("  " + clip + "\n  ||", Play.Screen("OnGUI").Replace("\r", ""));
                // Exactly one clip plays: the one just picked.
                foreach (string other in new[] { "Idle", "Run", "Atk_Slash" })
                    Assert.Equal(other == clip, animation.IsPlaying(other));
            }

            // Pause stops the clip's time; the play button starts it again.
            Do("click OnGUI/||");
            // Idle was picked last, so its state is the one paused.
            AnimationState state = animation["Idle"];
            float time = state.time;
            Do("wait 0.5");
            Assert.Equal(time, state.time);
            Assert.Contains("  >\n", Play.Screen("OnGUI").Replace("\r", ""));
            Do("click OnGUI/>");
            Do("wait 0.5");
            Assert.True(state.time > time);
        }
        finally
        {
            Close(data);
        }
    }

    [Fact]
    public void CutSceneMakerPlaysTheFramesOfItsFileInOrder()
    {
        string data = Open("cutscenemaker");
        try
        {
            GameObject actor = GameObject.Find("Actor");
            Animation animation = actor.GetComponent<Animation>();
            GameObject sword = actor.transform.Find("Sword").gameObject;

            List<string> seen = new List<string>();
            string playing = "";
            bool drawn = false;
            // At 10 ms per frame, 120 frames cover 1.2 s of scene time.
            for (int frame = 0; frame < 120; frame++)
            {
                Host.Run(EngineHost.FrameStep);
                foreach (string clip in new[] { "Idle", "Run", "Atk_Slash" })
                    if (animation.IsPlaying(clip) && clip != playing)
                    {
                        // A clip is recorded only when it changes, so one clip held over many
                        // frames appears once.
                        playing = clip;
                        seen.Add(clip);
                    }
                // Starts from not drawn, so only changes in the sword's active state are recorded.
                if (sword.activeSelf != drawn)
                {
                    drawn = sword.activeSelf;
                    seen.Add(drawn ? "Sword on" : "Sword off");
                }
            }

            Assert.Equal(new[] { "Run", "Sword on", "Atk_Slash", "Sword off", "Idle" }, seen);
            // The Target frame moved the actor onto the editor and attached it.
            Assert.Equal("CutSceneEditor", actor.transform.parent.name);
            Started();
        }
        finally
        {
            Close(data);
        }
    }
}
