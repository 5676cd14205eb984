using System;
using System.Reflection;

namespace Zalrevik
{
    public static class ReflectionUtils
    {
        /// <summary>
        /// Calls the action on each public instance property of the type, its base classes'
        /// included, that the filter accepts. A null filter accepts all.
        /// </summary>
        public static void DoWithProperties(Type type, Action<PropertyInfo> action, Func<PropertyInfo, bool> filter)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (filter == null || filter(property))
                {
                    action(property);
                }
            }
        }

        /// <summary>
        /// The member's first attribute of type T, or null.
        /// </summary>
        public static T GetCustomAttribute<T>(MemberInfo member, bool inherit) where T : Attribute
        {
            object[] attributes = member.GetCustomAttributes(typeof(T), inherit);
            return attributes.Length > 0 ? (T) attributes[0] : null;
        }
    }
}
