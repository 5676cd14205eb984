/*
 * Shows a rewarded ad when the global speed-up panel asks for one. Only when the ad callback fires
 * does it dispatch FarmlandGlobalPlantGrowingSpeedUpRequest, which HallCommand forwards to
 * FarmlandMessageSender; it then hides the native ad and the panel.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GlobalSpeedUPInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    #region 注入接口/外部参数

    /// <summary>
    /// UI逻辑类
    /// </summary>
    [Inject]
    public GlobalSpeedUPInfoPanelView view { get; set; }

    #endregion

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(GlobalSpeedUPInfoPanelView.GetRewardRequest, GetRewardRequest);
    }

    /// <summary>
    /// The remaining-uses check has already run in the view before this event arrives.
    /// </summary>
    private void GetRewardRequest(IEvent data)
    {
        adsService.ShowRewarded(EventSource.WatchAdGetGift,
            delegate
            {
                dispatcher.Dispatch(FarmEventType.FarmlandGlobalPlantGrowingSpeedUpRequest);
                dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
                view.gameObject.SetActive(false);
            });
    }
}
