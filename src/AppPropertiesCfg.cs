using System;
using System.Reflection;
using Zalrevik;
using UnityEngine;

/// <summary>
/// Builds AppProperties: each member marked [Value] gets the env value under its key, converted to
/// the member's type (enums by name); package name, platform and version come from the running app.
/// </summary>
public class AppPropertiesCfg
{
    public AppProperties CreateAppProperties(IEnvironment env)
    {
        var appProperties = new AppProperties();
        appProperties.packageName = Application.identifier;
        appProperties.runtimePlatform = Application.platform.ToString();
        appProperties.versionName = Application.version;

        foreach (PropertyInfo property in typeof(AppProperties).GetProperties())
        {
            var valueAnn = (Value) Attribute.GetCustomAttribute(property, typeof(Value));
            if (valueAnn == null || valueAnn.Key == null)
            {
                continue;
            }

            // A key that is missing keeps the member's default.
            string text = env.GetProperty(valueAnn.Key);
            if (text == null)
            {
                continue;
            }

            object value = property.PropertyType.IsEnum
                ? Enum.Parse(property.PropertyType, text, true)
                : Convert.ChangeType(text, property.PropertyType);
            property.SetValue(appProperties, value);
        }

        Debug.LogFormat("[AppProperties] {0}", ObjectUtils.ToStringReflection(appProperties));
        return appProperties;
    }
}
