using System.Collections.Generic;
using strange.extensions.mediation.impl;

/// <summary>
/// Knows the prefab path of each view key (set up by ViewCfg) and the live views registered by
/// name.
/// </summary>
public class ViewRegistry
{
    private readonly IDictionary<object, string> _prefabPaths = new Dictionary<object, string>();
    private readonly IDictionary<object, View> _views = new Dictionary<object, View>();

    public void RegisterPrefab(object key, string prefabPath)
    {
        _prefabPaths[key] = prefabPath;
    }

    /// <summary>
    /// Returns null for a key that was never registered.
    /// </summary>
    protected string GetPrefabPath(object key)
    {
        string path;
        return _prefabPaths.TryGetValue(key, out path) ? path : null;
    }

    /// <summary>
    /// A later view under the same name replaces the earlier one.
    /// </summary>
    public void AddView(object name, View view)
    {
        _views[name] = view;
    }

    /// <summary>
    /// Returns null when no view is registered under the name or the registered one has been
    /// destroyed.
    /// </summary>
    public View GetView(object name)
    {
        View view;
        if (_views.TryGetValue(name, out view) && view != null)
        {
            return view;
        }
        return null;
    }
}
