/*
 * Routes hall events to the info panel controller. Each open event reads a panel property, which
 * creates the panel on first use and shows it, and then moves this object to the end of its
 * sibling list. It also places or removes the native ad through the ads service, and closes
 * whatever panel the static active slot holds.
 */
using Zalrevik;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class TinyFarmInfoPanelControllerMediator : EventMediator
{

    [Inject]
    public TinyFarmInfoPanelController view {get;set;}

    [Inject]
    public AdsServiceLike adsService {get;set;}
    [Inject]
    public PopupMediator popupMediator{get;set;}

    public override void OnRegister()
    {
        dispatcher.AddListener(FarmEventType.HallOpenPlantInfoPanel, OpenPlantInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenGrowingSpeedUPInfoPanel,OpenGrowingSpeedUPInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenGovernInfoPanel, OpenGovernInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenWarehouseInfoPanel, OpenWarehouseInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenOrderFormInfoPanel, OpenOrderFormInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenChestInfoPanel, OpenChestInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenTransportCarInfoPanel, OpenTransportCarInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenGlobalSpeedUpInfoPanel, OpenGlobalSpeedUpInfoPanel);
        dispatcher.AddListener(FarmEventType.HallShowNativeAD, ShowNativeAD);
        dispatcher.AddListener(FarmEventType.HallHideNativeAD, HideNativeAD);
        dispatcher.AddListener(FarmEventType.HallHideTotalActiveInfoPanel, HideTotalActiveInfoPanel);
        // Finishing a plant request also closes the active panel; this event is keyed by a raw
        // string rather than a FarmEventType value.
        dispatcher.AddListener("PlantServerEvent_PlantPlantRequestComplete_", HideTotalActiveInfoPanel);
    }

    private void OpenPlantInfoPanel(IEvent data)
    {
        // The payload must be the Farmland being inspected; any other type makes the cast throw.
        view.PlantPanel.ShowPanel((Farmland)data.data);
        // Moving to the last sibling makes this UI render above earlier siblings under the same
        // parent.
        transform.SetAsLastSibling();

    }

    private void OpenGrowingSpeedUPInfoPanel(IEvent data)
    {
        view.GrowingSpeedUpPanel.ShowPanel((Farmland)data.data);
        transform.SetAsLastSibling();

    }

    private void OpenGovernInfoPanel(IEvent data)
    {
        view.GovernPanel.ShowPanel((Farmland)data.data);
        transform.SetAsLastSibling();

    }

    private void OpenWarehouseInfoPanel(IEvent data)
    {
        // The warehouse panel and the panels after it take no payload, so the event data is
        // ignored.
        view.WareHousePanel.ShowPanel();
        transform.SetAsLastSibling();
        
    }

    private void OpenOrderFormInfoPanel(IEvent data)
    {
        view.OrderFormPanel.ShowPanel();
        transform.SetAsLastSibling();
    }

    private void OpenChestInfoPanel(IEvent data)
    {
        view.ChestPanel.ShowPanel();
        transform.SetAsLastSibling();
    }

    private void OpenTransportCarInfoPanel(IEvent data)
    {
        view.TransportCarPanel.ShowPanel();
        transform.SetAsLastSibling();
    }

    private void OpenGlobalSpeedUpInfoPanel(IEvent data)
    {
        view.GlobalSpeedUpPanel.ShowPanel();
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Deactivates the active panel directly instead of calling HidePanel, so the static slot keeps
    /// its reference; the native ad is still closed below.
    /// </summary>
    private void HideTotalActiveInfoPanel()
    {
        if (TinyFarmInfoPanelController.totalActiveView != null)
        {
            TinyFarmInfoPanelController.totalActiveView.gameObject.SetActive(false);
        }
        
        HideNativeAD();
    }

    private void ShowNativeAD(IEvent data)
    {
        var canvas = view.canvas;
        Rect nativeAdRect;
        // With no payload the ad uses the controller's ADRect; a RectTransform payload lets a
        // panel supply its own area. Either rect is converted to Android screen space before it
        // reaches the ad service.
        if (data.data == null)
        {
            nativeAdRect = GuiUtils.GetRectInCanvas(view.ADRect.GetComponent<RectTransform>(), canvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);
        }
        else
        {
            nativeAdRect = GuiUtils.GetRectInCanvas((RectTransform)data.data, canvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);
        }
        
        adsService.ShowNativeAd(EventSource.WatchAdGetGift, nativeAdRect);
    }

    private void HideNativeAD()
    {
        adsService.CloseNativeAd();
    }
}
