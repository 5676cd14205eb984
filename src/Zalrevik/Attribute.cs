/*
 * Defines two attributes. Value names the configuration key for a property or field and is read by
 * Env.GetProperties. ConfigurationProperties carries a key prefix for a class.
 */
using System;

namespace Zalrevik
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple =
        false)]
    public class Value : Attribute
    {
        public string Key { get; }

        /// <summary>
        /// Without a key, Env.GetProperties skips the property.
        /// </summary>
        public Value()
        {
        }

        public Value(string key)
        {
            this.Key = key;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ConfigurationProperties : Attribute
    {
        public string Prefix { get; }

        public ConfigurationProperties()
        {
        }

        public ConfigurationProperties(string prefix)
        {
            this.Prefix = prefix;
        }
    }
}
