using UnityEngine;

/// <summary>
/// Creates views from the prefab registered for their key.
/// </summary>
public class ViewFactory : ViewRegistry
{
    /// <summary>
    /// Instantiates the key's prefab and puts it under parent, keeping the prefab's local layout.
    /// Returns null, with an error logged, when the key has no prefab or the prefab is missing.
    /// </summary>
    public GameObject CreateView(object key, Transform parent)
    {
        var path = GetPrefabPath(key);
        var prefab = path == null ? null : Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogErrorFormat("[ViewFactory] No prefab for view {0} at {1}", key, path);
            return null;
        }

        var viewObject = Object.Instantiate(prefab);
        viewObject.transform.SetParent(parent, false);
        return viewObject;
    }
}
