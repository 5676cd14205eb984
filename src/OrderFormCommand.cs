/*
 * Keeps itself alive after execution and forwards three order-form request events from the shared
 * dispatcher to OrderFormMessageSender, passing each event on unchanged.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;


/// 管理订单中的所有状态
public class OrderFormCommand : EventCommand
{

    [Inject]
    public OrderFormMessageSender messageSender { get; set; }

    public override void Execute()
    {
       Debug.Log("[OrderForm] OrderFormCommand start.");

        // Retain keeps the command from being released when Execute returns, so the listeners
        // added below stay attached to a live object.
        Retain();
        //添加订单请求Event事件
        dispatcher.AddListener(FarmEventType.OrderFormOrderRequest, OrderFormOrderRequest);
        //添加订单领取奖励请求Event事件
        dispatcher.AddListener(FarmEventType.OrderFormGetRewardRequest, OrderFormGetRewardRequest);
        //添加订单记录请求Event事件
        dispatcher.AddListener(FarmEventType.OrderFormGetRecordRequest, OrderFormGetRecordRequest);

        Debug.Log("[OrderForm] OrderFormCommand Initialized.");
    }

    void OrderFormOrderRequest(IEvent data)
    {
        messageSender.OrderFormOrderRequest(data);
    }
    void OrderFormGetRewardRequest(IEvent data)
    {
        messageSender.OrderFormGetRewardRequest(data);
    }
    void OrderFormGetRecordRequest(IEvent data)
    {
        messageSender.OrderFormGetRecordRequest(data);
    }
}
