/// <summary>
/// Small formatting helpers.
/// </summary>
public static class HEUtils
{
    /// <summary>
    /// Seconds as "HH:MM:SS", for example 3725 gives "01:02:05". Negative counts show as zero.
    /// </summary>
    public static string GetSecondFormatString(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}
