/*
 * Static helpers that forward alarm requests to fcGCM. They take text before title and ticker, but
 * pass it after them. Clearing also resets the badge count to zero.
 */
using UnityEngine;

public class fcMessageAlarm : MonoBehaviour
{
    public static void SetAlarm(int time_second, string text, string title, string ticker)
    {
        fcGCM.SetAlarm(time_second, title, ticker, text);
    }

    public static void SetAlarm_Repeat(int time_second, string text, string title, string ticker)
    {
        fcGCM.SetAlarm_Repeat(time_second, 86400, title, ticker, text);
    }

    public static void ClearAlarm()
    {
        fcGCM.BadgeCount(0);
        fcGCM.ClearAlarm();
    }
}
