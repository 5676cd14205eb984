/*
 * Sends hall requests to the server. Enter game, transport car reward and chest reward pass only a
 * message type through SendType, with no request object, unlike FarmlandMessageSender, which
 * builds a Cs message for each call.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class HallMessageSender : BasedMessageSender
{
    #region 注入接口/外部参数
    /// <summary>
    /// 集中消息分配类
    /// </summary>
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    #endregion

    /// <summary>
    /// 请求进入游戏
    /// </summary>
    public void CsEnterGame()
    {
        SendType(FarmMessageType.user_enterGame);
    }

    /// <summary>
    /// 物资车奖励
    /// </summary>
    public void FarmlandGetTransportCarRewardRequest()
    {
        // HallCommand calls this on HallGetTransportCarRewardRequest.
        SendType(FarmMessageType.hall_getTransportCarReward);
    }

    /// <summary>
    /// 宝箱奖励
    /// </summary>
    public void FarmlandGetChestRewardRequest()
    {
        // Reached from ChestInfoPanelMediator's ad callback by way of HallCommand.
        SendType(FarmMessageType.hall_getChestReward);
    }

    /// <summary>
    /// 全体加速
    /// </summary>
    public void FarmlandGlobalPlantGrowingSpeedUpRequest()
    {
        messageDispatcher.Dispatch(FarmMessageType.hall_globalSpeedUp, null);
    }
}
