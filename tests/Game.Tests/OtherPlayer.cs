using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;

// A second device: a Player process signed in as another account, on the test's servers' stand-in
// (STANDIN_SERVER=external), driven by the same typed commands; the test's own game runs frames while it waits.
class OtherPlayer : IDisposable
{
    readonly Process _process;
    readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
    readonly StringBuilder _errors = new StringBuilder();
    readonly string _data = Path.Combine(Path.GetTempPath(), "t2-" + Guid.NewGuid().ToString("N"));
    int _sync;

    public OtherPlayer(string account)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"");
        start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
        start.WorkingDirectory = GameRun.RepoRoot();
        start.Environment["STANDIN_SERVER"] = "external";
        start.Environment["STANDIN_ACCOUNT"] = account;
        start.Environment["STANDIN_DATA"] = _data;
        start.Environment["STANDIN_FRAME_MS"] = Host.FrameMilliseconds.ToString();
        _process = Process.Start(start);
        _process.OutputDataReceived += (s, e) => { if (e.Data != null) _lines.Add(e.Data); };
        _process.ErrorDataReceived += (s, e) => { lock (_errors) _errors.AppendLine(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
    }

    // Runs one typed command there; returns what it printed. A "show" of a missing path marks its end.
    public string Do(string command)
    {
        string mark = "no object #" + (++_sync);
        _process.StandardInput.WriteLine(command);
        _process.StandardInput.WriteLine("show #" + _sync);
        StringBuilder output = new StringBuilder();
        for (DateTime end = DateTime.UtcNow.AddSeconds(120); DateTime.UtcNow < end;)
        {
            string line;
            while (_lines.TryTake(out line))
            {
                if (line == mark)
                    return output.ToString();
                output.AppendLine(line);
            }
            if (_process.HasExited)
                break;
            Host.Run(EngineHost.FrameStep);
        }
        throw new Exception("the other Player did not answer " + command + "\n" + output + _errors);
    }

    // Waits until the object at the path is on its screen (showing the text, if one is given); returns that screen.
    public string Until(string path, string text = "", float seconds = 60f)
    {
        for (float t = 0f; t < seconds; t += 0.5f)
        {
            string shown = Do("show " + path);
            if (shown.Length > 0 && !shown.StartsWith("no object") && shown.Contains(text))
                return shown;
            Do("wait 0.5");
        }
        throw new Exception("the other Player does not show " + path + " " + text + "\n" + Do("show") + _errors);
    }

    public void Click(string path)
    {
        Until(path);
        Do("click " + path);
    }

    public void Type(string path, string text)
    {
        Until(path);
        Do("type " + path + " " + text);
    }

    public string Screen(string path = "")
    {
        return Do(("show " + path).Trim());
    }

    // The same way as Play.ToMainMenu: a new account from the start to the main menu.
    public void ToMainMenu(string nickname)
    {
        Play.ToMainMenu(nickname, Click, Type, p => Until(p));
    }

    public void Dispose()
    {
        try
        {
            _process.StandardInput.WriteLine("quit");
            if (!_process.WaitForExit(10000))
                _process.Kill(true);
        }
        finally
        {
            if (Directory.Exists(_data))
                Directory.Delete(_data, true);
        }
    }
}
