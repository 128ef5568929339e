// Stand-in for the native Unity player that hosts the game: the Player's entry into the engine.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static string AssetsPath { get; private set; } = "";
        public static float FrameStep { get; set; } = 1f / 30f;
        public static bool QuitRequested { get; set; }

        public static void Init(string assetsPath, string persistentDataPath)
        {
            AssetsPath = Path.GetFullPath(assetsPath);
            Application.s_dataPath = AssetsPath;
            Application.s_persistentDataPath = Path.GetFullPath(persistentDataPath);
            Directory.CreateDirectory(Application.s_persistentDataPath);
            PlayerPrefs.Reset();
            Resources.Reset();
        }

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            SceneManager.s_table[buildIndex] = new SceneManager.Entry { name = name, build = build };
        }

        public static void Frame()
        {
            Engine.Frame();
            Input.EndFrame();
        }

        public static IEnumerable<GameObject> Roots { get { return Engine.LiveRoots(); } }

        // The host's pointer: position in screen pixels and whether the left button is held.
        public static void SetMouse(Vector3 position, bool leftButton)
        {
            Input.s_mouse = position;
            Input.s_buttons[0] = leftButton;
        }

        // A touch that ends on a widget: while the click is sent the left button reads as released
        // in this frame (Input.GetMouseButtonUp(0)), as it does when NGUI sends a click.
        public static void ReleaseMouse(System.Action click)
        {
            Input.s_buttons[0] = false;
            Input.s_prevButtons[0] = true;
            try { click(); }
            finally { Input.s_prevButtons[0] = false; }
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.s_keys.Add(key);
            else Input.s_keys.Remove(key);
        }

        public static void Reset()
        {
            foreach (GameObject root in Engine.LiveRoots()) Engine.DestroyNow(root);
            Engine.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            QuitRequested = false;
        }
    }
}
