using TinyFarm.System;
using UnityEngine;

/// <summary>
/// Reports game starts, ad events and opened red gifts to the server as client reports
/// (system_clientReport).
/// </summary>
public class SdkManager
{
    [Inject]
    public SystemMessageSender messageSender { get; set; }

    [Inject]
    public AppProperties appProperties { get; set; }

    /// <summary>
    /// key "login": the platform and version the game started on.
    /// </summary>
    public void ReportLogin()
    {
        Debug.Log("[Sdk] ReportLogin");
        messageSender.CsSystemClientReport("login", appProperties.runtimePlatform, appProperties.versionName);
    }

    /// <summary>
    /// key "ads": the ad kind, what happened to it, and its source.
    /// </summary>
    public void ReportAdEvent(AdsEvent adsEvent)
    {
        Debug.LogFormat("[Sdk] ReportAdEvent {0}", adsEvent);
        messageSender.CsSystemClientReport("ads", adsEvent.ShowType.ToString(), adsEvent.ActionType.ToString(),
            adsEvent.EventSource == null ? null : adsEvent.EventSource.ToString());
    }

    /// <summary>
    /// key "red_gift": the type of the red gift opened.
    /// </summary>
    public void RedGiftReport(int redType)
    {
        Debug.LogFormat("[Sdk] RedGiftReport {0}", redType);
        messageSender.CsSystemClientReport("red_gift", redType.ToString());
    }
}
