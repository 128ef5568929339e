// Stand-in for UnityEngine.GUI, GUIContent and GUIStyle: the immediate-mode controls draw nothing; each OnGUI pass
// keeps the controls it drew (the host reads them through EngineHost.GuiControls), a button answers the left
// button's release over it, and a text field or slider takes what the host typed into it for the next pass.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class GUI
    {
        internal static readonly List<EngineHost.GuiControl> s_drawn = new List<EngineHost.GuiControl>();
        internal static int s_frame = -1;
        // What the host typed: the index of the control in the pass and its text.
        internal static int s_typedIndex = -1;
        internal static string s_typed;

        // Engine.Frame runs OnGUI once a frame: the first control drawn in a frame starts that frame's pass.
        static void Begin()
        {
            if (s_frame == Time.frameCount)
                return;
            s_drawn.Clear();
            s_frame = Time.frameCount;
        }

        // What the host typed into the control about to be drawn, or null.
        static string Typed()
        {
            Begin();
            if (s_drawn.Count != s_typedIndex)
                return null;
            s_typedIndex = -1;
            return s_typed;
        }

        static void Draw(string kind, Rect position, string text)
        {
            Begin();
            s_drawn.Add(new EngineHost.GuiControl(kind, text, position));
        }

        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text);
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        public static string TextField(Rect position, string text)
        {
            text = Typed() ?? text;
            Draw("TextField", position, text);
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            string typed = Typed();
            float set;
            if (typed != null && float.TryParse(typed, NumberStyles.Float, CultureInfo.InvariantCulture, out set))
                value = Mathf.Clamp(set, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
            Draw("HorizontalSlider", position, value.ToString(CultureInfo.InvariantCulture));
            return value;
        }
    }

    public class GUIContent
    {
        public string text { get; set; }

        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
    }

    public static partial class EngineHost
    {
        // One control of an OnGUI pass: its kind (Button, TextField, HorizontalSlider), its text (a field's or
        // slider's value) and its place in GUI pixels (origin top left).
        public class GuiControl
        {
            public readonly string Kind, Text;
            public readonly Rect Position;

            public GuiControl(string kind, string text, Rect position)
            {
                Kind = kind;
                Text = text;
                Position = position;
            }
        }

        // The controls drawn in the last frame's OnGUI pass (none when no OnGUI drew in that frame).
        public static IList<GuiControl> GuiControls
        {
            get { return GUI.s_frame == Time.frameCount - 1 ? GUI.s_drawn.AsReadOnly() : new List<GuiControl>().AsReadOnly(); }
        }

        // Types text into a text field or slider of the last pass: the next pass's control at its index takes it.
        public static void TypeGui(GuiControl control, string text)
        {
            GUI.s_typedIndex = GUI.s_drawn.IndexOf(control);
            GUI.s_typed = text;
        }
    }
}
