/*
 * Hosts four info panels inside this view. Each property opens its panel through the injected
 * popupMediator the first time it is read, caches it in the matching field, and returns the cached
 * panel on later reads. OpenPanel casts the mediator's result to T, reparents it under this view
 * and calls Show. GetPanel uses the mediator's generic GetPanel and reparents without showing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;

public class CashOutUIMainView : View
{
    private DailyQuestInfoPanelView m_DailyQuestPanel;
    private CalenderInfoPanelView m_CalenderPanel;
    private FertilizerInfoPanelView m_FertilizetPanel;
    private OrderFormRecordPanelView m_OrderFormRecordPanel;
    
    /// <summary>
    /// Set by the strange injector; every panel getter and both helpers call it, so it must be
    /// injected before any panel is read.
    /// </summary>
    [Inject]
    public PopupMediator popupMediator { get; set;}
    
    public DailyQuestInfoPanelView DailyQuestPanel
    {
        get
        {
            // The out argument writes the panel straight into the field, so OpenPanel runs only
            // while the field is still null.
            if (m_DailyQuestPanel == null)
            {
                OpenPanel(PanelKeys.DailyQuestPanel, out m_DailyQuestPanel);
            }
            return m_DailyQuestPanel;
        }
    }
    public CalenderInfoPanelView CalenderPanel
    {
        get
        {
            if (m_CalenderPanel == null)
            {
                OpenPanel(PanelKeys.CalenderPanel, out m_CalenderPanel);
            }
            return m_CalenderPanel;
        }
    }
    public FertilizerInfoPanelView FertilizetPanel
    {
        get
        {
            if (m_FertilizetPanel == null)
            {
                OpenPanel(PanelKeys.FertilizerPanel, out m_FertilizetPanel);
            }
            return m_FertilizetPanel;
        }
    }
    public OrderFormRecordPanelView OrderFormRecordPanel
    {
        get
        {
            if (m_OrderFormRecordPanel == null)
            {
                OpenPanel(PanelKeys.TradeRecordPanel, out m_OrderFormRecordPanel);
            }
            return m_OrderFormRecordPanel;
        }
    }

    public T GetPanel<T>(PanelKeys panelkey, out T panel) where T : Panel
    {
        panel = popupMediator.GetPanel<T>(panelkey);
        // Passing false keeps the panel's local position, rotation and scale instead of preserving
        // its world placement under the new parent.
        panel.transform.SetParent(transform, false);
        return panel;
    }

    public T OpenPanel<T>(PanelKeys panelkey, out T panel) where T : Panel
    {
        // The explicit cast throws InvalidCastException if the panel registered under panelkey is
        // not a T.
        panel = (T)popupMediator.OpenPanel(panelkey);
        panel.transform.SetParent(transform, false);
        panel.Show();
        return panel;
    }
}
