/*
 * Simulated ad service for running without a real ad SDK. Every readiness check returns true.
 * Rewarded and interstitial ads show the scene's DemoAdsView, then after RewardedShowTime seconds
 * they invoke onSuccess and dispatch an AdsEvent. Native ads are shown and hidden through the same
 * view, while banner calls end in an empty method.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class DemoAdsService : AdsServiceLike
{
    /// <summary>
    /// Seconds before the simulated reward fires; DemoAdsView also starts its countdown from this
    /// value.
    /// </summary>
    public const int RewardedShowTime = 2;

    /// <summary>
    /// 用于派发事件
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    ///     获得广告界面
    /// </summary>
    private DemoAdsView adsPanel => Object.FindObjectOfType<DemoAdsView>();


    public bool IsVideoAdPlaying()
    {
        return false;
    }

    public bool IsRewardedReady()
    {
        return true;
    }

    [PostConstruct]
    public void Initialize()
    {
        // Runs after injection and delays the first banner request by two seconds.
        AsyncTaskUtils.Invoke(DelayInit, 2f);
    }

    private void DelayInit()
    {
        // A null literal cannot convert to the Rect struct, so this call resolves to the object
        // overload.
        ShowBannerAd(null);
    }

    /// <summary>
    ///     激励广告
    /// </summary>
    /// <param name="onSuccess"></param>
    public void ShowRewarded(object adsEventSource, VoidCallback onSuccess)
    {
        // adsPanel searches the scene on each access rather than caching the view.
        adsPanel.ShowRewarded();
        //模拟激励视频时长
        AsyncTaskUtils.Invoke(() =>
        {
            onSuccess?.Invoke();
            dispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                new AdsEvent(adsEventSource, AdsShowType.RewardedVideo, AdsActionType.Rewarded));
        }, RewardedShowTime);
    }

    /// <summary>
    ///     插屏广告是否准备好
    /// </summary>
    /// <returns></returns>
    public bool IsInterstitialReady()
    {
        return true;
    }

    public void ShowInterstitialAd(object adsEventSource, VoidCallback onSuccess)
    {
        adsPanel.ShowInterstitialAd();
        //模拟激励视频时长
        AsyncTaskUtils.Invoke(() =>
        {
            onSuccess?.Invoke();
            // Interstitials are reported with the Rewarded action, the same as rewarded videos.
            dispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                new AdsEvent(adsEventSource, AdsShowType.InterstitialAd, AdsActionType.Rewarded));
        }, RewardedShowTime);
    }

    public void ShowBannerAd(object adsEventSource = null)
    {
        ShowBannerAd(AdsUtils.GetBannerAdRect());
    }

    public void ShowBannerAd(Rect androidRect)
    {
    }

    public bool IsNativeAdReady()
    {
        return true;
    }

    public void ShowNativeAd(object adsEventSource, Rect androidRect)
    {
        adsPanel.ShowNativeAd(androidRect);
    }

    public void CloseNativeAd()
    {
        adsPanel.CloseNativeAd();
    }
}
