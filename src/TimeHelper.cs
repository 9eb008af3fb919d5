public static class TimeHelper
{
    /// <summary>
    /// Whole minutes and seconds as one number (125.4 gives 205), so "#00:00" shows "02:05".
    /// </summary>
    public static string FloatToTime(float seconds, string format)
    {
        int total = (int)seconds;
        return (total / 60 * 100 + total % 60).ToString(format);
    }
}
