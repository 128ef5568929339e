using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ToolSceneTests
{
    static void Open(int scene)
    {
        EngineHost.Init(Host.FindAssets(), Path.Combine(Path.GetTempPath(), "game-tools-test"));
        ToolScenes.Register();
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
    }

    // Press and release the left button at a screen point (pixels, origin bottom left).
    static void Click(Vector3 screen)
    {
        EngineHost.SetMouse(screen, true);
        EngineHost.Frame();
        EngineHost.SetMouse(screen, false);
        EngineHost.Frame();
    }

    // The IMGUI panel is laid out from the top left.
    static void ClickPanel(float x, float y)
    {
        Click(new Vector3(x, Screen.height - y, 0f));
    }

    [Fact]
    public void CharacterMakerListsAndPlaysTheClickedCharactersAnimations()
    {
        Open(ToolScenes.CharacterMaker);
        try
        {
            GameObject character = GameObject.Find("Character");
            Animation animation = character.GetComponent<Animation>();
            Click(Camera.main.WorldToScreenPoint(character.transform.position + Vector3.up));

            // The combo lists the clips in the character's order; picking entry i plays clip i.
            string[] clips = { "Idle", "Run", "Atk_Slash" };
            for (int i = 0; i < clips.Length; i++)
            {
                ClickPanel(85f, 20f);
                ClickPanel(85f, 20f + 20f * (i + 1));
                EngineHost.Frame();
                foreach (string clip in clips)
                    Assert.Equal(clip == clips[i], animation.IsPlaying(clip));
            }
        }
        finally
        {
            EngineHost.Reset();
        }
    }

    [Fact]
    public void CutSceneMakerPlaysTheFramesOfItsFileInOrder()
    {
        Open(ToolScenes.CutSceneMaker);
        try
        {
            GameObject actor = GameObject.Find("Actor");
            Animation animation = actor.GetComponent<Animation>();
            GameObject sword = actor.transform.Find("Sword").gameObject;

            List<string> seen = new List<string>();
            string playing = "";
            bool drawn = false;
            for (int frame = 0; frame < 120; frame++)
            {
                EngineHost.Frame();
                foreach (string clip in new[] { "Idle", "Run", "Atk_Slash" })
                    if (animation.IsPlaying(clip) && clip != playing)
                    {
                        playing = clip;
                        seen.Add(clip);
                    }
                if (sword.activeSelf != drawn)
                {
                    drawn = sword.activeSelf;
                    seen.Add(drawn ? "Sword on" : "Sword off");
                }
            }

            Assert.Equal(new[] { "Run", "Sword on", "Atk_Slash", "Sword off", "Idle" }, seen);
            // The Target frame moved the actor onto the editor and attached it.
            Assert.Equal("CutSceneEditor", actor.transform.parent.name);
        }
        finally
        {
            EngineHost.Reset();
        }
    }
}
