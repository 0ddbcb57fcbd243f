/*
 * Returns Unix seconds from the UTC clock, and milliseconds as a float since a fixed UTC start. It
 * also returns buckets of Unix time that change once an hour or once every ten seconds, so
 * readings taken within the same bucket give the same seed.
 */
using UnityEngine;
using System;

public static class TimeHelper  {

	public static int GetUnixTime()
	{
		DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		int time = (int)(DateTime.UtcNow - startTime).TotalSeconds;
		return time;
	}

	public static float GetSeed()
	{
		DateTime startTime = new DateTime(2017, 10, 1, 0, 0, 0, DateTimeKind.Utc);
		float milliseconds = (float)(DateTime.UtcNow - startTime).TotalMilliseconds;
		return milliseconds;
	}

	public static int GetOneHourSyncSeed()
	{
		var time = GetUnixTime ();
		// For example, a Unix time of 7205 gives 2 here and 720 in GetTenSecondsSyncSeed.
		return time / 3600;
	}

	public static int GetTenSecondsSyncSeed()
	{
		var time = GetUnixTime ();
		return time / 10;
	}
}
