using System;

/// <summary>
/// Time helpers. Formats are tokens joined by '/': "dd", "hh", "mm", "ss" (and "tt" = hundredths
/// for calculatingTimeMiliSecond); the first token takes all the larger units.
/// </summary>
public static class Timer
{
    public static long CurrentTimeSeconds
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    /// <summary>
    /// Whole seconds passed since the given DateTime ticks.
    /// </summary>
    public static long calculatingTimePass(long ticks)
    {
        return (DateTime.Now.Ticks - ticks) / TimeSpan.TicksPerSecond;
    }

    public static string calculatingTimeDisplay(long seconds, string format, string a = "", string b = "", string c = "")
    {
        return display(seconds * 100, format);
    }

    public static string calculatingTimeMiliSecond(int miliSecond, string format, string a, string b, string c)
    {
        return display(miliSecond / 10, format);
    }

    static string display(long hundredths, string format)
    {
        if (hundredths < 0)
            hundredths = 0;
        string[] tokens = format.Split('/');
        long[] units = new long[tokens.Length];
        long rest = hundredths;
        // Smallest unit first, so the first token keeps whatever is left.
        for (int i = tokens.Length - 1; i >= 0; i--)
        {
            long size = unitSize(tokens[i]);
            units[i] = i == 0 ? rest / size : (rest / size) % (unitSize(tokens[i - 1]) / size);
            rest -= units[i] * size;
        }
        string[] parts = new string[tokens.Length];
        for (int i = 0; i < tokens.Length; i++)
            parts[i] = units[i].ToString("00");
        return string.Join(":", parts);
    }

    static long unitSize(string token)
    {
        switch (token)
        {
            case "dd": return 8640000;
            case "hh": return 360000;
            case "mm": return 6000;
            case "ss": return 100;
        }
        return 1;
    }

    /// <summary>
    /// How long ago, for a player seen that many seconds ago.
    /// </summary>
    public static string getTimeDisplay(long seconds)
    {
        if (seconds >= 86400)
            return seconds / 86400 + " days";
        if (seconds >= 3600)
            return seconds / 3600 + " hours";
        return seconds / 60 + " minutes";
    }

    /// <summary>
    /// A unix time in seconds as local date text.
    /// </summary>
    public static string getTimeDisplay2(long seconds, string format)
    {
        return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime.ToString(format);
    }
}
