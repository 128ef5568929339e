/*
 * Sets the system UI flags of the current activity's decor view through Unity's Java bridge, so
 * the Android status and navigation bars are hidden.
 */
using UnityEngine;

/// <summary>
/// Hides the Android navigation and status bars (sticky immersive mode) on the activity's window.
/// </summary>
public static class fcDisableSystemUI
{
    // android.view.View.SYSTEM_UI_FLAG_*
    const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 0x00000002;
    const int SYSTEM_UI_FLAG_FULLSCREEN = 0x00000004;
    const int SYSTEM_UI_FLAG_LAYOUT_STABLE = 0x00000100;
    const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION = 0x00000200;
    const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN = 0x00000400;
    const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 0x00001000;

    public static void DisableNavUI()
    {
        // The LAYOUT flags keep content laid out under the bars so it does not shift when they
        // appear. IMMERSIVE_STICKY lets a swipe show the bars briefly before they hide again.
        int flags = SYSTEM_UI_FLAG_LAYOUT_STABLE
                  | SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION
                  | SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN
                  | SYSTEM_UI_FLAG_HIDE_NAVIGATION
                  | SYSTEM_UI_FLAG_FULLSCREEN
                  | SYSTEM_UI_FLAG_IMMERSIVE_STICKY;

        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject window = activity.Call<AndroidJavaObject>("getWindow");
            AndroidJavaObject decor_view = window.Call<AndroidJavaObject>("getDecorView");
            decor_view.Call("setSystemUiVisibility", flags);
        }
    }
}
