/*
 * Waits for a Google Play Games access token, checking once a second and keeping the loading
 * indicator shown. When a non-empty token arrives, it passes the token to the caller's callback
 * and hides the indicator.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class fcGooglePlayGamesReceiver : MonoBehaviour
{
    void Awake()
    {
        // The object survives scene loads, so a wait in progress is not cut off by a scene change.
        DontDestroyOnLoad(gameObject.transform.gameObject);
    }

    public void GetAccessToken(System.Action<string> access_callback)
    {
        StartCoroutine(WaitforAccessToken(access_callback));
    }

    IEnumerator WaitforAccessToken(System.Action<string> access_callback)
    {
        fcSingleton<fcUIManager>.Instance.p_loading.Show();

        // There is no timeout: the loop ends only when a token arrives.
        while (true)
        {
            string token;
            token = PlayGamesPlatform.Instance.GetAccessToken();

            if (string.IsNullOrEmpty(token) == false)
            {
                access_callback(token);
                fcSingleton<fcUIManager>.Instance.p_loading.Show(false);
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }
}
