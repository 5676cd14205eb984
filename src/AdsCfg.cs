using Zalrevik;
using UnityEngine;

/// <summary>
/// Chooses the ads service by the env's app-provider-type: demo gives DemoAdsService, anything else
/// NoopAdsService.
/// </summary>
public class AdsCfg
{
    public IEnvironment env { get; set; }

    public AdsServiceLike adsService { get; private set; }

    public void Initialize()
    {
        string providerType = env.GetProperty("app-provider-type");
        if (providerType == AdsProvider.demo.ToString())
        {
            adsService = new DemoAdsService();
        }
        else
        {
            adsService = new NoopAdsService();
        }

        Debug.LogFormat("[Ads] app-provider-type = {0}, adsService = {1}", providerType, adsService.GetType().Name);
    }
}
