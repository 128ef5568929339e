// Stand-in for the game's Android activity (UnityPlayer.currentActivity): the sign-in and billing SDK calls of fcJalvetixSDK and the package calls of fcGetPhoneStatus.
using System.Collections.Generic;
using android.content.pm;
using StandIn;

namespace com.unity3d.player
{
    public class UnityPlayerActivity
    {
        public const string PackageName = "com.valrelio.angelstone";
        public const int ChannelCode = 1;
        public const string ChannelString = "Valrelio";
        public const string GameID = "1";

        // Billing answers a failed (unpaid) purchase unless a test sets this.
        public static bool PayAnswersPaid = false;

        readonly PackageManager _packageManager = new PackageManager();
        readonly android.view.Window _window = new android.view.Window();

        string _callbackObject;
        string _gameVersion;
        bool _loggedIn;
        string _account = string.Empty;
        int _orderCount;

        // The role data of the last SetGameRole call.
        public object[] GameRole { get; private set; }

        // The arguments of each Pay_JalvetixSDK call, in order.
        public List<object[]> Payments { get; private set; }

        public UnityPlayerActivity()
        {
            Payments = new List<object[]>();
        }

        public string getPackageName()
        {
            return PackageName;
        }

        public PackageManager getPackageManager()
        {
            return _packageManager;
        }

        public android.view.Window getWindow()
        {
            return _window;
        }

        // ---- sign-in SDK ----

        public void Init_JalvetixSDK(string callbackObject, string gameVersion)
        {
            _callbackObject = callbackObject;
            _gameVersion = gameVersion;
            Send("Jalvetix_InitSuccess", string.Empty);
        }

        // Signs in the account of the setting STANDIN_ACCOUNT; the token is the account name.
        public void Login_JalvetixSDK()
        {
            LogIn(StandinSettings.Account);
        }

        // Signs in the account typed in; any password is accepted.
        public void Login_JalvetixSDK(string id, string password)
        {
            LogIn(id);
        }

        public void Logout_JalvetixSDK()
        {
            _loggedIn = false;
            _account = string.Empty;
            Send("Jalvetix_LogOutSuccess", string.Empty);
        }

        public bool IsJalvetixLogin()
        {
            return _loggedIn;
        }

        public string GetUCID()
        {
            return _account;
        }

        public string GetNickName()
        {
            return _account;
        }

        public string GetUserName()
        {
            return _account;
        }

        public int GetChannelCode()
        {
            return ChannelCode;
        }

        public string GetChannelString()
        {
            return ChannelString;
        }

        public string GetGameID()
        {
            return GameID;
        }

        // Auth base of the servers' stand-in; the game appends paths that start with '/'.
        public string GetJalvetixURL()
        {
            return StandinSettings.HttpBase;
        }

        // Root of the download server; the game appends file names to it.
        public string GetVerURL()
        {
            return StandinSettings.HttpBase + "/";
        }

        public string GetVerTextName()
        {
            return "version.txt";
        }

        public bool IsSubmitGameRole()
        {
            return true;
        }

        public void SetGameRole(int type, int roleId, string roleName, int roleLevel, int zoneId, string zoneName,
                                int balance, string partyName, int vipLevel, long roleCreateTime, long roleLevelUpTime)
        {
            GameRole = new object[] { type, roleId, roleName, roleLevel, zoneId, zoneName, balance, partyName, vipLevel, roleCreateTime, roleLevelUpTime };
        }

        // The SDK has no exit dialog of its own, so the game asks itself.
        public bool IsUseExit()
        {
            return false;
        }

        public void Exit_JalvetixSDK()
        {
            Send("Jalvetix_GameExit", string.Empty);
        }

        // ---- billing ----

        // Answers "receipt,product" (the receipt is the order number: the game reads it as a number) through Jalvetix_PurchaseFail, or Jalvetix_PurchaseSuccess when PayAnswersPaid is set.
        public void Pay_JalvetixSDK(string accountNo, string itemId, string itemName, int itemPrice, int itemCount, string itemDesc,
                                    string coinName, int coinRate, string serverId, string roleId, string roleName, string roleLevel,
                                    string roleBalance, string vipLevel, string partyName)
        {
            Payments.Add(new object[] { accountNo, itemId, itemName, itemPrice, itemCount, itemDesc, coinName, coinRate,
                                        serverId, roleId, roleName, roleLevel, roleBalance, vipLevel, partyName });

            _orderCount++;
            string receipt = _orderCount.ToString();
            Send(PayAnswersPaid ? "Jalvetix_PurchaseSuccess" : "Jalvetix_PurchaseFail", receipt + "," + itemId);
        }

        void LogIn(string account)
        {
            _account = account;
            _loggedIn = true;
            Send("Jalvetix_LoginSuccess", account);
        }

        void Send(string method, string message)
        {
            UnityPlayer.UnitySendMessage(_callbackObject, method, message);
        }
    }
}
