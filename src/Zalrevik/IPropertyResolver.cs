namespace Zalrevik
{
    /// <summary>
    /// Reads configuration values by key. A missing key gives null, or the default of T.
    /// </summary>
    public interface IPropertyResolver
    {
        string this[string key] { get; }

        string GetProperty(string key);

        /// <summary>
        /// The value converted to T, for example "80" to an int.
        /// </summary>
        T GetProperty<T>(string key);
    }
}
