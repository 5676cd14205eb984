/*
 * A command that stays alive after Execute and passes GameStarted and the AdsCommonEvent payloads
 * on to SdkManager for reporting.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class SdkCommand : EventCommand
{
    [Inject]
    public SdkManager sdkManager { get; set; }

    public override void Execute()
    {
        // Retain keeps both listeners registered after Execute returns.
        Retain();

        dispatcher.AddListener(FarmEventType.AdsCommonEvent, OnAdsCommandEvent);
        dispatcher.AddListener(FarmEventType.GameStarted, OnGameStarted);

        Debug.Log("[Sdk] Command Initialized.");
    }


    void OnGameStarted()
    {
        sdkManager.ReportLogin();
    }

    void OnAdsCommandEvent(IEvent e)
    {
        // e.data must be an AdsEvent, or the cast throws.
        sdkManager.ReportAdEvent((AdsEvent)e.data);
    }

}
