/*
 * Holds app settings: fixed provider and game id defaults, plus channel, ads provider and server
 * URLs marked with Value keys.
 */
using Zalrevik;

public class AppProperties
{
    #region 暂时写死
    public string packageName { get; set; }
    public string runtimePlatform { get; set; }
    public string versionName { get; set; }

    /// <summary>
    /// The provider ids are sent as providerId in social sign-in; AccountManager picks the Android
    /// or iOS one by platform.
    /// </summary>
    public string providerAndroid { get; set; } = "80";
    public string providerIos { get; set; } = "81";
    public string providerWechatMobile { get; set; } = "7";
    public string gpvOptionGameId { get; set; } = "tinyfarm-cn";
    #endregion

    /// <summary>应用渠道</summary>
    [Value("app-channel-type")]
    public AppChannelType channelType { get; set; }

    [Value("app-provider-type")]
    public AdsProvider adsProvider { get; set; }

    /// <summary> “游戏服务器” URL列表。逗号分割。 </summary>
    [Value("game.service-url")]
    public string gameServiceUrl { get; set; }
}
