//------------------------------------------------------------------
//  fcCoroutineUtilities
//
//  Last update 2014/07/28
//------------------------------------------------------------------
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs delayed or repeating callbacks by adding one fcCoroutineObject component per request to a
/// single shared GameObject, created on first use.
/// </summary>
public class fcCoroutineUtilities
{
    private static GameObject _go_corouine = null;


    #region SetCoroutine
	
	/// <summary>
	/// 코루틴 : 시간 지연처리
	/// </summary>
	/// <param name="delay">Delay.</param>
    //------------------------------------------------
    static public IEnumerator WaitForRealTime(float delay)
    {
        // The outer loop runs exactly once because of the break; real time is used, so
        // Time.timeScale does not stretch the wait, e.g. a delay of 2 started at 5.0 resumes on
        // the first frame at or after 7.0.
        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
				yield return 0;
            }
            break;
        }
    }

	/// <summary>
	/// 코루틴 : 지연 후 콜백한다.
	/// </summary>
	/// <param name="delay">Delay.</param>
	/// <param name="cb">Cb.</param>
    public static void SetCoroutine(float delay, Callback cb)
    {
        MakeCoroutineObject();
        // Each call adds a new component, so several delayed callbacks can run side by side on the
        // same object.
        fcCoroutineObject coroutine = _go_corouine.AddComponent<fcCoroutineObject>();
        if (coroutine == null)
        {
            return;
        }

        coroutine.SetCoroutine( delay, cb);
    }

	/// <summary>
	/// 코루틴 : 지연 후 지속적으로 콜백한다.
	/// </summary>
	/// <param name="delay">Delay.</param>
	/// <param name="repeat_time">Repeat time.</param>
	/// <param name="cb">Cb.</param>
    public static void SetCoroutineRepeat(float delay, float repeat_time, Callback cb)
    {
        MakeCoroutineObject();
        fcCoroutineObject coroutine = _go_corouine.AddComponent<fcCoroutineObject>();
        if (coroutine == null)
        {
            return;
        }

        coroutine.SetCoroutineRepeat(delay, repeat_time, cb);
    }

    #endregion


    /// <summary>
    /// 코루틴을 제거한다.
    /// </summary>
    /// <param name="name"></param>
    //-------------------------------------
    public static void RemoveCoroutine(string name)
    {
        // If the shared object was never created, nothing has been scheduled, so there is nothing
        // to remove.
        if (_go_corouine == null) return;

        fcCoroutineObject[] coroutines = _go_corouine.GetComponents<fcCoroutineObject>();
        foreach (fcCoroutineObject cos in coroutines)
        {
            // Matches by substring, so every component whose _cb_name contains the given text is
            // removed, not only an exact match; Destroy takes effect at the end of the frame.
            if (cos._cb_name.Contains(name))
            {
                Object.Destroy(cos);
            }
        }
    }

    private static GameObject MakeCoroutineObject()
    {
        if (_go_corouine == null)
        {
            _go_corouine        = new GameObject();
            _go_corouine.name   = "CoroutineObject";
        }
        return _go_corouine;
    }
}
