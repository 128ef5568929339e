using UnityEngine;
using System;


public class fcBaiduPushMessage
{
#if UNITY_ANDROID
    private static string _class_name = "com.valrelio.angelstone.BaiduPushMessage";
#endif
    private static GameObject _receiver;

    public static void InitPushMessage(System.Action<string> onRegistered )
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass baiduAndroid = new AndroidJavaClass(_class_name))
            {
                fcBaiduPushMessageReceiver._onRegistered = onRegistered;
                
                if (null == _receiver)
				{
					_receiver = new GameObject("PushMessageReceiver");
	                _receiver.AddComponent<fcBaiduPushMessageReceiver>();
				}

                AndroidJavaClass ajcUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = ajcUnity.GetStatic<AndroidJavaObject>("currentActivity");
                object[] param = { activity , "YOUR_BAIDU_PUSH_API_KEY" };
                baiduAndroid.CallStatic("InitPushMessage", param);
            }
        }
#endif
    }

    public static string GetUserID()
	{
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass baiduAndroid = new AndroidJavaClass( _class_name ))
			{
                return baiduAndroid.CallStatic<string>("GetUserID");
            }
		}
#endif

		return string.Empty;
    }

	public static string GetChannelID()
	{
#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass baiduAndroid = new AndroidJavaClass( _class_name ))
			{
				return baiduAndroid.CallStatic<string>("GetChannelID");
			}
		}
#endif

		return string.Empty;
	}
    
	public static string GetRequestID()
	{
#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass baiduAndroid = new AndroidJavaClass( _class_name ))
			{
				return baiduAndroid.CallStatic<string>("GetRequestID");
			}
		}
#endif

		return string.Empty;
    }
}
