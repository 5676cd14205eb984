/*
 * Mediates the order-record panel: OnRegister initializes the view and links its local events to
 * context events. A GetRecord from the view becomes an OrderFormGetRecordRequest, and a
 * ShowOrderFormPanel becomes a request to open the order-form panel. An OrderFormGetRecordSuccess
 * fills the view.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class OrderFormRecordPanelMediator : EventMediator
{
    [Inject]
    public OrderFormRecordPanelView view { get; set; }

    public override void OnRegister()
    {
        view.Init();

        // 本地事件
        view.dispatcher.AddListener(OrderFormRecordPanelView.GetRecord, GetRecordRequest);
        view.dispatcher.AddListener(OrderFormRecordPanelView.ShowOrderFormPanel, ShowOrderFormPanel);
        // 数据返回
        dispatcher.AddListener(FarmEventType.OrderFormGetRecordSuccess, GetRecordSuccess);

    }

    #region 获取一次记录

    private void GetRecordRequest()
    {
        dispatcher.Dispatch(FarmEventType.OrderFormGetRecordRequest);
    }

    private void ShowOrderFormPanel()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormInfoPanel);
    }

    private void GetRecordSuccess(IEvent data)
    {
        // The list comes from getRecordClass, not from the event payload.
        view.InitPanel(getRecordClass());
    }
    private List<OrderReocrdCalss> getRecordClass()
    {
        List<OrderReocrdCalss> recordList = new List<OrderReocrdCalss>(); ;

        // Random.Range with ints excludes the upper bound, so this yields 0 to 9 records, rewards
        // 1 to 9 and name suffixes 0 to 99.
        int recordCount = UnityEngine.Random.Range(0, 10);
        for (int i = 0; i < recordCount; i++)
        {
            OrderReocrdCalss record = new OrderReocrdCalss();
            record.reward = UnityEngine.Random.Range(1, 10);
            record.orderName = "西红柿售卖" + UnityEngine.Random.Range(0, 100);
            record.time = DateTime.Now.ToString();
            record.state = "提现成功";
            recordList.Add(record);
        }
        return recordList;

    }
    #endregion

}
