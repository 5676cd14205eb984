/*
 * Links the warehouse panel to the context. The panel's get-bag event becomes
 * WareHouseGetBagRequest, which WareHouseCommand sends on, and WareHouseGetBagSuccess refreshes
 * the panel's list. The success listener is added on register and removed on destroy.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using static WarehouseInfoPanelView;

public class WarehouseInfoPanelMediator : EventMediator
{
    [Inject]
    public WarehouseInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(WarehouseInfoPanelView.GetBagEvent, GetBagRequest);

        dispatcher.AddListener(FarmEventType.WareHouseGetBagSuccess, WareHouseGetBagSuccess);
    }

    /// <summary>
    /// The context dispatcher outlives the panel, so its listener goes with the panel.
    /// </summary>
    private void OnDestroy()
    {
        dispatcher.RemoveListener(FarmEventType.WareHouseGetBagSuccess, WareHouseGetBagSuccess);
    }

    private void GetBagRequest()
    {
        // Dispatched with no payload; the request carries no parameters.
        dispatcher.Dispatch(FarmEventType.WareHouseGetBagRequest);
    }

    private void WareHouseGetBagSuccess(IEvent data)
    {
        // The event data must be a List<WareHouseItem>, or the cast throws.
        view.FreshWareHouseItemList((List<WareHouseItem>)data.data);
    }

    private List<WareHouseItem> GetAllItem()
    {
        List<WareHouseItem> itemList = new List<WareHouseItem>();
        int count = UnityEngine.Random.Range(1, 10);
        for (int i = 0; i < count; i++)
        {
            WareHouseItem item = new WareHouseItem();
            item.id = 1;
            item.count = UnityEngine.Random.Range(0, 50);
            itemList.Add(item);
        }
        return itemList;
    }
}
