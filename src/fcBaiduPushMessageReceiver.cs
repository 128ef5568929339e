/*
 * Survives scene loads and hands each registration ID given to OnRegistered to the callback
 * InitPushMessage stores in _onRegistered.
 */
using UnityEngine;

/// <summary>
/// 네이티브 플러그인에서 호출할 receiver
/// </summary>
public class fcBaiduPushMessageReceiver : MonoBehaviour
{
    public static System.Action<string> _onRegistered = null;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void OnRegistered(string registrationId)
    {
        if (null != _onRegistered)
            _onRegistered(registrationId);
    }
}
