/// <summary>
/// Formats a number of seconds as clock-style text and inserts thousands separators into integers.
/// </summary>
public static class MathHelper
{

    /// <summary>
    /// Gets the time string in the format [m]' [s]"
    /// </summary>
    public static string GetTimeString(float totalSeconds)
    {
        int hours = 0;
        int minutes = 0;
        int seconds = 0;

        // Fractions are truncated: 3725.9 seconds splits into 1 hour, 2 minutes and 5 seconds,
        // formatted as 1:02':05".
        if (totalSeconds >= 3600)
        {
            hours = (int)(totalSeconds / 3600);
            totalSeconds %= 3600;
        }

        if (totalSeconds >= 60)
        {
            minutes = (int)(totalSeconds / 60);
            totalSeconds %= 60;
        }

        seconds = (int)totalSeconds;

        if (hours > 0)
            return string.Format("{0}:{1:00}':{2:00}\"", hours, minutes, seconds);
        // Under an hour, 125 seconds gives 02':05". Under a minute, only the seconds show, such as
        // 45".
        if (minutes > 0)
            return string.Format("{0:00}':{1:00}\"", minutes, seconds);
        return string.Format("{0}\"", seconds);
    }

    /// <summary>
    /// Gets the time string in the format [m]' [s]
    /// </summary>
    public static string GetTimeStringWithoutTicks(float totalSeconds)
    {
        int hours = 0;
        int minutes = 0;
        int seconds = 0;

        if (totalSeconds >= 3600)
        {
            hours = (int)(totalSeconds / 3600);
            totalSeconds %= 3600;
        }

        if (totalSeconds >= 60)
        {
            minutes = (int)(totalSeconds / 60);
            totalSeconds %= 60;
        }

        seconds = (int)totalSeconds;

        // Same split without the quote marks, and minutes are unpadded when there are no hours:
        // 3725 gives 1:02:05 and 125 gives 2:05.
        if (hours > 0)
            return $"{hours}:{minutes:00}:{seconds:00}";
        if (minutes > 0)
            return $"{minutes}:{seconds:00}";
        return $"{seconds}";
    }

    /// <summary>
    /// Adds "," After 3 number devision
    /// </summary>
    /// <param name="worth">amount of number</param>
    /// <returns>A string of number</returns>
    public static string NumberSpilit(int worth)
    {
        string temp = worth.ToString();
        // Inserts a comma every three digits from the right, stopping before index 1. So 1234567
        // gives "1,234,567" and 999 stays unchanged.
        for (int i = temp.Length - 3; i >= 1; i -= 3)
            temp = temp.Insert(i, ",");
        return temp;
    }
}
