/*
 * Connects LotteryPanelView to the context dispatcher. On register it initializes the view, relays
 * the view's ad show and hide events as hall ad events, requests the bag whenever the view raises
 * "ViewShow", and requests the reward list at once. The reward-list success calls
 * InitRewardList(null), which enables drawing. The bag success refills the view from GetBagInfo;
 * the event's own data is not read.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// 抽奖界面
/// </summary>
public class LotteryPanelMediator : EventMediator
{
    [Inject]
    public LotteryPanelView view { get; set; }

    public override void OnRegister()
    {
        // Init runs first because it disables the draw button; the reward-list request at the end
        // leads to re-enabling it, so reversing the order could leave the button disabled.
        view.Init();
        view.eventDispatcher.AddListener(LotteryPanelView.ShowNativeAD, ShowNativeAD);
        view.eventDispatcher.AddListener(LotteryPanelView.HideNativeAD, HideNativeAD);
        view.eventDispatcher.AddListener("ViewShow", GetBgList);
        dispatcher.AddListener(FarmEventType.LotteryGetRewardListSuccess, LotteryGetRewardListSuccess);
        dispatcher.AddListener(FarmEventType.LotteryGetBagInfoSuccess, LotteryGetBagInfoSuccess);
        GetRewardList();
    }

    /// <summary>
    /// 客户端请求奖励列表
    /// </summary>
    private void GetRewardList()
    {
        dispatcher.Dispatch(FarmEventType.LotteryGetRewardListRequest);
    }

    void ShowNativeAD()
    {
        // The view's ADRect transform travels as the event payload.
        dispatcher.Dispatch(FarmEventType.HallShowNativeAD, view.ADRect);
    }

    void HideNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
    }

    /// <summary>
    /// 客户端请求碎片信息
    /// </summary>
    private void GetBgList()
    {
        Debug.LogWarning("请求更新碎片背包");
        dispatcher.Dispatch(FarmEventType.LotteryGetBagInfoRequest);
    }

    /// <summary>
    /// 碎片信息更新
    /// </summary>
    /// <param name="data"></param>
    private void LotteryGetBagInfoSuccess(IEvent data)
    {
        Debug.LogWarning("更新当前背包内容");
        view.FreshBag(GetBagInfo());
    }

    /// <summary>
    /// 奖品池更新
    /// </summary>
    /// <param name="data"></param>
    private void LotteryGetRewardListSuccess(IEvent data)
    {
        view.InitRewardList(null);
    }

    /// <summary>
    /// 获取碎片信息
    /// </summary>
    /// <returns></returns>
    private List<LotteryItem> GetBagInfo()
    {
        List<LotteryItem> bag = new List<LotteryItem>();
        // Builds six items with ids 0 to 5. Integer Random.Range excludes its upper bound, so
        // names end in 10 to 49, currentCount is 0 to 9 and requireCount is 10 to 19. Every
        // progress ratio is therefore below 1, and requireCount is never zero.
        for (int i = 0; i < 6; i++)
        {
            LotteryItem data = new LotteryItem();
            data.id = i;
            data.name = "测试奖励" + UnityEngine.Random.Range(10, 50);
            data.currentCount = UnityEngine.Random.Range(0, 10);
            data.requireCount = UnityEngine.Random.Range(10, 20);
            bag.Add(data);
        }
        return bag;
    }
}
