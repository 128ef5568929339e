// The start: the Player's typed commands (wait, click, press, tap, release, type, show, quit) in place of a touch screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Commands
{
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (!Execute(line.Trim(), output))
                break;
        }
    }

    // Returns false on quit.
    public static bool Execute(string line, TextWriter output)
    {
        if (line.Length == 0 || line.StartsWith("#"))
            return true;
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                Host.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                {
                    GameObject go = Find(parts[1]);
                    // An object not on the screen (not active) gets no touch: the Player says so.
                    if (go != null && !go.activeInHierarchy) output.WriteLine("no object " + parts[1]);
                    else if (go == null && !OnGui.Click(parts[1])) output.WriteLine("no object " + parts[1]);
                    else if (go != null)
                    {
                        EngineHost.ReleaseMouse(() => UICamera.SimulateClick(go));
                        // A world object (a collider outside the UI and its cameras) is touched on the screen; the touch
                        // hits no widget, so NGUI hands it to its fallThrough object where the game has set one.
                        if (IsWorld(go) && Camera.main != null)
                        {
                            Touch(go.transform);
                            if (UICamera.fallThrough != null)
                                EngineHost.ReleaseMouse(() => UICamera.SimulateClick(UICamera.fallThrough, Camera.main.WorldToScreenPoint(go.transform.position)));
                        }
                    }
                    Host.Run(EngineHost.FrameStep);
                }
                break;
            case "press":
                {
                    GameObject go = Find(parts[1]);
                    if (go == null || !go.activeInHierarchy) output.WriteLine("no object " + parts[1]);
                    else if (UICamera.SimulatePress(go) && parts.Length > 2)
                    {
                        // press <path> <dx> <dy>: the touch then held that many pixels from where it was pressed.
                        string[] offset = parts[2].Split(' ');
                        UICamera.SimulateDrag(new Vector2(float.Parse(offset[0], CultureInfo.InvariantCulture), float.Parse(offset[1], CultureInfo.InvariantCulture)));
                    }
                    Host.Run(EngineHost.FrameStep);
                }
                break;
            case "tap":
                {
                    // tap <x> <z>: a touch on the ground at that map point, where the main camera shows it; it
                    // falls through the screens to the game's world touch (UICamera.fallThrough).
                    string[] point = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Camera.main == null || UICamera.fallThrough == null) output.WriteLine("no ground");
                    else
                    {
                        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(float.Parse(point[1], CultureInfo.InvariantCulture), 0f, float.Parse(point[2], CultureInfo.InvariantCulture)));
                        EngineHost.ReleaseMouse(() => UICamera.SimulateClick(UICamera.fallThrough, screen));
                    }
                    Host.Run(EngineHost.FrameStep);
                }
                break;
            case "release":
                EngineHost.ReleaseMouse(() => UICamera.SimulateRelease(false));
                Host.Run(EngineHost.FrameStep);
                break;
            case "type":
                {
                    GameObject go = Find(parts[1]);
                    if (go != null && !go.activeInHierarchy) output.WriteLine("no object " + parts[1]);
                    else if (go == null && !OnGui.Type(parts[1], parts.Length > 2 ? parts[2] : "")) output.WriteLine("no object " + parts[1]);
                    else if (go != null) UICamera.SimulateSubmit(go, parts.Length > 2 ? parts[2] : "");
                    Host.Run(EngineHost.FrameStep);
                }
                break;
            case "show":
                if (parts.Length > 1)
                {
                    GameObject go = Find(parts[1]);
                    if (go == null && !OnGui.Show(parts[1], output)) output.WriteLine("no object " + parts[1]);
                    else if (go != null) Show(go.transform, 0, output);
                }
                else
                {
                    foreach (GameObject root in EngineHost.Roots.ToList())
                        Show(root.transform, 0, output);
                    OnGui.Show(OnGui.Root, output);
                }
                break;
            default:
                output.WriteLine("unknown command " + parts[0]);
                break;
        }
        return true;
    }

    // A world object: a collider outside the UI and its cameras (a character on the map).
    static bool IsWorld(GameObject go)
    {
        return go.GetComponent<Collider>() != null && go.GetComponentInParent<UIRect>() == null && go.GetComponentInParent<UICamera>() == null;
    }

    // A touch on the screen outside the UI where the object is seen: pressed for one frame, released the next
    // where it is seen then (the camera and the object move).
    static void Touch(Transform seen)
    {
        EngineHost.SetMouse(Camera.main.WorldToScreenPoint(seen.position), true);
        Host.Run(EngineHost.FrameStep);
        EngineHost.SetMouse(Camera.main.WorldToScreenPoint(seen.position), false);
    }

    // A path from a root, as Transform.Find takes it: "Root/Child/Grandchild". A segment "Name[N]" is the
    // N-th active object of that name among its siblings, counted from 0.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        string name;
        int index = Index(parts[0], out name), seen = 0;
        foreach (GameObject root in EngineHost.Roots.ToList())
        {
            if (root.name != name || (index >= 0 && (!root.activeSelf || seen++ != index)))
                continue;
            if (parts.Length == 1)
                return root;
            Transform child = FindActive(root.transform, parts, 1) ?? root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
            if (child != null || index >= 0)
                return child != null ? child.gameObject : null;
        }
        return null;
    }

    // Where a name repeats under one parent (a view loaded next to the inactive placeholder it
    // replaces), the path through the active objects is the one on the screen; a plain name takes
    // the first active one that the rest of the path leads through.
    static Transform FindActive(Transform t, string[] parts, int i)
    {
        if (i == parts.Length)
            return t;
        string name;
        int index = Index(parts[i], out name), seen = 0;
        for (int c = 0; c < t.childCount; ++c)
        {
            Transform child = t.GetChild(c);
            if (child.name != name || !child.gameObject.activeSelf)
                continue;
            if (index >= 0 && seen++ != index)
                continue;
            Transform found = FindActive(child, parts, i + 1);
            if (found != null || index >= 0)
                return found;
        }
        return null;
    }

    // "Name[N]" gives Name and N; a plain name gives itself and -1.
    static int Index(string segment, out string name)
    {
        name = segment;
        int open = segment.LastIndexOf('[');
        int n;
        if (open <= 0 || !segment.EndsWith("]") || !int.TryParse(segment.Substring(open + 1, segment.Length - open - 2), out n))
            return -1;
        name = segment.Substring(0, open);
        return n;
    }

    // The screen: the active hierarchy with each label's text, each toggle's state, each slider's value, the page
    // (address and text) that a shown web view holds and where a world object (a character on the map) stands.
    public static void Show(Transform t, int depth, TextWriter output)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        string line = new string(' ', depth * 2) + t.name;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            line += " \"" + label.text.Replace("\n", "\\n") + "\"";
        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null)
            line += toggle.value ? " [on]" : " [off]";
        UISlider slider = t.GetComponent<UISlider>();
        if (slider != null)
            line += " [" + slider.value.ToString(CultureInfo.InvariantCulture) + "]";
        if (IsWorld(t.gameObject))
            line += string.Format(CultureInfo.InvariantCulture, " @ ({0:0.0}, {1:0.0}, {2:0.0})", t.position.x, t.position.y, t.position.z);
        WebViewObject view = t.GetComponent<WebViewObject>();
        if (view != null && view.Visible)
            line += " " + view.Url + " \"" + Regex.Replace(Regex.Replace(view.Content, "<[^>]*>", " "), @"\s+", " ").Trim() + "\"";
        output.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1, output);
    }
}
