/// <summary>
/// Which ads service the app uses, set by app-provider-type in the config: none grants rewards at
/// once and shows nothing, demo shows the fake ads of DemoAdsView.
/// </summary>
public enum AdsProvider
{
    none,
    demo
}
