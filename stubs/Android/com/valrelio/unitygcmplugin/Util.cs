// Stand-in for the game's Java plug-in com.valrelio.unitygcmplugin.Util (toast, icon badge): holds what it is given.
using UnityEngine;

namespace com.valrelio.unitygcmplugin
{
    public class Util
    {
        public static int BadgeCount { get; private set; }

        // A toast is a short text on screen; here it goes to the log.
        public static void showToast(string message)
        {
            Debug.Log("Toast: " + message);
        }

        public static void updateIconBadgeCount(object activity, int count)
        {
            BadgeCount = count;
        }
    }
}
