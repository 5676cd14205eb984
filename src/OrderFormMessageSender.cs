/// <summary>
/// Sends the three order-form requests over the message dispatcher; each method passes its object
/// argument unchanged as the payload of its message type.
/// </summary>
public class OrderFormMessageSender : BasedMessageSender
{

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void OrderFormOrderRequest(object obj)
    {
        messageDispatcher.Dispatch(FarmMessageType.orderForm_getOrder, obj);
    }

    public void OrderFormGetRewardRequest(object obj)
    {
        messageDispatcher.Dispatch(FarmMessageType.orderForm_takeOrderReward, obj);
    }

    public void OrderFormGetRecordRequest(object obj)
    {
        messageDispatcher.Dispatch(FarmMessageType.orderForm_getRecord, obj);
    }

}
