// Stand-in for the game's Java plug-in com.valrelio.unitygcmplugin.UnityGCMRegister (push registration): holds what it is given, registers nothing.
namespace com.valrelio.unitygcmplugin
{
    public class UnityGCMRegister
    {
        static string _senderIds;
        static bool _registeredOnServer;
        static long _registerOnServerLifespan;
        static bool _notificationsEnabled = true;

        public static string SenderIds { get { return _senderIds; } }
        public static bool NotificationsEnabled { get { return _notificationsEnabled; } }

        // No push service here: the sender ids are kept, but no registration id ever arrives.
        public static void register(string senderIds)
        {
            _senderIds = senderIds;
        }

        public static void unregister()
        {
            _senderIds = null;
        }

        public static bool isRegistered()
        {
            return false;
        }

        public static string getRegistrationId()
        {
            return string.Empty;
        }

        public static void setRegisteredOnServer(bool isRegistered)
        {
            _registeredOnServer = isRegistered;
        }

        public static bool isRegisteredOnServer()
        {
            return _registeredOnServer;
        }

        public static void setRegisterOnServerLifespan(long lifespan)
        {
            _registerOnServerLifespan = lifespan;
        }

        public static long getRegisterOnServerLifespan()
        {
            return _registerOnServerLifespan;
        }

        public static void setNotificationsEnabled(bool enabled)
        {
            _notificationsEnabled = enabled;
        }
    }
}
