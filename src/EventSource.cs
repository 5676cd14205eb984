/// <summary>
/// What made an ad show; the ads service hands it on in its AdsEvent.
/// </summary>
public enum EventSource
{
    WatchAdGetGift,
}
