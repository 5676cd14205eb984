using System.Collections.Generic;

/// <summary>
/// Message patterns held in memory, by code and locale.
/// </summary>
public class StaticMessageSource
{
    private readonly IDictionary<string, string> _messages = new Dictionary<string, string>();

    /// <summary>
    /// A message added again for the same code and locale replaces the earlier one.
    /// </summary>
    public void AddMessage(string code, string locale, string msg)
    {
        _messages[Key(code, locale)] = msg;
    }

    /// <summary>
    /// Returns null when the code has no message in the locale.
    /// </summary>
    public string GetMessage(string code, string locale)
    {
        string msg;
        return _messages.TryGetValue(Key(code, locale), out msg) ? msg : null;
    }

    private static string Key(string code, string locale)
    {
        return locale + "\n" + code;
    }
}
