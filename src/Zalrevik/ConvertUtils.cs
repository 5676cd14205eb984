using System;
using System.Globalization;

namespace Zalrevik
{
    /// <summary>
    /// Converts values, mostly config and message strings, to the type a member needs: numbers,
    /// bool and strings. Culture-independent.
    /// </summary>
    public static class ConvertUtils
    {
        /// <summary>
        /// Null gives the default of T. A value that cannot be converted throws.
        /// </summary>
        public static T ConvertTo<T>(object value)
        {
            object result = ConvertTo(value, typeof(T));
            return result == null ? default(T) : (T) result;
        }

        /// <summary>
        /// Like ConvertTo, but a value that cannot be converted gives the default of T.
        /// </summary>
        public static T SafeConvertTo<T>(object value)
        {
            try
            {
                return ConvertTo<T>(value);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Null gives null for a reference type and the default value for a value type.
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
