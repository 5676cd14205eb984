/*
 * Retained command that listens on the injected message dispatcher for the two lottery message
 * types, the same types LotteryMessageSender dispatches. It re-dispatches each payload on the
 * context dispatcher as the matching success event, which LotteryPanelMediator listens for.
 */
using strange.extensions.context.api;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// 抽奖相关消息返回
/// </summary>
public class LotteryMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    /// <summary>
    /// This named injection selects the context-wide dispatcher, separate from messageDispatcher;
    /// the mediators listen on this one.
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute()
    {
        Retain();
        messageDispatcher.AddListener(FarmMessageType.lottery_getRewardList, lottery_getRewardList);
        messageDispatcher.AddListener(FarmMessageType.lottery_getBagList, lottery_getBagList);
    }

    private void lottery_getRewardList(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.LotteryGetRewardListSuccess, data);
    }

    private void lottery_getBagList(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.LotteryGetBagInfoSuccess, data);
    }
}
