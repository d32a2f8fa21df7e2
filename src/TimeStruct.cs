using System;

/// <summary>
/// A countdown in seconds with the tick stamp of its last update. Subtracting the seconds passed
/// (Timer.calculatingTimePass(timeNow)) moves the stamp on by the same amount.
/// </summary>
public struct TimeStruct
{
    public long time;
    public long timeNow;

    public static implicit operator TimeStruct(long seconds)
    {
        TimeStruct t;
        t.time = seconds;
        t.timeNow = DateTime.Now.Ticks;
        return t;
    }

    public static implicit operator long(TimeStruct t)
    {
        return t.time;
    }

    public static TimeStruct operator -(TimeStruct t, long seconds)
    {
        t.time -= seconds;
        t.timeNow += seconds * TimeSpan.TicksPerSecond;
        return t;
    }
}
