/*
 * Whole days since the Unix epoch, measured against local time from DateTime.Now and truncated by
 * the int cast.
 */
using UnityEngine;
using System;

public class TimeUtil
{
	public static int GetTimeSpanDays()
    {
		DateTime Date1 = new DateTime(1970, 1, 1);
		DateTime Date2 = DateTime.Now;
		TimeSpan time1 = new TimeSpan(Date1.Ticks);
		TimeSpan time2 = new TimeSpan(Date2.Ticks);
		return (int)time2.Subtract(time1).TotalDays;
	}
}
