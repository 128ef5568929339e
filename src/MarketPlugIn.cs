/*
 * Declares the push notification platforms and the OAuth login providers, each starting with None,
 * plus a struct that pairs a customer center name with its URL string.
 */
using UnityEngine;

//===========================================================================================
public enum NotificationPlatformType
{
	None,
	Android,
	iOS,
	Baidu,
}

//===================================================================
public enum OAuthProviderType
{
	None,		
	Valrelio,
	Facebook,
	GameCenter,
	Google,
	AndroidDevice,
	iOSDevice,
	Naver,
	Line,	
}

//========================================================
public struct fcCustomerCenterInfo
{
	public string m_strName;
	public string m_strURL;
}
//===========================================================================================
