/*
 * Carries one ad notification through the event dispatcher: which kind of ad it was, what happened
 * to it, the object that requested it, and optional AnyThink callback info. All of these are set
 * in the constructor and only read afterwards.
 */
using AnyThinkAds.Api;
using Zalrevik;

public class AdsEvent
{
    private readonly AdsShowType _showType;
    private readonly AdsActionType _actionType;
    private readonly object _eventSource;
    private ATCallbackInfo _callbackInfo;

    /// <summary>
    /// With these defaults, new AdsEvent(source) describes a reward from a rewarded video.
    /// </summary>
    public AdsEvent(object eventSource, AdsShowType showType = AdsShowType.RewardedVideo,
        AdsActionType actionType = AdsActionType.Rewarded, ATCallbackInfo callbackInfo = null)
    {
        _showType = showType;
        _actionType = actionType;
        _eventSource = eventSource;
        _callbackInfo = callbackInfo;
    }

    public ATCallbackInfo AdCallbackInfo => _callbackInfo;
    public AdsShowType ShowType => _showType;
    public AdsActionType ActionType => _actionType;
    public object EventSource => _eventSource;
    public bool IsRewardedVideo => _showType == AdsShowType.RewardedVideo;
    public bool IsBannerAd => _showType == AdsShowType.BannerAd;
    public bool IsInterstitialAd => _showType == AdsShowType.InterstitialAd;
    public bool IsNativeAd => _showType == AdsShowType.NativeAd;

    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }
}
