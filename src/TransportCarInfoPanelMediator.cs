/*
 * Handles the transport car panel's reward button. Registration runs the view's Init; a reward
 * request then shows a rewarded ad whose completion callback dispatches the hall reward request.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

/// <summary>
/// 轮换物质车界面
/// </summary>
public class TransportCarInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public TransportCarInfoPanelView view { get; set; }
    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(TransportCarInfoPanelView.GetRewardRequest, GetRewardRequest);
    }

    private void GetRewardRequest()
    {
        Debug.LogWarning("看广告--结束后领取物资车奖励");
        adsService.ShowRewarded(EventSource.WatchAdGetGift, () =>
        {
            dispatcher.Dispatch(FarmEventType.HallGetTransportCarRewardRequest);
        });

    }
}
