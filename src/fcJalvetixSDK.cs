/*
 * A static facade over a native Android SDK. Init_JalvetixSDK creates the single persistent
 * receiver object on its first call, stores the init callbacks and asks the activity to start. The
 * activity later answers by calling the Jalvetix_* methods on that object. Those answers set the
 * ready flag and the login token, then run the stored callback that matches. Most static calls
 * return a blank default while no instance exists, and the login, role and pay calls also wait
 * until the SDK is ready.
 */
using UnityEngine;


using System.Collections.Generic;

/// <summary>
/// Bridges to the Android activity, which reports back through UnitySendMessage to the GameObject
/// named by _callback_name, so the object name and the public Jalvetix_* method names must stay as
/// they are.
/// </summary>
public class fcJalvetixSDK : MonoBehaviour
{
    /// <summary>
    /// This is set only by Init_JalvetixSDK. The callback setters and most queries below do
    /// nothing, or return a default, while it is null.
    /// </summary>
    private static fcJalvetixSDK _instance;
    /// <summary>
    /// Jalvetix_InitSuccess turns this on and Jalvetix_InitFail turns it off. It gates both Login
    /// overloads, SetGameRole_JalvetixSDK and Pay_JalvetixSDK.
    /// </summary>
    private bool _is_jalvetix_ready = false;
    /// <summary>
    /// Holds the Android activity once it has been looked up. Because the field is static, the
    /// lookup happens once per process.
    /// </summary>
    private static AndroidJavaObject _Activity;

    private System.Action _callback_init_success;
    private System.Action _callback_init_fail;
    private System.Action _callback_login_success;
    private System.Action _callback_login_fail;
    private System.Action _callback_login_out_success;
    private System.Action _callback_login_out_fail;
    private System.Action _callback_game_exit;
    private System.Action _callback_cancel_exit;
    private System.Action _callback_channel_logout;
    private System.Action _callback_switch_account_success;

    /// <summary>
    /// Unlike the private callbacks, these two are public, and callers assign them directly. The
    /// purchase handlers call them with the project ID first and the receipt ID second.
    /// </summary>
    public System.Action<string, string> _callback_purchase_success;
    public System.Action<string, string> _callback_purchase_fail;
    
    

    public static fcJalvetixSDK p_instance
    {
        get { return _instance; }
    }


    /// <summary>
    /// This name is passed to the native Init, and the GameObject is created with the same name so
    /// that native replies reach it.
    /// </summary>
    private static string _callback_name = "Jalvetix_Object";

    public bool p_is_jalvetix_ready
    {
        get { return _is_jalvetix_ready; }
    }

    /// <summary>
    /// Holds the value from the last login success or account switch. It is emptied on logout,
    /// login failure and channel logout.
    /// </summary>
    private string _jalvetix_token = string.Empty;
    public string p_jalvetix_token { get { return _jalvetix_token; } }
    
    /// <summary>
    /// Only a successful ReqJalvetixProfuctList fills this. It stays null until then, and a failed
    /// request leaves the earlier list in place.
    /// </summary>
    public static Dictionary<string, int> _lst_product = null;

    //----------------------------------------------------------------------------
    #region    Set Callbacks
    public static void SetLoginCallback(System.Action success, System.Action fail)
    {
        // Callbacks set before Init_JalvetixSDK has created the instance are dropped without
        // notice.
        if (_instance == null)
            return;

        _instance._callback_login_success = success;
        _instance._callback_login_fail = fail;
    }

    /// <summary>
    /// Like SetLoginCallback, this is dropped without notice when no instance exists yet.
    /// </summary>
    public static void SetChannelAccountCallback(System.Action switch_account, System.Action channel_logout)
    {
        if (_instance == null)
            return;

        _instance._callback_switch_account_success = switch_account;
        _instance._callback_channel_logout = channel_logout;
    }
    #endregion

