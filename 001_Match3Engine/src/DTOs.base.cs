/*
 * Plain field holders for special-event data: one event's identity, bundle, time window and
 * priority, plus a calendar day whose events array lists entries with start time and duration.
 */
using System;

public class EventPostData
{
	public bool ts;
}

[Serializable]
public class SpecialEventDTO
{
	public string id;
	public string type;
	public string bundleName;
	public int minm3;
	public int maxm3;
	public long start;
	public long end;
	public int priority;
	public string customData;
}

[Serializable]
public class SpecialEventsCalendarDTO
{
	public string date;
	public string dayOfWeek;
	public int dayOfWeekN;
	public SpecailEventsCalendarDTOData[] events;
}

public class SpecailEventsCalendarDTOData
{
	public string id;
	public string timeStart;
	public int duration;
	public long gStartTime;
	public long gEndtime;
}
