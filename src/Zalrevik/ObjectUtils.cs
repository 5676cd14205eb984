using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

namespace Zalrevik
{
    public static class ObjectUtils
    {
        /// <summary>
        /// True when both are null or the first equals the second.
        /// </summary>
        public static bool NullSafeEquals(object o1, object o2)
        {
            if (ReferenceEquals(o1, o2))
            {
                return true;
            }

            return o1 != null && o1.Equals(o2);
        }

        /// <summary>
        /// "null" for null, JSON text for JsonData. With expandCollections, maps are written as
        /// {key=value, ...} and other collections as [item, ...], their items written the same
        /// way; otherwise the object's own ToString is used.
        /// </summary>
        public static string NullSafeToString(object obj, bool expandCollections)
        {
            if (obj == null)
            {
                return "null";
            }

            if (obj is string)
            {
                return (string) obj;
            }

            if (obj is JsonData)
            {
                return ((JsonData) obj).ToJson();
            }

            if (expandCollections && obj is IDictionary)
            {
                return "{" + CollectionUtils.ToString((IDictionary) obj, ", ") + "}";
            }

            if (expandCollections && obj is IEnumerable)
            {
                return "[" + CollectionUtils.ToString((IEnumerable) obj, ", ") + "]";
            }

            return obj.ToString();
        }

        /// <summary>
        /// The class name followed by each public field and readable public property with its
        /// value, for example "PropDef{type=1, name=Seed, id=1001}".
        /// </summary>
        public static string ToStringReflection(object obj)
        {
            if (obj == null)
            {
                return "null";
            }

            var type = obj.GetType();
            var parts = new List<string>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                parts.Add(field.Name + "=" + NullSafeToString(field.GetValue(obj), true));
            }

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    parts.Add(property.Name + "=" + NullSafeToString(property.GetValue(obj), true));
                }
            }

            return type.Name + "{" + string.Join(", ", parts) + "}";
        }
    }
}
