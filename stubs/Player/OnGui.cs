// The start: the typed commands' reach into the IMGUI controls of the last OnGUI pass, under the path "OnGUI":
// a button by its text, a text field or slider by its kind ("OnGUI/TextField").
using System.IO;
using UnityEngine;

public static class OnGui
{
    public const string Root = "OnGUI";

    static EngineHost.GuiControl Find(string path)
    {
        if (!path.StartsWith(Root + "/"))
            return null;
        string name = path.Substring(Root.Length + 1);
        foreach (EngineHost.GuiControl c in EngineHost.GuiControls)
            if (c.Kind == "Button" ? c.Text == name : c.Kind == name)
                return c;
        return null;
    }

    // A press and release of the left button over the control's middle (screen pixels, origin bottom left); the
    // pass after the release's (run by the command) draws what the click changed, as Unity repaints after an event.
    public static bool Click(string path)
    {
        EngineHost.GuiControl c = Find(path);
        if (c == null)
            return false;
        Vector3 middle = new Vector3(c.Position.center.x, Screen.height - c.Position.center.y, 0f);
        EngineHost.SetMouse(middle, true);
        Host.Run(EngineHost.FrameStep);
        EngineHost.SetMouse(middle, false);
        Host.Run(EngineHost.FrameStep);
        return true;
    }

    public static bool Type(string path, string text)
    {
        EngineHost.GuiControl c = Find(path);
        if (c == null || c.Kind == "Button")
            return false;
        EngineHost.TypeGui(c, text);
        return true;
    }

    // "OnGUI": each control of the last pass, a button as its text, a field or slider as its kind with its value.
    public static bool Show(string path, TextWriter output)
    {
        if (path != Root || EngineHost.GuiControls.Count == 0)
            return false;
        output.WriteLine(Root);
        foreach (EngineHost.GuiControl c in EngineHost.GuiControls)
            output.WriteLine("  " + (c.Kind == "Button" ? c.Text : c.Kind + " \"" + c.Text + "\""));
        return true;
    }
}
