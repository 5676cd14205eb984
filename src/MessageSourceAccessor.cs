/// <summary>
/// Reads messages from a message source in one locale and fills in their arguments.
/// </summary>
public class MessageSourceAccessor
{
    private readonly StaticMessageSource _messageSource;
    private readonly string _locale;

    /// <summary>
    /// A null locale reads the Simplified Chinese messages, the game's own language.
    /// </summary>
    public MessageSourceAccessor(StaticMessageSource messageSource, string locale)
    {
        _messageSource = messageSource;
        _locale = locale ?? Locale.SIMPLIFIED_CHINESE;
    }

    /// <summary>
    /// Returns null when the code has no message. With arguments, the pattern's {0}, {1}... are
    /// replaced by them; without, the pattern is returned as it is.
    /// </summary>
    public string GetMessage(string code, params object[] args)
    {
        var pattern = _messageSource.GetMessage(code, _locale);
        if (pattern == null || args == null || args.Length == 0)
        {
            return pattern;
        }
        return string.Format(pattern, args);
    }
}
