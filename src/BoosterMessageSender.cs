/*
 * Turns a booster quest request into a booster_getProgress message on the message dispatcher, and
 * ignores the incoming event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class BoosterMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void BoosterGetQuestRequest(IEvent data)
    {
        messageDispatcher.Dispatch(FarmMessageType.booster_getProgress);
    }
}
