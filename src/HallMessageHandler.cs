/*
 * Retained command that listens for the two hall reward replies on the message dispatcher. It
 * re-dispatches each reply as a completion event on the context dispatcher for the UI, and it
 * changes no state itself.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;

public class HallMessageHandler : EventCommand
{
    #region 注入接口/外部参数
    /// <summary>
    /// 集中消息分配类
    /// </summary>
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }   

    #endregion

    /// <summary>
    /// Retain keeps both listeners registered after Execute returns.
    /// </summary>
    public override void Execute()
    {
        Debug.Log("[farmLand] HallMessageHandler start.");
        // 升级！ Retain
        Retain();
        // 添加返回消息监听类
        messageDispatcher.AddListener(FarmMessageType.hall_getChestReward, hall_getChestReward);
        messageDispatcher.AddListener(FarmMessageType.hall_getTransportCarReward, hall_getTransportCarReward);
        Debug.Log("[farmLand] HallMessageHandler Initialized.");
    }

    /// <summary>
    /// 宝箱奖励获取成功
    /// </summary>
    private void hall_getChestReward(IEvent data)
    {
        Debug.LogWarning("宝箱奖励获取成功");
        // The whole IEvent is passed on, so listeners find the reply in their event's data.
        contextDispathcer.Dispatch(FarmEventType.HallGetChestRewardComplete, data);
    }

    /// <summary>
    /// 物资车奖励获取成功
    /// </summary>
    private void hall_getTransportCarReward(IEvent data)
    {
        Debug.LogWarning("物资车奖励获取成功");
        // Uses the same pattern as the chest reply, under HallGetTransportCarRewardComplete, with
        // the whole IEvent passed on as data.
        contextDispathcer.Dispatch(FarmEventType.HallGetTransportCarRewardComplete, data);
    }
}
