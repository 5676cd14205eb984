using System;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace Zalrevik
{
    public static class LitJsonUtils
    {
        /// <summary>
        /// Registers the conversions that LitJson lacks, so a number or flag can fill a string
        /// member, a quoted number or flag can fill a numeric or bool member, and a number too
        /// large for an int (read as a long) can fill a float or double member. LitJson already
        /// widens int to long, float and double, and narrows double to float. Registering again
        /// replaces the same importers.
        /// </summary>
        public static void RegisterCustomImporter()
        {
            JsonMapper.RegisterImporter<long, float>(input => input);
            JsonMapper.RegisterImporter<long, double>(input => input);

            JsonMapper.RegisterImporter<int, string>(input => input.ToString(CultureInfo.InvariantCulture));
            JsonMapper.RegisterImporter<long, string>(input => input.ToString(CultureInfo.InvariantCulture));
            JsonMapper.RegisterImporter<double, string>(input => input.ToString(CultureInfo.InvariantCulture));
            JsonMapper.RegisterImporter<bool, string>(input => input ? "true" : "false");

            JsonMapper.RegisterImporter<string, int>(input => ConvertUtils.ConvertTo<int>(input));
            JsonMapper.RegisterImporter<string, long>(input => ConvertUtils.ConvertTo<long>(input));
            JsonMapper.RegisterImporter<string, float>(input => ConvertUtils.ConvertTo<float>(input));
            JsonMapper.RegisterImporter<string, double>(input => ConvertUtils.ConvertTo<double>(input));
            JsonMapper.RegisterImporter<string, bool>(input => ConvertUtils.ConvertTo<bool>(input));
        }

        /// <summary>
        /// Sets each writable public property of target whose name is a key of the JSON object,
        /// converting the value to the property's type. Keys without a property are skipped, and
        /// a null or non-object source copies nothing.
        /// </summary>
        public static void CopyProperties(JsonData source, object target, bool ignoreCase)
        {
            if (source == null || !source.IsObject)
            {
                return;
            }

            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            if (ignoreCase)
            {
                flags |= BindingFlags.IgnoreCase;
            }

            Type type = target.GetType();
            foreach (string key in source.Keys)
            {
                PropertyInfo property = type.GetProperty(key, flags);
                if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, ToValue(source[key], property.PropertyType));
                }
            }
        }

        private static object ToValue(JsonData json, Type type)
        {
            if (json == null || type == typeof(JsonData))
            {
                return ConvertUtils.ConvertTo(json, type);
            }

            switch (json.GetJsonType())
            {
                case JsonType.Int:
                    return ConvertUtils.ConvertTo((int) json, type);
                case JsonType.Long:
                    return ConvertUtils.ConvertTo((long) json, type);
                case JsonType.Double:
                    return ConvertUtils.ConvertTo((double) json, type);
                case JsonType.Boolean:
                    return ConvertUtils.ConvertTo((bool) json, type);
                case JsonType.String:
                    return ConvertUtils.ConvertTo((string) json, type);
                default:
                    return type == typeof(object) ? json : JsonMapper.ToObject(json.ToJson(), type);
            }
        }
    }
}
