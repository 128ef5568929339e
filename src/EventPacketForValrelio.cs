/*
 * Fetches upcoming events for one world and rebuilds them as a tree: each Event owns schedule
 * values and Compositions, and each Composition owns Conditions and Rewards. Deserialize walks the
 * response depth-first. It adds a parent before parsing its children, then reaches that parent
 * again through the last index of its list, so children land on the object just added. Every key
 * read inside the loops is required. A missing one throws KeyNotFoundException and leaves the
 * events already added in Events. The path carries a fixed CN nation segment rather than a
 * parameter.
 */
using System;
using System.Collections.Generic;

public abstract class WebApiValrelioEvent : WebApiPacket
{
    public static string BaseUrlAddress { get; set; }
    protected WebApiValrelioEvent(MethodType method, string path) : base(method, BaseUrlAddress, path) {}
}

public class RelayGetEventsComing : WebApiValrelioEvent
{
    public List<Event> Events =new List<Event>();

    public RelayGetEventsComing(short worldNo) : base(MethodType.GET, "/api/v1/angelstone/events/worlds/" + worldNo.ToString() + "/nations/CN/coming") { }
 
    public override void Deserialize(Dictionary<string, object> data)
    {
        // events is read through the indexer, so a response without it throws instead of leaving
        // Events empty.
        List<object> events = (List<object>) data["events"];

        foreach (var event_obj in events)
        {
            Dictionary<string, object> json_event = (Dictionary<string, object>)event_obj;

            int no = Convert.ToInt32(json_event["no"]);
            DateTime notice_start_time = Convert.ToDateTime(json_event["notice_start_time"]);
            DateTime notice_end_time = Convert.ToDateTime(json_event["notice_end_time"]);
            DateTime period_start_time = Convert.ToDateTime(json_event["period_start_time"]);
            DateTime period_end_time = Convert.ToDateTime(json_event["period_end_time"]);

            // The short is cast to the enum with no range check: 0 Once, 1 Daily, 2 Weekly, 3
            // Monthly. Any other number yields an unnamed enum value rather than an exception.
            Event.ScheduleType schedule_type =
                (Event.ScheduleType) Convert.ToInt16(json_event["schedule_type"]);

            short apply_start_hour = Convert.ToInt16(json_event["apply_start_hour"]);
            short apply_start_minute = Convert.ToInt16(json_event["apply_start_minute"]);
            int apply_time_minutes = Convert.ToInt32(json_event["apply_time_minutes"]);

            // The event is added before its schedule values and compositions are parsed, and
            // Events[Events.Count - 1] below refers back to it.
            Events.Add( 
                new Event(
                        no,
                        notice_start_time, 
                        notice_end_time,
                        period_start_time,
                        period_end_time, 
                        schedule_type,
                        apply_start_hour,
                        apply_start_minute,
                        apply_time_minutes
                )
            );

            List<object> schedule_values = (List<object>) json_event["schedule_values"];

            foreach (var schedule_value in schedule_values)
            {
                // Each value is narrowed to short, and a number outside the short range throws
                // OverflowException.
                Events[Events.Count - 1].ScheduleValues.Add(
                    Convert.ToInt16(schedule_value)
                );
            }

            List<object> compositions = (List<object>) json_event["compositions"];

            foreach (var composition_obj in compositions)
            {
                Dictionary<string, object> json_composition = (Dictionary<string, object>) composition_obj;

                int composition_no = Convert.ToInt32(json_composition["no"]);
                short composition_type = Convert.ToInt16(json_composition["type"]);

                Events[Events.Count - 1].Compositions.Add(
                    new Event.Composition(
                        composition_no,
                        composition_type
                    )
                );

                List<object> conditions = (List<object>) json_composition["conditions"];

                foreach(var condition_obj in conditions)
                {
                    Dictionary<string, object> json_condition = (Dictionary<string, object>) condition_obj;

                    short cond_type = Convert.ToInt16(json_condition["type"]);
                    int cond_value = Convert.ToInt32(json_condition["value"]);

                    // Events[Events.Count - 1] is the current event, and its last Composition is
                    // the one added just above. This is how each condition attaches to its own
                    // composition.
                    Events[Events.Count - 1].
                        Compositions[Events[Events.Count - 1].Compositions.Count - 1].Conditions.Add(
                            new Event.Composition.Condition(
                                cond_type,
                                cond_value
                            )
                    );
                }

                List<object> rewards = (List<object>) json_composition["rewards"];
                
                foreach(var reward_obj in rewards)
                {
                    Dictionary<string, object> json_reward = (Dictionary<string, object>) reward_obj;

                    short reward_type = Convert.ToInt16(json_reward["type"]);
                    int reward_val1 = Convert.ToInt32(json_reward["value1"]);
                    int reward_val2 = Convert.ToInt32(json_reward["value2"]);
                    int count = Convert.ToInt32(json_reward["count"]);

                    // Rewards attach to the same last composition. value1, value2 and count are
                    // stored as given, with no checks.
                    Events[Events.Count - 1].
                        Compositions[Events[Events.Count - 1].Compositions.Count - 1].Rewards.Add(
                            new Event.Composition.Reward(
                                reward_type,
                                reward_val1,
                                reward_val2,
                                count
                            )
                    );
                }
            }
        }
    }

