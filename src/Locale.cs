/// <summary>
/// Locale names that messages are stored under.
/// </summary>
public static class Locale
{
    public const string SIMPLIFIED_CHINESE = "zh_CN";
    public const string ENGLISH = "en";
}
