/*
 * Serves properties from a dictionary, returning null for keys it does not hold and listing its
 * keys as a string array.
 */
using System.Collections;

namespace Zalrevik
{
    public class MapPropertySource : EnumerablePropertySource
    {
        public MapPropertySource(string name, IDictionary source) : base(name, source)
        {
        }

        public override object GetProperty(string name)
        {
            IDictionary map = (IDictionary) Source;
            if (map.Contains(name))
            {
                return map[name];
            }

            return null;
        }
        
        public override string[] GetPropertyNames()
        {
            // Keys are returned as a string array, so each key in the dictionary must be a string.
            return (string[]) CollectionUtils.ToArray(((IDictionary)Source).Keys, typeof(string));
        }
    }
}
