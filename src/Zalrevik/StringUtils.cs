namespace Zalrevik
{
    public static class StringUtils
    {
        /// <summary>
        /// True when the text is not null and holds at least one non-whitespace character.
        /// </summary>
        public static bool HasText(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }
    }
}
