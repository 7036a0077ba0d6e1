/*
 * Converts between Unix seconds and DateTime and formats durations as clock strings. Server time
 * is kept as an offset: SetDeltaTime stores the gap between a server timestamp and
 * Time.realtimeSinceStartup, and ServerUnixTime adds that gap back to the current realtime. Server
 * time therefore advances locally without further server calls.
 */
using System;
using UnityEngine;

public class TimeTool
{
    private static double deltaTime = 0f;
    public static bool Inited = false;

    public static DateTime ServerDateTime
    {
        get
        {
            return UnixTimeStampToDateTime(ServerUnixTime);
        }

    }

    public static double ServerUnixTime
    {
        get
        {
            return GetLocalServerTime();
        }
    }

    public static double GetLocalServerTime()
    {
        // Before SetDeltaTime runs, the offset is 0, so this returns seconds since startup rather
        // than a Unix time. Check Inited before relying on it.
        return deltaTime + Time.realtimeSinceStartup;
    }

    public static void SetDeltaTime(double serverUnixTime)
    {
        // For example, a server time of 1000000 received 12.5 seconds after startup stores
        // 999987.5.
        deltaTime = serverUnixTime - Time.realtimeSinceStartup;
        Inited = true;
    }


    public static DateTime UnixTimeStampToDateTime(string t)
    {
        try
        {
            return UnixTimeStampToDateTime(double.Parse(t));
        }
        catch
        {
            Debug.Log("UnixTimeStampToDateTime error:" + t);
            // Any parse failure falls back to the local current time instead of throwing.
            return DateTime.Now;
        }

    }

    public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        startTime = startTime.AddSeconds(unixTimeStamp).ToLocalTime();
        return startTime;
    }

    public static double DateTimeToUnixTimestamp(DateTime dateTime)
    {
        // The epoch is converted to local time here, which matches the ToLocalTime step in the
        // conversion above.
        TimeSpan ts = dateTime - new DateTime(1970, 1, 1).ToLocalTime();
        return ts.TotalSeconds;
    }

    public static string SecondToTimeModel(int second, bool hasHou = true)
    {
        if (hasHou)
        {
            // For example, 3725 seconds gives 3725/3600 = 1 hour, 125/60 = 2 minutes and 5
            // seconds, so the result is "01:02:05".
            return (second / 3600).ToString("d2") + ":" + ((second % 3600) / 60).ToString("d2") + ":" + (second % 60).ToString("d2");
        }
        else
        {
            return ((second % 3600) / 60).ToString("d2") + ":" + (second % 60).ToString("d2");
        }

    }

    public static string SecondToTimeModelByOther(int second)
    {
        if ((second / 3600) > 0)
        {
            return (second / 3600).ToString("d2") + ":" + ((second % 3600) / 60).ToString("d2") + ":" + (second % 60).ToString("d2");
        }
        else
        {
            // Below one hour the total minutes are shown, so 125 seconds gives "02:05".
            return (second / 60).ToString("d2") + ":" + (second % 60).ToString("d2");
        }

    }

    public static string MilliSecondToTimeModel(int milliSecond)
    {
        // The last field is milliseconds padded to two digits, so 61005 gives "01:01:05".
        return (milliSecond / 60000).ToString("d2") + ":" + ((milliSecond % 60000) / 1000).ToString("d2") + ":" + (milliSecond % 1000).ToString("d2");
    }

    public static long GetCurrentTimeUnix()
    {
        long unix = 0;
        unix = (long)(DateTime.Now - System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
        return unix;
    }

    public static double GetZeroTimeUnix()
    {
        double unix = 0;
        unix = (DateTime.Now.Date - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
        return unix;
    }

    public static string CurrentDateFromUtcTime(double utcTime)
    {
        DateTime dtTime = UnixTimeStampToDateTime(utcTime);
        return dtTime.Day + "/" + dtTime.Month;
    }

    /// <summary>
    /// Get current tick count.
    /// </summary>
    public static int TickCount { get { return System.Environment.TickCount & int.MaxValue; } }
}
