/*
 * A command that stays alive after Execute and turns CalenderGetCheckInProgressRequest events into
 * a checkin_getProgress message through CalenderMessageSender.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class CalenderCommand : EventCommand
{
      [Inject]
    public CalenderMessageSender messageSender { get; set; }
    public override void Execute()
    {
        Debug.Log("[Checkin] CalenderCommand start.");
        Retain();
        dispatcher.AddListener(FarmEventType.CalenderGetCheckInProgressRequest, CalenderGetCheckInProgressRequest);

        Debug.Log("[Checkin] CalenderCommand end.");
    }

    /// <summary>
    /// This listener takes no parameters and passes null, so the request message carries no
    /// payload.
    /// </summary>
    private void CalenderGetCheckInProgressRequest()
    {
        messageSender.CalenderGetCheckInProgressRequest(null);
    }
}
