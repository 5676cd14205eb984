/*
 * Holds one lazily created instance of each farm info panel, all parented under this controller.
 * Each property getter opens its panel through the popup mediator on first read and caches it in a
 * backing field, so later reads reuse that object. The static totalActiveView slot is written by
 * the panel base view, which lets other code close whichever panel is showing. The mediator reads
 * ADRect and canvas to place native ads.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TinyFarmInfoPanelController : View
{
    [Inject]
    public PopupMediator popupMediator {get;set;}
    private PlantPlantInfoPanelView m_PlantPanel;
    
    public PlantPlantInfoPanelView PlantPanel
    {
        get
        {
            if (m_PlantPanel == null)
            {
                // On first read this creates, parents and shows the panel, and the out parameter
                // stores it straight into the cache field.
                OpenPanel(PanelKeys.PlantPlantInfoPanel, out m_PlantPanel);
            }
            return m_PlantPanel;
        }
    }

    private GrowingSpeedUPInfoPanelView m_GrowingSpeedUpPanel;
    
    public GrowingSpeedUPInfoPanelView GrowingSpeedUpPanel
    {
        get
        {
            if (m_GrowingSpeedUpPanel == null)
            {
                OpenPanel(PanelKeys.GrowingSpeedUPInfoPanel, out m_GrowingSpeedUpPanel);
            }
            return m_GrowingSpeedUpPanel;
        }
    }

    private GovernInfoPanelView m_GovernPanel;
    public GovernInfoPanelView GovernPanel
    {
        get
        {
            if (m_GovernPanel == null)
            {
                OpenPanel(PanelKeys.GovernInfoPanel, out m_GovernPanel);
            }
            return m_GovernPanel;
        }
    }

    private WarehouseInfoPanelView m_WareHousePanel;
    public WarehouseInfoPanelView WareHousePanel
    {
        get
        {
            if (m_WareHousePanel == null)
            {
                OpenPanel(PanelKeys.WarehouseInfoPanel, out m_WareHousePanel);
            }
            return m_WareHousePanel;
        }
    }

    private OrderFormInfoPanelView m_OrderFormPanel;
    public OrderFormInfoPanelView OrderFormPanel
    {
        get
        {
            if (m_OrderFormPanel == null)
            {
                OpenPanel(PanelKeys.OrderFormInfoPanel, out m_OrderFormPanel);
            }
            
            // Unlike the other getters, this one re-enables interaction on every read. The panel
            // therefore needs a CanvasGroup, or GetComponent returns null and the assignment
            // throws.
            m_OrderFormPanel.GetComponent<CanvasGroup>().interactable = true;
            m_OrderFormPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            

            return m_OrderFormPanel;
        }
    }

    private ChestInfoPanelView m_ChestPanel;
    public ChestInfoPanelView ChestPanel
    {
        get
        {
            if (m_ChestPanel == null)
            {
                OpenPanel(PanelKeys.ChestInfoPanel, out m_ChestPanel);
            }
            return m_ChestPanel;
        }
    }
    
    private TransportCarInfoPanelView m_TransportCarPanel;
    public TransportCarInfoPanelView TransportCarPanel
    {
        get
        {
            if (m_TransportCarPanel == null)
            {
                OpenPanel(PanelKeys.TransportCarInfoPanel, out m_TransportCarPanel);
            }
            return m_TransportCarPanel;
        }
    }

    private GlobalSpeedUPInfoPanelView m_GlobalSpeedUpPanel;
    public GlobalSpeedUPInfoPanelView GlobalSpeedUpPanel
    {
        get
        {
            if (m_GlobalSpeedUpPanel == null)
            {
                OpenPanel(PanelKeys.GlobalSpeedUpInfoPanel, out m_GlobalSpeedUpPanel);
            }
            return m_GlobalSpeedUpPanel;
        }
    }
    
    /// <summary>
    /// Because the field is static, every controller shares it; it holds whichever panel base view
    /// last called Show.
    /// </summary>
    [HideInInspector] 
    public static TinyFarmInfoPanelBaseView totalActiveView = null;

    public Transform ADRect;
    public Canvas canvas;
    
    /// <summary>
    /// Fetches the panel through popupMediator.GetPanel instead of OpenPanel, then parents and
    /// shows it the same way OpenPanel does.
    /// </summary>
    public T GetPanel<T>(PanelKeys panelkey, out T panel) where T : Panel
    {
        panel = popupMediator.GetPanel<T>(panelkey);
        // Passing false as worldPositionStays keeps the panel's local layout values relative to
        // this controller instead of preserving its world position.
        panel.transform.SetParent(transform, false);
        panel.Show();
        return panel;
    }

    public T OpenPanel<T>(PanelKeys panelkey, out T panel) where T : Panel
    {
        // The cast throws InvalidCastException if the panel registered under panelkey is not of
        // type T.
        panel = (T)popupMediator.OpenPanel(panelkey);
        panel.transform.SetParent(transform, false);
        panel.Show();
        return panel;
    }
}
