using System;
using System.Collections.Generic;
using UnityEngine;

public class fcGCM
{
	#if UNITY_ANDROID
	private const string CLASS_NAME_GCM = "com.valrelio.unitygcmplugin.UnityGCMRegister";
	private const string CLASS_NAME_ALARM = "com.valrelio.unitygcmplugin.UnityAlarmRegister";
	private const string CLASS_NAME_UTIL = "com.valrelio.unitygcmplugin.Util";
	#endif
	private static GameObject _receiver = null;
	public fcGCM()
	{
	}
	public static void Initialize()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (_receiver == null)
			{
				_receiver = new GameObject("PushMessageReceiver");
				_receiver.AddComponent<fcGCMReceiver>();
			}
			SetRegisteredCallback(delegate(string regId)
			{
			});
			SetErrorCallback(delegate(string errorId)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage("Error!!! " + errorId, fcE_MESSAGE_BOX_TYPE.OK, null);
			});
		}
	}

	public static void SetAlarm(int time, string title, string ticker, string text)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityAlarmRegister"))
			{
				object[] args = new object[]
				{
					time,
					title,
					ticker,
					text
				};
				androidJavaClass.CallStatic("SetAlarm", args);
			}
		}
	}

	public static void SetAlarm_Repeat(int time, int repeat_second, string title, string ticker, string text)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityAlarmRegister"))
			{
				object[] args = new object[]
				{
					time,
					repeat_second,
					title,
					ticker,
					text
				};
				androidJavaClass.CallStatic("SetAlarm_Repeat", args);
			}
		}
	}
	public static void ClearAlarm()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityAlarmRegister"))
			{
				androidJavaClass.CallStatic("releaseAlarm", new object[0]);
			}
		}
	}
	public static void ShowToast(string message)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.Util"))
			{
				object[] args = new object[]
				{
					message
				};
				androidJavaClass.CallStatic("showToast", args);
			}
		}
	}
	public static void BadgeCount(int count)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.Util"))
			{
				AndroidJavaClass androidJavaClass2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject staticJavaObject = androidJavaClass2.GetStatic<AndroidJavaObject>("currentActivity");
				object[] args = new object[]
				{
					staticJavaObject,
					count
				};
				androidJavaClass.CallStatic("updateIconBadgeCount", args);
			}
		}
	}
	public static void Register(params string[] senderIds)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				string text = string.Join(",", senderIds);
				object[] args = new object[]
				{
					text
				};
				androidJavaClass.CallStatic("register", args);
			}
		}
	}

	public static void Unregister()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				androidJavaClass.CallStatic("unregister", new object[0]);
			}
		}
	}

	public static bool IsRegistered()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				return androidJavaClass.CallStatic<bool>("isRegistered", new object[0]);
			}
		}
		return false;
	}

	public static string GetRegistrationId()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				return androidJavaClass.CallStatic<string>("getRegistrationId", new object[0]);
			}
		}
		return null;
	}

	public static void SetRegisteredOnServer(bool isRegistered)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				object[] args = new object[]
				{
					isRegistered
				};
				androidJavaClass.CallStatic("setRegisteredOnServer", args);
			}
		}
	}

	public static bool IsRegisteredOnServer()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				return androidJavaClass.CallStatic<bool>("isRegisteredOnServer", new object[0]);
			}
		}
		return false;
	}
	public static void SetRegisterOnServerLifespan(long lifespan)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				object[] args = new object[]
				{
					lifespan
				};
				androidJavaClass.CallStatic("setRegisterOnServerLifespan", args);
			}
		}
	}
	public static long GetRegisterOnServerLifespan()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				return androidJavaClass.CallStatic<long>("getRegisterOnServerLifespan", new object[0]);
			}
		}
		return 0L;
	}
	public static void ClearAllNotifications()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMNotificationManager"))
			{
				androidJavaClass.CallStatic("clearAllNotifications", new object[0]);
			}
		}
	}
	public static void SetNotificationsEnabled(bool enabled)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMRegister"))
			{
				object[] args = new object[]
				{
					enabled
				};
				androidJavaClass.CallStatic("setNotificationsEnabled", args);
			}
		}
	}
	public static void SetErrorCallback(Action<string> onError)
	{
		fcGCMReceiver._onError = onError;
	}
	public static void SetMessageCallback(Action<Dictionary<string, object>> onMessage)
	{
		fcGCMReceiver._onMessage = onMessage;
	}
	public static void SetRegisteredCallback(Action<string> onRegistered)
	{
		fcGCMReceiver._onRegistered = onRegistered;
	}
	public static void SetUnregisteredCallback(Action<string> onUnregistered)
	{
		fcGCMReceiver._onUnregistered = onUnregistered;
	}
	public static void SetDeleteMessagesCallback(Action<int> onDeleteMessages)
	{
		fcGCMReceiver._onDeleteMessages = onDeleteMessages;
	}
}