    //----------------------------------------------------------------------------
    #region    Get UnityPlayer.currentActivity
    private static AndroidJavaObject _GetActivity()
    {
        // Returns the cached activity, so repeated calls do not cross into Java again.
        if (_Activity != null)
            return _Activity;

        // The using block releases only the UnityPlayer class handle; the activity object read
        // from it is kept in _Activity.
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            _Activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        return _Activity;
    }
    #endregion

    
    //----------------------------------------------------------------------------
    #region    Ready SDK
    public static void Init_JalvetixSDK(string game_ver, System.Action success, System.Action fail)
    {
        // A second call reuses the existing object, but it still replaces both init callbacks and
        // asks the native side to initialise again.
        if (_instance == null)
        {
            GameObject obj = new GameObject(_callback_name);
            _instance = obj.AddComponent<fcJalvetixSDK>();
            DontDestroyOnLoad(obj);
        }

        _instance._callback_init_success = success;
        _instance._callback_init_fail = fail;

        // The native method reads its arguments by position: the callback object name first, then
        // the game version.
        object[] p = new object[2] { _callback_name, game_ver};
        _GetActivity().Call("Init_JalvetixSDK", p);
    }

    public static void Login_JalvetixSDK()
    {
        // Login is ignored until Jalvetix_InitSuccess has set the ready flag.
        if (_instance == null || _instance._is_jalvetix_ready == false)
            return;

        _GetActivity().Call("Login_JalvetixSDK");
    }

    public static void Login_JalvetixSDK(string id, string pass)
    {
        if (_instance == null || _instance._is_jalvetix_ready == false)
            return;

        object[] p = new object[2] { id, pass };
        _GetActivity().Call("Login_JalvetixSDK", p);
    }

    /// <summary>
    /// Unlike login, logout only needs an instance and does not wait for the ready flag.
    /// </summary>
    public static void Logout_JalvetixSDK()
    {
        if (_instance == null)
            return;

        // The token is cleared at once, before the native side answers; Jalvetix_LogOutSuccess
        // clears it again.
        _instance._jalvetix_token = string.Empty;

        _GetActivity().Call("Logout_JalvetixSDK");
    }

    public static void SetGameRole_JalvetixSDK(int type, int role_id, string role_name, int role_lv, int zone_id, string zone_name,
                                                int balance, string party_name, int vip_lv, long role_create_time, long role_levelup_time)
    {
        if (_instance == null || _instance._is_jalvetix_ready == false)
            return;

        // Role data is sent only when the native side reports that it wants it. That check is
        // itself a native call, made on every submit.
        if (IsSubmitGameRole() == false)
            return;

        object[] p = new object[11] { type, role_id, role_name, role_lv, zone_id, zone_name, balance,
                                        party_name, vip_lv, role_create_time, role_levelup_time};
        _GetActivity().Call("SetGameRole", p);
    }

    public static void Pay_JalvetixSDK(string AccountNo, string ItemID, string ItemName, int ItemPrice, int ItemCount, string ItemDesc, string CoinName, int CoinRate,
                                        string ServerID, string RoleID, string RoleName, string RoleLv, string RoleBalance, string VipLv, string partyName)
    {
        if (_instance == null || _instance._is_jalvetix_ready == false)
            return;

        // The order of the 15 values must match the native Pay_JalvetixSDK signature; some role
        // fields are sent as strings here.
        object[] p = new object[15] {
                            AccountNo, ItemID, ItemName, ItemPrice, ItemCount, ItemDesc, CoinName, CoinRate, ServerID,
                                RoleID, RoleName, RoleLv, RoleBalance, VipLv, partyName
                        };
        _GetActivity().Call("Pay_JalvetixSDK", p);
    }

    /// <summary>
    /// Unlike the getters below, this one has no instance check, so it calls the activity even
    /// before Init_JalvetixSDK.
    /// </summary>
    public static int GetChannelCode()
    {
        return _GetActivity().Call<int>("GetChannelCode");
    }

