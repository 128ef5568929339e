/*
 * Queries the Android device through a Java helper class. _GetClass creates the helper handle on
 * first use and caches the current Unity activity beside it. Most queries pass that activity as
 * the first argument. GetOSVersion reads the API level through raw JNI without the helper, and
 * GetVersion reads the package version through the activity directly. GetUUID uses that API level
 * to choose between Unity's device identifier and the MAC address.
 */
using System;
using UnityEngine;

/// <summary>
/// 폰의 상태 얻기
/// </summary>
public static class fcGetPhoneStatus
{
    /// <summary>
    /// Set together with _Activity on the first _GetClass call and reused afterwards; _Activity is
    /// only filled once _GetClass has run, so every method calls it before reading _Activity.
    /// </summary>
    private static AndroidJavaClass _AndroidClass = null;
    private static AndroidJavaObject _Activity;

    // 고유 정보
    public static string GetUUID()
    {
        // At API level 23 or higher Unity's identifier is returned; a device reporting 22 gets its
        // MAC address instead.
        if(23 <= GetOSVersion())
            return SystemInfo.deviceUniqueIdentifier;

        return GetMacAddress();
    }

    private static AndroidJavaClass _GetClass()
    {
		if( null != _AndroidClass )
			return _AndroidClass;

        // Only the UnityPlayer class handle is disposed here; the activity and helper class stay
        // in the static fields for later calls.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			_AndroidClass = new AndroidJavaClass("com.valrelio.angelstone.PhoneStatus");
		}

		return _AndroidClass;
    }

    // 맥 주소
    public static string GetMacAddress()
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return string.Empty;

        object[] args = { _Activity };
        return ajc.CallStatic<string>("GetMacAddress", args);
    }

    // 국가 코드
    public static string GetLocalCountry()
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return string.Empty;

        object[] args = { _Activity };
        // The Java result is upper-cased, so "kr" is returned as "KR".
        return ajc.CallStatic<string>("GetCountry", args).ToUpper();
    }

    // 클립보드 복사
    public static void SetClipboard(string strText)
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return;

        object[] args = { _Activity, strText };
        ajc.CallStatic("SetClipboard", args );
    }

    // 클립보드 열기
    public static string GetClipboard()
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return string.Empty;

        object[] args = { _Activity };
        return ajc.CallStatic<string>("GetClipboard", args);
    }

    // 앱 설치 체크
    public static bool IsInstalled(string strNeedPackage)
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return false;

        object[] args = { _Activity, strNeedPackage };
        return ajc.CallStatic<bool>("IsInstalled", args);
    }

    public static long GetOSVersion()
    {
        // SDK_INT is read as a static int field ("I" is the JNI type signature) of
        // android.os.Build.VERSION and widened to long.
        IntPtr intPtr = AndroidJNI.FindClass("android.os.Build$VERSION");
        IntPtr fieldID = AndroidJNI.GetStaticFieldID(intPtr, "SDK_INT", "I");
        long os_version = AndroidJNI.GetStaticIntField(intPtr, fieldID);

        return os_version;
    }

    // 어플 버젼 체크.
    public static string GetVersion()
    {
        string strVersion = string.Empty;

        using (AndroidJavaClass ajcUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = ajcUnity.GetStatic<AndroidJavaObject>("currentActivity");
            string packageName = activity.Call<string>("getPackageName");
            // Flags of 0 ask for the basic package info, from which versionName is read as a
            // field.
            AndroidJavaObject packageInfo = activity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
            strVersion = packageInfo.Get<string>("versionName");
        }

        return strVersion;
    }

    // 권한체크
    public static bool CheckPermission( string permission )
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return false;

        object[] args = { _Activity, permission };
        return ajc.CallStatic<bool>("CheckPermission", args);
    }

    // 권한요구
    public static bool RequestPermission( string permission )
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return false;

        object[] args = { _Activity, permission };
        return ajc.CallStatic<bool>("RequestPermission", args);
    }

    // 에뮬 확인
    public static bool IsEmulator()
    {
        AndroidJavaClass ajc = _GetClass();
        if (null == ajc) return false;
        // Unlike the other helper calls, this one passes no activity.
        return ajc.CallStatic<bool>("isEmulator");
    }
}
