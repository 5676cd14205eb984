/*
 * Mediates the chest reward panel: when its view dispatches GetRewardRequest, it shows a rewarded
 * ad, and once the ad callback fires it dispatches HallGetChestRewardRequest, which HallCommand
 * turns into a server chest-reward message.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class ChestInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public ChestInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(ChestInfoPanelView.GetRewardRequest, GetRewardRequest);
    }

    private void GetRewardRequest()
    {
        adsService.ShowRewarded(EventSource.WatchAdGetGift,
            delegate
            {
                Debug.LogWarning("看广告--结束后领取宝箱奖励");
                dispatcher.Dispatch(FarmEventType.HallGetChestRewardRequest);
            });
    }
}
