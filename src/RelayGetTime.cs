/*
 * Reads server time from the system time path as separate date and time parts, an offset and a
 * full DateTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RelayGetTime : WebApiValrelioRelay
{
	public RelayGetTime () : base (WebApiPacket.MethodType.GET, "/api/v1/system/time")
	{
	}

	public int Year {
		get;
		private set;
	}
	
	public int Month {
		get;
		private set;
	}

	public int Day {
		get;
		private set;
	}

	public int Hour {
		get;
		private set;
	}

	public int Minute {
		get;
		private set;
	}

	public int Second {
		get;
		private set;
	}
	
	public int Offset {
		get;
		private set;
	}

	public DateTime DateTime {
		get;
		private set;
	}
	
	public override void Deserialize (Dictionary<string, object> data)
	{
		Year = Convert.ToInt32 (data ["year"]);
		Month = Convert.ToInt32 (data ["month"]);
		Day = Convert.ToInt32 (data ["day"]);
		Hour = Convert.ToInt32 (data ["hour"]);
		Minute = Convert.ToInt32 (data ["minute"]);
		Second = Convert.ToInt32 (data ["second"]);
		Offset = Convert.ToInt32 (data ["offset"]);
		// DateTime is parsed apart from Year through Second, so the two forms are not checked
		// against each other. A string value is parsed with the current culture's rules.
		DateTime = Convert.ToDateTime (data ["date_time"]);
	}
}
