/*
 * This command stays alive after it runs and relays the two daily-quest server messages from the
 * message dispatcher to the context dispatcher as success events. The payload is passed on
 * unchanged.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;

public class DailyQuestMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute()
    {
        Debug.Log("[DailyQuest] DailyQuestMessageHandler start.");
        // Retain keeps the command from being released when Execute returns, so both listeners go
        // on firing.
        Retain();
        messageDispatcher.AddListener(FarmMessageType.dailyQuest_getProgress, dailyQuest_getProgress);
        messageDispatcher.AddListener(FarmMessageType.dailyQuest_takeReward, dailyQuest_takeReward);
        Debug.Log("[DailyQuest] DailyQuestMessageHandler start.");
    }

    void dailyQuest_getProgress(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.DailyQuestGetProgressSuccess, data.data);
    }

    void dailyQuest_takeReward(IEvent data)
    {
        contextDispathcer.Dispatch(FarmEventType.DailyQuestGetRewardSuccess, data.data);
    }
}
