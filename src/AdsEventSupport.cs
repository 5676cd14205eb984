/*
 * Base class for ad services that turn SDK callbacks into AdsEvent dispatches. A subclass
 * registers an AdContext with AddAdContext before showing an ad. It then forwards SDK callbacks to
 * OnAdShown, OnAdReward, OnAdClicked and OnAdClosed, which look up that context and dispatch
 * through the context dispatcher. Reward, click and close are reported at most once per context,
 * and callbacks for a show type with no registered context are ignored.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public abstract class AdsEventSupport
{
    /// <summary>
    /// OnAdShown and OnAdReward dispatch under this key, while OnAdClicked, OnAdClosed and
    /// PublishAdsEvent always use FarmEventType.AdsCommonEvent.
    /// </summary>
    public object DispatchEventType = FarmEventType.AdsCommonEvent;

    /// <summary>
    /// Holds one context per show type, so a new ad of a type replaces the previous one.
    /// </summary>
    private readonly IDictionary<AdsShowType, AdContext> _adContextMap =
        new Dictionary<AdsShowType, AdContext>();

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher EventDispatcher { get; set; }

    protected AdContext AddAdContext(object adsEventSource, AdsShowType showType, VoidCallback onSuccess)
    {
        var adContext = new AdContext(adsEventSource, showType, onSuccess);
        // Overwriting resets the click, close and reward counters for the new ad.
        _adContextMap[showType] = adContext;
        return adContext;
    }

    protected AdContext GetAdContext(AdsShowType showType)
    {
        if (_adContextMap.ContainsKey(showType))
        {
            return _adContextMap[showType];
        }

        return null;
    }

    protected void OnAdShown(AdsShowType showType)
    {
        // Dispatches on every call because it keeps no counter, and it is skipped when the context
        // has no event source.
        var adContext = GetAdContext(showType);
        if (adContext != null && adContext.AdsEventSource != null)
        {
            var contextDispatcher = StrangeIocUtils.GetContextDispatcher();
            contextDispatcher.Dispatch(DispatchEventType, new AdsEvent(adContext.AdsEventSource, adContext.ShowType,
                AdsActionType.Shown));
        }
    }

    protected void OnAdReward(AdsShowType showType)
    {
        var adContext = GetAdContext(showType);
        if (adContext != null)
        {
            // Only the first reward runs onSuccess and dispatches. If the SDK reports a reward
            // twice, RewardTimes goes to 1 and then 2, but the payout happens once.
            if (adContext.RewardTimes == 0)
            {
                adContext.Callback?.Invoke();
                var contextDispatcher = StrangeIocUtils.GetContextDispatcher();
                contextDispatcher.Dispatch(DispatchEventType, new AdsEvent(adContext.AdsEventSource, adContext.ShowType,
                    AdsActionType.Rewarded));
            }

            adContext.RewardTimes++;
        }
    }

    protected void OnAdClicked(AdsShowType showType)
    {
        var adContext = GetAdContext(showType);
        if (adContext != null)
        {
            if (adContext.ClickTimes == 0)
            {
                var contextDispatcher = StrangeIocUtils.GetContextDispatcher();
                contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                    new AdsEvent(adContext.AdsEventSource, adContext.ShowType, AdsActionType.Clicked));
            }

            adContext.ClickTimes++;
        }
    }

    protected void OnAdClosed(AdsShowType showType)
    {
        var adContext = GetAdContext(showType);
        if (adContext != null)
        {
            if (adContext.CloseTimes == 0)
            {
                var contextDispatcher = StrangeIocUtils.GetContextDispatcher();
                contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                    new AdsEvent(adContext.AdsEventSource, adContext.ShowType, AdsActionType.Closed));
            }

            adContext.CloseTimes++;
        }
    }

    protected void PublishAdsEvent(object eventSource, AdsShowType showType, AdsActionType actionType)
    {
        // Uses the injected EventDispatcher instead of StrangeIocUtils.GetContextDispatcher, and
        // needs no registered context.
        EventDispatcher.Dispatch(FarmEventType.AdsCommonEvent, new AdsEvent(eventSource, showType, actionType));
    }

    /// <summary>
    /// Per-ad state: the requester, the success callback, and counters that suppress repeated SDK
    /// callbacks.
    /// </summary>
    protected class AdContext
    {
        public readonly object AdsEventSource;
        public readonly VoidCallback Callback;
        public readonly AdsShowType ShowType;
        public int ClickTimes;
        public int CloseTimes;
        public int RewardTimes;

        public AdContext(object adsEventSource, AdsShowType showType, VoidCallback callback)
        {
            AdsEventSource = adsEventSource;
            ShowType = showType;
            Callback = callback;
        }
    }
}
