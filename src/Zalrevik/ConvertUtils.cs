using System;
using System.Globalization;

namespace Zalrevik
{
    /// <summary>
    /// Converts values, mostly config and message strings, to the type a member needs: numbers,
    /// bool, enums (by name or number) and strings. Culture-independent.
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
            Type nullableOf = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                return type.IsValueType && nullableOf == null ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            Type targetType = nullableOf ?? type;
            if (targetType == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            if (targetType.IsEnum)
            {
                string text = value as string;
                return text != null
                    ? Enum.Parse(targetType, text.Trim(), true)
                    : Enum.ToObject(targetType, value);
            }

            return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
