/*
 * Sends the steal-list and steal-record messages over the message dispatcher, passing the IEvent
 * argument unchanged as the payload, which may be null.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class StealMessageSender
{

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void StealGetStealListRequest(IEvent data)
    {
        messageDispatcher.Dispatch(FarmMessageType.steal_getStealList, data);
    }

    public void StealGetRecordRequest(IEvent data)
    {
        messageDispatcher.Dispatch(FarmMessageType.steal_getRecordList, data);
    }

}
