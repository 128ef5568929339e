using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class fcGooglePlayGames
{
	public delegate void GoogleDelegate(string result);
	#if UNITY_ANDROID
	private const string CLASS_NAME = "com.valrelio.angelstone.GooglePlayPlugin";
	#endif
	private static string _account_name = string.Empty;
	private static string _account_token = string.Empty;
	private static string _account_uid = string.Empty;
	private static GameObject _receiver = null;
	private static fcGooglePlayGamesReceiver _gpg_receiver = null;
	public static string p_account_name
	{
		get
		{
			return _account_name;
		}
	}
	public static string p_account_token
	{
		get
		{
			return _account_token;
		}
	}
	public static string p_account_uid
	{
		get
		{
			return _account_uid;
		}
	}
	public static void SetAccountID(string account_id)
	{
		_account_uid = account_id;
	}
	public static void Initialize()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			PlayGamesClientConfiguration clientConfiguration = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(clientConfiguration);
			PlayGamesPlatform.DebugLogEnabled = false;
			PlayGamesPlatform.Activate();
			if (_receiver == null)
			{
				_receiver = new GameObject("GooglePlayGamesReceiver");
				_gpg_receiver = _receiver.AddComponent<fcGooglePlayGamesReceiver>();
				_receiver.SetActive(false);
			}
		}
	}
	public static void Auth_GooglePlayGames(System.Action<string> access_callback, System.Action<string> error_callback)
	{
	}
	private static void UpdateAccountInfo(System.Action<string> access_callback)
	{
		_receiver.SetActive(true);
		_gpg_receiver.GetAccessToken(delegate(string token)
		{
			_account_name = ((IUserProfile)Social.localUser).userName;
			_account_token = PlayGamesPlatform.Instance.GetAccessToken();
			if (access_callback != null)
			{
				access_callback(_account_token);
			}
			_receiver.SetActive(false);
		});
	}
	public static void Login_Auth()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (PlayGamesPlatform.Instance.IsAuthenticated() && !string.IsNullOrEmpty(_account_token))
			{
				fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_Platform(eLOGIN_TYPE.PLATFORM);
			}
			else
			{
				fcGooglePlayGames.Auth_GooglePlayGames(delegate(string token)
				{
					fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_Platform(eLOGIN_TYPE.PLATFORM);
				}, delegate(string error)
				{
					fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Relogin_PlatformAsk();
				});
			}
		}
	}
	public static void Login_Guest2Platform()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			fcGooglePlayGames.Auth_GooglePlayGames(delegate(string token)
			{
				fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Auth_Guest2Login(eLOGIN_TYPE.PLATFORM);
			}, delegate(string error)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(error, fcE_MESSAGE_BOX_TYPE.OK, null);
			});
		}
	}
	public static void DoSignOut()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated())
		{
			((PlayGamesPlatform)Social.Active).SignOut();
		}
	}
	public static void ShowAchievementsUI()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
		else
		{
			PlayGamesPlatform.Instance.Authenticate((System.Action<bool>)null);
		}
	}
	public static void ShowLeaderboardUI()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
		else
		{
			PlayGamesPlatform.Instance.Authenticate((System.Action<bool>)null);
		}
	}
}
