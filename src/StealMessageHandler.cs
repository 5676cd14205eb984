/*
 * Turns the two steal server messages into context events: each listener re-dispatches the whole
 * received IEvent as the matching success event. Retain runs after the listeners are added,
 * keeping the command alive so they stay registered.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
public class StealMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }


    public override void Execute()
    {
        messageDispatcher.AddListener(FarmMessageType.steal_getStealList, steal_getStealList);
        messageDispatcher.AddListener(FarmMessageType.steal_getRecordList, steal_getRecordList);
        
        Retain();
    }

    private void steal_getStealList(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.StealGetStealListSuccess, data);
    }

    private void steal_getRecordList(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.StealGetRecordSuccess, data);
    }
}
