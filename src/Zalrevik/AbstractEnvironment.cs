/*
 * Combines an ordered collection of property sources with a resolver over it, answers property
 * lookups by delegating to that resolver, and keeps the list of active profile names.
 */
using System;
using System.Collections.Generic;

namespace Zalrevik
{
    /// <summary>
    /// 
    /// <para>注意，未考虑线程安全！</para>
    /// </summary>
    public abstract class AbstractEnvironment : IEnvironment, IPropertyResolver
    {
        private readonly MutablePropertySources _propertySources;
        private readonly PropertySourcesPropertyResolver _propertyResolver;

        private readonly IList<string> _activeProfiles = new List<string>();

        public AbstractEnvironment()
        {
            _propertySources = new MutablePropertySources();
            // The resolver is given the same source collection that propertySources exposes.
            _propertyResolver = new PropertySourcesPropertyResolver(_propertySources);
        }

        // EnvironmentCapable

        public MutablePropertySources propertySources => _propertySources;

        public void SetActiveProfiles(params string[] profiles)
        {
            // Replaces the whole list and drops repeats while keeping first-seen order, e.g. qa,
            // dev, qa becomes qa, dev.
            _activeProfiles.Clear();
            foreach (string profile in profiles)
            {
                if (!_activeProfiles.Contains(profile))
                {
                    _activeProfiles.Add(profile);
                }
            }
        }

        public string[] ActiveProfiles => CollectionUtils.ToArray<string>(_activeProfiles);

        // IPropertyResolver

        public String this[String key] => GetProperty(key);

        public string GetProperty(string key)
        {
            return _propertyResolver.GetProperty(key);
        }

        public T GetProperty<T>(string key)
        {
            return _propertyResolver.GetProperty<T>(key);
        }
    }
}
