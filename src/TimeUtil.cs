using System;

/// <summary>
/// Date helpers for the weekly season. A week runs from Monday 00:00:00 to Sunday 23:59:59 local
/// time. Unix times are whole seconds since 1970-01-01 00:00:00 UTC; a DateTime whose Kind is not
/// Utc is read as local time (Convert.ToDateTime and DateTime.Now give such values).
/// </summary>
public static class TimeUtil
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The local time now.
    /// </summary>
    public static DateTime GetNowDateTime()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// The Unix time now in seconds.
    /// </summary>
    public static int GetNowUnixTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Seconds from the Unix epoch to the given time; a local or unspecified time is converted
    /// with the local offset of that date. For example, Monday 00:00:00 of a week gives the
    /// lowest timestamp of that week.
    /// </summary>
    public static int DateTime2Unix(DateTime time)
    {
        DateTime utc = time.Kind == DateTimeKind.Utc ? time : time.ToUniversalTime();
        return (int)Math.Floor((utc - UnixEpoch).TotalSeconds);
    }

    /// <summary>
    /// The local time of a Unix timestamp in seconds.
    /// </summary>
    public static DateTime Unix2DateTime(long unixTime)
    {
        return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
    }

    /// <summary>
    /// Monday 00:00:00 of the current week.
    /// </summary>
    public static DateTime GetCurrentMonday()
    {
        return GetCurrentMonday(GetNowDateTime());
    }

    /// <summary>
    /// Monday 00:00:00 of the week that holds day. Sunday belongs to the week that began six days
    /// before it, so both Monday 2024-06-03 and Sunday 2024-06-09 give 2024-06-03.
    /// </summary>
    public static DateTime GetCurrentMonday(DateTime day)
    {
        // DayOfWeek counts Sunday as 0; shifting by 6 mod 7 makes Monday 0 and Sunday 6.
        int daysSinceMonday = ((int)day.DayOfWeek + 6) % 7;
        return day.Date.AddDays(-daysSinceMonday);
    }

    /// <summary>
    /// Sunday 00:00:00 of the current week, the last day of the season week.
    /// </summary>
    public static DateTime GetCurrentSunday()
    {
        return GetCurrentSunday(GetNowDateTime());
    }

    /// <summary>
    /// Sunday 00:00:00 of the week that holds day (its Monday plus six days).
    /// </summary>
    public static DateTime GetCurrentSunday(DateTime day)
    {
        return GetCurrentMonday(day).AddDays(6);
    }

    /// <summary>
    /// Whether a Unix timestamp, given as a decimal string (as the saved play time is), falls on
    /// today's local date. A string that is not a number is never today.
    /// </summary>
    public static bool isToday(string unixTime)
    {
        return isToday(unixTime, GetNowDateTime());
    }

    /// <summary>
    /// Whether a Unix timestamp string falls on the local date of now.
    /// </summary>
    public static bool isToday(string unixTime, DateTime now)
    {
        long seconds;
        if (!long.TryParse(unixTime, out seconds))
        {
            return false;
        }
        return Unix2DateTime(seconds).Date == now.Date;
    }

    /// <summary>
    /// The time from start to end in the unit named by part: "day", "hour", "minute", "second" or
    /// "millisecond" (case ignored), with its fraction, negative when end is earlier. Callers
    /// truncate it, so Monday 00:00 to Wednesday 13:00 counts 2 days.
    /// </summary>
    public static double GetDateDiff(string part, DateTime start, DateTime end)
    {
        TimeSpan span = end - start;
        switch ((part ?? "").ToLowerInvariant())
        {
            case "day":
                return span.TotalDays;
            case "hour":
                return span.TotalHours;
            case "minute":
                return span.TotalMinutes;
            case "second":
                return span.TotalSeconds;
            case "millisecond":
                return span.TotalMilliseconds;
            default:
                throw new ArgumentException("unknown date part: " + part, "part");
        }
    }
}
