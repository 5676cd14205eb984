/*
 * Ad service that displays nothing. Every readiness check returns true, rewarded and interstitial
 * requests call onSuccess immediately, and the display and close calls do nothing.
 */
using UnityEngine;

public class NoopAdsService : AdsServiceLike
{
    public bool IsVideoAdPlaying()
    {
        return false;
    }

    public bool IsRewardedReady()
    {
        return true;
    }

    public void ShowRewarded(object adsEventSource, VoidCallback onSuccess)
    {
        // No AdsEvent is dispatched here, so only the callback learns of the reward.
        if (onSuccess != null)
        {
            onSuccess();
        }
    }


    public bool IsInterstitialReady()
    {
        return true;
    }

    public void ShowInterstitialAd(object adsEventSource, VoidCallback onSuccess = null)
    {
        //插屏广告
        if (onSuccess != null)
        {
            onSuccess();
        }
    }

    public void ShowBannerAd(Rect bannerAdRect)
    {
        //横幅
    }

    public bool IsNativeAdReady()
    {
        return true;
    }

    public void ShowNativeAd(object adsEventSource, Rect nativeAdRect)
    {
    }

    public void CloseNativeAd()
    {
        //关闭原生
    }
}
