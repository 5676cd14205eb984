/*
 * Sends checkin_getProgress with the caller's object as data; CalenderCommand passes null.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class CalenderMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void CalenderGetCheckInProgressRequest(object obj)
    {
        messageDispatcher.Dispatch(FarmMessageType.checkin_getProgress,obj);
    }
}
