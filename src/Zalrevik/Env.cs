/*
 * Builds and caches one process-wide environment from JSON text assets under Resources, layering a
 * default map and each active profile's map, plus an optional local map in multi mode. NewInstance
 * reads multiEnabled and activeProfiles once, so both must be set before sharedInstance is first
 * read; later changes do not rebuild it. Get and GetProperties read from the shared instance. The
 * finished environment is logged with each enumerable source's keys and the resolved values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

namespace Zalrevik
{
    /// <summary>
    ///     从 Application / Resource 中载入 Environment 实例。
    /// </summary>
    public class Env
    {
        /// <summary>
        /// Empty by default, so only the default map, and in multi mode the local map, is loaded.
        /// </summary>
        private static string[] _activeProfiles = new string[0];

        private static IEnvironment _sharedInstance;

        private static bool _multiEnabled = true;

        public static bool multiEnabled
        {
            get => _multiEnabled;
            set => _multiEnabled = value;
        }

        /// <summary>
        ///   Development、QA、Production。
        ///  </summary>
        public static string activeProfile
        {
            // Replaces the whole profile list with a single entry.
            set { activeProfiles = new[] {value}; }
        }

        /// <summary>
        /// 覆盖优先级依照数组下标
        /// in ascending order: default  &lt; activeProfile_0 &lt; .. &lt; activeProfile_n
        /// </summary>
        public static string[] activeProfiles
        {
            get => _activeProfiles;
            set => _activeProfiles = value;
        }

        public static IEnvironment sharedInstance
        {
            get
            {
                // Created lazily on first access, with no locking.
                if (_sharedInstance == null)
                {
                    _sharedInstance = NewInstance();
                }

                return _sharedInstance;
            }
        }

        /// <summary>
        ///   获取指定的配置值，可能为 NULL。
        /// </summary>
        public static string Get(String key)
        {
            return sharedInstance.GetProperty(key);
        }

        public static T GetProperties<T>()
        {
            Type type = typeof(T);
            // T needs a public parameterless constructor for Activator.CreateInstance.
            T instance = (T) Activator.CreateInstance(type);
            ReflectionUtils.DoWithProperties(type, (property) =>
                {
                    Value valueAnn = ReflectionUtils.GetCustomAttribute<Value>(property, false);
                    // Properties without the attribute or its key are left untouched. Otherwise
                    // the string from Get is assigned, null if no source has the key, and SetValue
                    // throws if the property cannot hold a string.
                    if (valueAnn != null && valueAnn.Key != null)
                    {
                        property.SetValue(instance, Get(valueAnn.Key));
                    }
                },
                (property) => { return true; });

            return instance;
        }

        private static AbstractEnvironment NewInstance()
        {
            var environment = new StandardEnvironment();

            // application params
            if (_multiEnabled)
            {
                // Each top-level key of this file is a profile name whose value is its own
                // key-value object, with default among them.
                IDictionary environmentPropertiesMap = LoadMultiProperties("Config/AppMulti");

                IDictionary defaultMap = (IDictionary) environmentPropertiesMap["default"];
                // Every source is added with AddFirst in the order default, profiles by index,
                // then local, matching the ascending override order described on activeProfiles.
                environment.propertySources.AddFirst(new MapPropertySource("default", defaultMap));

                foreach (string profile in _activeProfiles)
                {
                    // Active profiles with no section in the multi file are skipped.
                    if (environmentPropertiesMap.Contains(profile))
                    {
                        IDictionary profileMap = (IDictionary) environmentPropertiesMap[profile];
                        environment.propertySources.AddFirst(new MapPropertySource(profile, profileMap));
                    }
                }

                // The local file is optional; LoadProperties returns null when it is missing.
                IDictionary localPropertyMap = LoadProperties("Config/AppLocal");
                if (localPropertyMap != null)
                {
                    environment.propertySources.AddFirst(new MapPropertySource("local", localPropertyMap));
                }
            }
            else
            {
                // Single mode loads one asset per profile, named by appending the profile to this
                // prefix, e.g. Config/App-default.
                string applocationPrefix = "Config/App-";
                environment.propertySources.AddFirst(new MapPropertySource("default",
                    LoadProperties(applocationPrefix + "default")));

                foreach (string profile in _activeProfiles)
                {
                    var profileMap = LoadProperties(applocationPrefix + profile);
                    environment.propertySources.AddFirst(new MapPropertySource(profile, profileMap));
                }
            }

            // environment
            environment.SetActiveProfiles(_activeProfiles);
            Dump(environment);

            return environment;
        }

        private static IDictionary LoadProperties(string location)
        {
            // Resources.Load paths are relative to a Resources folder and omit the file extension.
            var textAsset = Resources.Load(location) as TextAsset;
            if (textAsset == null)
            {
                Debug.Log("[Env] Not found location: $" + location);
                return null;
            }


            JsonData jsonData = JsonMapper.ToObject(textAsset.ToString());

            IDictionary map = new Dictionary<string, string>();
            foreach (string key in jsonData.Keys)
            {
                // Values are stored through JsonData.ToString, so the map holds strings only.
                map[key] = jsonData[key].ToString();
            }

            return map;
        }

        private static IDictionary LoadMultiProperties(string location)
        {
            // Each top-level key becomes a profile name mapped to its own string map, built the
            // same way as in LoadProperties.
            JsonData jsonData = JsonMapper.ToObject((Resources.Load(location) as TextAsset).ToString());

            IDictionary allMap = new Dictionary<string, object>();

            foreach (string varible in jsonData.Keys)
            {
                IDictionary map = new Dictionary<string, string>();
                allMap[varible] = map;

                JsonData varibleData = jsonData[varible];

                foreach (string key in varibleData.Keys)
                {
                    map[key] = varibleData[key].ToString();
                }
            }

            return allMap;
        }

        private static void Dump(StandardEnvironment environment)
        {
            ISet<string> allKeys = new HashSet<string>();
            // Gathers the union of keys across all listable sources, later sorted for the final
            // result section.
            foreach (PropertySource propertySource in environment.propertySources)
            {
                if (propertySource is EnumerablePropertySource)
                {
                    var keys = ((EnumerablePropertySource) propertySource).GetPropertyNames();
                    CollectionUtils.AddAll<string, string>(allKeys, keys);
                }
            }

            var sortedKeys = new List<string>(allKeys);
            sortedKeys.Sort();


            // drop
            StringBuilder sb = new StringBuilder();
            sb.Append("[Env] Dump \n");
            sb.AppendFormat("activeProfile: {0} \n", ObjectUtils.NullSafeToString(environment.ActiveProfiles, true));

            foreach (PropertySource propertySource in environment.propertySources)
            {
                if (propertySource is EnumerablePropertySource)
                {
                    sb.AppendFormat("#################  {0} ################# \n", propertySource.Name);
                    foreach (string name in ((EnumerablePropertySource) propertySource).GetPropertyNames())
                    {
                        // Each listed value is the environment's resolved one, not this source's
                        // own, so a shared key shows the same winning value in every section.
                        sb.AppendFormat("{0} = {1}\n", name, environment.GetProperty(name));
                    }

                    sb.Append("\n\n");
                }
            }

            sb.Append("#################  result ################# \n");
            foreach (string key in sortedKeys)
            {
                sb.AppendFormat("{0} = {1}\n", key, environment.GetProperty(key));
            }

            sb.Append("\n\n");
            Debug.Log(sb);
        }
    }
}
