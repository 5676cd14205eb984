using UnityEngine;

/// <summary>
/// Owns the UI root, the object named "UIRoot" under which panels and notices are put.
/// </summary>
public class ScreenManager
{
    private static ScreenManager _instance;

    public static ScreenManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScreenManager();
            }
            return _instance;
        }
    }

    private GameObject _uiRoot;

    public Transform UIRoot
    {
        get
        {
            Initialize();
            return _uiRoot.transform;
        }
    }

    /// <summary>
    /// Finds the scene's UIRoot or creates one; a root destroyed since the last call is replaced.
    /// </summary>
    public void Initialize()
    {
        if (_uiRoot != null)
        {
            return;
        }
        _uiRoot = GameObject.Find("UIRoot");
        if (_uiRoot == null)
        {
            _uiRoot = new GameObject("UIRoot");
        }
    }
}
