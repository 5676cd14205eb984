/*
 * Marks a property source that can list its property names, which Env uses to collect and dump
 * every key.
 */
using UnityEngine;

namespace Zalrevik
{
    /// <summary>
    ///   能枚举属性的。
    /// </summary>
    public abstract class EnumerablePropertySource : PropertySource
    {
        protected EnumerablePropertySource(string name, object source) : base(name, source)
        {
        }

        public abstract string[] GetPropertyNames();
    }
}
