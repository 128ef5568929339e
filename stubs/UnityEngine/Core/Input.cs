// Stand-in for UnityEngine.Input: idle unless the host sets the mouse or keys (EngineHost.SetMouse/SetKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 s_mouse;
        internal static readonly bool[] s_buttons = new bool[3];
        internal static readonly bool[] s_prevButtons = new bool[3];
        internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_prevKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return s_mouse; } }

        public static bool GetMouseButton(int button) { return s_buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return s_buttons[button] && !s_prevButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !s_buttons[button] && s_prevButtons[button]; }

        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_prevKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_keys.Contains(key) && s_prevKeys.Contains(key); }

        public static bool anyKey { get { return s_keys.Count > 0 || s_buttons[0] || s_buttons[1] || s_buttons[2]; } }

        /// <summary>
        /// Always 0 in this stub. Unity returns the axis value, and throws an ArgumentException for
        /// an axis name that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }

        // End of frame: this frame's state becomes the previous one.
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) s_prevButtons[i] = s_buttons[i];
            s_prevKeys.Clear();
            s_prevKeys.UnionWith(s_keys);
        }

        internal static void Reset()
        {
            s_mouse = Vector3.zero;
            for (int i = 0; i < 3; i++) s_buttons[i] = s_prevButtons[i] = false;
            s_keys.Clear();
            s_prevKeys.Clear();
        }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }
}
