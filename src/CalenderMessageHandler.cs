/*
 * A command that stays alive after Execute and answers each checkin_getProgress message by
 * dispatching CalenderGetCheckInProgressSuccess on the context dispatcher.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class CalenderMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }
    public override void Execute()
    {
        // Retain keeps the listener registered after Execute returns.
        Retain();
        messageDispatcher.AddListener(FarmMessageType.checkin_getProgress, checkin_getProgress);
        Debug.Log("[Checkin] CalenderMessageHandler Initialized.");
    }

    void checkin_getProgress(IEvent data)
    {
        // The message's data is dropped here, so the listeners receive no payload.
        contextDispathcer.Dispatch(FarmEventType.CalenderGetCheckInProgressSuccess);
    }
}
