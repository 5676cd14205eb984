/*
 * Sends a wareHouse_getBag request through the inherited SendType and ignores the incoming event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class WareHouseMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void WareHouseGetBagRequest(IEvent data)
    {
        SendType(FarmMessageType.wareHouse_getBag);
    }
}
