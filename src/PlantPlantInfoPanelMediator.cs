using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PlantPlantInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    #region 注入接口/外部参数

    /// <summary>
    /// UI逻辑类
    /// </summary>
    [Inject]
    public PlantPlantInfoPanelView view { get; set; }

    #endregion

    /// <summary>
    /// Shows the panel as soon as it registers, before ShowPanel sets a plot; the buttons stay
    /// inert until then.
    /// </summary>
    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(PlantPlantInfoPanelView.NormalProduceEvent, NormalProduce);
        view.dispatcher.AddListener(PlantPlantInfoPanelView.AdQuickProduceEvent, AdQuickProduce);
        view.Show(true);
    }

    /// <summary>
    /// Normal planting sends price type PropId.Coin at once, with no ad.
    /// </summary>
    private void NormalProduce(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        dispatcher.Dispatch(FarmEventType.FarmlandPlantRequest, new object[] { farmland.id, PropId.Coin });
        dispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
    }

    private void AdQuickProduce(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        // Ad planting sends PropId.RewardVideoAd only after the rewarded ad finishes; if the ad does
        // not complete, nothing is sent.
        adsService.ShowRewarded(EventSource.WatchAdGetGift,
            delegate
            {
                dispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
                dispatcher.Dispatch(FarmEventType.FarmlandPlantRequest, new object[] { farmland.id, PropId.RewardVideoAd });
            });
    }
}
