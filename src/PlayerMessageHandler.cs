/*
 * Turns user and speed-up server messages into PlayerManager updates. After Retain keeps the
 * command alive, each listener casts the event's data to its concrete message type and passes the
 * relevant part on. User info goes to UpdateFromMsg, property changes to UpdateProperties and
 * remaining speed-up counts to UpdateSpeedUpTimes. A payload of another type makes the cast throw.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class PlayerMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    [Inject]
    public PlayerManager playerManager { get; set; }

    public override void Execute()
    {
        Debug.Log("[farmLand] HallMessageHandler start.");
        Retain();

        messageDispatcher.AddListener(FarmMessageType.user_enterGame, user_enterGame);
        messageDispatcher.AddListener(FarmMessageType.user_getUserInfo, user_getUserInfo);
        messageDispatcher.AddListener(FarmMessageType.user_notifyPropertyUpdated, user_notifyPropertyUpdated);

        messageDispatcher.AddListener(FarmMessageType.farmland_getSpeedUp, farmland_getSpeedUp);

        Debug.Log("[farmLand] HallMessageHandler Initialized.");
    }

    private void user_enterGame(IEvent data)
    {
        // 休闲农场不在 主页点击进入
    }

    private void user_getUserInfo(IEvent data)
    {
        PsUserInfo resp = ((ScUserGetUserInfo)data.data).userInfo;
        playerManager.UpdateFromMsg(resp);
    }
    private void user_notifyPropertyUpdated(IEvent data)
    {
        ScUserNotifyPropertyUpdated resp = (ScUserNotifyPropertyUpdated)data.data;
        playerManager.UpdateProperties(resp);
    }


    private void farmland_getSpeedUp(IEvent data)
    {
        ScFarmlandGetSpeedUp resp = (ScFarmlandGetSpeedUp)data.data;
        // Both counts come from the nested speedUpInfo, single first and all second, matching the
        // parameter order of UpdateSpeedUpTimes.
        playerManager.UpdateSpeedUpTimes(resp.speedUpInfo.remainingSingleTimes, resp.speedUpInfo.remainingAllTimes);
    }
}
