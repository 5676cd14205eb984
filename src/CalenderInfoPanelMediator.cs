/*
 * Links CalenderInfoPanelView to the context. The view's GetCheckInProgress event becomes
 * CalenderGetCheckInProgressRequest, and CalenderGetCheckInProgressSuccess fills the panel. The
 * success payload is ignored, and the panel is built from a randomly generated CalenderInfo.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections.Generic;
using UnityEngine;

public class CalenderInfoPanelMediator : EventMediator
{

    [Inject]
    public CalenderInfoPanelView view { get; set; }
    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(CalenderInfoPanelView.GetCheckInProgress, GetCheckProgressRequest);
        dispatcher.AddListener(FarmEventType.CalenderGetCheckInProgressSuccess, GetProgressComplete);


    }

    void GetCheckProgressRequest()
    {
        dispatcher.Dispatch(FarmEventType.CalenderGetCheckInProgressRequest);
    }

    void GetProgressComplete(IEvent data)
    {
        // The event data is never read, so each success shows newly randomized values.
        view.InitPanel(GetTestInfo());

    }

    /// <summary>
    /// 获取测试数据
    /// </summary>
    CalenderInfo GetTestInfo()
    {
        CalenderInfo info = new CalenderInfo();
        List<CalenderInfo.SingleReward> allReward = new List<CalenderInfo.SingleReward>();
        // Six rewards are made here, so InitPanel needs RewardList to have at least six children.
        for (int i = 0; i < 6; i++)
        {
            CalenderInfo.SingleReward reward = new CalenderInfo.SingleReward();
            // The int overload excludes the upper bound, so requireDays lands in 1 to 999.
            reward.requireDays = Random.Range(1, 1000);
            // The float overload includes both bounds, so rewardCount lands in 0 to 100.
            reward.rewardCount = Random.Range(0, 100.0f);
            allReward.Add(reward);
        }
        info.allReward = allReward;
        info.checkInDayCount = Random.Range(0, 10);
        info.globalSpeedUpUseCount = Random.Range(0, 10);
        // The requirement is at least 10, so the view's fill ratio never divides by zero.
        info.globalSpeedUpRequirment = Random.Range(10, 20);
        return info;

    }
}
