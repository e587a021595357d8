using System;

public static class DateManager
{
    public static int DayOfYear()
    {
        return DateTime.UtcNow.DayOfYear;
    }

    // Calendar days from a UTC date until today.
    public static int DaysSince(DateTime past)
    {
        return (DateTime.UtcNow.Date - past.Date).Days;
    }

    // next: the start of the next day on the player's clock, as SaveDailyBonusCollection stores it.
    public static bool HasDayAdvanced(DateTime next)
    {
        return UnbiasedTime.Instance.Now() >= next;
    }

    public static TimeSpan RemainingTime(DateTime targetUtc)
    {
        TimeSpan remaining = targetUtc - DateTime.UtcNow;
        return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
    }
}
