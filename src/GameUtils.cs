public class GameUtils
{
    /// <summary>
    /// Milliseconds since the Unix epoch (UTC).
    /// </summary>
    public static long CurrentTimeMillis()
    {
        return Zalrevik.DateUtils.CurrentTimeMillis();
    }
}
