// Stand-in for the game's Java plug-in com.valrelio.unitygcmplugin.UnityAlarmRegister (local alarms): holds the alarms it is given.
using System.Collections.Generic;

namespace com.valrelio.unitygcmplugin
{
    public class UnityAlarmRegister
    {
        public class Alarm
        {
            public int Time;
            public int RepeatSeconds;
            public string Title;
            public string Ticker;
            public string Text;
        }

        public static readonly List<Alarm> Alarms = new List<Alarm>();

        public static void SetAlarm(int time, string title, string ticker, string text)
        {
            Alarms.Add(new Alarm { Time = time, Title = title, Ticker = ticker, Text = text });
        }

        public static void SetAlarm_Repeat(int time, int repeatSeconds, string title, string ticker, string text)
        {
            Alarms.Add(new Alarm { Time = time, RepeatSeconds = repeatSeconds, Title = title, Ticker = ticker, Text = text });
        }

        public static void releaseAlarm()
        {
            Alarms.Clear();
        }
    }
}
