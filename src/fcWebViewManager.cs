/*
 * Owns at most one WebViewObject. CreateWebView destroys any earlier one and builds a new hidden
 * view with margins, a close button, a one-day button and script hooks. ShowFullWebView creates
 * the view if needed, loads the URL and shows it. ShowView toggles visibility, turns the UI camera
 * off while the view is up, and runs the stored close callback when hiding.
 */
using UnityEngine;

public class fcWebViewManager : fcSingleton<fcWebViewManager>
{
    public static string ONE_DAY_KEY_NAME = "OneDayHidden_";
    private WebViewObject _webViewObject;

    /// <summary>
    /// Each ShowFullWebView call with a URL replaces this. It runs on every ShowView(false) call,
    /// not just the first one after showing.
    /// </summary>
    private Callback _close_callback = null;

    public long _event_no = 0;

    public void ShowView(bool bShow, bool bOneDay)
    {
        if (_webViewObject == null)
            return;

        _webViewObject.SetVisibility(bShow);
        // The one-day button can be shown only together with the view; hiding the view always
        // hides it as well.
        _webViewObject.SetVisibilityOneDay(bShow == true ? bOneDay : false);

        if (bShow == false && _close_callback != null)
            _close_callback();

        // The UI camera is turned off while the web view is shown and turned back on when it is
        // hidden.
        fcSingleton<fcUIManager>.Instance.SetEnable_UICamera(!bShow);
    }

    public bool IsCreate()
    {
        return _webViewObject != null;
    }

    public void CreateWebView(float fLeftRate, float fRightRate, float fTopRate, float fBottomRate)
    {
        // Any earlier view is destroyed first, so repeated calls never leave two web view objects
        // alive.
        Destroy();


        GameObject obj = new GameObject("WebViewObject");
        _webViewObject = obj.AddComponent<WebViewObject>();

        _webViewObject.Init((msg) =>
        {
        });
        


        float width = (float)Screen.width;
        float height = (float)Screen.height;

        // Margins are fractions of the current screen size. On a 1080x1920 screen, a left rate of
        // 0.1 gives 108 pixels and a top rate of 0.05 gives 96.
        int iLeft = (int)(width * fLeftRate);
        int iTop = (int)(height * fTopRate);
        int iRight = (int)(width * fRightRate);
        int iDown = (int)(height * fBottomRate);

        _webViewObject.SetMargins(iLeft, iTop, iRight, iDown);
        _webViewObject.AddCloseButton(fcSingleton<fcGameText>.Instance.GetText("GT_Close"), 300, 60);
        _webViewObject.AddOneDayButton(fcSingleton<fcGameText>.Instance.GetText("GT_Close_One_Day"), 600, 60);
        _webViewObject.SetVisibility(false);
        _webViewObject.SetVisibilityOneDay(false);

        // Only on macOS and iOS does this code define window.Unity.call. It sends a message by
        // briefly attaching an iframe whose address starts with "unity:".
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.IPhonePlayer:
                _webViewObject.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                    "\twindow.Unity = {" +
                    "\t\tcall:function(msg) {" +
                    "\t\t\tvar iframe = document.createElement('IFRAME');" +
                    "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                    "\t\t\tdocument.documentElement.appendChild(iframe);" +
                    "\t\t\tiframe.parentNode.removeChild(iframe);" +
                    "\t\t\tiframe = null;" +
                    "\t\t}" +
                    "\t}" +
                    "}, false);");
                break;
        }

        // This script forwards every page click as the message "clicked" through Unity.call once
        // the page has loaded.
        _webViewObject.EvaluateJS(
                    "window.addEventListener('load', function() {" +
        "\twindow.addEventListener('click', function() {" +
        "\t\tUnity.call('clicked');" +
        "\t}, false);" +
                    "}, false);");
    }

    public void Destroy()
    {
        if (_webViewObject != null)
        {
            GameObject.Destroy(_webViewObject.gameObject);
            _webViewObject = null;
        }
    }

    public void LoadURL(string strUrl, bool bOpenLink)
    {
        if (_webViewObject == null)
            return;

        _webViewObject.LoadURL(strUrl, bOpenLink);
    }

    public void ShowFullWebView(string url, Callback close_callback = null, bool one_day = false)
    {
        // A null or empty URL returns before the callback is stored, so the previous callback
        // stays in place.
        if (string.IsNullOrEmpty(url))
            return;

        _close_callback = close_callback;

        if (fcSingleton<fcWebViewManager>.Instance.IsCreate() == false)
        {
            // Zero rates give zero margins, so the view fills the whole screen.
            fcSingleton<fcWebViewManager>.Instance.CreateWebView(0, 0, 0, 0);
        }

        {
            fcSingleton<fcWebViewManager>.Instance.LoadURL(url, false);
            fcSingleton<fcWebViewManager>.Instance.ShowView(true, one_day);
        }
    }
}
