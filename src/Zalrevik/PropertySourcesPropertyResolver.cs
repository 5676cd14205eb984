/*
 * Looks up a key in the property sources, enumerating them afresh on every call so later changes
 * to them are seen, and passes the first non-null value to ConvertUtils as a string or as T; when
 * no source has the key, null is what gets converted.
 */
using System.Collections.Generic;

namespace Zalrevik
{
    /// <summary>
    /// Resolves a key against the property sources in their order; the first source that has a
    /// value wins.
    /// </summary>
    public class PropertySourcesPropertyResolver : IPropertyResolver
    {
        private readonly IEnumerable<PropertySource> _propertySources;

        public PropertySourcesPropertyResolver(IEnumerable<PropertySource> propertySources)
        {
            _propertySources = propertySources;
        }

        public string this[string key] => GetProperty(key);

        public string GetProperty(string key)
        {
            return ConvertUtils.ConvertTo<string>(GetRawProperty(key));
        }

        public T GetProperty<T>(string key)
        {
            return ConvertUtils.ConvertTo<T>(GetRawProperty(key));
        }

        private object GetRawProperty(string key)
        {
            foreach (PropertySource propertySource in _propertySources)
            {
                object value = propertySource.GetProperty(key);
                // A source that returns null counts as lacking the key, so the next source is
                // tried.
                if (value != null)
                {
                    return value;
                }
            }

            return null;
        }
    }
}
