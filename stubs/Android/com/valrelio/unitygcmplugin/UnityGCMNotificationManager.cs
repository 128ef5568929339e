// Stand-in for the game's Java plug-in com.valrelio.unitygcmplugin.UnityGCMNotificationManager (clears shown notifications; none are shown here).
namespace com.valrelio.unitygcmplugin
{
    public class UnityGCMNotificationManager
    {
        public static void clearAllNotifications()
        {
        }
    }
}
