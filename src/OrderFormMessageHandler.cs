/*
 * Turns incoming order-form server messages into context events. After Retain, it registers one
 * listener per message type on the message dispatcher. Each listener re-dispatches the whole
 * received IEvent, not its data field, as the matching success event on the context dispatcher.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class OrderFormMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute()
    {
        Debug.Log("[OrderForm] OrderFormMessageHandler start.");
        // Retain keeps the command alive after Execute, so the listeners below stay registered.
        Retain();

        messageDispatcher.AddListener(FarmMessageType.orderForm_getOrder, orderForm_getOrder);
        messageDispatcher.AddListener(FarmMessageType.orderForm_takeOrderReward, orderForm_takeOrderReward);
        messageDispatcher.AddListener(FarmMessageType.orderForm_getRecord, orderForm_getRecord);

        Debug.Log("[OrderForm] OrderFormMessageHandler Initialized.");
    }

    private void orderForm_getOrder(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.OrderFormGetOrderSuccess, data);
    }

    private void orderForm_takeOrderReward(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.OrderFormGetRewardSuccess, data);
    }

    private void orderForm_getRecord(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.OrderFormGetRecordSuccess, data);
    }


}
