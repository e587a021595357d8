// Stand-in for Unbiased Time: the device's clock.
using System;

public class UnbiasedTime
{
    private static readonly UnbiasedTime instance = new UnbiasedTime();

    public static UnbiasedTime Instance
    {
        get { return instance; }
    }

    public DateTime Now()
    {
        // This is the plain device clock, unlike Unbiased Time, which corrects for changes to it.
        return DateTime.Now;
    }
}
