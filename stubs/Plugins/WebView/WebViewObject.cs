// Stand-in for the web view plug-in's WebViewObject component: holds what it is given and the page it loaded; of the
// native view it draws only the close button (IMGUI), which hides the page.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    // The last address handed to the system browser.
    public static string OpenedURL { get; private set; }

    Action<string> _callback;
    int _closeWidth, _closeHeight;
    readonly List<string> _scripts = new List<string>();

    static readonly System.Net.Http.HttpClient Http = new System.Net.Http.HttpClient();

    public string Url { get; private set; }
    // The text of the page at Url (empty when it could not be loaded).
    public string Content { get; private set; }
    public bool OpenLink { get; private set; }
    public bool Visible { get; private set; }
    public bool OneDayVisible { get; private set; }
    public int MarginLeft { get; private set; }
    public int MarginTop { get; private set; }
    public int MarginRight { get; private set; }
    public int MarginBottom { get; private set; }
    public string CloseButtonText { get; private set; }
    public string OneDayButtonText { get; private set; }
    public IList<string> EvaluatedScripts { get { return _scripts; } }

    public static void OpenURL(string url)
    {
        OpenedURL = url;
    }

    public void Init(Action<string> callback)
    {
        _callback = callback;
    }

    public void LoadURL(string url, bool openLink)
    {
        Url = url;
        OpenLink = openLink;
        try { Content = Http.GetStringAsync(url).Result; }
        catch (Exception) { Content = string.Empty; }
    }

    public void EvaluateJS(string js)
    {
        _scripts.Add(js);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        MarginLeft = left;
        MarginTop = top;
        MarginRight = right;
        MarginBottom = bottom;
    }

    public void SetVisibility(bool visible)
    {
        Visible = visible;
    }

    public void SetVisibilityOneDay(bool visible)
    {
        OneDayVisible = visible;
    }

    public void AddCloseButton(string text, int width, int height)
    {
        CloseButtonText = text;
        _closeWidth = width;
        _closeHeight = height;
    }

    // The close button at the view's top right corner while the page is shown.
    void OnGUI()
    {
        if (Visible && CloseButtonText != null && GUI.Button(new Rect(Screen.width - MarginRight - _closeWidth, MarginTop, _closeWidth, _closeHeight), CloseButtonText))
            Visible = OneDayVisible = false;
    }

    public void AddOneDayButton(string text, int width, int height)
    {
        OneDayButtonText = text;
    }
}
