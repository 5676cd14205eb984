// Stand-in for the ad SDK's callback info (AnyThinkAds.Api): no real ads are shown, so nothing
// fills it; the game only carries it along in AdsEvent.
namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
    }
}
