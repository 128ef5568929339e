using UnityEngine;


/// <summary>
/// Timer that does nothing while running and calls a delegate once when it finishes.
/// </summary>
public class fcTimer_Callback : fcTimer {
    /// <summary>
    /// Callback.
    /// </summary>
    public delegate void Callback();
    
    /// <summary>
    /// 終了時のDelegate.
    /// </summary>
    Callback _on_callback;
    
    /// <summary>
    /// Begin.
    /// </summary>
    /// <param name="go">Game object.</param>
    /// <param name="duration">Duration.</param>
    /// <param name="callback">Callback.</param>
    public static fcTimer_Callback Begin(GameObject go, float duration, fcTimer_Callback.Callback callback)
    {
        fcTimer_Callback ret = fcTimer.Begin<fcTimer_Callback>(go, duration, false);
        ret._on_callback = callback;
        return ret;
    }
    
    /// <summary>
    /// 更新処理.
    /// </summary>
    /// <param name="factor"></param>
    /// <param name="is_finished"></param>
    protected override void OnUpdate(float factor, bool is_finished)
    {
        // The callback fires only on the finishing update; a null callback just lets the timer run
        // out silently.
        if( is_finished == true && _on_callback != null )
        {
            _on_callback();
        }
    }
}
