/*
 * Converts between DateTime and whole seconds since the Unix epoch in UTC.
 */
using System;
using UnityEngine;

public static class TimeStamp{

    static DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int ToEpochTime(this DateTime dateTime)
    {
        // DateTime subtraction ignores Kind, so a local time is counted as if it were UTC.
        // Fractional seconds are truncated.
        return (int)(dateTime - EPOCH).TotalSeconds;
    }

    public static DateTime FromEpochTime(int epochSeconds)
    {
        return EPOCH.AddSeconds(epochSeconds);
    }

    public static DateTime FromEpochTime(string epochSeconds)
    {
        // The string is parsed with the current culture and may hold fractional seconds.
        return EPOCH.AddSeconds(double.Parse(epochSeconds));
    }

    /// <summary>
    /// Returns current time in epoch seconds
    /// </summary>
    public static int NowFromEpoch
    {
        get { return (DateTime.UtcNow).ToEpochTime(); }
    }
}
