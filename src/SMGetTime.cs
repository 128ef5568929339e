/*
 * Reads server time from the same system time path as RelayGetTime, but through the server manager
 * base address, and stores the same eight values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SMGetTime : WebApiValrelioServerManagerPacket
{
	public SMGetTime() : base (WebApiPacket.MethodType.GET, "/api/v1/system/time") {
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

	public override void Deserialize( Dictionary<string, object> data )
	{
		Year = Convert.ToInt32 (data ["year"]);
		Month = Convert.ToInt32 (data ["month"]);
		Day = Convert.ToInt32 (data ["day"]);
		Hour = Convert.ToInt32 (data ["hour"]);
		Minute = Convert.ToInt32 (data ["minute"]);
		Second = Convert.ToInt32 (data ["second"]);
		Offset = Convert.ToInt32 (data ["offset"]);
		// The DateTime is not rebuilt from Year through Second or shifted by Offset, so each value
		// is kept as it was sent.
		DateTime = Convert.ToDateTime (data ["date_time"]);
	}
}
