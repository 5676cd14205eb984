using UnityEngine;

/// <summary>
/// Opens panels by key under the UI root. Each key has one panel: it is created from its prefab
/// the first time it is asked for and reused until it is destroyed.
/// </summary>
public class PopupMediator
{
    [Inject]
    public ViewFactory viewFactory { get; set; }

    /// <summary>
    /// Shows the key's panel on top of its siblings and returns it.
    /// </summary>
    public Panel OpenPanel(PanelKeys panelKey)
    {
        var panel = GetOrCreatePanel(panelKey);
        panel.transform.SetAsLastSibling();
        panel.Show();
        return panel;
    }

    /// <summary>
    /// Returns the key's panel without showing it; the cast throws if the key's panel is another
    /// type.
    /// </summary>
    public T GetPanel<T>(PanelKeys panelKey) where T : Panel
    {
        return (T)GetOrCreatePanel(panelKey);
    }

    private Panel GetOrCreatePanel(PanelKeys panelKey)
    {
        var panel = viewFactory.GetView(panelKey) as Panel;
        if (panel == null)
        {
            var panelObject = viewFactory.CreateView(panelKey, ScreenManager.Instance.UIRoot);
            panel = panelObject.GetComponent<Panel>();
            viewFactory.AddView(panelKey, panel);
        }
        return panel;
    }
}
