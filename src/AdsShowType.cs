/// <summary>
/// The kind of ad an AdsEvent is about.
/// </summary>
public enum AdsShowType
{
    RewardedVideo,
    BannerAd,
    InterstitialAd,
    NativeAd
}
