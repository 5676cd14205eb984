/*
 * Shows a rewarded ad when the govern panel's button is clicked. After the ad callback, it hides
 * the panel and the native ad and dispatches FarmlandGovernPlantRequest with the plot id.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GovernInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    #region 注入接口/外部参数

    /// <summary>
    /// UI逻辑类
    /// </summary>
    [Inject]
    public GovernInfoPanelView view { get; set; }

    #endregion

    public override void OnRegister()
    {
        view.Init();
        // The event key is the view's instance field ADGovernEvent, so both sides read the same
        // string.
        view.dispatcher.AddListener(view.ADGovernEvent, ADGovernRequest);
    }

    private void ADGovernRequest(IEvent data)
    {
        // The plot comes from the event raised when the button is pressed, before the ad plays.
        Farmland farmland = (Farmland)data.data;
        adsService.ShowRewarded(EventSource.WatchAdGetGift,
            delegate
            {
                view.gameObject.SetActive(false);
                dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
                dispatcher.Dispatch(FarmEventType.FarmlandGovernPlantRequest, farmland.id);
            });
    }
}