    /// <summary>
    /// Holds one parsed event. Every property has a private setter, so outside code cannot reassign
    /// the lists. Deserialize still fills them through Add after the constructor creates them
    /// empty.
    /// </summary>
    public class Event
    {
        public Event(long no, DateTime noticeStartTime, DateTime noticeEndTime, DateTime periodStartTime, DateTime periodEndTime, ScheduleType schedule, short applyStartHour, short applyStartMinute, int applyTimeMinutes)
        {
            No = no;
            NoticeStartTime = noticeStartTime;
            NoticeEndTime = noticeEndTime;
            PeriodStartTime = periodStartTime;
            PeriodEndTime = periodEndTime;
            Schedule = schedule;
            ScheduleValues = new List<short>();
            ApplyStartHour = applyStartHour;
            ApplyStartMinute = applyStartMinute;
            ApplyTimeMinutes = applyTimeMinutes;

            Compositions = new List<Composition>();
        }

        public long No { get; private set; }
        public DateTime NoticeStartTime { get; private set; }
        public DateTime NoticeEndTime { get; private set; }
        public DateTime PeriodStartTime { get; private set; }
        public DateTime PeriodEndTime { get; private set; }
        public ScheduleType Schedule { get; private set; }
        public List<short> ScheduleValues { get; private set; }
        public short ApplyStartHour { get; private set; }
        public short ApplyStartMinute { get; private set; }
        public int ApplyTimeMinutes { get; private set; }

        public List<Composition> Compositions { get; private set; }

        public enum ScheduleType
        {
            Once,
            Daily,
            Weekly,
            Monthly
        }

        /// <summary>
        /// Pairs the Conditions and Rewards read from one composition object. Both lists start
        /// empty and are filled by Deserialize.
        /// </summary>
        public class Composition
        {
            public Composition(int no, short type)
            {
                No = no;
                Type = type;
                Conditions = new List<Condition>();
                Rewards = new List<Reward>();
            }

            public int No { get; private set; }
            public short Type { get; private set; }

            public List<Condition> Conditions { get; private set; }
            public List<Reward> Rewards { get; private set; }

            public class Condition
            {
                public Condition(short type, int value)
                {
                    Type = type;
                    Value = value;
                }

                public short Type { get; private set; }
                public int Value { get; private set; }
            }

            public class Reward
            {
                public Reward(short type, int value1, int value2, int count)
                {
                    Type = type;
                    Value1 = value1;
                    Value2 = value2;
                    Count = count;
                }
                public short Type { get; private set; }
                public int Value1 { get; private set; }
                public int Value2 { get; private set; }
                public int Count { get; private set; }
            }
        }
    }
}
