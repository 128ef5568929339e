// The start: the Player's typed commands (wait, click, type, show, quit) in place of a touch screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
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
                    if (go == null && !OnGui.Click(parts[1])) output.WriteLine("no object " + parts[1]);
                    else if (go != null)
                    {
                        UICamera.SimulateClick(go);
                        // A world object (a collider outside the UI) is touched on the screen.
                        if (go.GetComponent<Collider>() != null && go.GetComponentInParent<UIRect>() == null && Camera.main != null)
                            Touch(Camera.main.WorldToScreenPoint(go.transform.position));
                    }
                    Host.Run(EngineHost.FrameStep);
                }
                break;
            case "type":
                {
                    GameObject go = Find(parts[1]);
                    if (go == null && !OnGui.Type(parts[1], parts.Length > 2 ? parts[2] : "")) output.WriteLine("no object " + parts[1]);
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

    // A touch on the screen outside the UI: pressed for one frame, released the next.
    static void Touch(Vector3 screen)
    {
        EngineHost.SetMouse(screen, true);
        Host.Run(EngineHost.FrameStep);
        EngineHost.SetMouse(screen, false);
    }

    // A path from a root, as Transform.Find takes it: "Root/Child/Grandchild".
    public static GameObject Find(string path)
    {
        string[] split = path.Split(new[] { '/' }, 2);
        foreach (GameObject root in EngineHost.Roots.ToList())
        {
            if (root.name != split[0])
                continue;
            if (split.Length == 1)
                return root;
            Transform child = FindActive(root.transform, split[1].Split('/'), 0) ?? root.transform.Find(split[1]);
            if (child != null)
                return child.gameObject;
        }
        return null;
    }

    // Where a name repeats under one parent (a view loaded next to the inactive placeholder it
    // replaces), the path through the active objects is the one on the screen.
    static Transform FindActive(Transform t, string[] parts, int i)
    {
        if (i == parts.Length)
            return t;
        for (int c = 0; c < t.childCount; ++c)
        {
            Transform child = t.GetChild(c);
            if (child.name != parts[i] || !child.gameObject.activeSelf)
                continue;
            Transform found = FindActive(child, parts, i + 1);
            if (found != null)
                return found;
        }
        return null;
    }

    // The screen: the active hierarchy with each label's text.
    public static void Show(Transform t, int depth, TextWriter output)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        string line = new string(' ', depth * 2) + t.name;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            line += " \"" + label.text.Replace("\n", "\\n") + "\"";
        output.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1, output);
    }
}
