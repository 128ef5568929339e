// Stand-in for Unity's Java class com.unity3d.player.UnityPlayer (currentActivity and UnitySendMessage).
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        // As on the device: the active GameObject with that name gets the message.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(gameObjectName);
            if (target == null)
            {
                Debug.Log("UnitySendMessage: no active GameObject named " + gameObjectName);
                return;
            }
            target.SendMessage(methodName, message);
        }
    }
}
