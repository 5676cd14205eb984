using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GrowingSpeedUPInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    #region 注入接口/外部参数

    /// <summary>
    /// UI逻辑类
    /// </summary>
    [Inject]
    public GrowingSpeedUPInfoPanelView view { get; set; }

    #endregion

    public override void OnRegister()
    {
        view.Init();      
        view.dispatcher.AddListener(GrowingSpeedUPInfoPanelView.SpeedUpRequestEvent, SpeedUpRequest);
    }

    /// <summary>
    /// The plot is captured when the button is pressed; PropId.RewardVideoAd is the ad price type,
    /// also used for ad planting.
    /// </summary>
    private void SpeedUpRequest(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        adsService.ShowRewarded(EventSource.WatchAdGetGift,
            delegate
            {
                dispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
                // The payload is an object[] of { plot id, price type }, matching the sender's
                // parameters.
                dispatcher.Dispatch(FarmEventType.FarmlandSingelPlantGrowingSpeedUpRequest, new object[] { farmland.id, PropId.RewardVideoAd });
            });
    }
}
