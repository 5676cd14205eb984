/*
 * Connects the order-form info panel to the shared event bus. Clicks raised on the view's own
 * dispatcher become global order or reward request events, which OrderFormCommand forwards to the
 * message sender. Success events coming back refresh the order panel or just log. The remaining
 * view events switch between the order and address panels or hand off to the record panel.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

public class OrderFormInfoPanelMediator : EventMediator
{
    [Inject]
    public OrderFormInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        //初始化
        view.Init();

        //冲UI面板派发显示Event
        view.dispatcher.AddListener("OrderFormInfoPanelView_GetOrderProgress", GetOrderProgress);
        view.dispatcher.AddListener("OrderFormInfoPanelView_TakeReward", TakeRewardRequest);
        view.dispatcher.AddListener("OrderFormInfoPanelView_ShowRecordPanelEvent", ShowRecordPanel);
        view.dispatcher.AddListener("OrderFormInfoPanelView_ShowAddressPanelEvent", ShowAddressPanel);
        view.dispatcher.AddListener("OrderFormInfoPanelView_ShowOrderPanelEvent", ShowOrderPanel);

        //添加派发成功事件
        dispatcher.AddListener(FarmEventType.OrderFormGetOrderSuccess, OrderFormGetOrderSuccess);
        dispatcher.AddListener(FarmEventType.OrderFormGetRewardSuccess, OrderFormGetRewardSuccess);
    }

    void ShowRecordPanel()
    {
        view.HidePanel();
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormRecordPanel);
    }

    void ShowAddressPanel()
    {
        // The order and address panels are toggled as a pair, so exactly one is active after
        // either handler.
        view.OrderPanel.gameObject.SetActive(false);
        view.AddressPanel.gameObject.SetActive(true);
    }

    void ShowOrderPanel()
    {
        view.OrderPanel.gameObject.SetActive(true);
        view.AddressPanel.gameObject.SetActive(false);
    }

    void TakeRewardRequest()
    {
        dispatcher.Dispatch(FarmEventType.OrderFormGetRewardRequest);
    }
    
    void GetOrderProgress()
    {
        dispatcher.Dispatch(FarmEventType.OrderFormOrderRequest);
    }

    void OrderFormGetOrderSuccess(IEvent data)
    {
        Debug.LogWarning("获取订单信息成功---刷新界面");
        view.InitOrderPanel(returnTestOrders());
    }
    void OrderFormGetRewardSuccess(IEvent data)
    {
        Debug.LogWarning("领取指定订单奖励成功");
    }


    /// <summary>
    /// Builds 5 to 14 orders, since Unity's int Random.Range excludes its maximum; reward is a
    /// tenth of the requirement, e.g. 73 required gives 7.3, and the state and tag casts span every
    /// enum value.
    /// </summary>
    List<OrderFormClass> returnTestOrders()
    {
        List<OrderFormClass> orders = new List<OrderFormClass>();
        for (int i = 0,count= Random.Range(5,15); i < count; i++)
        {
            OrderFormClass order = new OrderFormClass();
            order.name = "西红柿" + Random.Range(0, 20);
            order.requireCount = Random.Range(50,100);
            order.rewardCount = order.requireCount * 0.1f;
            order.state = (OrderFormClass.OrderState)Random.Range(0, 3);
            order.tag = (OrderFormClass.OrderTag)Random.Range(0, 4);
            order.totalCount = Random.Range(0, 50);
            orders.Add(order);
        }
        return orders;
    }

}
