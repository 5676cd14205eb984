using System.Collections;
using System.Collections.Generic;

namespace Zalrevik
{
    /// <summary>
    /// The ordered list of property sources. Lookups try the sources from first to last, so a
    /// source nearer the front overrides the ones behind it.
    /// </summary>
    public class MutablePropertySources : IEnumerable<PropertySource>
    {
        private readonly List<PropertySource> _propertySources = new List<PropertySource>();

        /// <summary>
        /// Puts the source at the front, with the highest precedence. A source with the same name
        /// is replaced, so each name appears once.
        /// </summary>
        public void AddFirst(PropertySource propertySource)
        {
            _propertySources.RemoveAll(existing => existing.Name == propertySource.Name);
            _propertySources.Insert(0, propertySource);
        }

        public IEnumerator<PropertySource> GetEnumerator()
        {
            return _propertySources.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
