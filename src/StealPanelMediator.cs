/*
 * Mediates between the steal panel view and the rest of the app. On registration it initializes
 * the view, turns the view's button events into app-wide farm events, and redraws the view when
 * the steal-list or record success events arrive. The lists passed to the view are built here from
 * random values rather than from those events' data, so each refresh shows different content.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class StealPanelMediator : EventMediator
{
    [Inject]
    public StealPanelView view { get; set; }
    [Inject]
    public FarmlandManager farmlandManager { get; set; }

    /// <summary>
    /// View events are wired only after view.Init, so the buttons already have their listeners.
    /// Both "ViewShow" and GetNewStealList lead to the same list request.
    /// </summary>
    public override void OnRegister()
    {
        view.Init();
        view.eventDispatcher.AddListener("ViewShow", GetStealList);
        view.eventDispatcher.AddListener(StealPanelView.ShowNativeAD, ShowNativeAD);
        view.eventDispatcher.AddListener(StealPanelView.HideNativeAD, HideNativeAD);
        view.eventDispatcher.AddListener(StealPanelView.GetRecordRequest, GetRecordRequest);
        view.eventDispatcher.AddListener(StealPanelView.GetNewStealList, GetStealList);
        view.eventDispatcher.AddListener(StealPanelView.AddStealCount, AddStealCount);
        dispatcher.AddListener(FarmEventType.StealGetStealListSuccess, FreshStealInfoList);
        dispatcher.AddListener(FarmEventType.StealGetRecordSuccess, FreshRecordList);
    }

    private void ShowNativeAD(IEvent data)
    {
        dispatcher.Dispatch(FarmEventType.HallShowNativeAD,data.data);
    }

    private void HideNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
    }

    private void GetRecordRequest()
    {
        dispatcher.Dispatch(FarmEventType.StealGetRecordRequest);
    }
    
    private void AddStealCount()
    {
        dispatcher.Dispatch(FarmEventType.StealAddCountRequest);
    }
    
    private void GetStealList()
    {
        Debug.LogWarning("请求更新偷菜界面");
        dispatcher.Dispatch(FarmEventType.StealGetStealListRequest);
    }
    
    /// <summary>
    /// The event payload is not read. The list always comes from GetAllStealInfo, which gives five
    /// entries.
    /// </summary>
    private void FreshStealInfoList(IEvent data)
    {
        view.FreshStealList(GetAllStealInfo());
    }
    
    private void FreshRecordList(IEvent data)
    {
        view.FreshRecord(GetAllRecord());
    }

    /// <summary>
    /// Random.Range with int arguments excludes its upper bound. So count is 0 to 9, ItemId is 1 to
    /// 11 and ItemCount is 1 to 99. A count of 0 gives an empty list, which makes the view show its
    /// no-record notice.
    /// </summary>
    private List<StealRecordClass> GetAllRecord()
    {
        var recordList = new List<StealRecordClass>();
        var count = Random.Range(0,10);
        for (int i = 0; i < count; i++)
        {
            var record = new StealRecordClass();
            record.name = "测试用户"+Random.Range(0,5000);
            record.ItemId = Random.Range(1, 12);
            // Ids 10 and 11 use fixed sprite paths. Every other id from 1 to 9 asks
            // farmlandManager for a plant sprite path.
            if (record.ItemId==10)
            {
                record.itemPath = "TinyFarm/Sprite/金币";
            }else if (record.ItemId==11)
            {
                record.itemPath = "TinyFarm/Sprite/加速剂";
            }
            else
            {
                record.itemPath = farmlandManager.GetPlantSpritePath(record.ItemId);
            }

            record.ItemCount = Random.Range(1, 100);
            recordList.Add(record);
        }

        return recordList;
    }

    private List<StealInfoClass> GetAllStealInfo()
    {
        var list = new List<StealInfoClass>();
        for (int i = 0; i < 5; i++)
        {
            var classInfo = new StealInfoClass();
            classInfo.name = "测试用偷菜数据" + Random.Range(0, 100);

            // The result is -1, 0 or 1, the three states the view's switch handles.
            classInfo.state = Random.Range(-1, 2);

            list.Add(classInfo);
        }

        return list;
    }
}
