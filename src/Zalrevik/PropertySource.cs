namespace Zalrevik
{
    /// <summary>
    /// A named source of configuration values, such as one section of the application config.
    /// </summary>
    public abstract class PropertySource
    {
        private readonly string _name;
        private readonly object _source;

        protected PropertySource(string name, object source)
        {
            _name = name;
            _source = source;
        }

        public string Name => _name;

        /// <summary>
        /// The object the values are read from, for example a map.
        /// </summary>
        public object Source => _source;

        /// <summary>
        /// Returns null when this source has no value under the name.
        /// </summary>
        public abstract object GetProperty(string name);
    }
}
