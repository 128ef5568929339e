// Stand-in for UnityEngine.GUI, GUIContent and GUIStyle: the immediate-mode debug panels draw nothing and get no input.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static string TextField(Rect position, string text) { return text; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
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
}
