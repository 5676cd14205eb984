/*
 * Displays simulated ads by turning on and off three panels assigned in the inspector. Each panel
 * is wrapped in a BaseAdsView that only switches its GameObject's active state. Rewarded and
 * interstitial ads share the Rewarded panel, differ only in their text, and are hidden at the end
 * of a countdown coroutine. The native panel is moved to the requested Rect and stays visible
 * until CloseNativeAd.
 */
using UnityEngine;
using UnityEngine.UI;

internal class BaseAdsView
{
    public GameObject gameObject;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

internal class RewardedView : BaseAdsView
{
}

internal class NativeAdView : BaseAdsView
{
}

internal class BannerAdView : BaseAdsView
{
}

public class DemoAdsView : MonoBehaviour
{
    public GameObject Rewarded;
    public GameObject NativeAd;
    public GameObject BannerAd;
    public Text VideoText;
    public Text CountDownText;

    private float _countDownTime;
    private bool _playing;
    private RewardedView _rewardedView;
    private NativeAdView _nativeAdView;
    private BannerAdView _bannerAdView;

    private readonly int _totalCountDownTime = DemoAdsService.RewardedShowTime;

    private void Awake()
    {
        _rewardedView = new RewardedView() { gameObject = Rewarded, };
        _nativeAdView = new NativeAdView() { gameObject = NativeAd, };
        _bannerAdView = new BannerAdView() { gameObject = BannerAd, };
        // All panels start hidden until a show call arrives.
        _rewardedView.Hide();
        _nativeAdView.Hide();
        _bannerAdView.Hide();
    }

    public void ShowRewarded()
    {
        VideoText.text = "激励广告播放中...";
        _rewardedView.Show();
        StartCountDown();
    }

    public void ShowInterstitialAd()
    {
        VideoText.text = "插屏广告播放中...";
        _rewardedView.Show();
        StartCountDown();
    }

    private void StartCountDown()
    {
        _countDownTime = _totalCountDownTime;
        StartCoroutine(CountDownTick());
    }

    private System.Collections.IEnumerator CountDownTick()
    {
        // The loop includes zero. Starting from 2, it shows 2, 1 and 0 for a second each, so the
        // panel hides about three seconds after it appears, one second after the service's
        // callback.
        while (_countDownTime >= 0)
        {
            CountDownText.text = _countDownTime.ToString();
            yield return new WaitForSeconds(1);
            _countDownTime--;
        }

        _rewardedView.Hide();
    }

    public void ShowNativeAd(Rect targetRect)
    {
        _nativeAdView.Show();
        var rectTransform = NativeAd.GetComponent<RectTransform>();
        // The rect's x and width are applied from the parent's left edge, and its y and height
        // from the top edge.
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, targetRect.x, targetRect.width);
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, targetRect.y, targetRect.height);
    }

    public void CloseNativeAd()
    {
        _nativeAdView.Hide();
    }

    public void ShowBannerAd(Rect targetRect)
    {
    }
}
