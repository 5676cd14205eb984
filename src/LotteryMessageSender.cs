/// <summary>
/// Maps each of two lottery request calls to a FarmMessageType and dispatches it on the injected
/// IMessageDispatcher, with the incoming event as payload.
/// </summary>
public class LotteryMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void LotteryGetRewardListRequest(strange.extensions.dispatcher.eventdispatcher.api.IEvent data)
    {
        messageDispatcher.Dispatch(FarmMessageType.lottery_getRewardList, data);
    }

    public void LotteryGetBagInfoRequest(strange.extensions.dispatcher.eventdispatcher.api.IEvent data)
    {
        messageDispatcher.Dispatch(FarmMessageType.lottery_getBagList, data);
    }
}
