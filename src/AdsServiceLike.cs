using UnityEngine;

/// <summary>
/// The ads service the game shows ads through. AdsCfg picks the implementation.
/// </summary>
public interface AdsServiceLike
{
    /// <summary>
    /// Shows a rewarded video; onSuccess runs once the reward is granted.
    /// </summary>
    void ShowRewarded(object adsEventSource, VoidCallback onSuccess);

    void ShowNativeAd(object adsEventSource, Rect nativeAdRect);

    void CloseNativeAd();
}
