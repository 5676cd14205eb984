/*
 * Command that stays retained after Execute and listens on the context dispatcher for the two
 * lottery request events. Each handler forwards the incoming IEvent unchanged to the injected
 * LotteryMessageSender, which turns it into a message-dispatcher call.
 */
using strange.extensions.context.api;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using strange.extensions.context.impl;

/// <summary>
/// 抽奖相关消息发送
/// </summary>
public class LotteryCommand : EventCommand
{
    [Inject]
    public LotteryMessageSender messageSender { get; set; }

    public override void Execute()
    {
        // Retain stops the command being released when Execute returns, so the two listeners added
        // below stay live.
        Retain();
        Debug.Log("[Lottery] LotteryCommand start.");
        // Both handlers pass the whole event object on, so the sender receives the same payload
        // the requester dispatched.
        dispatcher.AddListener(FarmEventType.LotteryGetRewardListRequest, LotteryGetRewardListRequest);
        dispatcher.AddListener(FarmEventType.LotteryGetBagInfoRequest, LotteryGetBagInfoRequest);
        Debug.Log("[Lottery] LotteryCommand Initialized.");
    }

    /// <summary>
    /// 获取奖品列表
    /// </summary>
    /// <param name="data">Data.</param>
    private void LotteryGetRewardListRequest(IEvent data)
    {
        messageSender.LotteryGetRewardListRequest(data);
    }

    /// <summary>
    /// 获取碎片背包信息
    /// </summary>
    /// <param name="data">Data.</param>
    private void LotteryGetBagInfoRequest(IEvent data)
    {
        messageSender.LotteryGetBagInfoRequest(data);
    }
}