    public static string GetChannelString()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetChannelString");
    }

    public static string GetGameID()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetGameID");
    }

    public static string GetJalvetixURL()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetJalvetixURL");
    }

    public static string GetVerURL()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetVerURL");
    }

    public static string GetVerTextName()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetVerTextName");
    }

    public static bool IsJalvetixLogin()
    {
        if(_instance == null)
            return false;

        return _GetActivity().Call<bool>("IsJalvetixLogin");
    }
    
    public static bool IsUseExit()
    {
        if (_instance == null)
            return false;

        return _GetActivity().Call<bool>("IsUseExit");
    }
    
    /// <summary>
    /// Each call replaces both exit callbacks. When the cancel argument is left null,
    /// Jalvetix_CancelExit does nothing.
    /// </summary>
    public static void Exit_JalvetixSDK(System.Action  callback_exit, System.Action callback_cancel = null)
    {
        if (_instance == null)
            return;

        _instance._callback_game_exit = callback_exit;
        _instance._callback_cancel_exit = callback_cancel;

        _GetActivity().Call("Exit_JalvetixSDK");
    }
    
    public static bool IsSubmitGameRole()
    {
        if (_instance == null)
            return false;

        return _GetActivity().Call<bool>("IsSubmitGameRole");
    }
    
    public static string GetUCID()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetUCID");
    }
    
    public static string GetNickName()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetNickName");
    }

    public static string GetUserName()
    {
        if (_instance == null)
            return string.Empty;

        return _GetActivity().Call<string>("GetUserName");
    }
    #endregion
    
    //----------------------------------------------------------------------------
    #region    Receive Send Message From Native
    #region   Receive Purchase
    public void Jalvetix_PurchaseSuccess(string value)
    {
        // The value is expected as "receiptID,projectID". The callback gets the project ID first,
        // then the receipt ID.
        string[] split = value.Split(',');
        string ReceiptID = split[0];
        string projectID = split[1];

        if(_callback_purchase_success != null)
            _callback_purchase_success(projectID, ReceiptID);
    }

    public void Jalvetix_PurchaseFail(string value)
    {
        string[] split = value.Split(',');
        string ReceiptID = split[0];
        string projectID = split[1];
        
        if(_callback_purchase_fail != null)
            _callback_purchase_fail(projectID, ReceiptID);
    }

    public void Jalvetix_OrderSuccess(string value)
    {
        string[] split = value.Split(',');
        string ReceiptID = split[0];
        string projectID = split[1];
    }
    #endregion  // Purchase

    #region   SDK 초기화
    public void Jalvetix_InitSuccess(string value)
    {
        // The flag is set before the callback runs, so a login called from inside the success
        // callback is already accepted.
        _is_jalvetix_ready = true;

        if (_callback_init_success != null)
            _callback_init_success();
    }

    public void Jalvetix_InitFail(string value)
    {
        _is_jalvetix_ready = false;

        if (_callback_init_fail != null)
            _callback_init_fail();
    }

    #endregion

    #region    Login
    public void Jalvetix_LoginSuccess(string value)
    {
        // The reply string itself becomes the token that p_jalvetix_token exposes.
        _jalvetix_token = value;

        if (_callback_login_success != null)
            _callback_login_success();
    }

    public void Jalvetix_LoginFail(string value)
    {
        _jalvetix_token = string.Empty;

        if (_callback_login_fail != null)
            _callback_login_fail();
    }

    public void Jalvetix_LogOutSuccess(string value)
    {
        _jalvetix_token = string.Empty;

        if (_callback_login_out_success != null)
            _callback_login_out_success();
    }

    /// <summary>
    /// A failed logout leaves the stored token as it was.
    /// </summary>
    public void Jalvetix_LogOutFail(string value)
    {
        if (_callback_login_out_fail != null)
            _callback_login_out_fail();
    }
    #endregion

    #region   Exit
    public void Jalvetix_GameExit(string value)
    {
        if (_callback_game_exit != null)
            _callback_game_exit();
    }

    public void Jalvetix_CancelExit(string value)
    {
        if (_callback_cancel_exit != null)
            _callback_cancel_exit();
    }
    #endregion

    #region   Logout, Switch
    public void Jalvetix_ChannelLogout(string value)
    {
        _jalvetix_token = string.Empty;

        if (_callback_channel_logout != null)
            _callback_channel_logout();
    }

    public void Jalvetix_SwitchAccount(string value)
    {
        // An account switch stores its value as the token, just as a login does, but it runs the
        // switch callback rather than the login one.
        _jalvetix_token = value;

        if (_callback_switch_account_success != null)
            _callback_switch_account_success();
    }
    #endregion
    #endregion

    //----------------------------------------------------------------------------
    #region    REQ Jalvetix Product List
    public static void ReqJalvetixProfuctList()
    {
        ReqJalvetixProductList req = new ReqJalvetixProductList();
        // The handler captures req so it can read the parsed list once the response arrives. Only
        // a success overwrites _lst_product.
        req.Responded += (bool success) =>
        {
            if (success == true)
            {
                _lst_product = req._lst_product;
            }
            else
            {
            }
        };
        req.ExceptionOccurred += (string msg) =>
        {
        };
        fcSingleton<WebApi>.Instance.Request(req);
    }
    #endregion
}
