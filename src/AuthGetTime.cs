/*
 * GETs the system time endpoint and copies year, month, day, hour, minute, second and offset into
 * integer properties, with date_time converted to DateTime. Each key is read with the indexer, so
 * a missing key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

public class AuthGetTime : WebApiValrelioAuth
{
	public int Year { get; private set; }

	public int Month { get; private set; }

	public int Day { get; private set; }

	public int Hour { get; private set; }

	public int Minute { get; private set; }

	public int Second { get; private set; }

	public int Offset { get; private set; }

	public DateTime DateTime { get; private set; }

	public AuthGetTime() : base(MethodType.GET, "/api/v1/system/time")
    {
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        Year = Convert.ToInt32(data["year"]);
        Month = Convert.ToInt32(data["month"]);
        Day = Convert.ToInt32(data["day"]);
        Hour = Convert.ToInt32(data["hour"]);
        Minute = Convert.ToInt32(data["minute"]);
        Second = Convert.ToInt32(data["second"]);
        Offset = Convert.ToInt32(data["offset"]);
        // Offset is stored on its own and is not applied to DateTime by this method.
        DateTime = Convert.ToDateTime(data["date_time"]);
    }
}
