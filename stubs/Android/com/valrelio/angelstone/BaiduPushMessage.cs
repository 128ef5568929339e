// Stand-in for the game's Java plug-in com.valrelio.angelstone.BaiduPushMessage (push registration): holds what it is given, registers nothing.
namespace com.valrelio.angelstone
{
    public class BaiduPushMessage
    {
        public static object Activity { get; private set; }
        public static string ApiKey { get; private set; }

        public static void InitPushMessage(object activity, string apiKey)
        {
            Activity = activity;
            ApiKey = apiKey;
        }

        // No push service here, so there is no registration and these ids stay empty.
        public static string GetUserID()
        {
            return string.Empty;
        }

        public static string GetChannelID()
        {
            return string.Empty;
        }

        public static string GetRequestID()
        {
            return string.Empty;
        }
    }
}
